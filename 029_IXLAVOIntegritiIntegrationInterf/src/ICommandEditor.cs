using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Chooses the control used to edit a command. The choice fixes the runtime type of
    /// ICommandEditor.DataSource: a string for ComboBox, an IEnumerable of strings for
    /// CheckedComboBox.
    /// </summary>
    public enum EditorType
    {
        /// <summary>
        /// Provides a ComboBox as command editor
        /// </summary>
        ComboBox,
        /// <summary>
        /// Provides a CheckedComboBox as command editor
        /// </summary>
        CheckedComboBox,
        // Names the client uses for the same values.
        NotSpecified = ComboBox,
        CheckedCombo = CheckedComboBox,
    }
    /// <summary>
    /// A reference to an object that can edit a command used by the plugin
    /// </summary>
    public interface ICommandEditor
    {
        /// <summary>
        /// Gets or sets data to be bound to the control
        /// </summary>
        /// <remarks>A string in case of ComboBox</remarks>
        /// <remarks>A System.Collections.Generic.IEnumerable&lt;string&gt; in case of CheckedComboBox</remarks>
        object DataSource { get; set; }
        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="context">The device context</param>
        void InitializeControl(DeviceInfo context);
    }
}
