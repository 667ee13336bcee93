/*
 * Builds, once per process, a static catalogue of legacy plugin types. Each numeric plugin id maps
 * to a display name and a freshly built list of attribute descriptors, and is paired with a GUID
 * in two lookup tables that point in opposite directions. The static constructor fills all three
 * dictionaries from literal data, calling one private builder per id or the shared default
 * builder. Those builders compose text, combobox and hidden descriptors through small factory
 * helpers. Callers reach the data only through the three static properties, which hand back the
 * live dictionaries. An id added to one table needs matching entries in the other two, since
 * nothing here checks that they agree.
 */
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    /// <summary>
    /// Because the class is static, its state is shared across the whole process, so a change made
    /// through any property is seen by every caller.
    /// </summary>
    public static class InsightPluginData
    {
        /// <summary>
        /// Keyed by the numeric plugin id. Each value carries the plugin's name and its own
        /// AttributeDetails instance, so editing one plugin's details leaves the others untouched,
        /// even where both came from Plugin_Default.
        /// </summary>
        static Dictionary<long, PluginData> targetClassData = new Dictionary<long, PluginData>();
        /// <summary>
        /// Id-to-GUID lookup, the inverse of PluginIdMap. Both must hold the same 26 pairs for a
        /// round trip to work: 9600 maps to a GUID that PluginIdMap maps back to 9600.
        /// </summary>
        static Dictionary<long, System.Guid> PluginGuidMap = new Dictionary<long, System.Guid>();
        /// <summary>
        /// GUID-to-id lookup. Because it is filled with Add, two entries with the same GUID would
        /// throw during type initialisation rather than silently keep one of them.
        /// </summary>
        static Dictionary<System.Guid, long> PluginIdMap = new Dictionary<System.Guid, long>();

        /// <summary>
        /// The runtime runs this once, before the first use of any member. If any Add here throws
        /// on a duplicate key, the type fails to initialise and every later access raises
        /// TypeInitializationException.
        /// </summary>
        static InsightPluginData()
        {
            // Add rejects a repeated id, so each plugin id may appear here only once. The builder
            // chosen for an id decides which attributes that plugin exposes, and 16 of the 26 ids
            // have no dedicated builder and use Plugin_Default.
            targetClassData.Add(2000, new PluginData() { PluginName="Remote Control", Details = Plugin_2000()});
targetClassData.Add(3000, new PluginData() { PluginName="Reports", Details = Plugin_3000()});
targetClassData.Add(3005, new PluginData() { PluginName="User Reports", Details = Plugin_Default()});
targetClassData.Add(4000, new PluginData() { PluginName="Muster", Details = Plugin_Default()});
targetClassData.Add(4110, new PluginData() { PluginName="Cluster CCTV Control", Details = Plugin_Default()});
targetClassData.Add(5000, new PluginData() { PluginName="Labels", Details = Plugin_5000()});
targetClassData.Add(5500, new PluginData() { PluginName="Graphics Map", Details = Plugin_5500()});
targetClassData.Add(6002, new PluginData() { PluginName="CCTV Thumbnail Viewer", Details = Plugin_Default()});
targetClassData.Add(6100, new PluginData() { PluginName="CCTV Multiview", Details = Plugin_Default()});
targetClassData.Add(6200, new PluginData() { PluginName="CCTV Dynamic", Details = Plugin_Default()});
targetClassData.Add(9000, new PluginData() { PluginName="Macro Manager", Details = Plugin_9000()});
targetClassData.Add(9050, new PluginData() { PluginName="Keypad", Details = Plugin_9050()});
targetClassData.Add(9100, new PluginData() { PluginName="Device List", Details = Plugin_9100()});
targetClassData.Add(9200, new PluginData() { PluginName="Access Levels", Details = Plugin_Default()});
targetClassData.Add(9250, new PluginData() { PluginName="Device Summary", Details = Plugin_Default()});
targetClassData.Add(9300, new PluginData() { PluginName="Lift List", Details = Plugin_Default()});
targetClassData.Add(9350, new PluginData() { PluginName="Image Viewer", Details = Plugin_9350()});
targetClassData.Add(9450, new PluginData() { PluginName="Device Viewer", Details = Plugin_Default()});
targetClassData.Add(9500, new PluginData() { PluginName="Web Page", Details = Plugin_Default()});
targetClassData.Add(9550, new PluginData() { PluginName="PC Control", Details = Plugin_Default()});
targetClassData.Add(9600, new PluginData() { PluginName="List Detail", Details = Plugin_9600()});
targetClassData.Add(9650, new PluginData() { PluginName="Embedded Plugin", Details = Plugin_Default()});
targetClassData.Add(9876, new PluginData() { PluginName="Image List", Details = Plugin_Default()});
targetClassData.Add(9877, new PluginData() { PluginName="Alarm Signals Count", Details = Plugin_Default()});
targetClassData.Add(9900, new PluginData() { PluginName="Badge Office", Details = Plugin_Default()});
targetClassData.Add(9950, new PluginData() { PluginName="Gif Viewer", Details = Plugin_9950()});


            // This map is filled through the indexer rather than Add, so a repeated id would
            // silently overwrite the earlier GUID instead of throwing. Its pairs must mirror those
            // in PluginIdMap below for the two maps to stay inverse.
            PluginGuidMap[2000] = new System.Guid("b473b244-c581-4f70-b11d-a3a6be16275b");
PluginGuidMap[3000] = new System.Guid("c5abc89a-47a7-42ec-b590-bc994155865f");
PluginGuidMap[3005] = new System.Guid("f823ab49-562f-460f-94e3-e5d78f7b3f8f");
PluginGuidMap[4000] = new System.Guid("2c9564d8-f42d-4422-abf5-61150443a6dc");
PluginGuidMap[4110] = new System.Guid("23657af9-58bb-4640-97b8-3281a69dd59c");
PluginGuidMap[5000] = new System.Guid("b840c695-6c6f-4fcf-9213-32ef28cf7c60");
PluginGuidMap[5500] = new System.Guid("a651bdf2-5f20-4d9a-800d-6e29cf39dc3b");
PluginGuidMap[6002] = new System.Guid("a588bdd1-e9d4-4fde-bd72-e87b84638c0e");
PluginGuidMap[6100] = new System.Guid("7dcfd623-2171-4d23-84e2-cccdebbf001e");
PluginGuidMap[6200] = new System.Guid("738c8016-7520-4c32-9eb1-24a860ceefe6");
PluginGuidMap[9000] = new System.Guid("6ae21af5-3ba6-43d2-bca1-4c30b5cb0752");
PluginGuidMap[9050] = new System.Guid("d10c7caa-eb87-4c95-89e7-f9c90f4fc737");
PluginGuidMap[9100] = new System.Guid("02b75c98-d0be-474e-b76f-3c184457b224");
PluginGuidMap[9200] = new System.Guid("bef599f9-d682-4fbc-80c6-3dcda9dd763b");
PluginGuidMap[9250] = new System.Guid("b08f73f0-8f5f-4206-af7b-87afd6f9ad85");
PluginGuidMap[9300] = new System.Guid("b656a835-7671-445a-ad17-6f10336a79c5");
PluginGuidMap[9350] = new System.Guid("c4ad5a65-dd32-42b2-88ed-d4295ef5b2d1");
PluginGuidMap[9450] = new System.Guid("5ffd8a56-1ec3-46ef-8dcd-9360f170d992");
PluginGuidMap[9500] = new System.Guid("8fcbe393-19d1-4b41-9f55-8eb217a98c83");
PluginGuidMap[9550] = new System.Guid("22abb095-92c2-4daa-9ffb-f9b483fdc08a");
PluginGuidMap[9600] = new System.Guid("59247a96-70b5-4b40-8dd4-0740b944ccf9");
PluginGuidMap[9650] = new System.Guid("c37d0240-7cbf-41fe-8c84-77f138908508");
PluginGuidMap[9876] = new System.Guid("d9230a5c-bdc1-481e-8680-c3424eafb470");
PluginGuidMap[9877] = new System.Guid("9e910aa7-ac2f-4d12-8488-ba104bf33688");
PluginGuidMap[9900] = new System.Guid("30e1751d-6a6b-48be-bd5e-f7ef2cac0c23");
PluginGuidMap[9950] = new System.Guid("eafeff86-1b05-4a6f-a70a-fb4e5dff7df5");


            
            // Each GUID is written out a second time rather than read back from PluginGuidMap, so
            // changing a plugin's GUID means editing both lists.
            PluginIdMap.Add(new System.Guid("b473b244-c581-4f70-b11d-a3a6be16275b"), 2000);
PluginIdMap.Add(new System.Guid("c5abc89a-47a7-42ec-b590-bc994155865f"), 3000);
PluginIdMap.Add(new System.Guid("f823ab49-562f-460f-94e3-e5d78f7b3f8f"), 3005);
PluginIdMap.Add(new System.Guid("2c9564d8-f42d-4422-abf5-61150443a6dc"), 4000);
PluginIdMap.Add(new System.Guid("23657af9-58bb-4640-97b8-3281a69dd59c"), 4110);
PluginIdMap.Add(new System.Guid("b840c695-6c6f-4fcf-9213-32ef28cf7c60"), 5000);
PluginIdMap.Add(new System.Guid("a651bdf2-5f20-4d9a-800d-6e29cf39dc3b"), 5500);
PluginIdMap.Add(new System.Guid("a588bdd1-e9d4-4fde-bd72-e87b84638c0e"), 6002);
PluginIdMap.Add(new System.Guid("7dcfd623-2171-4d23-84e2-cccdebbf001e"), 6100);
PluginIdMap.Add(new System.Guid("738c8016-7520-4c32-9eb1-24a860ceefe6"), 6200);
PluginIdMap.Add(new System.Guid("6ae21af5-3ba6-43d2-bca1-4c30b5cb0752"), 9000);
PluginIdMap.Add(new System.Guid("d10c7caa-eb87-4c95-89e7-f9c90f4fc737"), 9050);
PluginIdMap.Add(new System.Guid("02b75c98-d0be-474e-b76f-3c184457b224"), 9100);
PluginIdMap.Add(new System.Guid("bef599f9-d682-4fbc-80c6-3dcda9dd763b"), 9200);
PluginIdMap.Add(new System.Guid("b08f73f0-8f5f-4206-af7b-87afd6f9ad85"), 9250);
PluginIdMap.Add(new System.Guid("b656a835-7671-445a-ad17-6f10336a79c5"), 9300);
PluginIdMap.Add(new System.Guid("c4ad5a65-dd32-42b2-88ed-d4295ef5b2d1"), 9350);
PluginIdMap.Add(new System.Guid("5ffd8a56-1ec3-46ef-8dcd-9360f170d992"), 9450);
PluginIdMap.Add(new System.Guid("8fcbe393-19d1-4b41-9f55-8eb217a98c83"), 9500);
PluginIdMap.Add(new System.Guid("22abb095-92c2-4daa-9ffb-f9b483fdc08a"), 9550);
PluginIdMap.Add(new System.Guid("59247a96-70b5-4b40-8dd4-0740b944ccf9"), 9600);
PluginIdMap.Add(new System.Guid("c37d0240-7cbf-41fe-8c84-77f138908508"), 9650);
PluginIdMap.Add(new System.Guid("d9230a5c-bdc1-481e-8680-c3424eafb470"), 9876);
PluginIdMap.Add(new System.Guid("9e910aa7-ac2f-4d12-8488-ba104bf33688"), 9877);
PluginIdMap.Add(new System.Guid("30e1751d-6a6b-48be-bd5e-f7ef2cac0c23"), 9900);
PluginIdMap.Add(new System.Guid("eafeff86-1b05-4a6f-a70a-fb4e5dff7df5"), 9950);

        }

        /// <summary>
        /// This property is used to import the values from the old database to insight.
        /// </summary>
        public static Dictionary<long, PluginData> AttributeMap
        {
            get
            {
                // Returns the live dictionary, not a copy, so an import that adds or removes
                // entries changes the catalogue for every other caller.
                return targetClassData;
            }
        }

        /// <summary>
        /// Maps a plugin id to its GUID. Indexing with an id not in the table throws
        /// KeyNotFoundException, so use TryGetValue for ids that may be absent.
        /// </summary>
        public static Dictionary<long, System.Guid> PluginIdToGuidMap
        {
            get
            {
                // Hands out the same shared instance on every call.
                return PluginGuidMap;
            }
        }

        /// <summary>
        /// Maps a GUID back to its plugin id, with the same KeyNotFoundException behaviour for
        /// unknown GUIDs.
        /// </summary>
        public static Dictionary<System.Guid, long> PluginGuidToIdMap
        {
            get
            {
                // Hands out the same shared instance on every call.
                return PluginIdMap;
            }
        }

        /// <summary>
        /// Builds a free-text attribute. displayName becomes the label, saveProperty becomes the
        /// KeyName, and value is the string default. For example, TextBox("Presentation", "v_pres",
        /// "1") gives key v_pres with default "1".
        /// </summary>
        private static CCTVAttributeDetail TextBox(string displayName, string saveProperty, string value)
        {
            TextboxAttribute textArea = new TextboxAttribute();
            textArea.DisplayName = displayName;
            textArea.KeyName = saveProperty;
            textArea.DefaultValue = value;

            return textArea;
        }

        private static CCTVAttributeDetail CheckBox(string displayName, string saveProperty, bool value, string checkString, string uncheckedString)
        {
            CheckboxAttribute checkBox = new CheckboxAttribute();
            checkBox.DisplayName = displayName;
            checkBox.KeyName = saveProperty;
            checkBox.DefaultValue = value;
            checkBox.TrueString = checkString;
            checkBox.FalseString = uncheckedString;

            return checkBox;
        }

        /// <summary>
        /// Hidden attributes get a display name and a fixed value but, unlike TextBox, no KeyName.
        /// Every Sort Order entry in this file passes an empty value.
        /// </summary>
        private static CCTVAttributeDetail HiddenBox(string displayName, string value)
        {
            HiddenAttribute hiddenBox = new HiddenAttribute();
            hiddenBox.DisplayName = displayName;
            hiddenBox.Value = value;

            return hiddenBox;
        }

        /// <summary>
        /// The five-entry list shared by most plugins: table index under v_0, presentation under
        /// v_pres defaulting to "1", reference, name and a hidden Sort Order. Each call returns a
        /// new instance, so the 16 plugins that use it do not share one list.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_Default()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }

        /// <summary>
        /// Holds only the table index and presentation fields, with no Reference, Name or Sort
        /// Order entries.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_2000()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));

            return data;
        }

        /// <summary>
        /// Reuses the v_0 and v_pres keys of the default list but labels them v_reportid and
        /// Layout, so the stored keys match the other plugins while the labels differ.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_3000()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_reportid", "v_0", ""));
            data.Add(TextBox("Layout", "v_pres", "1"));

            return data;
        }

        private static AttributeDetails.AttributeDetails Plugin_5000()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            // This combobox has a single option, so Label is the only choice offered. Its
            // DefaultValue matches that option's first argument.
            ComboboxAttribute input = new ComboboxAttribute();
            input.DisplayName = "Type";
            input.KeyName = "v_type";
            input.DefaultValue = "Label";
            input.Options.Add(new ComboboxOptionData("Label", "Label"));

            data.Add(input);
            // Reference and Name are saved here under labelIndex and labelName rather than the
            // y_reference and Name keys the other builders use.
            data.Add(TextBox("Reference", "labelIndex", ""));
            data.Add(TextBox("Name", "labelName", ""));
            // The controller and filter keys here are v_cIndex and v_filterIndex, which differ
            // from those used for the same labels in Plugin_9050.
            data.Add(TextBox("Controller ID", "v_cIndex", ""));
            data.Add(TextBox("Port ID", "v_port", ""));
            data.Add(TextBox("Filter Index", "v_filterIndex", ""));
            data.Add(TextBox("green", "v_1", ""));
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }

        /// <summary>
        /// Holds the same five entries as Plugin_Default, followed by a Scale combobox appended
        /// after Sort Order.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_5500()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            data.Add(HiddenBox("Sort Order", ""));
            // An option's two strings differ, and its value is not its position: If Larger is the
            // second option but carries "2", and If Smaller carries "3". DefaultValue "Always"
            // names an option's first argument, not its "0".
            ComboboxAttribute imageScaleApply = new ComboboxAttribute();
            imageScaleApply.DisplayName = "Scale";
            imageScaleApply.KeyName = "ImageScaleApply";
            imageScaleApply.DefaultValue = "Always";
            imageScaleApply.Options.Add(new ComboboxOptionData("Always", "0"));
            imageScaleApply.Options.Add(new ComboboxOptionData("If Larger", "2"));
            imageScaleApply.Options.Add(new ComboboxOptionData("If Smaller", "3"));

            data.Add(imageScaleApply);

            return data;
        }

        /// <summary>
        /// Replaces the presentation field with trigger type and macro type fields, both defaulting
        /// to "1", and has no Sort Order entry.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9000()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Trigger Type", "triggerType", "1"));
            data.Add(TextBox("Macro Type", "macroType", "1"));
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));

            return data;
        }

        /// <summary>
        /// Uses ControllerID and filterIndex as keys where Plugin_5000 uses v_cIndex and
        /// v_filterIndex, so merging the two lists would change the keys one of them saves under.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9050()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            data.Add(TextBox("Controller ID", "ControllerID", ""));
            data.Add(TextBox("Port ID", "v_port", ""));
            data.Add(TextBox("Filter Index", "filterIndex", ""));
            data.Add(TextBox("green", "v_1", ""));

            return data;
        }

        /// <summary>
        /// The Type combobox defaults to Status. The Trouble option pairs its first argument with
        /// Omit, which shows that an option's two strings need not match.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9100()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            ComboboxAttribute functionType = new ComboboxAttribute();
            functionType.DisplayName = "Type";
            functionType.KeyName = "v_type";
            functionType.DefaultValue = "Status";
            functionType.Options.Add(new ComboboxOptionData("Trouble", "Omit"));
            functionType.Options.Add(new ComboboxOptionData("Arm", "Arm"));
            functionType.Options.Add(new ComboboxOptionData("Status", "Status"));

            data.Add(functionType);
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }

        /// <summary>
        /// Places a Resize combobox between Name and the hidden Sort Order. Its default, Crop
        /// Center, is the middle of three options whose two strings are identical.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9350()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            ComboboxAttribute picResize = new ComboboxAttribute();
            picResize.DisplayName = "Resize";
            picResize.KeyName = "picResize";
            picResize.DefaultValue = "Crop Center";
            picResize.Options.Add(new ComboboxOptionData("Crop Left", "Crop Left"));
            picResize.Options.Add(new ComboboxOptionData("Crop Center", "Crop Center"));
            picResize.Options.Add(new ComboboxOptionData("Crop Right", "Crop Right"));

            data.Add(picResize);
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }

        /// <summary>
        /// Adds three comboboxes, keyed v_type, InterpolationMode and v_function, ahead of the
        /// reference, name and Sort Order entries.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9600()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            ComboboxAttribute mode = new ComboboxAttribute();
            mode.DisplayName = "Type";
            mode.KeyName = "v_type";
            mode.DefaultValue = "High";
            // Type values jump from "2" to "4", so they cannot be computed from an option's
            // position: Custom, the third option, stores "4".
            mode.Options.Add(new ComboboxOptionData("High", "1"));
            mode.Options.Add(new ComboboxOptionData("Normal", "2"));
            mode.Options.Add(new ComboboxOptionData("Custom", "4"));

            data.Add(mode);
            ComboboxAttribute interpolationMode = new ComboboxAttribute();
            interpolationMode.DisplayName = "Interpolation";
            interpolationMode.KeyName = "InterpolationMode";
            interpolationMode.DefaultValue = "Default";
            // Nearest Neighbor stores "0" yet is listed last, so option order does not follow
            // value order. Default is both the DefaultValue and the option carrying "1".
            interpolationMode.Options.Add(new ComboboxOptionData("Default", "1"));
            interpolationMode.Options.Add(new ComboboxOptionData("Low", "2"));
            interpolationMode.Options.Add(new ComboboxOptionData("High", "3"));
            interpolationMode.Options.Add(new ComboboxOptionData("Nearest Neighbor", "0"));

            data.Add(interpolationMode);
            ComboboxAttribute function = new ComboboxAttribute();
            function.DisplayName = "Function";
            function.KeyName = "v_function";
            function.DefaultValue = "Disarm";
            // Each Function value is the option name in lower case without the hyphen, so
            // Full-Screen stores fullscreen. DefaultValue uses the first argument Disarm, not
            // disarm.
            function.Options.Add(new ComboboxOptionData("Disarm", "disarm"));
            function.Options.Add(new ComboboxOptionData("Unomit", "unomit"));
            function.Options.Add(new ComboboxOptionData("Full-Screen", "fullscreen"));
            function.Options.Add(new ComboboxOptionData("Maximised", "maximised"));
            function.Options.Add(new ComboboxOptionData("Challenge", "challenge"));

            data.Add(function);
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }

        /// <summary>
        /// Builds the same entries as Plugin_9100, Type combobox included, as an independent copy,
        /// so changing one builder leaves the other as it is.
        /// </summary>
        private static AttributeDetails.AttributeDetails Plugin_9950()
        {
            AttributeDetails.AttributeDetails data = new AttributeDetails.AttributeDetails();

            data.Add(TextBox("v_tableIndex", "v_0", ""));
            data.Add(TextBox("Presentation", "v_pres", "1"));
            ComboboxAttribute functionType = new ComboboxAttribute();
            functionType.DisplayName = "Type";
            functionType.KeyName = "v_type";
            functionType.DefaultValue = "Status";
            functionType.Options.Add(new ComboboxOptionData("Trouble", "Omit"));
            functionType.Options.Add(new ComboboxOptionData("Arm", "Arm"));
            functionType.Options.Add(new ComboboxOptionData("Status", "Status"));

            data.Add(functionType);
            data.Add(TextBox("Reference", "y_reference", ""));
            data.Add(TextBox("Name", "Name", ""));
            data.Add(HiddenBox("Sort Order", ""));

            return data;
        }
    }
}
