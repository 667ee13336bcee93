/*
 * Edits one visitor visit: the visit assigned through DataSource is pushed into a BindingSource
 * that the designer-wired editors bind to, and the visitor itself is shown in a property grid and
 * photo editor. Once the default layout is in place, a configuration step shapes the form from the
 * visit's associated configuration: read-only state, property-grid visibility, the custom-field
 * binding and the scan button. Edits flow back to the visit through the bindings, the photo
 * handler and the host, arrival-time and lookup handlers. The host then calls GetMarginOptions to
 * save (optionally checking the visitor in) or GetPaddingOptions to remove the visit. DataSource
 * must hold a visit with a configuration before the control loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class VisitorVisitEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// The visit being edited; set only through the DataSource setter and read by nearly every
        /// handler, which assume it is not null.
        /// </summary>
        private VisitorManagerVisit VisitorManagerVisit;
        /// <summary>
        /// True while RefreshDisplay rebinds, so the photo change handler does not write the
        /// just-loaded image back onto the visitor.
        /// </summary>
        private bool m_suppressEvents;
        /// <summary>
        /// Set by SetCheckInOnSave; when true, a successful save also checks the visitor in if no
        /// check-in time exists yet.
        /// </summary>
        private bool _scanVisitorID;
        private LayoutBinder m_layoutBinder;

        /// <summary>
        /// Builds the designer controls, links the layout, property grid and binding source through
        /// a LayoutBinder, and re-raises the layout's ShowCustomization as CustomizationShown with
        /// the customization form as sender.
        /// </summary>
        public VisitorVisitEditor()
        {
            this.InitializeComponent();
            this.m_layoutBinder = new LayoutBinder(this.m_layout, this.m_propertyGrid, this.visitorManagerVisitBindingSource);

            this.m_layout.ShowCustomization +=
                delegate (object o, System.EventArgs e)
                {
                    if (this.CustomizationShown != null)
                    {
                        this.CustomizationShown(((DevExpress.XtraLayout.LayoutControl)o).CustomizationForm,
                            new System.EventArgs());
                    }
                };
        }

        public event System.EventHandler CustomizationShown;

        /// <summary>
        /// Gets or sets the Highlighter.
        /// </summary>
        public IControlHighlighter HighLighting { get; set; }

        /// <summary>
        /// The default layout is set before base.OnLoad, and the permission check throws before any
        /// configuration, so an operator without visit-edit rights never gets a working editor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
            if (!VisitorManagerOperations.CanEditVisits())
            {
                throw new Exception(TS.Translate("Operator missing permissions to edit Visit. Editing a Visit requires additional permissions not just the Visitor Management Visit Edit Permission. Please check the Visitor Management Manual to view the required Operator Type Permissions."));
            }
            this.OperatorHasCheckoutPermissionsAssigned();

        }

        /// <summary>
        /// Shapes the form from the current visit; it runs from OnLoad and again from
        /// HandleDefaultLayoutLoaded, so each step must tolerate repeating.
        /// </summary>
        void OperatorHasCheckoutPermissionsAssigned()
        {
            // A visit with a check-out time is finished, so its editable fields are locked.
            if (this.VisitorManagerVisit.CheckOutTime != null)
            {
                this.SetReadOnlyState();
            }

            if (this.VisitorManagerVisit.IsNew())
            {
                this.RefreshBindings();
            }

            // The property grid is shown only when the visit configuration lists required fields;
            // the RowVisible handler then hides every other row.
            var isAnyMandatoryCustomFieldsActive = this.VisitorManagerVisit.AssociatedVisitConfiguration.RequiredFieldsList.Any();
            layoutControlItemUserProperties.Visibility = isAnyMandatoryCustomFieldsActive ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutControlItemCustomField.Text = this.VisitorManagerVisit.AssociatedVisitConfiguration.CustomField.Name;
            var customFieldDef = ClientContext.ClientSession.DataServices.GetObjectById<CustomFieldDefinition>(this.VisitorManagerVisit.AssociatedVisitConfiguration.CustomField.ID);
            // Guards the repeated runs: WinForms rejects a second binding to the same EditValue
            // property, so the custom-field binding is added only once.
            if (this.textEditCustomField.DataBindings.Count == 0)
            {
                // Binds to "Visitor." plus the definition's key, so the text box edits that custom
                // field on the visitor.
                this.textEditCustomField.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "Visitor." + customFieldDef.KeyIdentifier, true));
            }
            // A single space instead of an empty string keeps the label item from collapsing when
            // the visitor has no name yet.
            lblName.Text = !string.IsNullOrWhiteSpace(this.VisitorManagerVisit.Visitor.Name) ? this.VisitorManagerVisit.Visitor.Name : " ";
            this.irDateTimeOffsetScheduledEnd.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.irDateTimeOffsetScheduledStart.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            // The scan button's item is hidden unless a scanner is configured.
            layoutControlItemScanVisitorIDButton.Visibility = AddUserFromScannerForm.IsScannerConfigured() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void HandleDefaultLayoutLoaded(object sender, EventArgs e)
        {
            this.OperatorHasCheckoutPermissionsAssigned();
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get { return this.m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return this.m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            this.m_layout.RestoreLayoutFromString(layout);
            // Rows are refreshed after a layout restore so the grid re-evaluates which rows are
            // visible.
            this.m_propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allowCustomization)
        {
            this.m_layout.AllowCustomization = allowCustomization;
        }

        /// <summary>
        /// Toggles based on whether customization mode is currently on.
        /// </summary>
        public void ToggleCustomizationForm()
        {
            if (!this.m_layout.EnableCustomizationMode)
            {
                this.m_layout.ShowCustomizationForm();
            }
            else
            {
                this.m_layout.HideCustomizationForm();
            }
        }

        public object DataSource
        {
            get { return this.VisitorManagerVisit; }
            // When a new visit arrives while another is loaded and their IDs differ, a fresh visit
            // is created from the current visit's configuration instead and the custom-field text
            // is cleared; otherwise the value is used as given, and a non-visit value becomes
            // null.
            set
            {
                if (value is VisitorManagerVisit && (value as VisitorManagerVisit).IsNew() && this.VisitorManagerVisit != null)
                {
                    if ((value as VisitorManagerVisit).ID != this.VisitorManagerVisit?.ID)
                    {
                        value = ClientContext.ClientSession.Services.VisitorManagementServices.CreateVisit(this.VisitorManagerVisit.AssociatedVisitConfiguration.ID);
                        this.textEditCustomField.Text = string.Empty;
                    }
                }
                this.VisitorManagerVisit = value as VisitorManagerVisit;
                this.RefreshDisplay();
            }
        }

        public void RefreshBindings()
        {
            this.visitorManagerVisitBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Applies highlighting first, then rebinds with events suppressed; the finally block
        /// restores event handling even if binding throws.
        /// </summary>
        protected virtual void RefreshDisplay()
        {
            if (this.HighLighting != null)
            {
                this.HighLighting.ApplyToControls(
                    this.m_layout.Controls.Cast<System.Windows.Forms.Control>());
                this.m_propertyGrid.HighLighting = this.HighLighting;
            }

            this.m_suppressEvents = true;
            try
            {
                this.visitorManagerVisitBindingSource.DataSource = this.DataSource;
                // The grid edits the visitor, not the visit, so visitor properties and required
                // custom fields appear there.
                this.m_propertyGrid.SelectedObject = this.VisitorManagerVisit.Visitor;
                this.lblName.Text = this.VisitorManagerVisit.Visitor.Name;
                var visitor = this.VisitorManagerVisit.Visitor;
                this.DisplayImage(visitor);
            }
            finally
            {
                this.m_suppressEvents = false;
            }
        }

        /// <summary>
        /// Shows the user's photo bytes, clearing the editor when the user, photo or image data is
        /// null, or when assigning the data throws.
        /// </summary>
        private void DisplayImage(User newUser)
        {
            try
            {
                if (newUser?.Photo?.ImageData == null)
                {
                    this.m_pictureEdit.EditValue = null;
                    return;
                }
                this.m_pictureEdit.EditValue = newUser.Photo.ImageData;
            }
            catch
            {
                this.m_pictureEdit.EditValue = null;
            }
        }

        private void m_pictureEdit_DoubleClick(object sender, System.EventArgs e)
        {
            this.m_pictureEdit.ShowImageEditorDialog();
        }

        /// <summary>
        /// Writes an edited picture back to the visitor: a cleared picture removes the photo,
        /// otherwise a Photograph is created if needed and filled with the encoded image.
        /// </summary>
        private void m_pictureEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            if (this.m_suppressEvents)
            {
                return;
            }
            var photoSource = this.VisitorManagerVisit.Visitor;
            if (photoSource == null)
            {
                return;
            }
            if (this.m_pictureEdit.Image == null)
            {
                photoSource.Photo = null;
                return;
            }
            if (photoSource.Photo == null)
            {
                photoSource.Photo = new Photograph();
            }
            using (var memory = new System.IO.MemoryStream())
            {
                var format = this.m_pictureEdit.Image.RawFormat;
                // An in-memory bitmap has no encoder of its own, so it is saved as JPEG; any other
                // image keeps its original format.
                if (this.m_pictureEdit.Image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
                {
                    format = System.Drawing.Imaging.ImageFormat.Jpeg;
                }
                this.m_pictureEdit.Image.Save(memory, format);
                photoSource.Photo.ImageData = memory.GetBuffer();
            }
        }

        /// <summary>
        /// Missing edit permission stops the refresh with an exception, while a missing licence
        /// feature only shows a message and lets it continue.
        /// </summary>
        public void RefreshNested()
        {
            if (!ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(VisitorManagerVisit)).Edit)
            {
                throw new Exception(TS.Translate("Unable to Save. Operator missing Visitor Management Configuration Operator Type Permissions."));
            }

            if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.VisitorManagement))
            {
                System.Windows.Forms.MessageBox.Show(TS.Translate("Visitor Management requires the Business license to use"));
            }
        }

        /// <summary>
        /// Always reports Clean; no validation happens here.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// A null result from SaveVisit ends with Completed and leaves the editor as is; otherwise
        /// the saved visit replaces the data source, bindings are reset, and check-in runs only
        /// when SetCheckInOnSave enabled it and the visit has no check-in time.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            var loadedVisit = VisitorManagerOperations.SaveVisit(this.DataSource);

            if (loadedVisit == null)
            {
                return SaveResult.Completed;
            }
            this.DataSource = loadedVisit;
            RefreshBindings();
            if (_scanVisitorID)
            {
                if (!this.VisitorManagerVisit.CheckInTime.HasValue)
                {
                    VisitorManagerOperations.CheckInVisitor(this.VisitorManagerVisit);
                }
            }

            return SaveResult.Saved;

        }

        /// <summary>
        /// Removes the current visit and always reports Completed.
        /// </summary>
        public SaveResult GetPaddingOptions()
        {
            VisitorManagerOperations.RemoveVisit(this.VisitorManagerVisit);
            return SaveResult.Completed;
        }

        /// <summary>
        /// Leaves a row to its default only when its property name is in the configuration's
        /// required-field list; every other row is hidden and marked handled.
        /// </summary>
        private void propertyGrid_PropertyGridIsRow_GetVisisble(object sender, RowVisibleEventArgs e)
        {
            if (this.VisitorManagerVisit.AssociatedVisitConfiguration.RequiredFieldsList.Contains(e.Property.Name))
            {
                return;
            }
            e.Visible = false;
            e.Handled = true;
        }


        /// <summary>
        /// Opens a picker limited to users whose IsVisitor is false or unset; whatever it returns,
        /// null included, becomes the host and the bindings are reset to show it.
        /// </summary>
        private void irHyperlinkEditHostUser_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            EntityInfo userObj = EntityInfo.Registry.GetTypeInfo(typeof(User));

            var promptObjectSelect = new FindEntityForm.EntityCategory(TS.Translate("Host Users"),
                userObj.IconForDisplay,
                typeof(User),
                Filter.Or(Filter.Equal(nameof(User.IsVisitor), false), Filter.IsNull(nameof(User.IsVisitor))),
                null);


            var promptsList = new List<FindEntityForm.EntityCategory>() { promptObjectSelect };
            this.VisitorManagerVisit.HostUser = (User)FindEntityForm.SelectObject(typeof(User), promptsList, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);

            this.RefreshBindings();
        }

        /// <summary>
        /// When the new arrival is later than the scheduled departure, the departure moves to the
        /// arrival's date, keeping its own time of day and taking the arrival's offset; e.g.
        /// departure 17:00 on an earlier day and arrival 09:00 on a later day gives departure 17:00
        /// on the arrival's day.
        /// </summary>
        private void irDateTimeOffsetScheduledStart_EditValueChanged(object sender, EventArgs e)
        {
            DateTimeOffset arrivalTime;
            // Unparseable or null values are ignored, leaving both times unchanged.
            if (!DateTimeOffset.TryParse(((IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit)sender).EditValue?.ToString(), out arrivalTime))
            {
                return;
            }
            // DateTimeOffset.Compare compares the UTC instants, so differing offsets are handled.
            if (DateTimeOffset.Compare(arrivalTime, this.VisitorManagerVisit.ScheduledDepatureTime) > 0)
            {
                var departureTimeOfDay = this.VisitorManagerVisit.ScheduledDepatureTime.TimeOfDay;
                this.VisitorManagerVisit.ScheduledArrivalTime = arrivalTime;
                this.VisitorManagerVisit.ScheduledDepatureTime = new DateTimeOffset(arrivalTime.Year, arrivalTime.Month, arrivalTime.Day,
                    departureTimeOfDay.Hours, departureTimeOfDay.Minutes, departureTimeOfDay.Seconds, departureTimeOfDay.Milliseconds, arrivalTime.Offset);
                this.RefreshBindings();
            }
        }

        public void SetReadOnlyState()
        {
            this.FirstNameTextEdit.ReadOnly = true;
            this.SecondNameTextEdit.ReadOnly = true;
            this.textEditCustomField.ReadOnly = true;
            this.irHyperlinkEditHostUser.ReadOnly = true;
            this.irDateTimeOffsetScheduledStart.ReadOnly = true;
            this.irDateTimeOffsetScheduledEnd.ReadOnly = true;
            this.memoEditVisitorNotes.ReadOnly = true;
            // Unhooking the double-click stops the image editor dialog from opening on a read-only
            // visit.
            this.m_pictureEdit.DoubleClick -= this.m_pictureEdit_DoubleClick;
            this.m_propertyGrid.m_propertyGrid.OptionsBehavior.Editable = false;
        }

        /// <summary>
        /// Read by GetMarginOptions after a successful save.
        /// </summary>
        internal void SetCheckInOnSave(bool checkInOnSave)
        {
            this._scanVisitorID = checkInOnSave;
        }

        /// <summary>
        /// GetVisitorByCustomField swaps in the matching visitor itself; this handler only reports
        /// a miss, which includes an empty custom field.
        /// </summary>
        private void btnFetchVisitor_Click(object sender, EventArgs e)
        {
            if (this.GetVisitorByCustomField() == null)
            {
                System.Windows.Forms.MessageBox.Show(
                    TS.Translate("No matching Visitors found using the " + this.VisitorManagerVisit.AssociatedVisitConfiguration.CustomField.Name + " custom field.\r\nPlease try again."),
                    TS.Translate("No Visitor Found"));
            }
        }

        /// <summary>
        /// Shared by both name editors, so the heading follows either name once it validates.
        /// </summary>
        private void FirstNameTextEdit_Validated(object sender, EventArgs e)
        {
            this.lblName.Text = !string.IsNullOrWhiteSpace(this.VisitorManagerVisit.Visitor.Name) ? this.VisitorManagerVisit.Visitor.Name : " ";
        }

        /// <summary>
        /// Keeps the heading at a single space whenever the visitor's name is blank, whatever text
        /// was assigned.
        /// </summary>
        private void lblName_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.VisitorManagerVisit.Visitor.Name))
            {
                lblName.Text = " ";
            }
        }

        /// <summary>
        /// After the scanner form fills in the visitor, the photo is redisplayed and, if the custom
        /// field now has a value, it is written back and used to look up an existing visitor before
        /// the bindings are reset.
        /// </summary>
        private void btnScanVisitorID_Click(object sender, System.EventArgs e)
        {
            AddUserFromScannerForm.ShowForUser(this.VisitorManagerVisit.Visitor);
            this.DisplayImage((this.VisitorManagerVisit.Visitor));

            var customFieldDefinition = ClientContext.ClientSession.DataServices.GetObjectById<CustomFieldDefinition>(this.VisitorManagerVisit.AssociatedVisitConfiguration.CustomField.ID);

            var customFieldValue = (this.VisitorManagerVisit.Visitor).CustomFieldAccessor.GetValue(customFieldDefinition.KeyIdentifier)?.ToString();
            if (customFieldValue == null)
            {
                return;
            }
            (this.VisitorManagerVisit.Visitor).CustomFieldAccessor.SetValue(customFieldDefinition.KeyIdentifier, customFieldValue);
            this.GetVisitorByCustomField(customFieldDefinition);
            this.RefreshBindings();
        }

        /// <summary>
        /// Looks up a stored visitor by the configuration's custom field value, reusing a passed
        /// definition to avoid a second fetch; returns null without querying when the field is
        /// empty, and on a match replaces the visit's visitor and refreshes display and bindings.
        /// </summary>
        private User GetVisitorByCustomField(CustomFieldDefinition customFieldDefinition = null)
        {
            var customField = customFieldDefinition ?? ClientContext.ClientSession.DataServices.GetObjectById<CustomFieldDefinition>(this.VisitorManagerVisit.AssociatedVisitConfiguration.CustomField.ID);
            var customFieldValue = (this.VisitorManagerVisit.Visitor).CustomFieldAccessor.GetValue(customField.KeyIdentifier)?.ToString();
            if (customFieldValue == null)
            {
                return null;
            }

            var visitor = ClientContext.ClientSession.Services.VisitorManagementServices.GetVisitorByCustomField(customField.KeyIdentifier, customFieldValue);

            if (visitor != null)
            {
                this.VisitorManagerVisit.Visitor = visitor;
                this.RefreshDisplay();
                this.RefreshBindings();
            }

            return visitor;
        }
    }
}
