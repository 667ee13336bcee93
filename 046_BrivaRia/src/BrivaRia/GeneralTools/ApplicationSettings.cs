/*
 * Loads a flat list of settings from an XML file whose root element is ApplicationSettings and
 * whose children are all Property elements, each with a name attribute and an optional value
 * attribute. The settings are kept in an in-memory dictionary and written back in the same shape.
 * Load remembers the path so that the parameterless Save can rewrite the same file. Reads treat a
 * missing setting and a blank value alike and return null. SetApplicationSetting creates a new key
 * only when it is given a non-empty value.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

namespace BrivaRia.GeneralTools
{
    /// <summary>
    /// Contain key/value pairs from an application settings XML file to be used by the entire class library
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// Keys are setting names compared with the default case-sensitive string comparer; a value
        /// is null when its Property element had no value attribute.
        /// </summary>
        readonly private Dictionary<string, string> _Dictionary = new Dictionary<string, string>();
        /// <summary>
        /// Only Load sets this, and it does so even when the file turns out to be missing; the
        /// parameterless Save reads it.
        /// </summary>
        private string _FilePath;

        public void Load(string strFilePath)
        {
            _FilePath = strFilePath;
            // The existence check sits outside the try, so a missing file is reported with its own
            // message rather than the format-error wrapper, and the earlier contents survive
            // because Clear has not yet run.
            if (!File.Exists(strFilePath))
            {
                throw new Exception("File not found: " + strFilePath + ".");
            }
            // Clearing before parsing means a file that fails partway leaves only the Property
            // entries read before the failure.
            _Dictionary.Clear();
            try
            {
                XmlDocument oXmlDocument = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                oXmlDocument.XmlResolver = null;
                oXmlDocument.Load(strFilePath);
                XmlNode oNode_ApplicationSettings = oXmlDocument.DocumentElement;
                if (oNode_ApplicationSettings.Name != "ApplicationSettings")
                    throw new Exception("이 XML 파일의 형식이 Application Settings 용 파일과 맞지 않습니다. " + oNode_ApplicationSettings.Name + "\r\n" + strFilePath + "'");
                string name = null;
                string value = null;

                // Walks every child node, not just elements, so any child other than a Property
                // element, such as an XML comment, stops the load with an exception.
                for (XmlNode oNode_Property = oNode_ApplicationSettings.FirstChild; null != oNode_Property; oNode_Property = oNode_Property.NextSibling)
                {
                    XmlAttribute oProperty_Attribute = null;
                    if (oNode_Property.Name == "Property")
                    {
                        oProperty_Attribute = oNode_Property.Attributes["name"];
                        // A Property without a name attribute makes this dereference fail, and the
                        // catch below reports that as a format error.
                        name = oProperty_Attribute.Value;
                        value = null;
                        oProperty_Attribute = oNode_Property.Attributes["value"];
                        if (null != oProperty_Attribute)
                        {
                            value = oProperty_Attribute.Value;
                        }
                        // Add throws on a repeated name, so two Property elements with the same
                        // name also end in a format error.
                        _Dictionary.Add(name, value);
                    }
                    else
                    {
                        throw new Exception("이 XML 파일의 노드 형식이 맞지 않습니다. [" + oNode_Property.Name + "]\r\n" + strFilePath + "'");
                    }
                }                
            }
            catch (Exception oException)
            {
                // Every failure inside the try, including the root-name and node-name checks
                // above, is rewrapped here, and only the inner message is kept.
                throw new Exception("Format error in Application settings file:\r\n" + strFilePath + "\r\n" + oException.Message);
            }
        }

        public void Save(string strFilePath)
        {
            XmlDocument oXmlDocument = new XmlDocument();
            XmlDeclaration xmldecl = oXmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement oNode_ApplicationSettings = oXmlDocument.CreateElement("ApplicationSettings");

            // The declaration is inserted while the document is still empty, so it comes first and
            // the root element is appended after it.
            XmlNode oDocElement = oXmlDocument.InsertBefore(xmldecl, oXmlDocument.DocumentElement);
            XmlNode oNode_Root = oXmlDocument.AppendChild(oNode_ApplicationSettings);

            XmlElement oNode_Property = null;
            XmlAttribute oNode_Property_Attribute = null;
            XmlAttribute oProperty_Attribute;

            // Properties are written in the dictionary's enumeration order, one element per key,
            // each with a name attribute and a value attribute.
            foreach (KeyValuePair<string, string> oKeyValuePair in _Dictionary)
            {
                oNode_Property = oXmlDocument.CreateElement("Property");
                oNode_Property_Attribute = oXmlDocument.CreateAttribute("name");
                oNode_Property_Attribute.Value = oKeyValuePair.Key;
                oProperty_Attribute = oNode_Property.Attributes.Append(oNode_Property_Attribute);
                oNode_Property_Attribute = oXmlDocument.CreateAttribute("value");
                oNode_Property_Attribute.Value = oKeyValuePair.Value;
                oProperty_Attribute = oNode_Property.Attributes.Append(oNode_Property_Attribute);
                XmlNode oProperty = oNode_ApplicationSettings.AppendChild(oNode_Property);
            }
            oXmlDocument.Save(strFilePath);
        }

        public void Save()
        {
            // Because only Load assigns the path, this overload needs an earlier Load call.
            if (_FilePath == null)
                throw new Exception("File path not set.");
            Save(_FilePath);
        }


        public string GetApplicationSetting(string strSettingName)
        {
            if (_Dictionary.ContainsKey(strSettingName))
            {
                string strSettingValue = _Dictionary[strSettingName];
                // A value that is null, empty or only whitespace reads the same as a missing key:
                // both return null.
                if (strSettingValue == null || strSettingValue.Trim() == "")
                    return null;
                return strSettingValue;
            }
            else
                return null;
        }

        /// <summary>
        /// Read-only indexer with the same null-for-blank rule; with no setter here, writes go
        /// through SetApplicationSetting.
        /// </summary>
        public string this[string strSettingName]
        {
            get
            {
                return this.GetApplicationSetting(strSettingName);
            }
        }

        public void SetApplicationSetting(string strSettingName, string strSettingValue)
        {
            // An existing key is overwritten with any value, even null or empty, but a new key is
            // added only for a non-empty value. For example, setting "Port" to "" when it is
            // absent changes nothing; when it is present, "" is stored and GetApplicationSetting
            // then reports it as null.
            if (_Dictionary.ContainsKey(strSettingName))
            {
                _Dictionary[strSettingName] = strSettingValue;
            }
            else if (!string.IsNullOrEmpty(strSettingValue))
            {
                _Dictionary.Add(strSettingName, strSettingValue);
            }
        }

    }
}
