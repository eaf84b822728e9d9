/*
 * Tests the configuration Reader and Settings. The first test builds a fresh working directory
 * through Files and reads both common and "App" properties from it. The second test checks that a
 * directory without configuration files fails to parse and raises a single error message. The
 * third test checks that values set through one Settings instance are read back by a second
 * instance with the same name, and that names never set give the caller's default.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Renvirio.Jaldeto.Common.Bu.Configuration;
using Xunit;

namespace ImoMonitor.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ReaderReadsCommonAndApplicationPropertiesFromTheWorkingDirectory()
        {
            string dir = Files.Configuration(Ui.NewDir(), Files.Properties("UiLanguage", "uk", "LocalisationPath", "lang", "Ratio", "2.5", "Count", "42"),
                Files.Properties("Mode", "fast"));
            // This overwrites the empty globalconfiguration.xml that Files.Configuration wrote.
            // Its "global" section gives UiLanguage as "nl", while the common section of
            // universalconfiguration.xml says "uk". The assertion at 312 expects "nl", so the
            // global file wins.
            File.WriteAllText(Path.Combine(dir, "globalconfiguration.xml"),
                "<configuration><exe name=\"global\">" + Files.Properties("UiLanguage", "nl") + "</exe></configuration>");
            Directory.SetCurrentDirectory(dir);
            List<string> errors = new List<string>();

            Reader reader = new Reader("App");
            reader.ExceptionHandler += (sender, e) => errors.Add(e.Message);

            Assert.False(reader.Error);
            Assert.Equal("nl", reader.GetCommonProperty("UiLanguage"));
            Assert.Equal("fast", reader.GetProperty("Mode"));
            Assert.Equal("lang\\", reader.GetCommonPath("LocalisationPath"));
            Assert.Equal(42, reader.GetCommonInt32("Count"));
            // The culture is switched to German, where the comma is the decimal separator, only
            // after the Reader has been built. The expected 2.5 therefore holds only if
            // GetCommonDouble reads "2.5" with a point at call time.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(2.5, (double)reader.GetCommonDouble("Ratio"));
            Assert.Empty(errors);

            // A missing property gives the empty string rather than throwing, and reports exactly
            // one message through ExceptionHandler.
            Assert.Equal("", reader.GetProperty("Missing"));
            Assert.Equal(new[] { "Configuration property Missing not found" }, errors);
        }

        [Fact]
        public void AMissingConfigurationFileIsAnError()
        {
            Directory.SetCurrentDirectory(Ui.NewDir());
            Reader reader = new Reader();
            List<string> errors = new List<string>();
            reader.ExceptionHandler += (sender, e) => errors.Add(e.Message);

            Assert.False(reader.Parse("App", true));
            Assert.True(reader.Error);
            Assert.Contains("universalconfiguration.xml", Assert.Single(errors));
        }

        [Fact]
        public void SettingsKeepValuesInTheRegistry()
        {
            Settings settings = new Settings("ImoMonitorTests");
            Assert.True(settings.SetProperty("Name", "ImoMeas"));
            settings.SetBoolean("Manual", true);
            settings.SetInteger("Samples", 5000);

            Settings again = new Settings("ImoMonitorTests");
            Assert.Equal("ImoMeas", again.GetProperty("Name", "x"));
            Assert.True(again.GetBoolean("Manual", false));
            Assert.Equal(5000, again.GetInteger("Samples", 0));
            Assert.Equal("dflt", again.GetProperty("NeverSet", "dflt"));
            Assert.Equal(7, again.GetInteger("NeverSet", 7));
        }
    }
}
