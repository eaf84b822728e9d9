/*
 * Loads one XML configuration file into two name/value tables. Properties inside an exe element
 * named GLOBAL or COMMON go to the common table. Properties inside the exe element whose name
 * matches the application name go to the application table. Names are uppercased when stored and
 * when looked up, so matching ignores case. Parse must run before the getters, which otherwise
 * search empty tables and return the NotFound sentinel. Read failures are passed to the owning
 * Reader's Exception method instead of being thrown.
 */
namespace Renvirio.Jaldeto.Common.Bu.Configuration
{
	using System;
    using System.Xml;
    using System.Collections.Generic;
	

	internal class FileReader
	{
        private string configFileName;
        private string applicationName;
        private Dictionary<string, string> commonProperties;
        private Dictionary<string, string> applicationProperties;
        private Reader reader = null;
        /// <summary>
        /// Sentinel the getters return for a missing name; Reader compares each lookup against it
        /// to decide whether to fall through to the next file.
        /// </summary>
        public string NotFound = "@NOTFOUND@";

        public FileReader(string fileName, string appName)
        {
            configFileName = fileName;
            // Uppercased once here so it can be compared with the uppercased name attribute of
            // each exe element.
            applicationName = appName.ToUpper();
            commonProperties = new Dictionary<string, string>();
            applicationProperties = new Dictionary<string, string>();
        }

        public bool Parse(bool showError, Reader reader)
        {
            this.reader = reader;
            bool result = true;
            XmlTextReader xmlReader = null;
            bool commonSection = false;
            bool applicationSection = false;
            string propertyName;
            string propertyValue;
            try
            {
                xmlReader = new XmlTextReader(configFileName);
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // GetAttribute returns null when there is no name attribute, so
                            // ToUpper throws and the catch uses an empty name; such an element
                            // cannot open a section.
                            try { propertyName = xmlReader.GetAttribute("name").ToUpper(); }
                            catch { propertyName = ""; }
                            
                            if ((xmlReader.Name.ToUpper() == "EXE") && ((propertyName == "GLOBAL") || (propertyName == "COMMON")))
                                commonSection = true;
                            else if ((xmlReader.Name.ToUpper() == "EXE") && (propertyName == applicationName))
                                applicationSection = true;

                            else if (((commonSection) || (applicationSection)) && (xmlReader.Name.ToUpper() == "PROPERTY"))
                            {
                                try { propertyValue = xmlReader.GetAttribute("value"); }
                                catch { propertyValue = ""; }

                                if (commonSection)
                                {    
                                    // Dictionary.Add throws on a repeated name and the empty catch
                                    // ignores it, so the first value for a name is kept. If both
                                    // sections are open, the property goes only to the common
                                    // table.
                                    try { commonProperties.Add(propertyName.ToUpper(), propertyValue); }
                                    catch { }
                                }
                                else if (applicationSection)
                                {
                                    try { applicationProperties.Add(propertyName.ToUpper(), propertyValue); }
                                    catch { }
                                }
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Closing any exe element ends both sections, so properties after it
                            // are ignored until the next matching exe element starts.
                            if (xmlReader.Name.ToUpper() == "EXE")
                            {
                                commonSection = false;
                                applicationSection = false;
                            }
                            break;
                    }                        
                }
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    reader.Exception("Can not read configuration file " + configFileName, ex);
                }
                // showError only controls whether the failure is reported; Parse returns false
                // either way, and entries read before the failure stay in the tables.
                result = false;
            }
            finally 
            { 
                if (xmlReader != null) xmlReader.Close(); 
            }
            return result;
        }

        public string GetProperty(string propertyName)
        {
            // A missing name raises KeyNotFoundException and a null name fails in ToUpper; both
            // end in the NotFound sentinel.
            try { return applicationProperties[propertyName.ToUpper()]; }
            catch { return NotFound; }
        }
    
        public string GetCommonProperty(string propertyName)
        {
            try { return commonProperties[propertyName.ToUpper()]; }
            catch { return NotFound; }
        }
    }
}
