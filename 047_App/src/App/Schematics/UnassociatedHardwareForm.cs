/*
 * Shows a grid with one row per hardware item and lets the operator link each row to an entity,
 * plus a user for fobs, then writes the hardware identifiers into custom fields on those entities.
 * Setting DataSource looks up entities whose custom fields already contain each item's hardware
 * number followed by its serial number, fills the grid rows and keeps a separate snapshot in
 * OldAssociations. On OK the rows become NewAssociations, and UpdateEntityCF rewrites and saves
 * the custom field of every entity found in either list. The hardware type given to the
 * constructor decides which picker categories and columns are offered.
 */
#pragma warning disable 1591

namespace App.Schematics
{
    using App.Mqtt;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using IXLAVO.Integriti.Client.UI.RepositoryItems;
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public class UnassociatedHardwareForm: XtraForm
    {
        /// <summary>
        /// One grid row: the hardware item plus the entity and optional user chosen for it. The
        /// grid edits these properties directly through the column field names.
        /// </summary>
        public class AssociationRow
        {
            private UnassociatedHardware ethwHardware;
            private Entity entAssociatedEntity;

            private User usrAssociatedUser;

            public AssociationRow(UnassociatedHardware hwHardware)
            {
                this.EkoTekHardware = hwHardware;
            }

            public UnassociatedHardware EkoTekHardware { get => ethwHardware; set => this.ethwHardware = value; }
            public Entity AssociatedEntity { get => entAssociatedEntity; set => entAssociatedEntity = value; }
            public User AssociatedUser { get => usrAssociatedUser; set => usrAssociatedUser = value; }
        }

        /// <summary>
        /// Set once in the constructor; selects the picker categories, the user column's visibility
        /// and the duplicate check on OK.
        /// </summary>
        private EkoTekHardwareType HardwareType;

        private IContainer components;
        private BindingSource bsEkotekHardware;
        private GridControl gridControlHardware;
        private GridView gridViewHardware;
        private GridColumn colName;
        private GridColumn colHardwareNo;
        private GridColumn colSerialNo;
        private GridColumn colEntity;
        private RepositoryItemIRHyperlinkEdit repositoryEntityEditor;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private GridColumn colUser;
        private RepositoryItemIRHyperlinkEdit repositoryUserEditor;

        /// <summary>
        /// Picker categories per hardware type. Only Pager and Fob have entries, so any other type
        /// passed to the constructor makes the lookup in the entity picker throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<EkoTekHardwareType, List<FindEntityForm.EntityCategory>> hardwareCategories = new Dictionary<EkoTekHardwareType, List<FindEntityForm.EntityCategory>>()
        {
            {
                EkoTekHardwareType.Pager,
                new List<FindEntityForm.EntityCategory>()
                {
                    new FindEntityForm.EntityCategory("Users", ImageResources.DBEdit_User, typeof(User), null, null)
                }
            },
            {
                EkoTekHardwareType.Fob,
                new List<FindEntityForm.EntityCategory>()
                {
                    new FindEntityForm.EntityCategory("Areas", ImageResources.DBEdit_Area, typeof(Area), null, null),
                    new FindEntityForm.EntityCategory("Locations", ImageResources.DBEdit_Location_16x16, typeof(Location), null, null)
                }
            }
        };

        /// <summary>
        /// Backing list for bsEkotekHardware and the grid; the rows here are the ones the operator
        /// edits.
        /// </summary>
        private BindingList<AssociationRow> DataBindingSource = new BindingList<AssociationRow>();

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IRCategory("Data")]
        [RefreshProperties(RefreshProperties.All)]
        public List<UnassociatedHardware> DataSource
        {
            get
            {
                return EkoTekHardwares;
            }
            set
            {
                EkoTekHardwares = value;
            }
        }

        /// <summary>
        /// Stays null until OK is pressed; it then holds the same row objects as the grid.
        /// </summary>
        public List<AssociationRow> NewAssociations { get; private set; }

        /// <summary>
        /// Links that existed when the data was loaded, held in row objects separate from the
        /// grid's so later edits do not change them.
        /// </summary>
        private List<AssociationRow> OldAssociations { get; set; }

