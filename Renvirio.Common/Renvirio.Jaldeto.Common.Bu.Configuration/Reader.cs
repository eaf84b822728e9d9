/*
 * Resolves configuration values for the running application by reading up to four XML files
 * through FileReader. A lookup is answered from the most specific file that defines the name, in
 * this order: the per-USB-key file, the per-machine system file, globalconfiguration.xml, then
 * universalconfiguration.xml. Parse finds the folder from the registry or next to the executable,
 * loads the files in that order and creates the IoMutex that every getter locks, so Parse must run
 * before any getter. Getters report problems through the ExceptionHandler event and return a typed
 * default. The class also compares build numbers against a setting and a version file on the
 * update server, and launches installer scripts from there.
 */
namespace Renvirio.Jaldeto.Common.Bu.Configuration
{
	using System;
    using System.IO;
    using Microsoft.Win32;
    using System.Xml;
    using System.Text;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Renvirio.Common.Bu.DraneVo;

	/// <summary>
	/// This class reads the configuration files which must be placed in the configuration folder
	/// inside the download path.
	/// </summary>
	public class Reader
	{
        /// <summary>
        /// Subscribers receive every problem passed to the Exception overloads, with
        /// "Configuration" as sender; with no subscriber, problems are dropped silently.
        /// </summary>
        public delegate void ExceptionDelegate(String sender, ExceptionEventArgs e);
        public event ExceptionDelegate ExceptionHandler;

        #region Private Members
        private String configurationPath;
        private String serverName;
        private String serverIp;
        private FileReader universalConfiguration;
        private FileReader globalConfiguration;
        private FileReader systemConfiguration;
        private FileReader keyConfiguration;
        private string versionXml;
        private string AppName 
        {
            get
            {
                return AppDomain.CurrentDomain.FriendlyName;
            }
        }
        /// <summary>
        /// Filled from the server's version file by ReadVersionXml; stays 0 when that file cannot
        /// be read, which IsUpdateRequested treats as no newer release.
        /// </summary>
        private int releaseBuild = 0;
        private int requiredBuild = 0;
        private int serverBuild = 0;
        /// <summary>
        /// Set when a required file fails to parse; while it is true, every lookup returns an empty
        /// string without consulting the files.
        /// </summary>
        private bool configurationError;
        /// <summary>
        /// Created only by Parse and locked by every getter, so Parse must have run first.
        /// </summary>
        private IoMutex mutex;
        #endregion

        #region Public Members
        public String ServerName
        {
            get { return serverName; }
        }

        public String ServerIp
        {
            get { return serverIp; }
        }

