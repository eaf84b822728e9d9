using System.IO;
using System.Linq;

namespace ImoMonitor.Tests
{
    /// <summary>Writes the configuration files that Configuration.Reader reads from the working directory.</summary>
    public static class Files
    {
        public static string Configuration(string dir, string common, string application)
        {
            File.WriteAllText(Path.Combine(dir, "universalconfiguration.xml"),
                "<configuration><exe name=\"common\">" + common + "</exe><exe name=\"App\">" + application + "</exe></configuration>");
            File.WriteAllText(Path.Combine(dir, "globalconfiguration.xml"), "<configuration/>");
            return dir;
        }

        public static string Properties(params string[] nameValues)
        {
            return string.Concat(Enumerable.Range(0, nameValues.Length / 2).Select(i => "<property name=\"" + nameValues[2 * i] + "\" value=\"" + nameValues[2 * i + 1] + "\"/>"));
        }
    }
}
