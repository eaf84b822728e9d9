/*
 * Stores per-application settings as registry values under
 * HKEY_LOCAL_MACHINE\Software\Renvirio\KangoCalibrationSoftware2\<application name>. Every value
 * is written as a string and converted back to bool or int on read. Failures never throw: setters
 * return false, and getters fall back to the given default or an empty string.
 */
using System;
using Microsoft.Win32;

namespace Renvirio.Jaldeto.Common.Bu.Configuration
{
    public class Settings
    {
        #region Private Members
        String appName = "";
        #endregion

        public Settings(String applicationName)
        {
            appName = applicationName;
        }

        #region Public Functions
        public bool SetProperty(String name, String value)
        {
            bool result;
            try
            {
                // Registry.SetValue creates the key when it is missing; any failure, such as
                // denied write access to HKEY_LOCAL_MACHINE, makes the method return false.
                Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\Renvirio\\KangoCalibrationSoftware2\\" + appName, name, value);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public String GetProperty(String name, String defaultValue)
        {
            String result;
            try
            {
                // GetValue returns null when the key does not exist, so ToString throws and the
                // catch returns defaultValue; a missing value under an existing key returns
                // defaultValue directly.
                result = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Renvirio\\KangoCalibrationSoftware2\\" + appName, name, defaultValue).ToString();
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }

        public bool SetBoolean(String name, bool value)
        {
            String stringValue;
            if (value)
            {
                stringValue = "true";
            }
            else
            {
                stringValue = "false";
            }
            return (SetProperty(name, stringValue));
        }

        public bool GetBoolean(String name, bool defaultValue)
        {
            bool result;
            String value = GetProperty(name, "");
            // A stored empty string counts as missing and gives defaultValue. Otherwise "true" in
            // any case, or "1", gives true and every other text gives false; "yes" gives false.
            if (value.Equals(""))
            {
                result = defaultValue;
            }
            else if ((value.ToLower().Equals("true")) || (value.Equals("1")))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool SetInteger(String name, int value)
        {
            return SetProperty(name, value.ToString());
        }

        public int GetInteger(String name, int defaultValue)
        {
            int result;
            String value = GetProperty(name, "");
            if (value.Equals(""))
            {
                result = defaultValue;
            }
            else
            {
                result = 0;
                // Unparsable text such as 12a, or a number beyond the int range, falls back to
                // defaultValue instead of the 0 that TryParse leaves.
                if (!int.TryParse(value, out result))
                {
                    result = defaultValue;
                }
            }
            return result;
        }

        //Read and write settings in the registry
        public string this[string name]
        {
            // Reads return an empty string for a missing name; writes discard SetProperty's
            // success flag, so the caller cannot tell whether the write succeeded.
            get { return GetProperty(name, ""); }
            set { SetProperty(name, value); }
        }
        #endregion
    }
}