        private List<UnassociatedHardware> EkoTekHardwares
        {
            // Builds a new list of the rows' hardware on every read, so the returned list does not
            // track later grid changes.
            get
            {
                List<UnassociatedHardware> ethwHardware = new List<UnassociatedHardware>();

                foreach (AssociationRow value in DataBindingSource)
                {
                    ethwHardware.Add(value.EkoTekHardware);
                }

                return ethwHardware;
            }
            set
            {
                // Binding is suspended while rows are rebuilt and resumed in the finally block, so
                // the early return on null still resumes and refreshes the grid.
                this.bsEkotekHardware.SuspendBinding();

                try
                {
                    List<UnassociatedHardware> lstEkoTekHardwares = value;

                    DataBindingSource.Clear();
                    this.OldAssociations = new List<AssociationRow>();
                    // Null input leaves an empty grid and an empty OldAssociations.
                    if (lstEkoTekHardwares == null)
                    {
                        return;
                    }

                    foreach (UnassociatedHardware hwHardware in lstEkoTekHardwares)
                    {
                        // The search key is HardwareNo concatenated with SerialNo, e.g. "12" and
                        // "345" give "12345", matched as a substring. The user, area and location
                        // fields are queried in that order, so user matches come first in the
                        // list.
                        var lstMatchingEntity = ClientContext.ClientSession.DataServices.Query<Entity>().Where(e => LinqHelper.StringCF(e, EkoTekListenerSettings.EKOTEK_USER_CF_KEYNAME).Contains(hwHardware.HardwareNo + hwHardware.SerialNo)).ToList();
                        lstMatchingEntity.AddRange(ClientContext.ClientSession.DataServices.Query<Entity>().Where(e => LinqHelper.StringCF(e, EkoTekListenerSettings.EKOTEK_AREA_CF_KEYNAME).Contains(hwHardware.HardwareNo + hwHardware.SerialNo)).ToList());
                        lstMatchingEntity.AddRange(ClientContext.ClientSession.DataServices.Query<Entity>().Where(e => LinqHelper.StringCF(e, EkoTekListenerSettings.EKOTEK_LOCATION_CF_KEYNAME).Contains(hwHardware.HardwareNo + hwHardware.SerialNo)).ToList());

                        if (lstMatchingEntity.Any() == false)
                        {
                            this.DataBindingSource.Add(new AssociationRow(hwHardware));
                        }
                        else if (hwHardware.PairType == EkoTekHardwareType.Pager)
                        {
                            // For pagers only the first match is kept, which is a user-field match
                            // whenever one exists.
                            Entity user = lstMatchingEntity.First();
                            this.DataBindingSource.Add(new AssociationRow(hwHardware) { AssociatedEntity = user });
                            this.OldAssociations.Add(new AssociationRow(hwHardware) { AssociatedEntity = user });
                        }
                        else
                        {
                            // For other types the first area or location and the first user are
                            // picked independently, so a row can carry both.
                            Entity lstMatchingAreaLocation = lstMatchingEntity.FirstOrDefault(e => e.getEntityType() == EntityType.Area || e.getEntityType() == EntityType.Location);
                            User lstMatchingUsr = lstMatchingEntity.FirstOrDefault(e => e.getEntityType() == EntityType.User) as User;

                            this.DataBindingSource.Add(new AssociationRow(hwHardware) { AssociatedEntity = lstMatchingAreaLocation, AssociatedUser = lstMatchingUsr });
                            this.OldAssociations.Add(new AssociationRow(hwHardware) { AssociatedEntity = lstMatchingAreaLocation, AssociatedUser = lstMatchingUsr });
                        }
                    }
                }
                finally
                {
                    this.bsEkotekHardware.ResumeBinding();
                    this.bsEkotekHardware.ResetBindings(false);
                }
            }
        }

