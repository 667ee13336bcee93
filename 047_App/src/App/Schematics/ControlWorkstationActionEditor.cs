/*
 * Hosts a searchable property grid that edits a scheduler task action for controlling
 * workstations. Assigning DataSource casts the action and runs BindData, which turns the action's
 * stored ID lists into loaded workstation, operator, operator-type, display-item, sound and layout
 * objects before handing the action to the grid. Display items that no longer resolve get an
 * unsaved placeholder named as deleted, so the grid can still show and replace them. The grid's
 * custom-editor event lets properties carrying a format-string attribute take their format type
 * from the action's context type.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Util.Extensions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;
using IXLAVO.Integriti.Scheduler.Actions;

namespace App.Schematics
{
    /// <summary>
    /// Editor for a control workstation action used by the Scheduler
    /// </summary>
    public class ControlWorkstationActionEditor : XtraUserControl, ITaskActionEditor
    {
        /// <summary>
        /// Holds the action being edited; it is null until DataSource is set, and BindData does
        /// nothing while it stays null.
        /// </summary>
        private IXLAVO.Integriti.Scheduler.Actions.ControlWorkstationTaskAction action; //backing field

        private System.ComponentModel.IContainer components;

        public ControlWorkstationActionEditor()
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.Scheduler.Actions.TaskAction DataSource
        {
            get => action;
            set
            {
                // A direct cast, so a value that is not a ControlWorkstationTaskAction throws
                // InvalidCastException here before any binding; null passes and leaves the editor
                // unbound.
                action = (IXLAVO.Integriti.Scheduler.Actions.ControlWorkstationTaskAction)value;
                BindData();
            }
        }

        /// <summary>
        /// Perform any data binding required with the Scheduler object
        /// </summary>
        private void BindData()
        {
            if (action == null)
                return;

            //setup entity collection
            if (action.WorkstationIDs.Count > 0)
            {
                // Each lookup runs only when its ID list has entries, so an empty list leaves the
                // matching object property as it was and no query is made.
                action.Workstations = ClientContext.ClientSession.DataServices.CreateQuery<Workstation>().Where(Filter.AnyOf("ID", action.WorkstationIDs)).List();
            }
            if (action.OperatorIDs.Count > 0)
            {
                action.Operators = ClientContext.ClientSession.DataServices.CreateQuery<Operator>().Where(Filter.AnyOf("ID", action.OperatorIDs)).List();
            }

            if (action.OperatorTypeIDs.Count > 0)
            {
                action.OperatorTypes = ClientContext.ClientSession.DataServices.CreateQuery<IXLAVO.Integriti.DbObjects.Permissions.OperatorType>().Where(Filter.AnyOf("ID", action.OperatorTypeIDs)).List();
            }

            // Schematic map identifiers stored as a long refer to the map's OldID; each is swapped
            // for the map's current Guid, or Guid.Empty when no map has that OldID. This must run
            // before ItemsToShow is built, because GetObject is called with item.ID.
            foreach (var item in action.IdsToShow)
            {
                if (typeof(SchematicMap).Equals(item.Type) && item.ID is long oldID)
                {
                    item.ID = ClientContext.ClientSession.DataServices.Query<SchematicMap>().Where(s => s.OldID == oldID)?.FirstOrDefault()?.ID ?? Guid.Empty;
                }
            }

            if (action.IdsToShow.Count > 0)
            {
                //setup the objects to display
                action.ItemsToShow = action.IdsToShow.Select(identifier => ClientContext.ClientSession.DataServices.GetObject(identifier.Type, identifier.ID) as DBObject ?? CreatePlaceholderObject(identifier)).ToList();
            }

            if (action.SoundToPlayID != Guid.Empty)
                action.SoundToPlay = ClientContext.ClientSession.DataServices.GetObjectById<MediaFileData>(action.SoundToPlayID);

            if (action.SystemLayoutID != Guid.Empty)
                action.SystemLayoutToLoad = ClientContext.ClientSession.DataServices.GetObjectById<SystemLayout>(action.SystemLayoutID);

            // Set last so the grid reads the object properties already filled in above.
            ctlIntegritiSearchablePropertyGrid1.SelectedObject = action;
        }

        /// <summary>
        /// The identifier's type needs a public parameterless constructor for
        /// Activator.CreateInstance. Example: a type with no EntityDisplayNameAttribute gets the
        /// translated name "Deleted " followed by its TypeName.
        /// </summary>
        private DBObject CreatePlaceholderObject(TypedIdentifier identifier)
        {
            // We created a fake object so the user can seek on this page and then change it

            var obj = Activator.CreateInstance(identifier.Type) as IntegritiObject;
            obj.SetIdentity(identifier.ID);
            EntityDisplayNameAttribute displayName = AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(identifier.Type, false);
            obj.Name = TS.TranslateFS("Deleted {0}", displayName?.DisplayName ?? identifier.TypeName);
            // Marks the identity and name set above as accepted, so the placeholder does not
            // appear modified.
            obj.AcceptChanges(); // The object should never be saved anyway - but lets make sure

            return obj;
        }

        /// <summary>
        /// Accepts every input unconditionally.
        /// </summary>
        public bool ValidateInput()
        {
            return true;
        }

        /// <summary>
        /// A Plus button opens the media chooser for macro resources and stores the chosen item
        /// only when the dialog returns OK; Delete clears the value; other buttons, and senders
        /// that are not a BaseEdit, are ignored.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var edit = sender as BaseEdit;

            if (edit == null)
                return;

            if (e.Button.Kind == ButtonPredefines.Plus)
            {
                using (var selector = new ChooseMediaForm(ResourceBase.Types.Macro))
                {
                    if (selector.ShowDialog() == DialogResult.OK)
                    {
                        // capture the selected item
                        edit.EditValue = selector.SelectedItem;
                    }
                }
            }
            else if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
        }

        private void OnCustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            var descriptor = ctlIntegritiSearchablePropertyGrid1.GetPropertyDescriptor(e.RowProperties.Row);

            if (descriptor == null)
                return;

            // The format type is written onto the attribute instance the descriptor holds, taken
            // from the current action's ContextType, so that row's format string follows the
            // action's context.
            if (descriptor.Attributes.OfType<FormatStringAttribute>().Any() == true)
            {
                var formatAttribute = descriptor.Attributes.OfType<FormatStringAttribute>().FirstOrDefault();
                formatAttribute.FormatType = DataSource.ContextType;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ctlIntegritiSearchablePropertyGrid1 = new SearchablePropertyGrid();
            SuspendLayout();
            // 
            // ctlIntegritiSearchablePropertyGrid1
            // 
            ctlIntegritiSearchablePropertyGrid1.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.BrowsableProperties;
            ctlIntegritiSearchablePropertyGrid1.Dock = DockStyle.Fill;
            ctlIntegritiSearchablePropertyGrid1.Location = new Point(0, 0);
            ctlIntegritiSearchablePropertyGrid1.Margin = new Padding(6, 7, 6, 7);
            ctlIntegritiSearchablePropertyGrid1.Name = "ctlIntegritiSearchablePropertyGrid1";
            ctlIntegritiSearchablePropertyGrid1.ShowRootCategories = true;
            ctlIntegritiSearchablePropertyGrid1.Size = new Size(501, 547);
            ctlIntegritiSearchablePropertyGrid1.TabIndex = 0;
            ctlIntegritiSearchablePropertyGrid1.MultiSelectEditMode = false;
            ctlIntegritiSearchablePropertyGrid1.EnableContextMenu = true;
            ctlIntegritiSearchablePropertyGrid1.CustomRepositoryEditor += OnCustomRepositoryEditor;
            // 
            // ctlControlWorkstationAction
            // 
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ctlIntegritiSearchablePropertyGrid1);
            Margin = new Padding(4, 4, 4, 4);
            Name = "ctlControlWorkstationAction";
            Size = new Size(501, 547);
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The only child control; it fills the editor and shows the action's browsable properties.
        /// </summary>
        private SearchablePropertyGrid ctlIntegritiSearchablePropertyGrid1;

    }
}
