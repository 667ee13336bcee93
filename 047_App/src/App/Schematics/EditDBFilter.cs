/*
 * Edits one DBObjectFilter (name, entity type, filter criteria, theme and ribbon placement)
 * through a BindingSource and a filter editor control. Assigning DataSource binds the filter: a
 * filter with no target type is defaulted to Review with an empty AND expression, and an existing
 * one has its expression loaded into the editor. Changing the entity type swaps in a type-specific
 * default filter view and, when the type really changes, replaces the expression. RefreshNested
 * must run before GetMarginOptions, because it copies the editor's expression and the default
 * view's settings into the filter and records any failure in m_filterError, which blocks the save.
 * A REST or XML web service found at construction drives a popup that shows sample request URLs
 * and the serialized filter XML.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraRichEdit.API.Native;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RestApiServiceSettings = IXLAVO.Integriti.Common.Communication.RestApiServiceSettings;
using CommunicationHandlerType = IXLAVO.Integriti.DbObjects.CommunicationHandlerType;

namespace App.Schematics
{
    /// <summary>
    /// The class shares state across its methods: m_dataSource is the bound filter,
    /// m_defaultFilterView is the type-specific view, m_serviceSettings holds the sample-request
    /// service and m_filterError holds the result of the last RefreshNested.
    /// </summary>
    public class EditDBFilter : XtraUserControl, IDataBoundEditor, IHighlightable
    {
        /// <summary>
        /// Holds the review or alert default-filter editor shown in ItemForDefaultFilter. It is
        /// null for any other entity type, so every use is null-checked.
        /// </summary>
        private FilterView m_defaultFilterView;
        /// <summary>
        /// Holds the first enabled REST API service's settings, or failing that the XML web
        /// service's. When it is null, the Generate REST Filter item stays hidden and
        /// BuildRestFilterNotes returns an empty string.
        /// </summary>
        private CommunicationServiceSettings m_serviceSettings;

        public EditDBFilter()
        {
            // Must run first, because the lines below fill combo boxes that it creates.
            InitializeComponent();

            ActionHelpers.PopulateEntityItems(m_cboEntityType.Properties, ModifyItemEnum.EDIT | ModifyItemEnum.Management | ModifyItemEnum.READ, new List<Type> { typeof(ReviewJoinEntities) }, true);
            // Runs once per control instance, so a service enabled or disabled later is only
            // noticed by a newly created editor.
            FindCommunicationService();
            this.cboRibbonClientType.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(ClientApplicationType.DeskClient), ClientApplicationType.DeskClient));
            this.cboRibbonClientType.Properties.Items.Add(new ImageComboBoxItem(Misc.Description(ClientApplicationType.WebClient), ClientApplicationType.WebClient));

            // The predicate accepts every value, so all RibbonPages and RibbonGroups members are
            // listed.
            ActionHelpers.PopulateEnumItems<RibbonPages>(cboRibbonPage.Properties, e => { return true; });
            ActionHelpers.PopulateEnumItems<RibbonGroups>(cboRibbonGroup.Properties, e => { return true; });
        }


        

        //try to find if a comms service already exists for this type
        private void FindCommunicationService()
        {
            // Resets to the hidden state first, so each early return leaves the generate item
            // hidden and no stale settings behind.
            m_serviceSettings = null;
            m_layoutItemForGenerateRestFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;

            // ToList materializes the enabled services of both handler types once, so both lookups
            // below reuse the same list.
            List<CommunicationService> comsServicesOfInterest =
                ClientContext.ClientSession.DataServices.Query<CommunicationService>().Where(cs =>
                    cs.RunMode != CommsServiceRunMode.Disabled
                && (cs.HandlerType == CommunicationHandlerType.RestApiServiceSettings || cs.HandlerType == CommunicationHandlerType.XMLWebServiceServiceSettings)).ToList();

            if (comsServicesOfInterest.Any() == false)
            {
                return;
            }

            // REST is preferred. XML settings are looked up only when REST yields null, which
            // includes a REST service whose settings fail to deserialize. For example, one broken
            // REST service plus one valid XML service gives the XML settings.
            m_serviceSettings = GetServiceSettings(comsServicesOfInterest, CommunicationHandlerType.RestApiServiceSettings);

            //Fetch the relevant service to use for the sample requests
            if (m_serviceSettings == null)
            {
                m_serviceSettings = GetServiceSettings(comsServicesOfInterest, CommunicationHandlerType.XMLWebServiceServiceSettings);
            }
            
            if (m_serviceSettings != null)
            {
                //A REST API or XML web service exists
                m_layoutItemForGenerateRestFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        private IXLAVO.Integriti.Common.Communication.CommunicationServiceSettings GetServiceSettings(List<CommunicationService> services, CommunicationHandlerType handlerType)
        {
            // Only the first service of the given type is tried. A second service of the same type
            // is ignored even if the first one's settings are invalid.
            CommunicationService comService = services.FirstOrDefault(cs => cs.HandlerType == handlerType);
            if (comService == null)
            {
                return null;
            }

            CommunicationServiceSettings settings = null;
            try
            {
                // Both failure paths return null: a null result logs a warning and falls through
                // with settings still null, and an exception is logged and returns early.
                settings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>(comService.XmlSenderSettings);
                if (settings == null)
                {
                    Log.Write(LogLevel.WARN, "Invalid communication details for {0} (ID {1})", comService.Name, comService.ID);
                }
                else
                {
                    // The service name is copied onto the settings because BuildRestFilterNotes
                    // prints it in parentheses.
                    settings.Name = comService.Name;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARN, ex, "Unable to deserialize Communication sender {0} (ID {1})", comService.Name, comService.ID);
                return null;
            }
            return settings;
        }

        #region Public Properties

        private object m_dataSource;

        /// <summary>
        /// The setter rebinds immediately, and BindDataSource treats the value as a DBObjectFilter.
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                this.m_dataSource = value;
                BindDataSource();
            }
        }


        private IControlHighlighter m_highlighting;

        public IControlHighlighter HighLighting
        {
            get
            {
                return m_highlighting;
            }
            set
            {
                m_highlighting = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// ResetBindings(false) re-reads values from the bound filter into the editors without
        /// treating the schema as changed.
        /// </summary>
        public void ReloadBindings()
        {
            this.m_bindingSource.ResetBindings(false);
        }

        #endregion



        #region Private methods
        private void BindDataSource()
        {
            // The binding source is pointed at the filter before the type check, so the bound
            // editors show this filter's values.
            m_bindingSource.DataSource = this.m_dataSource;
            var filter = this.m_dataSource as DBObjectFilter;

            //new rule
            if (filter.TargetType == null)
            {
                // A null TargetType marks a new filter. It is given the Review type and a fresh
                // empty AND expression.
                filter.TargetType = typeof(Review);

                ResetFilterExpression(filter.TargetType);
            }
            else //existing rule
            {
                // TargetType is set before DataSource so the editor interprets the existing
                // expression against the right entity type.
                this.ctlEditFilter.TargetType = filter.TargetType;
                this.ctlEditFilter.DataSource = filter.FilterExpression;
            }
            // m_defaultFilterView is only created by the entity-type change handler, so this loads
            // the filter into whichever view that handler last created, if any.
            m_defaultFilterView?.LoadFilter(filter);

            // Sets the ribbon group's visibility from the stored flag on load.
            // chkShowInRibbon_CheckedChanged keeps it in step with later toggles.
            layoutGroupRibbonOptions.Visibility = filter.ShowInRibbon ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

        }

        /// <summary>
        /// Asks for confirmation only when a previous type exists, the new type differs and the
        /// editor currently holds a valid filter. Type objects are unique per type, so the
        /// reference comparison detects a real change. Choosing Cancel reverts the combo.
        /// </summary>
        private void m_cboEntityType_EditValueChanging(object sender, ChangingEventArgs e)
        {
            //Changing types will basically destroy the old filter.
            if (e.OldValue != null && e.NewValue != e.OldValue
                && this.ctlEditFilter.IsValid()
                && MessageBox.Show(TS.Translate("Changing types will clear the current filters."),
                    TS.Translate("Change Type"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void m_cboEntityType_EditValueChanged(object sender, EventArgs e)
        {
            var filter = m_dataSource as DBObjectFilter;
            // DBNull appears when the combo has no value. Nothing is changed in that case.
            if (filter == null || m_cboEntityType.EditValue is DBNull)
            {
                return;
            }

            var oldType = filter.TargetType;
            var newType = (Type)m_cboEntityType.EditValue;

            //assign the default filter view based on the entity type
            UpdateDefaultFilterView(newType);

            // The expression is kept only when the type is unchanged and an expression exists. For
            // example, reselecting Alert on an Alert filter keeps its criteria, while a filter
            // with a null expression still gets a fresh one.
            if (oldType == newType
                && filter.FilterExpression != null)
            {
                //no actual change in entity type, or you have selected review when the filter expression hasnt been initialized
                return;
            }

            // Any type change discards the current criteria, which is what the Changing handler
            // warned about.
            ResetFilterExpression(newType);
        }

        private void UpdateDefaultFilterView(Type entityType)
        {
            try
            {
                // BeginInit is paired with EndInit in the finally block, so the layout item is
                // re-enabled even on the early return for types without a view.
                this.ItemForDefaultFilter.BeginInit();
                //forcing dispose on each change event
                var oldControl = this.m_defaultFilterView as Control;
                // Clearing Parent removes the previous view's control from its container before
                // the replacement is installed.
                if (oldControl != null)
                    oldControl.Parent = null;

                this.m_defaultFilterView = CreateDefaultFilterView(entityType);
                // The item is hidden when the type has no default view, and shown when it has one.
                this.ItemForDefaultFilter.Visibility = m_defaultFilterView != null
                    ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                    : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                var newControl = this.m_defaultFilterView as Control;
                if (newControl == null)
                {
                    return;
                }
                this.ItemForDefaultFilter.Control = newControl;
                this.ItemForDefaultFilter.TextVisible = true;

                // The new view is loaded from the bound filter right away, so it shows that
                // filter's existing values.
                var filter = this.m_dataSource as DBObjectFilter;
                if (filter != null)
                {
                    this.m_defaultFilterView?.LoadFilter(filter);
                }
            }
            finally
            {
                this.ItemForDefaultFilter.EndInit();
            }
            
        }

        private FilterView CreateDefaultFilterView(Type entityType)
        {
            // Checks run in order, so a type assignable to both ReviewBase and Alert gets the
            // review editor.
            if (typeof(ReviewBase).IsAssignableFrom(entityType))
            {
                return new ReviewDefaultFilterEditor();
            }
            if (typeof(IXLAVO.Integriti.DbObjects.Alert.Alert).IsAssignableFrom(entityType))
            {
                return new FilteredAlertsDefaultFilter();
            }
            return null;
        }

        private void ResetFilterExpression(Type targetType)
        {
            // Builds an empty AND group, stores it on the filter, then hands the same instance to
            // the editor, so the editor's edits land in the filter's expression object.
            var expression = new AggregateExpression();
            expression.SubExpressions = new List<FilterExpression>();
            expression.OperatorType = GroupOperator.And;
            ((DBObjectFilter)m_dataSource).FilterExpression = expression;

            var filter = m_dataSource as DBObjectFilter;
            this.ctlEditFilter.TargetType = targetType;
            this.ctlEditFilter.DataSource = filter.FilterExpression;
            
        }

        /// <summary>
        /// Only the ellipsis button opens the picker. The theme list is restricted to themes whose
        /// TargetTypeName matches the filter's. Closing the picker with no choice leaves the
        /// current theme, and assigning EditValue flows through the Theme binding.
        /// </summary>
        private void m_displayTheme_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var editor = (HyperLinkEdit)sender;
            var filter = m_dataSource as DBObjectFilter;
            if (filter != null)
            {
                if (e.Button.Kind == ButtonPredefines.Ellipsis)
                {
                    var themeCategory = new FindEntityForm.EntityCategory(TS.Translate("Available Themes"),
                        ImageResources.DBEdit_DisplayTheme,
                        typeof(DisplayTheme), Filter.Equal("TargetTypeName",
                        filter.TargetTypeName), null);

                    var categories = new List<FindEntityForm.EntityCategory> { themeCategory };
                    var theme = FindEntityForm.SelectObject<DisplayTheme>(categories, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                    if (theme != null)
                    {
                        editor.EditValue = theme;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the error text from RefreshNested. GetMarginOptions refuses to save while it is
        /// non-null, and null means the last refresh succeeded.
        /// </summary>
        private string m_filterError;
        public void RefreshNested()
        {
            try
            {
                // Cleared first, so a successful refresh lifts an earlier save block.
                m_filterError = null;

                var filter = m_dataSource as DBObjectFilter;
                // The editor's expression is copied back only when it is non-null, so a null
                // editor value never replaces the filter's expression.
                if (filter != null && this.ctlEditFilter.DataSource != null)
                {
                    filter.FilterExpression = this.ctlEditFilter.DataSource;
                }
                // The default view writes its own settings into the filter. An exception from
                // either copy becomes m_filterError.
                this.m_defaultFilterView?.SaveFilter(filter);
            }
            catch (Exception ex)
            {
                m_filterError = TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message);
            }
        }

        /// <summary>
        /// Performs no validation and returns Clean unconditionally.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        /// <summary>
        /// The save outcomes are: no filter gives Completed; a pending refresh error shows a
        /// message and gives Failed; an unchanged entity gives Completed with no server call;
        /// otherwise the filter is saved and Saved is returned.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            var filter = m_dataSource as DBObjectFilter;
            if (filter == null)
            {
                return SaveResult.Completed;
            }

            //check the filter is actually valid
            if (m_filterError != null)
            {
                MessageBox.Show(m_filterError, TS.Translate("Filter cannot be saved"));
                return SaveResult.Failed;
            }

            if (ORMUtilities.HasChanges(filter) == false)
            {
                return SaveResult.Completed;
            }

            ClientContext.ClientSession.DataServices.SaveEntity(filter);
            return SaveResult.Saved;
        }
        /// <summary>
        /// Has nothing to do and reports Completed.
        /// </summary>
        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        /// <summary>
        /// Produces HTML for the popup. XML web service settings are checked first, and otherwise
        /// REST settings are checked; m_serviceSettings holds at most one of them.
        /// </summary>
        private string BuildRestFilterNotes()
        {
            if (m_serviceSettings == null)
            {
                return "";
            }

            DBObjectFilter filter = m_dataSource as DBObjectFilter;
            StringBuilder notes = new StringBuilder();
            XMLWebServiceServiceSettings xSettings = m_serviceSettings as XMLWebServiceServiceSettings;
            if (xSettings != null)
            {
                notes.AppendLine(Misc.Description(IXLAVO.Integriti.DbObjects.CommunicationHandlerType.XMLWebServiceServiceSettings) +  $" ({xSettings.Name}) samples to retrieve paged query results by providing the xml filter expression.");
                // Without the XML web service licence feature, the notes state that the licence is
                // missing instead of giving a request URL.
                if (global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.XmlWebService) == false)
                {
                    notes.AppendLine(string.Format("<br><br>Do not have " + Misc.Description(FeatureType.XmlWebService) + " License"));
                }
                else
                {
                    // Review-derived targets sort by UTCTimeInserted and all others sort by ID.
                    // For example, an Alert filter yields
                    // query_size=5&query_page=1&sort_property=ID&sort_direction=desc.
                    string sortProperty = typeof(ReviewBase).IsAssignableFrom(ctlEditFilter.TargetType) == true ? "UTCTimeInserted" : "ID";
                    notes.AppendLine("<br><br>Request: POST\r\n<br>URL:      " + xSettings.LocalhostBaseApiUrl + $"/XML_Query/{filter.TargetType.Name}?query_size=5&query_page=1&sort_property={sortProperty}&sort_direction=desc \r\n\r\n");
                }
            }
            else
            {
                RestApiServiceSettings xrest = m_serviceSettings as RestApiServiceSettings;
                if (xrest != null)
                {
                    notes.AppendLine(Misc.Description(CommunicationHandlerType.RestApiServiceSettings) +  $" ({xrest.Name}) samples to retrieve paged query results using the filter ID or by providing the xml filter expression." );

                    // Adds one sample block for each of the four endpoint kinds, in the order
                    // user, review, virtual card badge, basic status.
                    notes.AppendLine(BuildRestEndpointNotes(RestApiHelp.RestEndpointKind.User, xrest));
                    notes.AppendLine(BuildRestEndpointNotes(RestApiHelp.RestEndpointKind.Review, xrest));
                    notes.AppendLine(BuildRestEndpointNotes(RestApiHelp.RestEndpointKind.VirtualCardBadge, xrest));

                    notes.AppendLine(BuildRestEndpointNotes(RestApiHelp.RestEndpointKind.BasicStatus, xrest));
                }
            }

            // The heading is added for both service kinds. The popup handler appends the
            // serialized expression right after it.
            notes.AppendLine("<br><br><b>\r\nXML Filter Expression to be used as body for POST request:</b><br>");

            return notes.ToString();
        }

        /// <summary>
        /// For example, with the Review kind, a Review target and filter ID 12, this gives "[GET]
        /// base/Review/PredefinedFilter/12" and "[POST] base/Review/GetFilteredEntities/Review".
        /// </summary>
        private string BuildRestEndpointNotes(RestApiHelp.RestEndpointKind endpointKind, RestApiServiceSettings restSettings)
        {
            DBObjectFilter filter = m_dataSource as DBObjectFilter;
            StringBuilder sb = new StringBuilder("<br><br><b>" + Misc.Description(endpointKind) + ":\r\n</b>");

            var entityPath = "";
            // Only these four kinds map to a path. Any other kind leaves entityPath empty.
            switch (endpointKind)
            {
                case RestApiHelp.RestEndpointKind.User:
                    entityPath = "User";
                    break;
                case RestApiHelp.RestEndpointKind.BasicStatus:
                    entityPath = "BasicStatus";
                    break;
                case RestApiHelp.RestEndpointKind.Review:
                    entityPath = "Review";
                    break;
                case RestApiHelp.RestEndpointKind.VirtualCardBadge:
                    entityPath = "VirtualCardBadge";
                    break;
            }

            var byIdRequest = $"[GET] {restSettings.LocalhostBaseApiUrl}/{entityPath}/{"PredefinedFilter"}/{filter.ID}";
            var byXmlRequest = "[POST] " + restSettings.LocalhostBaseApiUrl + "/" + entityPath + "/GetFilteredEntities/" + filter.TargetType.Name;

            // When the endpoint cannot filter this target type, both sample lines are replaced by
            // the same "not supported" message.
            if (RestApiHelp.IsQuerySupported(filter.TargetType, endpointKind, RestApiHelp.RestQueryKind.Filter) == false)
            {
                byXmlRequest = byIdRequest = filter.TargetType.Name + " queries not supported by this module";
            }

            sb.AppendLine("<br>   Using filter ID:\t " + byIdRequest);
            sb.AppendLine("<br>   Using XML filter:\t " + byXmlRequest);
            return sb.ToString();
        }

        private void chkShowInRibbon_CheckedChanged(object sender, EventArgs e)
        {
            // Shows or hides the ribbon options as soon as the box is toggled, matching what
            // BindDataSource does on load.
            this.layoutGroupRibbonOptions.Visibility = this.chkShowInRibbon.Checked ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
        /// <summary>
        /// Rebuilds the popup text on every open from the editor's current expression, not the
        /// saved one, so unsaved criteria appear in the sample XML.
        /// </summary>
        private void m_popupContainerGenerateRestFilter_Popup(object sender, EventArgs e)
        {
            SubDocument document;

            document = this.m_richEditRestFilter.Document;
            // The whole range is deleted first, so content from earlier openings does not pile up.
            document.Delete(document.Range);
            // Font defaults are set before appending so the new text uses them.
            this.m_richEditRestFilter.Document.DefaultCharacterProperties.FontName = "Tahoma";
            this.m_richEditRestFilter.Document.DefaultCharacterProperties.FontSize = 8.25F;
            document.AppendHtmlText(BuildRestFilterNotes());
            if (ctlEditFilter.DataSource != null)
            {
                document.AppendText(SerializeHelper.SerializeItem<FilterExpression>(ctlEditFilter.DataSource, null, true));
            }
            
        }
        #endregion

        /// <summary>
        /// Disposes the designer container that owns the binding source.
        /// </summary>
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
        /// Designer layout code. It binds the editors to the filter's ID, Name, Notes, TargetType,
        /// Site, Theme, ShowInRibbon, ribbon client, page and group, dates and ModifiedBy. It wires
        /// only the type combo, show-in-ribbon check, theme link and popup handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.m_richEditRestFilter = new DevExpress.XtraRichEdit.RichEditControl();
            this.m_popupContainerGenerateRestFilter = new DevExpress.XtraEditors.PopupContainerEdit();
            this.m_textEditId = new DevExpress.XtraEditors.TextEdit();
            this.cboRibbonGroup = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cboRibbonPage = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.cboRibbonClientType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.chkShowInRibbon = new DevExpress.XtraEditors.CheckEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_siteHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.ctlEditFilter = new FilterEditorControl();
            this.m_cboEntityType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_textEditName = new DevExpress.XtraEditors.TextEdit();
            this.m_memoEditDescription = new DevExpress.XtraEditors.MemoEdit();
            this.m_displayTheme = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.autoGeneratedGroup0 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ItemForName = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForDisplayTheme = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForDefaultFilter = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutItemShowInRibbon = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupRibbonOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemRibbonClientType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRibbonPage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRibbonGroup = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemId = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutItemForGenerateRestFilter = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupContainerGenerateRestFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonPage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonClientType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInRibbon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_displayTheme.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoGeneratedGroup0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDisplayTheme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDefaultFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemShowInRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRibbonOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonClientType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutItemForGenerateRestFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bindingSource
            // 
            this.m_bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.DBObjectFilter);
            // 
            // m_layout
            // 
            this.m_layout.AllowCustomization = false;
            this.m_layout.Controls.Add(this.popupContainerControl1);
            this.m_layout.Controls.Add(this.m_popupContainerGenerateRestFilter);
            this.m_layout.Controls.Add(this.m_textEditId);
            this.m_layout.Controls.Add(this.cboRibbonGroup);
            this.m_layout.Controls.Add(this.cboRibbonPage);
            this.m_layout.Controls.Add(this.cboRibbonClientType);
            this.m_layout.Controls.Add(this.chkShowInRibbon);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_siteHyperlinkEdit);
            this.m_layout.Controls.Add(this.ctlEditFilter);
            this.m_layout.Controls.Add(this.m_cboEntityType);
            this.m_layout.Controls.Add(this.m_textEditName);
            this.m_layout.Controls.Add(this.m_memoEditDescription);
            this.m_layout.Controls.Add(this.m_displayTheme);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(941, 218, 250, 350);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(979, 435);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("m_Layout");
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.m_richEditRestFilter);
            this.popupContainerControl1.Location = new System.Drawing.Point(433, 141);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(232, 179);
            this.popupContainerControl1.TabIndex = 22;
            // 
            // m_richEditRestFilter
            // 
            this.m_richEditRestFilter.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.m_richEditRestFilter.BorderStyle = BorderStyles.NoBorder;
            this.m_richEditRestFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_richEditRestFilter.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.m_richEditRestFilter.Location = new System.Drawing.Point(0, 0);
            this.m_richEditRestFilter.Name = "m_richEditRestFilter";
            this.m_richEditRestFilter.Options.HorizontalRuler.ShowLeftIndent = false;
            this.m_richEditRestFilter.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.m_richEditRestFilter.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.m_richEditRestFilter.Options.VerticalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Hidden;
            this.m_richEditRestFilter.ReadOnly = true;
            this.m_richEditRestFilter.Size = new System.Drawing.Size(232, 179);
            this.m_richEditRestFilter.TabIndex = 0;
            // 
            // m_popupContainerGenerateRestFilter
            // 
            this.m_popupContainerGenerateRestFilter.EditValue = "Generate REST Filter";
            this.m_popupContainerGenerateRestFilter.Location = new System.Drawing.Point(307, 403);
            this.m_popupContainerGenerateRestFilter.Name = "m_popupContainerGenerateRestFilter";
            this.m_popupContainerGenerateRestFilter.Properties.Appearance.Options.UseTextOptions = true;
            this.m_popupContainerGenerateRestFilter.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.m_popupContainerGenerateRestFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.m_popupContainerGenerateRestFilter.Properties.PopupControl = this.popupContainerControl1;
            this.m_popupContainerGenerateRestFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_popupContainerGenerateRestFilter.Size = new System.Drawing.Size(660, 20);
            this.m_popupContainerGenerateRestFilter.StyleController = this.m_layout;
            this.m_popupContainerGenerateRestFilter.TabIndex = 21;
            this.m_popupContainerGenerateRestFilter.Popup += new System.EventHandler(this.m_popupContainerGenerateRestFilter_Popup);
            // 
            // m_textEditId
            // 
            this.m_textEditId.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ID", true));
            this.m_textEditId.Location = new System.Drawing.Point(200, 28);
            this.m_textEditId.Margin = new System.Windows.Forms.Padding(2);
            this.m_textEditId.Name = "textEdit1";
            this.m_textEditId.Properties.ReadOnly = true;
            this.m_textEditId.Size = new System.Drawing.Size(93, 20);
            this.m_textEditId.StyleController = this.m_layout;
            this.m_textEditId.TabIndex = 20;
            // 
            // cboRibbonGroup
            // 
            this.cboRibbonGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "RibbonGroup", true));
            this.cboRibbonGroup.Location = new System.Drawing.Point(106, 325);
            this.cboRibbonGroup.Name = "cboRibbonGroup";
            this.cboRibbonGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cboRibbonGroup.Size = new System.Drawing.Size(186, 20);
            this.cboRibbonGroup.StyleController = this.m_layout;
            this.cboRibbonGroup.TabIndex = 19;
            // 
            // cboRibbonPage
            // 
            this.cboRibbonPage.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "RibbonPage", true));
            this.cboRibbonPage.Location = new System.Drawing.Point(106, 301);
            this.cboRibbonPage.Name = "cboRibbonPage";
            this.cboRibbonPage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cboRibbonPage.Size = new System.Drawing.Size(186, 20);
            this.cboRibbonPage.StyleController = this.m_layout;
            this.cboRibbonPage.TabIndex = 18;
            // 
            // cboRibbonClientType
            // 
            this.cboRibbonClientType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "RibbonClientType", true));
            this.cboRibbonClientType.Location = new System.Drawing.Point(106, 277);
            this.cboRibbonClientType.Name = "cboRibbonClientType";
            this.cboRibbonClientType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cboRibbonClientType.Size = new System.Drawing.Size(186, 20);
            this.cboRibbonClientType.StyleController = this.m_layout;
            this.cboRibbonClientType.TabIndex = 17;
            // 
            // chkShowInRibbon
            // 
            this.chkShowInRibbon.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ShowInRibbon", true));
            this.chkShowInRibbon.Location = new System.Drawing.Point(105, 252);
            this.chkShowInRibbon.Name = "chkShowInRibbon";
            this.chkShowInRibbon.Properties.Caption = TS.Translate("");
            this.chkShowInRibbon.Properties.GlyphAlignment = HorzAlignment.Center;
            this.chkShowInRibbon.Size = new System.Drawing.Size(188, 20);
            this.chkShowInRibbon.StyleController = this.m_layout;
            this.chkShowInRibbon.TabIndex = 16;
            this.chkShowInRibbon.CheckedChanged += new System.EventHandler(this.chkShowInRibbon_CheckedChanged);
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(143, 188);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(150, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(12, 188);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(127, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(12, 148);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(281, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 11;
            // 
            // m_siteHyperlinkEdit
            // 
            this.m_siteHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Site", true));
            this.m_siteHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.m_siteHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.m_siteHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.m_siteHyperlinkEdit.Properties.ReadOnly = false;
            this.m_siteHyperlinkEdit.Size = new System.Drawing.Size(184, 20);
            this.m_siteHyperlinkEdit.StyleController = this.m_layout;
            this.m_siteHyperlinkEdit.TabIndex = 10;
            // 
            // ctlEditFilter
            // 
            this.ctlEditFilter.AutoScroll = true;
            this.ctlEditFilter.Location = new System.Drawing.Point(307, 108);
            this.ctlEditFilter.Margin = new System.Windows.Forms.Padding(4);
            this.ctlEditFilter.Name = "ctlEditFilter";
            this.ctlEditFilter.AskAtRuntime = false;
            this.ctlEditFilter.Size = new System.Drawing.Size(660, 291);
            this.ctlEditFilter.TabIndex = 9;
            // 
            // m_cboEntityType
            // 
            this.m_cboEntityType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "TargetType", true));
            this.m_cboEntityType.Location = new System.Drawing.Point(12, 108);
            this.m_cboEntityType.Name = "m_cboEntityType";
            this.m_cboEntityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.m_cboEntityType.Properties.Sorted = true;
            this.m_cboEntityType.Size = new System.Drawing.Size(281, 20);
            this.m_cboEntityType.StyleController = this.m_layout;
            this.m_cboEntityType.TabIndex = 8;
            this.m_cboEntityType.EditValueChanged += new System.EventHandler(this.m_cboEntityType_EditValueChanged);
            this.m_cboEntityType.EditValueChanging += new ChangingEventHandler(this.m_cboEntityType_EditValueChanging);
            // 
            // m_textEditName
            // 
            this.m_textEditName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Name", true));
            this.m_textEditName.Location = new System.Drawing.Point(12, 68);
            this.m_textEditName.Name = "NameTextEdit";
            this.m_textEditName.Size = new System.Drawing.Size(281, 20);
            this.m_textEditName.StyleController = this.m_layout;
            this.m_textEditName.TabIndex = 5;
            // 
            // m_memoEditDescription
            // 
            this.m_memoEditDescription.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Notes", true));
            this.m_memoEditDescription.Location = new System.Drawing.Point(12, 366);
            this.m_memoEditDescription.Name = "DescriptionMemoEdit";
            this.m_memoEditDescription.Size = new System.Drawing.Size(281, 57);
            this.m_memoEditDescription.StyleController = this.m_layout;
            this.m_memoEditDescription.TabIndex = 6;
            // 
            // m_displayTheme
            // 
            this.m_displayTheme.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bindingSource, "Theme", true));
            this.m_displayTheme.Location = new System.Drawing.Point(12, 228);
            this.m_displayTheme.Name = "DisplayThemeIRHyperlink";
            this.m_displayTheme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.m_displayTheme.Properties.ReadOnly = false;
            this.m_displayTheme.Size = new System.Drawing.Size(281, 20);
            this.m_displayTheme.StyleController = this.m_layout;
            this.m_displayTheme.TabIndex = 10;
            this.m_displayTheme.ButtonPressed += new ButtonPressedEventHandler(this.m_displayTheme_ButtonPressed);
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("Root");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.autoGeneratedGroup0 });
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(979, 435);
            this.Root.TextVisible = false;
            // 
            // autoGeneratedGroup0
            // 
            this.autoGeneratedGroup0.AllowDrawBackground = false;
            this.autoGeneratedGroup0.CustomizationFormText = TS.Translate("autoGeneratedGroup0");
            this.autoGeneratedGroup0.GroupBordersVisible = false;
            this.autoGeneratedGroup0.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.ItemForName, this.ItemForDescription, this.layoutControlItem2, this.layoutControlItem1, this.ItemForSite, this.layoutActor, this.layoutDateCreated, this.layoutDateModified, this.ItemForDisplayTheme, this.ItemForDefaultFilter, this.simpleSeparator1, this.splitterItem1, this.layoutItemShowInRibbon, this.layoutGroupRibbonOptions, this.layoutItemId, this.m_layoutItemForGenerateRestFilter });
            this.autoGeneratedGroup0.Location = new System.Drawing.Point(0, 0);
            this.autoGeneratedGroup0.Name = "autoGeneratedGroup0";
            this.autoGeneratedGroup0.Size = new System.Drawing.Size(959, 415);
            // 
            // ItemForName
            // 
            this.ItemForName.Control = this.m_textEditName;
            this.ItemForName.CustomizationFormText = TS.Translate("Name");
            this.ItemForName.Location = new System.Drawing.Point(0, 40);
            this.ItemForName.Name = "ItemForName";
            this.ItemForName.Size = new System.Drawing.Size(285, 40);
            this.ItemForName.Text = TS.Translate("Name");
            this.ItemForName.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForDescription
            // 
            this.ItemForDescription.Control = this.m_memoEditDescription;
            this.ItemForDescription.CustomizationFormText = TS.Translate("Description");
            this.ItemForDescription.Location = new System.Drawing.Point(0, 338);
            this.ItemForDescription.Name = "ItemForDescription";
            this.ItemForDescription.Size = new System.Drawing.Size(285, 77);
            this.ItemForDescription.Text = TS.Translate("Description");
            this.ItemForDescription.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForDescription.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_cboEntityType;
            this.layoutControlItem2.CustomizationFormText = TS.Translate("layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(285, 40);
            this.layoutControlItem2.Text = TS.Translate("Type");
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ctlEditFilter;
            this.layoutControlItem1.CustomizationFormText = TS.Translate("layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(295, 80);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(664, 311);
            this.layoutControlItem1.Text = TS.Translate("Filter Criteria");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.m_siteHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(188, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 120);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(285, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 160);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(131, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(131, 160);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(154, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForDisplayTheme
            // 
            this.ItemForDisplayTheme.Control = this.m_displayTheme;
            this.ItemForDisplayTheme.CustomizationFormText = TS.Translate("Site");
            this.ItemForDisplayTheme.Location = new System.Drawing.Point(0, 200);
            this.ItemForDisplayTheme.Name = "ItemForDisplayTheme";
            this.ItemForDisplayTheme.Size = new System.Drawing.Size(285, 40);
            this.ItemForDisplayTheme.Text = TS.Translate("Display Theme");
            this.ItemForDisplayTheme.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForDisplayTheme.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForDefaultFilter
            // 
            this.ItemForDefaultFilter.Location = new System.Drawing.Point(295, 0);
            this.ItemForDefaultFilter.MaxSize = new System.Drawing.Size(0, 79);
            this.ItemForDefaultFilter.MinSize = new System.Drawing.Size(82, 79);
            this.ItemForDefaultFilter.Name = "ItemForDefaultFilter";
            this.ItemForDefaultFilter.Size = new System.Drawing.Size(664, 79);
            this.ItemForDefaultFilter.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.ItemForDefaultFilter.Text = TS.Translate("Default Filter");
            this.ItemForDefaultFilter.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForDefaultFilter.TextSize = new System.Drawing.Size(81, 13);
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(295, 79);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(664, 1);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(285, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 415);
            // 
            // layoutItemShowInRibbon
            // 
            this.layoutItemShowInRibbon.ContentHorzAlignment = HorzAlignment.Center;
            this.layoutItemShowInRibbon.Control = this.chkShowInRibbon;
            this.layoutItemShowInRibbon.Location = new System.Drawing.Point(0, 240);
            this.layoutItemShowInRibbon.Name = "layoutItemShowInRibbon";
            this.layoutItemShowInRibbon.Size = new System.Drawing.Size(285, 24);
            this.layoutItemShowInRibbon.Text = TS.Translate("Show In Ribbon");
            this.layoutItemShowInRibbon.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutGroupRibbonOptions
            // 
            this.layoutGroupRibbonOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutItemRibbonClientType, this.layoutItemRibbonPage, this.layoutItemRibbonGroup });
            this.layoutGroupRibbonOptions.Location = new System.Drawing.Point(0, 264);
            this.layoutGroupRibbonOptions.Name = "layoutGroupRibbonOptions";
            this.layoutGroupRibbonOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupRibbonOptions.Size = new System.Drawing.Size(285, 74);
            this.layoutGroupRibbonOptions.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupRibbonOptions.TextVisible = false;
            // 
            // layoutItemRibbonClientType
            // 
            this.layoutItemRibbonClientType.Control = this.cboRibbonClientType;
            this.layoutItemRibbonClientType.Location = new System.Drawing.Point(0, 0);
            this.layoutItemRibbonClientType.Name = "layoutItemRibbonClientType";
            this.layoutItemRibbonClientType.Size = new System.Drawing.Size(283, 24);
            this.layoutItemRibbonClientType.Text = TS.Translate("Ribbon Client");
            this.layoutItemRibbonClientType.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutItemRibbonPage
            // 
            this.layoutItemRibbonPage.Control = this.cboRibbonPage;
            this.layoutItemRibbonPage.Location = new System.Drawing.Point(0, 24);
            this.layoutItemRibbonPage.Name = "layoutItemRibbonPage";
            this.layoutItemRibbonPage.Size = new System.Drawing.Size(283, 24);
            this.layoutItemRibbonPage.Text = TS.Translate("Ribbon Page");
            this.layoutItemRibbonPage.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutItemRibbonGroup
            // 
            this.layoutItemRibbonGroup.Control = this.cboRibbonGroup;
            this.layoutItemRibbonGroup.Location = new System.Drawing.Point(0, 48);
            this.layoutItemRibbonGroup.Name = "layoutItemRibbonGroup";
            this.layoutItemRibbonGroup.Size = new System.Drawing.Size(283, 24);
            this.layoutItemRibbonGroup.Text = TS.Translate("Ribbon Group");
            this.layoutItemRibbonGroup.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutItemId
            // 
            this.layoutItemId.Control = this.m_textEditId;
            this.layoutItemId.Location = new System.Drawing.Point(188, 0);
            this.layoutItemId.Name = "layoutItemId";
            this.layoutItemId.Size = new System.Drawing.Size(97, 40);
            this.layoutItemId.Text = TS.Translate("ID");
            this.layoutItemId.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutItemId.TextSize = new System.Drawing.Size(81, 13);
            // 
            // m_layoutItemForGenerateRestFilter
            // 
            this.m_layoutItemForGenerateRestFilter.Control = this.m_popupContainerGenerateRestFilter;
            this.m_layoutItemForGenerateRestFilter.Location = new System.Drawing.Point(295, 391);
            this.m_layoutItemForGenerateRestFilter.Name = "m_layoutItemForGenerateRestFilter";
            this.m_layoutItemForGenerateRestFilter.Size = new System.Drawing.Size(664, 24);
            this.m_layoutItemForGenerateRestFilter.TextLocation = DevExpress.Utils.Locations.Left;
            this.m_layoutItemForGenerateRestFilter.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutItemForGenerateRestFilter.TextVisible = false;
            // 
            // EditDBFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditDBFilter";
            this.Size = new System.Drawing.Size(979, 435);
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_popupContainerGenerateRestFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonPage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRibbonClientType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInRibbon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_memoEditDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_displayTheme.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoGeneratedGroup0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDisplayTheme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForDefaultFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemShowInRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRibbonOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonClientType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRibbonGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutItemForGenerateRestFilter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts with the DBObjectFilter type as its design-time schema and is given the actual
        /// instance in BindDataSource.
        /// </summary>
        private System.Windows.Forms.BindingSource m_bindingSource;
        private IRDataLayoutControl m_layout;
        private ImageComboBoxEdit m_cboEntityType;
        private TextEdit m_textEditName;
        private MemoEdit m_memoEditDescription;
        private LayoutControlGroup Root;
        private LayoutControlGroup autoGeneratedGroup0;
        private LayoutControlItem ItemForName;
        private LayoutControlItem ItemForDescription;
        private LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Holds the working expression, which reaches the filter only when RefreshNested copies it
        /// back.
        /// </summary>
        private FilterEditorControl ctlEditFilter;
        private LayoutControlItem layoutControlItem1;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private IRHyperlinkEdit m_editActor;
        private IRHyperlinkEdit m_siteHyperlinkEdit;
        private LayoutControlItem ItemForSite;
        private LayoutControlItem layoutActor;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private SplitterItem splitterItem1;
        private IRHyperlinkEdit m_displayTheme;
        private LayoutControlItem ItemForDisplayTheme;
        private SimpleSeparator simpleSeparator1;
        /// <summary>
        /// Its Control is replaced at runtime by UpdateDefaultFilterView.
        /// </summary>
        private LayoutControlItem ItemForDefaultFilter;
        private ImageComboBoxEdit cboRibbonGroup;
        private ImageComboBoxEdit cboRibbonPage;
        private ImageComboBoxEdit cboRibbonClientType;
        private CheckEdit chkShowInRibbon;
        private LayoutControlItem layoutItemRibbonPage;
        private LayoutControlItem layoutItemRibbonGroup;
        private LayoutControlItem layoutItemRibbonClientType;
        private LayoutControlItem layoutItemShowInRibbon;
        private LayoutControlGroup layoutGroupRibbonOptions;
        private TextEdit m_textEditId;
        private LayoutControlItem layoutItemId;
        private PopupContainerEdit m_popupContainerGenerateRestFilter;
        /// <summary>
        /// Starts hidden via FindCommunicationService and becomes visible only when service
        /// settings were found.
        /// </summary>
        private LayoutControlItem m_layoutItemForGenerateRestFilter;
        private PopupContainerControl popupContainerControl1;
        /// <summary>
        /// A read-only view whose content is regenerated each time the popup opens.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl m_richEditRestFilter;
    }
}
