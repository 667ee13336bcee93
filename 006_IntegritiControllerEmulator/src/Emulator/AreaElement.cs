/*
 * Builds the configuration item for one area from its exported XML and collects the
 * input-to-process-group references listed under it. The constructor walks the Inputs node once
 * and fills Entries, and nothing else adds to that list afterwards. Each InputEntry pairs the Id
 * of an input's reference with the Id of the process group given beside it. ChannelNumber derives
 * a byte from the inherited Label by dropping its first character and parsing the rest.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.RPC;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Emulator
{
    /// <summary>
    /// Area config item for the Integriti controller emulator
    /// </summary>
    public sealed class AreaElement : ConfigElement
    {
        #region Private constants
        /// <summary>
        /// Inputs node tag
        /// </summary>
        private const string ModuleNodeTag = "Inputs";

        /// <summary>
        /// Input node tag
        /// </summary>
        private const string ModuleChildNodeTag = "Input";

        /// <summary>
        /// Process group node tag
        /// </summary>
        private const string ProcessGroupNodeTag = "ProcessGroup";

        /// <summary>
        /// RefInputArea node tag
        /// </summary>
        private const string InputAreaNodeTag = "RefInputArea";

        /// <summary>
        /// Reference input area
        /// </summary>
        private List<InputEntry> inputReferenceAreaData = new List<InputEntry>();

        #endregion Private constants

        #region Constructors

        /// <summary>
        /// Emulated input
        /// </summary>
        /// <param name="obRef">Objects reference</param>
        /// <param name="iName">Integer name</param>
        /// <param name="sName">Short name</param>
        public AreaElement(String obRef, String iName, String sName, XmlNode dataXml) : base (obRef, iName, sName)
        {
            // ConfigRegistry.CountOf counts only items whose IsInUse is true, so this flag is what
            // lets the area show up in AreaCount.
            IsInUse = true;

            // If there is no Inputs node, the constructor ends here and Entries stays empty,
            // because the list is created by its field initializer.
            XmlNode defSettingsNode = ExportLoader.FindChild(dataXml, AreaElement.ModuleNodeTag);
            if (defSettingsNode != null)
            {
                foreach (XmlNode subNode in defSettingsNode.ChildNodes)
                {
                    // Only RefInputArea children are read. Any other child of Inputs is skipped
                    // without error.
                    if (subNode.Name.Equals(AreaElement.InputAreaNodeTag))
                    {
                        // The Input node is searched for inside the current RefInputArea, so each
                        // RefInputArea yields at most one entry.
                        XmlNode areaNode = ExportLoader.FindChild(subNode, AreaElement.ModuleChildNodeTag);
                        if (areaNode != null)
                        {
                            string areaRef = "";
                            string areaName = "";

                            XmlNode areaRefNode = ExportLoader.FindChild(areaNode, RefTag);
                            if (areaRefNode != null)
                            {
                                areaRef = ExportLoader.GetAttributeValue(areaRefNode, IdTag);
                            }

                            // An input with no Ref node, or with an empty Id, is dropped. Its
                            // process group is then never read.
                            if(!string.IsNullOrEmpty(areaRef))
                            {
                                // ProcessGroup is looked up on the RefInputArea node, where it
                                // sits beside Input rather than inside it.
                                XmlNode processGroupNode = ExportLoader.FindChild(subNode, AreaElement.ProcessGroupNodeTag);
                                if (processGroupNode != null)
                                {
                                    XmlNode nameNode = ExportLoader.FindChild(processGroupNode, RefTag);
                                    if (nameNode != null)
                                    {
                                        areaName = ExportLoader.GetAttributeValue(nameNode, IdTag);
                                        // An entry is added only when the input Id is non-empty
                                        // and the ProcessGroup has a Ref node. For example, input
                                        // Id "5" with process group Id "2" gives an entry with
                                        // Name "5" and Value "2".
                                        Entries.Add(new InputEntry(areaRef, areaName));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Input area data
        /// </summary>
        public List<InputEntry> Entries
        {
            // This returns the element's own list, not a copy, so anything a caller adds or
            // removes changes this area's entries.
            get { return inputReferenceAreaData; }
            private set { inputReferenceAreaData = value; }
        }

        public byte ChannelNumber
        {
            get
            {
                // Label must have at least one character, because Substring(1) throws on an empty
                // string. "A12" gives 12. "A" or "Axy" fails to parse and gives 0, and so does
                // "A300", which is past the byte range.
                if (byte.TryParse(Label.Substring(1), out var number))
                {
                    return number;
                }

                return 0;
            }
        }
        #endregion Public properties

        #region EmulatedInput
        /// <summary>
        /// Input area data
        /// </summary>
        public sealed class InputEntry
        {
            /// <summary>
            /// Area reference
            /// </summary>
            private string areaRef;

            /// <summary>
            /// Area name
            /// </summary>
            private string areaName;

            /// <summary>
            /// Area data constructor
            /// </summary>
            /// <param name="refData"></param>
            /// <param name="nameData"></param>
            public InputEntry(string refData, string nameData)
            {
                // The first argument, the input reference Id, becomes Name. The second, the
                // process group Id, becomes Value.
                Name = refData;
                Value = nameData;
            }
            #region Public properties

            /// <summary>
            /// Area Ref
            /// </summary>
            public string Name
            {
                get { return areaRef; }
                set { areaRef = value; }
            }

            /// <summary>
            /// Area Name
            /// </summary>
            public string Value
            {
                get { return areaName; }
                set { areaName = value; }
            }

            #endregion Public properties
        }
        #endregion
    }
}
