/*
 * Edits the mouse actions, additional commands and validation and credential flags of a schematic
 * element, with the editors bound to the element's SchematicElementDetails. SetElement binds those
 * details and fills the three action combos with the element's own commands and the commands of
 * its linked objects. The mouse mode combo shows only the action rows its mode uses. Each editor's
 * EditValueChanging snapshots the action format, and its EditValueChanged writes the value through
 * and records an undoable ElementFormatCommand in the parent view's history, so the two events
 * work as a pair. Once a parent view is set, LinkedItemFormat changes on its map refresh the
 * bindings and lists.
 */
using DesignTools;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class ElementActionAndCommandControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The element being edited. It can hold an element that has no SchematicElementDetails,
        /// and it is null after ClearElement.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private Element element;
        private SchematicContextMenuTool m_parentView;
        /// <summary>
        /// The map whose ElementFormatChanged is subscribed, kept so the handler can be removed
        /// when ParentView is reassigned.
        /// </summary>
        private LayerContainer m_diag;
        /// <summary>
        /// Snapshot taken before an edit, paired with updatedFormat below. Both are null between
        /// edits.
        /// </summary>
        private LinkedItemFormat originalFormat;
        private LinkedItemFormat updatedFormat;

        public ElementActionAndCommandControl()
        {
            InitializeComponent();

            // The filter accepts everything, so every MouseActionMode value is listed.
            ActionHelpers.PopulateEnumItems<MouseActionMode>(cboMouseActionMode.Properties, _ => true);
        }

        public Element CurrentElement
        {
            get
            {
                return element;
            }
        }

        /// <summary>
        /// Null when no element is set or its details are not SchematicElementDetails.
        /// </summary>
        SchematicElementDetails m_details
        {
            get { return element?.ElementDetails as SchematicElementDetails; }
        }

        public SchematicContextMenuTool ParentView
        {
            get { return m_parentView; }
            set
            {
                m_parentView = value;
                m_editCommandsList.ParentView = m_parentView;

                AttachParentViewEvents();
            }
        }

        void AttachParentViewEvents()
        {
            if (ParentView == null)
                return;

            // Detaches from the previously tracked map; the next OnMapChanged subscribes to the
            // current one.
            if (m_diag != null)
            {
                m_diag.ElementFormatChanged -= OnDiagElementCommitted;
                m_diag = null;
            }

            m_parentView.OnMapChanged += OnParentViewSelectedElementChanged;
        }

        void OnParentViewSelectedElementChanged(object sender, EventArgs e)
        {
            // A map change with no map control leaves m_diag unset.
            LayerContainer diag = m_parentView.SchematicMapControl;
            if (diag == null)
                return;

            m_diag = diag;
            m_diag.ElementFormatChanged += OnDiagElementCommitted;
        }

        void OnDiagElementCommitted(object sender, ElementFormatEventArgs e)
        {
            // Only LinkedItemFormat changes with a non-null element refresh the control; other
            // format changes are ignored.
            if (e.Element == null || e.ElementFormat is not LinkedItemFormat)
                return;

            RefreshElement();
        }

        public void RefreshElement()
        {
            if (element == null)
                return;

            // Re-reads every bound property, so changes made outside the editors show up.
            elementBindingSource.ResetBindings(false);
            RefreshNamedItems();
        }

        public void SetElement(Element newElement)
        {
            element = newElement;

            // The element stays stored even without details, so CurrentElement still returns it
            // while the empty-selection label is shown.
            if (m_details == null)
            {
                mainGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                m_layoutControlItemEmptySelection.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                return;
            }

            mainGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            m_layoutControlItemEmptySelection.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            elementBindingSource.DataSource = m_details;

            m_editCommandsList.SetElement(element);
      
            elementBindingSource.ResetBindings(false);

            RefreshNamedItems();
        }

        void ControlLoaded(object sender, EventArgs e)
        {

        }

        public void ClearElement()
        {
            // Only drops the reference; the layout visibility and the binding source keep their
            // current state.
            element = null;
        }

        void RefreshNamedItems()
        {
            cboSingleClickAction.Properties.Items.Clear();
            cboMouseDownAction.Properties.Items.Clear();
            cboMouseUpAction.Properties.Items.Clear();

            // Mouse down and mouse up get a blank entry valued Guid.Empty, so no action can be
            // chosen. Single click gets no blank entry.
            cboMouseDownAction.Properties.Items.Add("", Guid.Empty, -1);
            cboMouseUpAction.Properties.Items.Add("", Guid.Empty, -1);

            foreach (CustomAction command in m_details.CommandList)
            {
                AddCommandToLists("", command.Name, command.ID);
            }

            foreach (SchematicObjectInfo info in m_details.ObjectInfos)
            {
                // Example: Keyname "Gate" gives the prefix "Gate - ", so a command captioned
                // "Open" is listed as "Gate - Open". An empty Keyname lists the bare caption.
                var keyNameString = string.IsNullOrEmpty(info.Keyname) ? "" : $"{info.Keyname} - ";

                if (info.AssociatedObjectTypedId != null)
                {
                    if (typeof(SchematicMap).IsAssignableFrom(info.AssociatedObjectTypedId.Type))
                    {
                        AddCommandToLists(keyNameString, SchematicElementDetails.JumpToMapCommandData.Caption, SchematicElementDetails.JumpToMapCommandData.ID);
                    }
                    else if (typeof(CCTVCamera).IsAssignableFrom(info.AssociatedObjectTypedId.Type))
                    {
                        AddCommandToLists(keyNameString, SchematicElementDetails.ShowVideoInSidePanelCommandData.Caption, SchematicElementDetails.ShowVideoInSidePanelCommandData.ID);
                    }

                    // Registry instance commands are added for every associated object, after any
                    // map or camera command.
                    foreach (CommandDefinition gen in EntityInfo.Registry.GetInstanceCommands(info.AssociatedObject))
                    {
                        AddCommandToLists(keyNameString, gen.Caption, gen.ID);
                    }
                }
            }
        }

        void AddCommandToLists(string keyName, string commandName, object commandId)
        {
            // Image index -1 means no image. All three combos get the same text and value.
            cboSingleClickAction.Properties.Items.Add($"{keyName}{commandName}", commandId, -1);
            cboMouseDownAction.Properties.Items.Add($"{keyName}{commandName}", commandId, -1);
            cboMouseUpAction.Properties.Items.Add($"{keyName}{commandName}", commandId, -1);
        }


        void OnMouseModeAvailableActionsChanged(object sender, EventArgs e)
        {
            if (cboMouseActionMode.SelectedItem is not ImageComboBoxItem selectedItem)
            {
                return;
            }

            if (selectedItem.Value is not MouseActionMode mouseActionMode)
            {
                return;
            }

            // SingleClick shows only the single-click row. MouseUpMouseDown shows the down and up
            // rows. RepeatedClick shows those two plus the frequency row. Any other mode hides all
            // four rows.
            layoutItemSingleClickAction.Visibility = mouseActionMode == MouseActionMode.SingleClick ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        
            layoutItemMouseDownAction.Visibility = mouseActionMode is MouseActionMode.MouseUpMouseDown or MouseActionMode.RepeatedClick
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            layoutItemMouseUpAction.Visibility = mouseActionMode is MouseActionMode.MouseUpMouseDown or MouseActionMode.RepeatedClick
               ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
               : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            layoutItemRepeatFrequency.Visibility = mouseActionMode == MouseActionMode.RepeatedClick 
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        void OnActionDisplayUpdateRequired(object sender, ChangingEventArgs e)
        {
            CaptureActionFormat();
        }

        void OnDetailEditValueChanged(object sender, EventArgs e)
        {
            var control = sender as BaseEdit;
            if (control is not null)
            {
                // Pushes the new value into the details object now, so the format read in
                // CommitActionFormatChange already includes it.
                foreach (Binding binding in control.DataBindings)
                    binding.WriteValue();
            }

            CommitActionFormatChange();
        }

        public void CaptureActionFormat()
        {
            // Keeps the earliest snapshot if Changing fires more than once before a commit, so
            // undo restores the state from before the first change.
            originalFormat = originalFormat ?? m_details?.GetActionAndCommandUpdateFormat();
        }

        public void CommitActionFormatChange()
        {
            if (m_details == null)
                return;

            updatedFormat = m_details.GetActionAndCommandUpdateFormat();

            // Without both formats nothing is recorded, and both are cleared so the next edit
            // starts fresh.
            if (updatedFormat == null || originalFormat == null)
            {
                updatedFormat = null;
                originalFormat = null;
                return;
            }

            // With no ParentView no history entry is made, but the snapshots are still cleared
            // below.
            ParentView?.History.Do(new ElementFormatCommand(m_details.VGDocument, element, (ElementFormat)originalFormat, (ElementFormat)updatedFormat));

            updatedFormat = null;
            originalFormat = null;
        }

    }
}
