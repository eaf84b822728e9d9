using System;
using System.IO;
using System.Linq;

namespace ImoMonitor.Tests
{
    /// <summary>Working directories with the files that the code under test reads from them.</summary>
    public static class Files
    {
        /// <summary>A new working directory with the data files that the build puts beside ImoMonitor.exe.</summary>
        public static string ProgramDir()
        {
            string dir = Ui.NewDir();
            // Only the top level of the test output directory is copied, leaving out binaries,
            // symbols and .config and .json files; subdirectories are not copied.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => !new[] { ".dll", ".pdb", ".exe", ".config", ".json" }.Contains(Path.GetExtension(f))))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            // This sets the working directory for the whole process; the code under test reads the
            // data files relative to it.
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        /// <summary>Writes the configuration files that Configuration.Reader reads from the working directory.</summary>
        public static string Configuration(string dir, string common, string application)
        {
            File.WriteAllText(Path.Combine(dir, "universalconfiguration.xml"),
                "<configuration><exe name=\"common\">" + common + "</exe><exe name=\"App\">" + application + "</exe></configuration>");
            File.WriteAllText(Path.Combine(dir, "globalconfiguration.xml"), "<configuration/>");
            return dir;
        }

        public static string Properties(params string[] nameValues)
        {
            // Takes name/value pairs: ("Mode", "fast") gives <property name="Mode" value="fast"/>.
            // An odd last argument is dropped, since Length / 2 rounds down.
            return string.Concat(Enumerable.Range(0, nameValues.Length / 2).Select(i => "<property name=\"" + nameValues[2 * i] + "\" value=\"" + nameValues[2 * i + 1] + "\"/>"));
        }
    }
}