        public String ConfigurationPath
        {
            get { return configurationPath; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructors
        /// </summary>
        public Reader()
		{
            //Do nothing. Calling Parse afterwards is required.
        }

        /// <summary>
        /// Parses at once and reports errors; a constructor cannot return Parse's result, so
        /// callers check Error afterwards.
        /// </summary>
        public Reader(String applicationName)
        {
            Parse(applicationName, true);
        }

	    public Reader(String applicationName, bool showError)
		{
            Parse(applicationName, showError);
        }

        /// <summary>
        /// usbKey selects keyconfiguration_&lt;usbKey&gt;.xml; the overloads without it pass 0 and
        /// so look for keyconfiguration_0.xml.
        /// </summary>
        public Reader(String applicationName, bool showError, UInt32 usbKey)
        {
            Parse(applicationName, showError, usbKey);
        }
        #endregion

        #region Private Functions

        #endregion

        #region Public Functions
        public bool Parse(String applicationName)
        {
            return Parse(applicationName, true, 0);
        }

        public bool Parse(String applicationName, bool showError)
        {
            return Parse(applicationName, showError, 0);
        }

        public bool Parse(String applicationName, bool showError, UInt32 usbKey)
        {
            bool result = true;
            // A new mutex on each call replaces any earlier one. The UnLock after the catch is
            // reached both on success and after any caught exception.
            mutex = new IoMutex();
            mutex.Lock();
            try
            {
                NumberFormat.UseUSDecimalPoint();
                try
                {
                    // Registry.GetValue returns null when the key itself is missing, so ToString
                    // throws and the catch applies the same fallback as the default argument.
                    configurationPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Renvirio\\KangoCalibrationSoftware2\\GlobalConfiguration", "Path", "").ToString();
                }
                catch
                {
                    configurationPath = "";
                }
                try
                {
                    serverIp = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Renvirio\\KangoCalibrationSoftware2\\GlobalConfiguration", "ServerIp", "127.0.0.1").ToString();
                }
                catch
                {
                    serverIp = "127.0.0.1";
                }
                try
                {
                    serverName = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Renvirio\\KangoCalibrationSoftware2\\GlobalConfiguration", "ServerName", "localhost").ToString();
                }
                catch
                {
                    serverName = "localhost";
                }

                // An empty path means no registry setting, so a configuration folder beside the
                // executable is used: C:\Tools\app.exe gives C:\Tools\configuration\. A path from
                // the registry only gets a trailing backslash, so file names can be appended
                // directly.
                if (configurationPath.Length == 0)
                {
                    configurationPath = Application.ExecutablePath;
                    int index = configurationPath.LastIndexOf('\\');
                    if (index != -1)
                    {
                        configurationPath = configurationPath.Substring(0, index + 1) + "configuration\\";
                    }
                    else
                    {
                        configurationPath = "";
                    }
                }
                else if (!configurationPath.EndsWith("\\")) configurationPath += "\\";

                // UNC path of the version file on the server's shared folder, for example
                // \\srv\shared\setup.DotNet2.0\releaseversion.xml for serverIp srv; it is read
                // only later, by ReadVersionXml.
                versionXml = "\\\\" + serverIp + "\\shared\\setup.DotNet2.0\\releaseversion.xml";

                // The universal and global files are mandatory: a failure in either sets
                // configurationError, and every later file is skipped.
                universalConfiguration = new FileReader(configurationPath + "universalconfiguration.xml", applicationName);
                configurationError = !universalConfiguration.Parse(showError, this);
                if (!configurationError)
                {
                    globalConfiguration = new FileReader(configurationPath + "globalconfiguration.xml", applicationName);
                    configurationError = !globalConfiguration.Parse(showError, this);
                }

                if (!configurationError)
                {
                    // The machine-specific file is optional. Its FileReader is created even when
                    // the file is absent, so lookups against it find empty tables and return
                    // NotFound.
                    String systemFileName = configurationPath + "systemconfiguration_" + Environment.MachineName + ".xml";
                    systemConfiguration = new FileReader(systemFileName, applicationName);
                    if (File.Exists(systemFileName))
                    {
                        configurationError = !systemConfiguration.Parse(showError, this);
                    }
                }

                if (!configurationError)
                {
                    // Example: usbKey 1234 gives keyconfiguration_1234.xml in the configuration
                    // folder; a missing file is handled like the system file.
                    String keyFileName = configurationPath + "keyconfiguration_" + usbKey + ".xml";
                    keyConfiguration = new FileReader(keyFileName, applicationName);
                    if (File.Exists(keyFileName))
                    {
                        configurationError = !keyConfiguration.Parse(showError, this);
                    }
                }

                result = !configurationError;
            }
            catch (Exception ex)
            {
                result = false;
                // Only unexpected errors land here; file read errors were already reported by
                // FileReader according to showError, while this one is reported regardless of it.
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.Parse()", ex);
            }
            mutex.UnLock();
            return result;
        }

        /// <summary>
        /// True after a failed Parse; callers that used the parsing constructors read the outcome
        /// here.
        /// </summary>
        public bool Error { get { return configurationError; } }

        /// <summary>
        /// The function is called when an exception is handled in the Configuration-Reader.
        /// Provide an ExceptionHandler in your own code to receive
        /// detailed information about the exception occured.
        /// </summary>
        public void Exception(String message, Exception ex)
        {
            // A handler that throws is swallowed, so reporting can never break the lookup that
            // triggered it.
            try
            {
                if (ExceptionHandler != null)
                {
                    ExceptionHandler("Configuration", new ExceptionEventArgs(message, ex));
                }
            }
            catch { } //Eat it
        }

        public void Exception(String message)
        {
            try
            {
                if (ExceptionHandler != null)
                {
                    ExceptionHandler("Configuration", new ExceptionEventArgs(message));
                }
            }
            catch { } //Eat it
        }

        public void Exception(Exception ex)
        {
            try
            {
                if (ExceptionHandler != null)
                {
                    ExceptionHandler("Configuration", new ExceptionEventArgs(ex));
                }
            }
            catch { } //Eat it
        }
        #endregion

		#region ConfigurationsReader
        /// <summary>
        /// Applied to every looked-up value: $SERVER$ becomes the server IP, and $CONFIG$ becomes
        /// the configuration folder with its trailing backslash, so $CONFIG$limits.xml becomes
        /// C:\Tools\configuration\limits.xml. The NotFound sentinel contains neither token and
        /// passes through unchanged.
        /// </summary>
        private String ReplaceVariables(String value)
        {
            value = value.Replace("$SERVER$", serverIp);
            value = value.Replace("$CONFIG$", configurationPath);

            return value;
        }

        /// <summary>
        /// Searches the application sections from most to least specific (key, system, global,
        /// universal) and stops at the first file that has the name. It returns the sentinel when
        /// no file has the name, and an empty string when the configuration failed to load.
        /// </summary>
        private string GetPropertyInternal(String propertyName)
		{
            string value = "";
            if (!configurationError)
            {
                value = keyConfiguration.GetProperty(propertyName);
                if (value.Equals(keyConfiguration.NotFound))
                {
                    value = systemConfiguration.GetProperty(propertyName);
                    if (value.Equals(systemConfiguration.NotFound))
                    {
                        value = globalConfiguration.GetProperty(propertyName);
                        if (value.Equals(globalConfiguration.NotFound))
                            value = universalConfiguration.GetProperty(propertyName);
                    }
                }

                value = ReplaceVariables(value);
            }

            if (value == null)
            {
                value = systemConfiguration.NotFound;
            }
            return value;
        }

        /// <summary>
        /// Same layering as GetPropertyInternal, but it searches the GLOBAL/COMMON sections of each
        /// file.
        /// </summary>
        private String GetCommonPropertyInternal(String propertyName)
        {
            string value = "";
            if (!configurationError)
            {
                value = keyConfiguration.GetCommonProperty(propertyName);
                if (value.Equals(keyConfiguration.NotFound))
                {
                    value = systemConfiguration.GetCommonProperty(propertyName);
                    if (value.Equals(systemConfiguration.NotFound))
                    {
                        value = globalConfiguration.GetCommonProperty(propertyName);
                        if (value.Equals(globalConfiguration.NotFound))
                            value = universalConfiguration.GetCommonProperty(propertyName);
                    }
                }

                value = ReplaceVariables(value);
            }

            if (value == null)
            {
                value = systemConfiguration.NotFound;
            }
            return value;
        }

		/// <summary>
		/// Locks the mutex around the internal search and turns a missing name into a report plus
		/// an empty string. It returns null only when an exception occurs before a value is
		/// obtained.
		/// </summary>
		public String GetProperty(String propertyName)
		{
            String value = null;
            mutex.Lock();
            try
            {
                value = GetPropertyInternal(propertyName);
                if (value.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                    value = "";
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetProperty()", ex);
            }
            mutex.UnLock();
			return value;
		}

        public String GetCommonProperty(String propertyName)
        {
            String value = null;
            mutex.Lock();
            try
            {
                value = GetCommonPropertyInternal(propertyName);
                if (value.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                    value = "";
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonProperty()", ex);
            }
            mutex.UnLock();
            return value;
        }

        /// <summary>
        /// Only "1" or "true" in any case count as true. Anything else gives false without a
        /// not-found report, including the sentinel for a missing name and the empty string after a
        /// failed load.
        /// </summary>
        public bool GetBoolean(String propertyName)
		{
            bool value = false;
            mutex.Lock();
            try
            {
                String propertyValue = GetPropertyInternal(propertyName).ToLower();
                if ((propertyValue.Equals("1")) || (propertyValue.Equals("true")))
                {
                    value = true;
                }
                else
                {
                    value = false;
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetBoolean()", ex);
            }
            mutex.UnLock();
            return value;
		}

        public bool GetCommonBoolean(String propertyName)
        {
            bool value = false;
            mutex.Lock();
            try
            {
                String propertyValue = GetCommonPropertyInternal(propertyName).ToLower();
                if ((propertyValue.Equals("1")) || (propertyValue.Equals("true")))
                {
                    value = true;
                }
                else
                {
                    value = false;
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonBoolean()", ex);
            }
            mutex.UnLock();
            return value;
        }

        /// <summary>
        /// Splits on semicolons and keeps empty entries: a;b;;c gives four items, the third empty.
        /// A missing name yields a single item holding the sentinel, and a failed load yields a
        /// single empty item.
        /// </summary>
        public String[] GetList(String propertyName)
        {
            String[] list = new String[0];
            char[] delimiter = new char[] {';'};
            mutex.Lock();
            try
            {
                String property = GetPropertyInternal(propertyName);
                list = property.Split(delimiter);
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonList()", ex);
            }
            mutex.UnLock();
            return list;
        }

        public String[] GetCommonList(String propertyName)
        {
            String[] list = new String[0];
            char[] delimiter = new char[] { ';' };
            mutex.Lock();
            try
            {
                String property = GetCommonPropertyInternal(propertyName);
                list = property.Split(delimiter);
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonList()", ex);
            }
            mutex.UnLock();
            return list;
        }

        /// <summary>
        /// Returns -1 only for an empty value or an exception. int.TryParse sets result to 0 when
        /// it fails, so a non-numeric value returns 0 with an "is not a valid integer" report. This
        /// includes the sentinel for a missing name.
        /// </summary>
        public Int32 GetInt32(String propertyName)
		{
            Int32 result = -1;
            mutex.Lock();
            try
            {
                String s = GetPropertyInternal(propertyName);
                // Empty means the configuration failed to load or the property is set to an empty
                // value.
                if (s.Length == 0)
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!int.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid integer");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetInt32()", ex);
            }
            mutex.UnLock();
            return result;
		}

        public Int32 GetCommonInt32(String propertyName)
        {
            Int32 result = -1;
            mutex.Lock();
            try
            {
                String s = GetCommonPropertyInternal(propertyName);
                if (s.Length == 0)
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!int.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid integer");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonInt32()", ex);
            }
            mutex.UnLock();
            return result;
        }

        /// <summary>
        /// Same scheme as GetInt32; a number outside -32768..32767 also fails TryParse and returns
        /// 0.
        /// </summary>
        public Int16 GetInt16(String propertyName)
		{
            Int16 result = -1;
            mutex.Lock();
            try
            {
                String s = GetPropertyInternal(propertyName);
                if (s.Length == 0)
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Int16.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid integer");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetInt16()", ex);
            }
            mutex.UnLock();
            return result;
		}

        public Int16 GetCommonInt16(String propertyName)
        {
            Int16 result = -1;
            mutex.Lock();
            try
            {
                String s = GetCommonPropertyInternal(propertyName);
                // This tests the sentinel, so a missing name is reported as not found and returns
                // -1, while an empty value fails TryParse and returns 0.
                if (s.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Int16.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid integer");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonInt16()", ex);
            }
            mutex.UnLock();
            return result;
        }

        /// <summary>
        /// The sentinel is tested before parsing, so a missing name leaves NaN as the result;
        /// parsing the text is left to the DraneVo Double type.
        /// </summary>
        public Renvirio.Common.Bu.DraneVo.Double GetDouble(String propertyName)
		{
            Renvirio.Common.Bu.DraneVo.Double result = double.NaN;
            mutex.Lock();
            try
            {
                String s = GetPropertyInternal(propertyName);
                if (s.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Renvirio.Common.Bu.DraneVo.Double.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid float");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetDouble()", ex);
            }
            mutex.UnLock();
            return result;
		}

        public Renvirio.Common.Bu.DraneVo.Double GetCommonDouble(String propertyName)
        {
            Renvirio.Common.Bu.DraneVo.Double result = double.NaN;
            mutex.Lock();
            try
            {
                String s = GetCommonPropertyInternal(propertyName);
                if (s.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Renvirio.Common.Bu.DraneVo.Double.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid float");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonDouble()", ex);
            }
            mutex.UnLock();
            return result;
        }

        /// <summary>
        /// Same pattern as GetDouble, with -1 as the value kept when the name is missing.
        /// </summary>
        public Renvirio.Common.Bu.DraneVo.Single GetSingle(String propertyName)
		{
            Renvirio.Common.Bu.DraneVo.Single result = -1f;
            mutex.Lock();
            try
            {
                String s = GetPropertyInternal(propertyName);
                if (s.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Renvirio.Common.Bu.DraneVo.Single.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid float");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetSingle()", ex);
            }
            mutex.UnLock();
            return result;
		}

        public Renvirio.Common.Bu.DraneVo.Single GetCommonSingle(String propertyName)
        {
            Renvirio.Common.Bu.DraneVo.Single result = -1f;
            mutex.Lock();
            try
            {
                String s = GetCommonPropertyInternal(propertyName);
                if (s.Equals(systemConfiguration.NotFound))
                {
                    Exception("Configuration property " + propertyName + " not found");
                }
                else if (!Renvirio.Common.Bu.DraneVo.Single.TryParse(s, out result))
                {
                    Exception("Configuration property " + propertyName + " is not a valid float");
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonSingle()", ex);
            }
            mutex.UnLock();
            return result;
        }

        public String GetPath(String propertyName)
        {
            String path = null;
            mutex.Lock();
            try
            {
                path = GetPropertyInternal(propertyName);
                if (path.Length > 0)
                {
                    if (!path.EndsWith("\\")) 
                        path += "\\";
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetPath()", ex);
            }
            mutex.UnLock();
            return path;
        }

        public String GetCommonPath(String propertyName)
        {
            String path = null;
            mutex.Lock();
            try
            {
                path = GetCommonPropertyInternal(propertyName);
                if (path.Length > 0)
                {
                    if (!path.EndsWith("\\"))
                        path += "\\";
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.GetCommonPath()", ex);
            }
            mutex.UnLock();
            return path;
        }

        private void CreateBuildFile(String applicationVersion)
        {
            try
            {
                Version v = new Version(applicationVersion);

                // LogPath is read from the common sections, and GetCommonPath has already given it
                // a trailing backslash.
                String dir = GetCommonPath("LogPath") + "Builds\\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                String fileName = dir + "GlobalCBM_" + Environment.MachineName + "_" + v.Build + ".xml";
                if (!File.Exists(fileName))
                {
                    try
                    {
                        // Removes this machine's files for earlier builds before the new one is
                        // written, so one file per machine is kept when the deletes succeed.
                        String[] files = Directory.GetFiles(dir, "GlobalCBM_" + Environment.MachineName + "*.xml");
                        foreach (String file in files)
                        {
                            File.Delete(file);
                        }
                    }
                    catch { }

                    // Encoding.Default is the system's ANSI code page; the document has a build
                    // root with the build number, full version, user name and OS version.
                    XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.Default);
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("build");
                    writer.WriteElementString("buildnumber", XmlConvert.ToString(v.Build));
                    writer.WriteElementString("fullversion", applicationVersion);
                    writer.WriteElementString("user", Environment.UserName);
                    writer.WriteElementString("os", Environment.OSVersion.ToString());
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                Exception("Error in Renvirio.Jaldeto.Common.Bu.Configuration.Reader.CreateBuildFile()", ex);
            }
        }

        public bool IsUpdateRequired(String applicationVersion)
        {
            Version v = new Version(applicationVersion);
            bool result = false;
            // A missing setting reads as 0 and an empty one as -1, and neither exceeds a build of
            // 0 or more. A version string that Version cannot parse throws out of this method.
            int reqBuild = GetCommonInt32("RequiredBuild");       
            if (reqBuild > v.Build)
            {
                MessageBox.Show("This software needs a required update. The update procedure will be started", "Kango Calibration Software", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                StartUpdateRequiredBuild(reqBuild);
                result = true;
            }
            else
            {
                CreateBuildFile(applicationVersion);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reads the server's version file on each call and offers an update when its ReleaseBuild
        /// exceeds the running build. It returns true only when the user answers Yes and does not
        /// start the update itself. If the file cannot be read, releaseBuild keeps its previous
        /// value (initially 0) and the up-to-date message is shown.
        /// </summary>
        public bool IsUpdateRequested(String applicationVersion)
        {
            Version v = new Version(applicationVersion);
            bool result = false;
            ReadVersionXml();

            if (releaseBuild > v.Build)
            {
                DialogResult r = MessageBox.Show("An update of the software is available. Do you want to update?", "Kango Calibration Software", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (r == DialogResult.Yes)
                {
                    result = true;
                }
            }
            else
            {
                MessageBox.Show("The latest version is already installed", "Kango Calibration Software", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return result;
        }

        /// <summary>
        /// Launches a script from the server's shared setup folder without waiting for it; a
        /// failure to start is shown in an error box instead of being thrown.
        /// </summary>
        public void StartUpdate()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "\\\\" + serverIp + "\\shared\\setup.DotNet2.0\\checkupdate.vbs";
                p.StartInfo.Arguments = "";
                p.Start();
            }
            catch
            {
                MessageBox.Show("The update procedure could not be started", "Kango Calibration Software", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void StartUpdateDeveloperBuild()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "\\\\" + serverIp + "\\shared\\setup.DotNet2.0\\installdeveloper.vbs";
                p.StartInfo.Arguments = "";
                p.Start();
            }
            catch
            {
                MessageBox.Show("The update procedure could not be started", "Kango Calibration Software", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void StartUpdateRequiredBuild(int buildNumber)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "\\\\" + serverIp + "\\shared\\setup.DotNet2.0\\installversion.vbs";
                // The required build number is the script's only argument, as text.
                p.StartInfo.Arguments = buildNumber.ToString();
                p.Start();
            }
            catch
            {
                MessageBox.Show("The update procedure could not be started", "Kango Calibration Software", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the buildnumber attributes of the root's ReleaseBuild, RequiredBuild and
        /// ServerBuild children; other elements, and elements without the attribute, are skipped.
        /// Any failure, such as an unreachable share or a non-numeric number, ends the read
        /// silently. Fields already set in this pass stay updated and the rest keep their old
        /// values.
        /// </summary>
        private void ReadVersionXml()
        { 
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs or entities in the server file are not fetched.
            doc.XmlResolver = null;

            try
            {
                doc.Load(versionXml);

                XmlNode root = doc.DocumentElement;

                foreach (XmlNode element in root.ChildNodes)
                {
                    XmlNode attribute = null;
                    switch (element.Name)
                    {
                        case "ReleaseBuild":
                            attribute = element.Attributes.GetNamedItem("buildnumber");
                            if (attribute != null)
                            {
                                releaseBuild = Convert.ToInt32(attribute.Value);
                            }
                            break;
                        case "RequiredBuild":
                            attribute = element.Attributes.GetNamedItem("buildnumber");
                            if (attribute != null)
                            {
                                requiredBuild = Convert.ToInt32(attribute.Value);
                            }
                            break;
                        case "ServerBuild":
                            attribute = element.Attributes.GetNamedItem("buildnumber");
                            if (attribute != null)
                            {
                                serverBuild = Convert.ToInt32(attribute.Value);
                            }
                            break;
                    }
                }
            }
            catch { }
        }

		#endregion	
    }
}
