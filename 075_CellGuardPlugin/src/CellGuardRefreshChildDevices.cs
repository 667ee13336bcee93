/*
 * Builds the child intercom devices of a parent from the site config file named in the parent's
 * saved connection settings. The settings are deserialized from the parent's attributes, the file
 * is read, and its text is split into top-level parenthesized blocks by SubStr. Blocks that start
 * with an ElementType name and a dot are parsed into type, Id and display name. Each one becomes a
 * created or updated child device whose attributes hold the serialized element details. The old
 * and new children are then logged as a change set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace CellGuardPlugin
{
    public static class CellGuardRefreshChildDevices
    {
        static string IntegrationName => CellGuardPluginDescription.IntegrationName;

        public static List<DeviceInfo> RefreshChildDevices(DeviceInfo parentInfo)
        {
            // The version licence is checked before any settings are read or any file is touched.
            Licensing.EnsureVersionLicensed(CellGuardPluginDescription.HostInterface, CellGuardPluginDescription.REQUIRED_VERSION_NUMBER, false);

            var childDevices = new List<DeviceInfo>();

            //Get the config information from the parentinfo (saved CellGuard config)
            var config = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(parentInfo.Attributes);

            // Logging uses the verbosity stored in the parent's settings, so config must
            // deserialize before anything is logged.
            var loggingOracle = new LoggingOracle(IntegrationName, CellGuardPluginDescription.HostInterface, config.LogVerbosity);

            //Log the source Parent's info
            loggingOracle.LogRefreshingChildDevices(parentInfo);

            //Verify Site Config File Exists
            if (!File.Exists(config.ACMSiteConfigDirectory))
                throw new Exception("ACM Site File not found: '" + config.ACMSiteConfigDirectory + "'");

            // The setting must name a file, not a folder: File.Exists is false for a folder, so
            // the exception above is thrown.
            string fileContents = File.ReadAllText(config.ACMSiteConfigDirectory);

            //Call Extension Method for List<string> on string obj
            var v_Lines = fileContents.SubStr();

            //For Each ACM Element 
            foreach (var line in v_Lines.Where(s => IsValidElementLine(s)))
            {
                var v_CellGuardElementsDetails = new CellGuardElementDetails();

                v_CellGuardElementsDetails.ElementType = RetrieveElementTypeFromInput(line);
                v_CellGuardElementsDetails.Id = RetrieveElementIdFromInput(line);
                // For a block such as T.7.Door (Name = "Cell 3"), where T is an ElementType name,
                // Name becomes " Cell 3 (T)". The leading space is kept.
                v_CellGuardElementsDetails.Name = $"{RetrieveElementField(line, "Name")} ({v_CellGuardElementsDetails.ElementType})";


                var childDevice = DeviceHelper.CreateOrUpdateChildDevice(parentInfo.ChildDevices, v_CellGuardElementsDetails.Id, v_CellGuardElementsDetails.Name, CellGuardDeviceTypes.CellGuardIntercom);

                // The full element details travel with the child device as its serialized
                // attributes.
                childDevice.Attributes = IntegrationSerializeHelper.SerializeItem<CellGuardElementDetails>(v_CellGuardElementsDetails);

                childDevices.Add(childDevice);
            }

            // Logging compares the parent's existing children with the new list. The parent's
            // ChildDevices list is not replaced here; the caller receives the new list.
            loggingOracle.LogRefreshChildDevicesChanges(parentInfo, parentInfo.ChildDevices, childDevices);

            return childDevices;
        }
        /// <summary>
        /// Extension method for string returning list of string with each string being every open parenthisis to every closing parenthesis
        /// </summary>
        /// <param name="ACM_FileContents"></param>
        /// <returns></returns>
        private static List<string> SubStr(this string ACM_FileContents)
        {
            // Returns the inner text of each top-level bracket pair, with nested pairs kept whole.
            // For "a(b(c)d)e(f)" it gives "b(c)d" and "f". A ')' before any '(' is ignored, and an
            // unclosed '(' at the end is dropped.
            List<string> strings = new List<string>();
            int startIndex = -1;
            int nestingLevel = 0;
            for (int i = 0; i < ACM_FileContents.Length; i++)
            {
                char c = ACM_FileContents[i];
                if (c == '(')
                {
                    // The first '(' marks the start of a block, and any later '(' only deepens
                    // nesting.
                    if (startIndex == -1)
                    {
                        startIndex = i;
                    }
                    else
                    {
                        nestingLevel++;
                    }
                }
                else if (c == ')' && startIndex != -1)
                {
                    if (nestingLevel > 0)
                    {
                        nestingLevel--;
                    }
                    else
                    {
                        // The start index + 1 and the length i - startIndex - 1 exclude both outer
                        // brackets.
                        strings.Add(ACM_FileContents.Substring(startIndex + 1, i - startIndex - 1));
                        nestingLevel = 0;
                        startIndex = -1;
                    }
                }
            }
            return strings;
        }

        /// <summary>
        /// A plain prefix test: leading whitespace or different letter case makes a block invalid.
        /// </summary>
        private static bool IsValidElementLine(string v_Line) => Enum.GetNames(typeof(ElementType)).Any(type => v_Line.StartsWith($"{type}."));

        private static ElementType RetrieveElementTypeFromInput(string v_Line)
        {
            // Valid blocks always contain a dot, so the type name is the text before the first
            // dot.
            int dotIndex = v_Line.IndexOf('.');
            string typeName = v_Line.Substring(0, dotIndex);

            if (Enum.TryParse(typeName, out ElementType elementType))
                return elementType;

            return ElementType.Unknown;
        }

        private static string RetrieveElementIdFromInput(string v_Line)
        {
            int dotIndex = v_Line.IndexOf('.');
            if (dotIndex < 0) return null;

            // For "T.7.Door", dotIndex is 1 and the next dot is at 3, so endIndex is 2 and
            // Substring(2, 1) gives "7". Without a second dot, the Id runs to the first newline or
            // to the end of the block.
            int endIndex = v_Line.IndexOf('.', dotIndex + 1) - 1;

            if (endIndex < 0)
                endIndex = v_Line.IndexOf(Environment.NewLine) - 1;

            if (endIndex < 0)
                endIndex = v_Line.Length - 1;

            return v_Line.Substring(dotIndex + 1, endIndex - dotIndex);
        }

        private static string RetrieveElementField(string v_Line, string fieldName)
        {
            // Only nested bracket blocks are searched, and the first block starting with the field
            // name wins.
            string v_FoundField = v_Line.SubStr().FirstOrDefault(l => l.StartsWith(fieldName));

            if (string.IsNullOrWhiteSpace(v_FoundField))
                return null;

            return RetrieveENameOrValueFromElement(v_FoundField);
        }


        private static string RetrieveENameOrValueFromElement(string v_ElementLine)
        {
            // Takes the text after the first '=' up to the first newline or the end, with every
            // double quote removed. Surrounding whitespace stays, so Name = "Cell 3" gives " Cell
            // 3".
            int equalsIndex = v_ElementLine.IndexOf('=');
            if (equalsIndex < 0) return null;

            int endIndex = v_ElementLine.IndexOf(Environment.NewLine);
            if (endIndex < 0) endIndex = v_ElementLine.Length;

            return v_ElementLine.Substring(equalsIndex + 1, endIndex - equalsIndex - 1)
                .Replace("\"", "");
        }
    }
}
