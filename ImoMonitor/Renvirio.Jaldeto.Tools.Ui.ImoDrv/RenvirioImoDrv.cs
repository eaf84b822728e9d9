/*
 * Declares an internal class in the ImoDrv namespace that has no fields, methods or behaviour of
 * its own.
 */
using System.Windows.Forms;


using Renvirio.Jaldeto.Common.Bu.Configuration;
using static Renvirio.Jaldeto.Common.Bu.Imo.ImoUsbDrvWrapper;

using Renvirio.Jaldeto.Common.Ui.SensorConverterSettings;

using Renvirio.Common.Ui.ErrorHandling;

using Renvirio.Common.Ui.Localisation;

namespace Renvirio.Jaldeto.Tools.Ui.ImoDrv
{
    class RenvirioImoDrv
    {

    }
}
