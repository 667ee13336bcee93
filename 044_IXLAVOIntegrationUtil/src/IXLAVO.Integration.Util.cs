/*
 * Collects custom-field descriptors for an integration into an ordered list. Every
 * CustomFieldData.Add overload funnels into the one that takes a FieldEntryInfo, filling in
 * defaults on the way: an empty preset dictionary, a null SDK identifier and false for the
 * user-generated flag. Each Add returns the same instance, so calls can be chained. FieldEntryInfo
 * is a mutable holder whose constructor sets the name, keyname, role and editor type, leaving the
 * other members at their defaults.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IXLAVO.ORM;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using IXLAVO.Integration.Common;
using System.Windows.Forms;

namespace IXLAVO.Integration.Util
{
    public class CustomFieldData
    {
        /// <summary>
        /// Created once per instance and never replaced, so every Add and every reader of
        /// FieldEntries works on this same list; no check stops two entries from sharing a keyname.
        /// </summary>
        private List<FieldEntryInfo> _fieldEntries = new List<FieldEntryInfo>();

        public CustomFieldData()
        {
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that adds or removes items here
        /// changes the collected entries directly.
        /// </summary>
        public List<FieldEntryInfo> FieldEntries
        {
            get { return _fieldEntries; }
        }

        public CustomFieldData Add(string name, string cf_ID, FieldRole fieldRole,
            CustomFieldEditorType editorType, bool isUserGenerated = false)
        {
            // Passes a new empty dictionary, so entries made through this overload have a non-null
            // ComboBoxPresetList that no other entry shares.
            return Add(name, cf_ID, fieldRole, editorType, new Dictionary<string, object>(), isUserGenerated);
        }

        public CustomFieldData Add(string name, string cf_ID, FieldRole fieldRole,
            CustomFieldEditorType editorType, Dictionary<string, object> comboPresetList,
            bool isUserGenerated = false)
        {
            return Add(name, cf_ID, fieldRole, editorType, comboPresetList, null, isUserGenerated);
        }

        /// <summary>
        /// The other named-argument overloads end here; a null comboPresetList given here is stored
        /// as null.
        /// </summary>
        public CustomFieldData Add(string name, string cf_ID, FieldRole fieldRole,
            CustomFieldEditorType editorType, Dictionary<string, object> comboPresetList,
            object sdkIdentifier, bool isUserGenerated = false)
        {
            // The constructor sets only four members, so Description, DefaultValue and
            // ValidationRegex stay null and CustomFieldId stays 0 unless set later.
            var fieldEntryInfo = new FieldEntryInfo(name, cf_ID, fieldRole, editorType);
            fieldEntryInfo.ComboBoxPresetList = comboPresetList;
            fieldEntryInfo.SDKIdentifier = sdkIdentifier;
            fieldEntryInfo.IsUserGenerated = isUserGenerated;
            return Add(fieldEntryInfo);
        }


        /// <summary>
        /// Entries keep the order of the Add calls; for example, data.Add(a).Add(b) leaves a at
        /// index 0 and b at index 1. A null fieldInfo is added as is.
        /// </summary>
        public CustomFieldData Add(FieldEntryInfo fieldInfo)
        {
            FieldEntries.Add(fieldInfo);
            return this;
        }

        /// <summary>Adds the entry, as Add does.</summary>
        public static CustomFieldData operator +(CustomFieldData data, FieldEntryInfo fieldInfo) => data.Add(fieldInfo);
    }

    /// <summary>
    /// Keynames of fields every integration defines; the value is not pinned by any caller.
    /// </summary>
    public static class FieldEntryKeys
    {
        public const string CustomFieldName = "CustomFieldName";
    }

    public class FieldEntryInfo
    {
        private string _name;
        private string _customFieldKeyname;
        private string _description;
        private FieldRole _fieldRole;
        private CustomFieldEditorType _editorType;
        private bool _userGenerated;
        private object _defaultValue;
        private object _sdkIdentifier;
        private Dictionary<string, object> _comboPresetList;

        /// <summary>
        /// The same values could be set through the properties, but this constructor fixes the four
        /// members every entry needs at creation time.
        /// </summary>
        public FieldEntryInfo(string name, string cf_ID, FieldRole fieldRole,
            CustomFieldEditorType editorType)
        {
            Name = name;
            CustomFieldKeyname = cf_ID;
            Role = fieldRole;
            EditorType = editorType;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string CustomFieldKeyname
        {
            get { return _customFieldKeyname; }
            set { _customFieldKeyname = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public FieldRole Role
        {
            get { return _fieldRole; }
            set { _fieldRole = value; }
        }

        public CustomFieldEditorType EditorType
        {
            get { return _editorType; }
            set { _editorType = value; }
        }

        public bool IsUserGenerated
        {
            get { return _userGenerated; }
            set { _userGenerated = value; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public object SDKIdentifier
        {
            get { return _sdkIdentifier; }
            set { _sdkIdentifier = value; }
        }

        /// <summary>
        /// Holds the caller's dictionary by reference, so later changes the caller makes to it show
        /// up through this entry.
        /// </summary>
        public Dictionary<string, object> ComboBoxPresetList
        {
            get { return _comboPresetList; }
            set { _comboPresetList = value; }
        }

        /// <summary>
        /// The database id of the custom field definition made for this entry.
        /// </summary>
        public int CustomFieldId { get; set; }

        /// <summary>
        /// The pattern a value of this field is meant to match.
        /// </summary>
        public string ValidationRegex { get; set; }
    }
}
