/*
 * Builds a working directory holding a GDC description of converter type VTST, then checks what
 * Decoder.SetDataset reads from it. The checks cover object keys and their order, names, choices
 * and defaults. They also cover visibility, which depends on the dataset string matched against
 * hardwareOptions.xml. Further tests check that SetDataset tries again after a broken or missing
 * file, and that a version not written as x.y.z is refused.
 */
using System.IO;
using System.Windows.Forms;
using Renvirio.Jaldeto.Common.Bu.Gdc;
using Xunit;

namespace ImoMonitor.Tests
{
    public class GdcDecoderTests
    {
        /// <summary>
        /// A working directory with a small GDC dataset description of the converter type VTST,
        /// dataset version 1.2.3, found through the common property GdcPath (the reader makes it "gdc\", which the XML readers resolve to the folder gdc).
        /// </summary>
        public static Decoder NewDecoder()
        {
            // Files.Configuration puts GdcPath=gdc in the common section and leaves the "App"
            // section empty.
            string dir = Files.Configuration(Ui.NewDir(), Files.Properties("GdcPath", "gdc"), "");
            Directory.SetCurrentDirectory(dir);
            Directory.CreateDirectory("gdc");
            File.WriteAllText("gdc/gdcConverterSpecificsWithQuickSetup.xml",
                "<converters><converter vNumberType=\"VTST\" prefix=\"GDC_1_\"><freeUnits/></converter></converters>");
            // The only hardware option has f10="4" with f11 and f12 as "*", and it lists group G1.
            // With dataset "VTST0000000000400", the G1 objects are visible (621). With
            // "VTST0000000000600", which differs only in that digit, they are hidden (624).
            File.WriteAllText("gdc/hardwareOptions.xml",
                "<hardwareOptions><version vtype=\"VTST\" versionnr=\"1.2.3.\"><options><option><entry>" +
                "<VALUE f10=\"4\" f11=\"*\" f12=\"*\"/><ON_GROUP groupId=\"G1\"/></entry></option></options></version></hardwareOptions>");
            // The name follows <type>-config-V<version>_1_0.xml, as asserted at 612. The
            // VTST_FULLLIST converter contributes the double-value object that comes after the
            // VTST objects in GetAllObjects.
            File.WriteAllText("gdc/VTST-config-V1.2.3_1_0.xml",
                "<converters><converter vtype=\"VTST\"><group groupId=\"G1\"><names><name language=\"uk\" name=\"General\"/></names>" +
                "<SINGLE_VALUE_OBJECT subnr=\"10\" objectnr=\"5\" type=\"float\" unit=\"none\"><names><name language=\"uk\" name=\"Full scale\"/></names>" +
                "<value defaultValue=\"1.5\" minValue=\"0\" maxValue=\"10\"/><extraInfo><info language=\"uk\">Flow at 100 %</info></extraInfo></SINGLE_VALUE_OBJECT>" +
                "<SINGLE_CHOICE_OBJECT subnr=\"33\" objectnr=\"12\" type=\"byte\" unit=\"none\"><names><name language=\"uk\" name=\"Unit\"/></names>" +
                "<choices defaultValue=\"2\"><names><name language=\"uk\" name=\"Unit\"/></names><choice value=\"1\"><name language=\"uk\" name=\"m3/s\"/></choice><choice value=\"2\"><name language=\"uk\" name=\"l/s\"/></choice></choices>" +
                "<extraInfo/></SINGLE_CHOICE_OBJECT></group></converter>" +
                "<converter vtype=\"VTST_FULLLIST\"><group groupId=\"F1\"><names><name language=\"uk\" name=\"Limits\"/></names>" +
                "<DOUBLE_VALUE_OBJECT subnr=\"20\" objectnr=\"1\" type=\"float\" unit=\"none\"><compare value=\"lessThan\"/>" +
                "<names><name language=\"uk\" name=\"Low\"/></names><value defaultValue=\"0.1\"/><extraInfo/>" +
                "<names><name language=\"uk\" name=\"High\"/></names><value defaultValue=\"0.9\"/><extraInfo/></DOUBLE_VALUE_OBJECT></group></converter></converters>");
            return new Decoder();
        }

