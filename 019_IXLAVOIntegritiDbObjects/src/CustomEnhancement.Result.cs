using System;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class CustomEnhancementResult
    {
        public static CustomEnhancementResult Create() => new CustomEnhancementResult();

        /// <summary>Sets the outcome; written before the message lines.</summary>
        public void WriteLine(bool success) => Success = success;

        /// <summary>Adds one line of text to the message.</summary>
        public void Append(string text) => Message = string.IsNullOrEmpty(Message) ? text : Message + Environment.NewLine + text;
    }

    public partial class CustomEnhancement
    {
        /// <summary>
        /// The plug-in base type the enhancement's class derives from, when it is a plug-in
        /// (EnhancementRegistry); not stored.
        /// </summary>
        [XmlIgnore]
        public Type PluginType { get; set; }
    }
}
