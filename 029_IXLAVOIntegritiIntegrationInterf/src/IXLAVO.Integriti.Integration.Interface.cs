using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Holds one number-plate detection from a camera; Confidence is a plain int with no range
    /// check here.
    /// </summary>
    public class LicensePlateDetectedDetails
    {
        public LicensePlateDetectedDetails()
        {

        }

        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo Camera { get; set; }
        public string Plate { get; set; }
        public DateTimeOffset DetectedDateTime { get; set; }
        public string ExtraDetails { get; set; }
        public int Confidence { get; set; }
        public EventSnapshot Snapshot { get; set; }

    }

    public class StreamingProfileDetails
    {
        /// <summary>
        /// Gets or sets a unique ID for the profile
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Gets or sets a friendly name for the profile for display to the user
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets true if live streams are preferred by the user
        /// </summary>
        public bool SupportsLive { get; set; }
        /// <summary>
        /// Gets or sets true if recorded streams are preferred by the user
        /// </summary>
        public bool SupportsArchive { get; set; }

        public override string ToString()
        {
            // Text formatting is handed to InterfaceHelper, so this class holds no display logic
            // of its own.
            return InterfaceHelper.ToString(this);
        }
    }

    public class AvailableRecording
    {
        public AvailableRecording()
        {

        }

        /// <summary>
        /// StartTime and EndTime are not checked against each other, so callers cannot assume
        /// StartTime comes first.
        /// </summary>
        public DateTimeOffset StartTime { get; set; }

        public DateTimeOffset EndTime { get; set; }

        public RecordingType RecordingType { get; set; }
    }

    public class CustomViewerCommand : PluginCommand
    {
        public CustomViewerCommand()
        {

        }

        /// <summary>
        /// Type of the CommandData that will be passed to the ShowDialog method
        /// </summary>
        public Type CommandDataType { get; set; }

        /// <summary>
        /// Image file shown on the command's menu item; none when empty.
        /// </summary>
        public string CommandImageLocation { get; set; }
    }

    public class ComboBoxAttribute : CustomEditorAttribute
    {
        public ComboBoxAttribute() : base(EditorType.ComboBox)
        {

        }

        /// <summary>
        /// Unlike the parameterless constructor, this one lets a subclass choose its own editor
        /// type; CheckedComboAttribute passes EditorType.CheckedComboBox here.
        /// </summary>
        public ComboBoxAttribute(EditorType editorType) : base(editorType)
        {

        }

        /// <summary>
        /// Defaults to null rather than an empty dictionary, so code reading Items must handle
        /// null.
        /// </summary>
        public Dictionary<object, string> Items { get; set; } = null;

    }

    public class CheckedComboAttribute : ComboBoxAttribute
    {
        /// <summary>
        /// Chains to the ComboBoxAttribute(EditorType) constructor so that it inherits Items while
        /// switching to the checked editor.
        /// </summary>
        public CheckedComboAttribute() : base(EditorType.CheckedComboBox)
        {

        }

        /// <summary>
        /// If true, adds at selection item to the combo box to select or deselect all
        /// </summary>
        public bool AllowSelectAll { get; set; } = true;
    }

    /// <summary>
    /// A checked combo whose items are the values of an enum type (the device editor fills them).
    /// </summary>
    public class EnumListAttribute : CheckedComboAttribute
    {
        public EnumListAttribute(Type enumType)
        {
            EnumType = enumType;
        }

        public Type EnumType { get; }
    }

    public class IntegrationServerSelectionAttribute : ComboBoxAttribute
    {
        /// <summary>
        /// This calls the parameterless base constructor, so the server selection uses the
        /// EditorType.ComboBox editor.
        /// </summary>
        public IntegrationServerSelectionAttribute()
        {

        }

        /// <summary>
        /// If true, the server selection can be left blank. Option will be labelled as "None"
        /// </summary>
        public bool Optional { get; set; }
    }
}