        [Fact]
        public void SetDatasetReadsTheConverterDescription()
        {
            Decoder decoder = NewDecoder();

            Ui.Run(() => Assert.True(decoder.SetDataset("VTST0000000000400", "1.2.3", ""), decoder.LastError));

            Assert.Equal("VTST-config-V1.2.3_1_0.xml", decoder.GdcXmlFileName);
            // A key is the prefix, then subnr, objectnr and a one-based index, joined by
            // underscores. For example, prefix GDC_1_ with subnr 33 and objectnr 12 gives
            // GDC_1_33_12_1. The double-value object with subnr 20 and objectnr 1 yields
            // GDC_1_20_1_1 for Low (default 0.1) and GDC_1_20_1_2 for High (default 0.9).
            Decoder.XmlGdcObjectSingleChoice unit = (Decoder.XmlGdcObjectSingleChoice)decoder.GetGdcObject("GDC_1_33_12_1", true);
            Assert.Equal("Unit", unit.Name("uk"));
            Assert.Equal("l/s", unit.Value["2"].Name("uk"));
            Assert.Equal(2, unit.Value.Count);
            Assert.Equal(new[] { "GDC_1_10_5_1", "GDC_1_33_12_1", "GDC_1_20_1_1", "GDC_1_20_1_2" }, decoder.GetAllObjects());
            Assert.Equal("1.5", decoder.GetDefaultValue("GDC_1_10_5_1"));
            Assert.Equal("0.9", decoder.GetDefaultValue("GDC_1_20_1_2"));
            Assert.Equal("0.1", decoder.GetDefaultValue("GDC_1_20_1_1"));
            Assert.True(decoder.GetGdcObject("GDC_1_10_5_1", true).VisibleInUserInterface);

            Ui.Run(() => Assert.True(decoder.SetDataset("VTST0000000000600", "1.2.3", ""), decoder.LastError));
            Assert.False(decoder.GetGdcObject("GDC_1_10_5_1", true).VisibleInUserInterface);
        }

        [Fact]
        public void SetDatasetReadsTheFilesAgainAfterAFailure()
        {
            Decoder decoder = NewDecoder();
            string specifics = File.ReadAllText("gdc/gdcConverterSpecificsWithQuickSetup.xml");

            // The unclosed root element makes the description unreadable. The second call must
            // fail as well, rather than reuse anything from the first attempt.
            File.WriteAllText("gdc/VTST-config-V1.2.3_1_0.xml", "<converters>");
            Ui.Run(() => Assert.False(decoder.SetDataset("VTST0000000000400", "1.2.3", "")));
            Ui.Run(() => Assert.False(decoder.SetDataset("VTST0000000000400", "1.2.3", "")));

            decoder = NewDecoder();
            File.Delete("gdc/gdcConverterSpecificsWithQuickSetup.xml");
            Ui.Reply(DialogResult.OK);
            // The specifics file comes back only inside this handler, which also answers its form
            // with Yes. SetDataset still succeeds afterwards, so it reads the file again after
            // that form. Ui.Last must show the form was asked as a question.
            Ui.Answer(f => { File.WriteAllText("gdc/gdcConverterSpecificsWithQuickSetup.xml", specifics); f.DialogResult = DialogResult.Yes; });
            Ui.Run(() => Assert.True(decoder.SetDataset("VTST0000000000400", "1.2.3", ""), decoder.LastError));
            Assert.StartsWith("Question: ", Ui.Last);
        }

        [Fact]
        public void AMalformedDatasetVersionIsRefused()
        {
            Decoder decoder = NewDecoder();

            // Dashes instead of points are refused with this exact LastError text.
            Assert.False(decoder.SetDataset("VTST0000000000400", "1-2-3", ""));
            Assert.Equal("dataSetVersion should have format x.y.z", decoder.LastError);
        }
    }
}
