/*
 * Keeps application settings as name/value string pairs in memory, loaded from and saved back to
 * an XML file with an ApplicationSettings root holding ApplicationSetting elements. Load records
 * the path and replaces the dictionary's contents, and the parameterless Save writes back to that
 * recorded path, so Load must run first. Get and Set work only on the in-memory dictionary, and
 * nothing reaches disk until a Save call.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace ZenlaLor
{
    class ApplicationSettings
    {

        private Dictionary<string, string> m_dictAppSettings = new Dictionary<string, string>();      // Dictionary of Parameters
        private string m_strFilePath;

        public void Load(string strFilePath)
        {
            // The path is stored before the existence check, so a later Save() targets it even if
            // this load fails.
            m_strFilePath = strFilePath;

            if (!File.Exists(strFilePath))
            {
                throw new Exception("Application settings file \"" + strFilePath + "\" does not exist!");
            }

            // The dictionary is cleared only after the file is known to exist, so a missing file
            // leaves earlier settings in place. A parse error part-way through leaves only the
            // entries read so far.
            m_dictAppSettings.Clear();

            // parse xml input 
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(strFilePath);
                XmlNode xmlnodeCur = xmldoc.DocumentElement;

                if (xmlnodeCur.Name != "ApplicationSettings")
                {
                    throw new Exception("Unknown root element <" + xmlnodeCur.Name + "> in file \"" + strFilePath + "\"");
                }

                string strSettingName = null;
                string strSettingValue = null;

                XmlNode xmlnodeIterator = xmlnodeCur.FirstChild;
                XmlAttribute xmlattrib = null;

                // Any child node that is not an ApplicationSetting element, including an XML
                // comment, ends the load with an exception.
                while (xmlnodeIterator != null)
                {
                    if (xmlnodeIterator.Name == "ApplicationSetting")
                    {
                        xmlattrib = xmlnodeIterator.Attributes["Name"];
                        strSettingName = xmlattrib.Value;

                        xmlattrib = xmlnodeIterator.Attributes["Value"];
                        // A missing Value attribute is stored as null, which GetApplicationSetting
                        // then reports as absent.
                        if (xmlattrib != null)
                            strSettingValue = xmlattrib.Value;
                        else
                            strSettingValue = null;

                        // ReSharper disable once AssignNullToNotNullAttribute
                        m_dictAppSettings.Add(strSettingName, strSettingValue);

                    }
                    else
                    {
                        throw new Exception("Unknown element <" + xmlnodeIterator.Name + "> in ApplicationSettings file \"" + strFilePath + "\"");
                    }

                    xmlnodeIterator = xmlnodeIterator.NextSibling;
                }

            }
            catch (Exception ex)
            {
                // The file path is prepended to every parse, format and duplicate-name error. Only
                // the message of the caught exception is carried over.
                throw new Exception("Exception when trying to load application settings file \"" + strFilePath + "\": " + ex.Message);
            }

        }

        public void Save(string strFilePath)
        {
            XmlDocument xmldoc = new XmlDocument();

            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement xmlElemSettings = xmldoc.CreateElement("ApplicationSettings");
            // Because there is no document element yet, the declaration ends up as the first node,
            // ahead of the root appended next.
            xmldoc.InsertBefore(xmldecl, xmldoc.DocumentElement);
            xmldoc.AppendChild(xmlElemSettings);

            XmlElement xmlElemSetting = null;
            XmlAttribute xmlattrib = null;

            foreach (KeyValuePair<string, string> kvp in m_dictAppSettings)
            {
                xmlElemSetting = xmldoc.CreateElement("ApplicationSetting");

                xmlattrib = xmldoc.CreateAttribute("Name");
                xmlattrib.Value = kvp.Key;
                xmlElemSetting.Attributes.Append(xmlattrib);

                xmlattrib = xmldoc.CreateAttribute("Value");
                xmlattrib.Value = kvp.Value;
                xmlElemSetting.Attributes.Append(xmlattrib);

                xmlElemSettings.AppendChild(xmlElemSetting);

            }

            xmldoc.Save(strFilePath);
        }

        /// <summary>
        /// Reuses the path recorded by Load, and throws if Load was never called.
        /// </summary>
        public void Save()
        {
            if (m_strFilePath == null)
            {
                throw new Exception("No path provided to ApplicationSettings.Save.");
            }

            Save(m_strFilePath);
        }

        public string GetApplicationSetting(string strSettingName)
        {
            if (m_dictAppSettings.ContainsKey(strSettingName) == false)
            {

                // Setting name not found; return null
                return null;
            }
            else
            {
                string strSetting = m_dictAppSettings[strSettingName];
                // Whitespace-only values count as empty: "  " returns null, but " x " is returned
                // untrimmed as " x ".
                if (strSetting == null || strSetting.Trim() == "")
                {
                    // Setting is null or empty; return null
                    return null;
                }
                else
                {
                    return strSetting;
                }

            }

        }

        public void SetApplicationSetting(string strSettingName, string strSettingValue)
        {

            // An existing name is overwritten even with null or "", which later reads as null. A
            // new name is added only when the value is non-empty, so setting "" for an unknown
            // name stores nothing.
            if (m_dictAppSettings.ContainsKey(strSettingName))
                m_dictAppSettings[strSettingName] = strSettingValue;
            else
            {
                if (!string.IsNullOrEmpty(strSettingValue))
                    m_dictAppSettings.Add(strSettingName, strSettingValue);
            }
        }

    }
}