        public UnassociatedHardwareForm(EkoTekHardwareType hwType)
        {
            this.InitializeComponent();
            // InitializeComponent must run first because it creates bsEkotekHardware.
            this.bsEkotekHardware.DataSource = this.DataBindingSource;
            this.HardwareType = hwType;
            // The user column is shown only for fobs.
            this.colUser.Visible = hwType == EkoTekHardwareType.Fob;

            this.Text = TS.TranslateFS("Edit {0} Associations", EnumDescriptionTypeConverter.GetEnumDescription(this.HardwareType));
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            // Leaves NewAssociations null and saves nothing.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OKClicked(object sender, EventArgs e)
        {
            List<AssociationRow> lstBindingHardware = new List<AssociationRow>();
            foreach (AssociationRow value in DataBindingSource)
            {
                lstBindingHardware.Add(value);
            }

            // Assigned before the pager check, so NewAssociations is set even if the operator then
            // answers No.
            this.NewAssociations = lstBindingHardware;

            if (this.HardwareType == EkoTekHardwareType.Pager)
            {
                // Groups pager rows by entity ID; the prompt appears only when some entity has two
                // or more rows. Answering No returns without saving and leaves the dialog open.
                var usersWithMoreThanOneDevice = this.NewAssociations.Where(d => d.AssociatedEntity != null).GroupBy(d => d.AssociatedEntity.ID);
                if (usersWithMoreThanOneDevice.Any() 
                    && usersWithMoreThanOneDevice.First().Any() && 
                    usersWithMoreThanOneDevice.Any(hm => hm.Count() > 1) && 
                    MessageBox.Show(TS.Translate("There are Users that have been assigned more than one Pager/Fob at the same time. Proceeding with this operation will only assign only one of the selected Devices to the Users assigned multiple devices. Are you sure you want to continue?"),
                                TS.Translate("User/s Given Multiple Devices"),
                                MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            // Entities are saved before DialogResult is set, so a failure while saving keeps the
            // dialog open.
            UpdateEntityCF();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void RepositoryItemButtonEditor_ButtonPressedEntity(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            object entity = null;
            // The ellipsis button opens the picker, and cancelling the picker leaves the cell
            // unchanged. Any other button sets EditValue to null and clears the cell.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                entity = FindEntityForm.SelectObject<Entity>(this.hardwareCategories[this.HardwareType], FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                if (entity == null)
                {
                    return;
                }
            }

            edit.EditValue = entity;
        }

        private void RepositoryItemButtonEditor_ButtonPressedUser(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            object entity = null;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // No category list is passed and Combined mode is used, so the user picker does
                // not depend on the hardware type.
                entity = FindEntityForm.SelectObject<User>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (entity == null)
                {
                    return;
                }
            }

            edit.EditValue = entity;
        }

        private void UpdateEntityCF()
        {
            // IDs from both the new and old lists are gathered, so an entity that lost every link
            // still gets its field cleared.
            List<long> UpdatedIDs = NewAssociations.Where(d => d.AssociatedUser != null).Select(s => s.AssociatedUser.ID).ToList();
            UpdatedIDs.AddRange(NewAssociations.Where(d => d.AssociatedEntity != null).Select(s => s.AssociatedEntity.ID));
            UpdatedIDs.AddRange(OldAssociations.Where(e => e.AssociatedUser != null).Select(s => s.AssociatedUser.ID));
            UpdatedIDs.AddRange(OldAssociations.Where(e => e.AssociatedEntity != null).Select(s => s.AssociatedEntity.ID));

            foreach (long id in UpdatedIDs.Distinct())
            {
                var newMatch = NewAssociations.Where(a => (a.AssociatedUser != null && a.AssociatedUser.ID == id) || (a.AssociatedEntity != null && a.AssociatedEntity.ID == id));
                // Prefers a new row referencing the ID. Otherwise it takes an old one, which
                // always exists because each ID came from one of the two lists.
                var oldMatch = newMatch.Any() ? newMatch.First() : OldAssociations.Where(a => (a.AssociatedUser != null && a.AssociatedUser.ID == id) || (a.AssociatedEntity != null && a.AssociatedEntity.ID == id)).First();

                // When a row's entity has this ID that entity is used, otherwise the row's user.
                Entity entity = (oldMatch.AssociatedEntity != null && oldMatch.AssociatedEntity.ID == id) ? oldMatch.AssociatedEntity : oldMatch.AssociatedUser;
                EntityType entityType = entity.getEntityType();
                // Area uses the area key and User the user key; every other type falls through to
                // the location key.
                string keyName = (entityType == EntityType.Area) ? EkoTekListenerSettings.EKOTEK_AREA_CF_KEYNAME : ((entityType == EntityType.User) ? EkoTekListenerSettings.EKOTEK_USER_CF_KEYNAME : EkoTekListenerSettings.EKOTEK_LOCATION_CF_KEYNAME);

                string originalCF = (string)entity.CustomFieldAccessor.GetValue(keyName);
                
                if (newMatch.Any() == false)
                {
                    // No new row references this entity, so its field is set to an empty string.
                    originalCF = "";
                }
                else if (entityType == EntityType.Area || entityType == EntityType.Location)
                {
                    StringBuilder hardwareCFBuilder = new StringBuilder();

                    foreach (UnassociatedHardware hardware in newMatch.Select(h => h.EkoTekHardware))
                    {
                        string newHardware = string.Format("{0}{1}", (hardwareCFBuilder.Length == 0) ? "" : ", ", hardware.HardwareNo + hardware.SerialNo);
                        hardwareCFBuilder.Append(newHardware);
                    }

                    // The existing value stays as a prefix. E.g. an existing "1111" with new rows
                    // "12345" and "67890" gives "1111, 12345, 67890".
                    originalCF = string.Format("{0}{1}", string.IsNullOrWhiteSpace(originalCF) ? "" : originalCF + ", ", hardwareCFBuilder.ToString());
                }
                else if (entityType == EntityType.User)
                {
                    UnassociatedHardware hardwareCF = oldMatch.EkoTekHardware;
                    // A user's field holds a single identifier: the hardware of the first new row
                    // referencing that user.
                    originalCF = hardwareCF.HardwareNo + hardwareCF.SerialNo;
                }

                entity.CustomFieldAccessor.SetValue(keyName, originalCF, FieldType.String);

                // Each entity is saved on its own inside the loop.
                ClientContext.ClientSession.DataServices.SaveEntity(entity);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the grid, columns and buttons. The read-only columns bind through nested paths
        /// such as "EkoTekHardware.Name", while the entity and user columns bind AssociatedEntity
        /// and AssociatedUser so picker results are written back to the row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.bsEkotekHardware = new BindingSource(this.components);
            this.gridControlHardware = new GridControl();
            this.gridViewHardware = new GridView();
            this.colName = new GridColumn();
            this.colHardwareNo = new GridColumn();
            this.colSerialNo = new GridColumn();
            this.colEntity = new GridColumn();
            this.repositoryEntityEditor = new RepositoryItemIRHyperlinkEdit();
            this.colUser = new GridColumn();
            this.repositoryUserEditor = new RepositoryItemIRHyperlinkEdit();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            ((ISupportInitialize)(this.bsEkotekHardware)).BeginInit();
            ((ISupportInitialize)(this.gridControlHardware)).BeginInit();
            ((ISupportInitialize)(this.gridViewHardware)).BeginInit();
            ((ISupportInitialize)(this.repositoryEntityEditor)).BeginInit();
            ((ISupportInitialize)(this.repositoryUserEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlHardware
            // 
            this.gridControlHardware.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridControlHardware.DataSource = this.bsEkotekHardware;
            this.gridControlHardware.EmbeddedNavigator.Margin = new Padding(3, 4, 3, 4);
            this.gridControlHardware.Location = new Point(14, 15);
            this.gridControlHardware.MainView = this.gridViewHardware;
            this.gridControlHardware.Margin = new Padding(3, 4, 3, 4);
            this.gridControlHardware.Name = "gridControlHardware";
            this.gridControlHardware.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryEntityEditor,
            this.repositoryUserEditor});
            this.gridControlHardware.Size = new Size(609, 394);
            this.gridControlHardware.TabIndex = 0;
            this.gridControlHardware.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHardware});
            // 
            // gridViewHardware
            // 
            this.gridViewHardware.Columns.AddRange(new GridColumn[] {
            this.colName,
            this.colHardwareNo,
            this.colSerialNo,
            this.colEntity,
            this.colUser});
            this.gridViewHardware.DetailHeight = 431;
            this.gridViewHardware.GridControl = this.gridControlHardware;
            this.gridViewHardware.Name = "gridViewHardware";
            // 
            // colName
            // 
            this.colName.Caption = TS.Translate("Name");
            this.colName.FieldName = "EkoTekHardware.Name";
            this.colName.MinWidth = 23;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 87;
            // 
            // colHardwareNo
            // 
            this.colHardwareNo.Caption = TS.Translate("Hardware No.");
            this.colHardwareNo.FieldName = "EkoTekHardware.HardwareNo";
            this.colHardwareNo.MinWidth = 23;
            this.colHardwareNo.Name = "colHardwareNo";
            this.colHardwareNo.OptionsColumn.AllowEdit = false;
            this.colHardwareNo.Visible = true;
            this.colHardwareNo.VisibleIndex = 1;
            this.colHardwareNo.Width = 94;
            // 
            // colSerialNo
            // 
            this.colSerialNo.Caption = TS.Translate("Serial No.");
            this.colSerialNo.FieldName = "EkoTekHardware.SerialNo";
            this.colSerialNo.MinWidth = 23;
            this.colSerialNo.Name = "colSerialNo";
            this.colSerialNo.OptionsColumn.AllowEdit = false;
            this.colSerialNo.Visible = true;
            this.colSerialNo.VisibleIndex = 2;
            this.colSerialNo.Width = 94;
            // 
            // colEntity
            // 
            this.colEntity.Caption = TS.Translate("Assoc. Entity");
            this.colEntity.ColumnEdit = this.repositoryEntityEditor;
            this.colEntity.FieldName = "AssociatedEntity";
            this.colEntity.MinWidth = 23;
            this.colEntity.Name = "colEntity";
            this.colEntity.Visible = true;
            this.colEntity.VisibleIndex = 3;
            this.colEntity.Width = 149;
            // 
            // repositoryEntityEditor
            // 
            this.repositoryEntityEditor.AutoHeight = false;
            this.repositoryEntityEditor.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Down),
            new EditorButton()});
            this.repositoryEntityEditor.Name = "repositoryEntityEditor";
            this.repositoryEntityEditor.ReadOnly = false;
            this.repositoryEntityEditor.ButtonPressed += new ButtonPressedEventHandler(this.RepositoryItemButtonEditor_ButtonPressedEntity);
            // 
            // colUser
            // 
            this.colUser.Caption = TS.Translate("Assoc. User");
            this.colUser.ColumnEdit = this.repositoryUserEditor;
            this.colUser.FieldName = "AssociatedUser";
            this.colUser.MinWidth = 23;
            this.colUser.Name = "colUser";
            this.colUser.Visible = true;
            this.colUser.VisibleIndex = 4;
            this.colUser.Width = 87;
            // 
            // repositoryUserEditor
            // 
            this.repositoryUserEditor.AutoHeight = false;
            this.repositoryUserEditor.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Down),
            new EditorButton()});
            this.repositoryUserEditor.Name = "repositoryUserEditor";
            this.repositoryUserEditor.ReadOnly = false;
            this.repositoryUserEditor.ButtonPressed += new ButtonPressedEventHandler(this.RepositoryItemButtonEditor_ButtonPressedUser);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(535, 421);
            this.btnOk.Margin = new Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(87, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = TS.Translate("OK");
            this.btnOk.Click += new EventHandler(this.OKClicked);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(441, 419);
            this.btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(87, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new EventHandler(this.CancelClicked);
            // 
            // UnassociatedHardwareForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(637, 463);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gridControlHardware);
            this.IconOptions.ShowIcon = false;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "frmEkoTekUnassociatedHardware";
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.bsEkotekHardware)).EndInit();
            ((ISupportInitialize)(this.gridControlHardware)).EndInit();
            ((ISupportInitialize)(this.gridViewHardware)).EndInit();
            ((ISupportInitialize)(this.repositoryEntityEditor)).EndInit();
            ((ISupportInitialize)(this.repositoryUserEditor)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

#pragma warning restore 1591
