/*
 * Lets a user keep firmware files in the database and send one to chosen controller modules, then
 * shows live progress for each controller. Focusing a stored file copies its target module type,
 * peripheral device type and LAN module type into the selection combos. Those combos and the
 * all-modules check drive the filter on the module list below them. The update button passes the
 * focused file and the checked module IDs to the controller file service. Progress events from
 * that service are subscribed on Load, dropped when the parent form closes, and folded into one
 * grid row per controller.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;


namespace App.Schematics
{
    /// <summary>
    /// Load and the close button both use ParentForm, so the control must sit on a form, such as
    /// the one CreateHostForm builds, before it loads.
    /// </summary>
    public class FirmwareUpdateControl : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl m_split1;
        private DevExpress.XtraEditors.SplitContainerControl m_split2;
        private DevExpress.XtraEditors.GroupControl grpModulesToUpdate;
        private UnibusModuleListPanel m_modules;
        private DevExpress.XtraGrid.GridControl m_gridProgress;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewProgress;
        private DevExpress.XtraGrid.Columns.GridColumn colPanelName;
        private DevExpress.XtraGrid.Columns.GridColumn comModuleName;
        private DevExpress.XtraGrid.Columns.GridColumn colFileNameString;
        private DevExpress.XtraGrid.Columns.GridColumn colProgress;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_editProgress;
        private DevExpress.XtraGrid.Columns.GridColumn colCancel;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_cancelUpdate;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_editProgressError;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_displayDetails;
        private DevExpress.XtraGrid.GridControl m_filesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_filesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colFileName;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colSize;
        private DevExpress.XtraGrid.Columns.GridColumn colModuleType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxModuleType;
        private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colCreateTime;
        private DevExpress.XtraGrid.Columns.GridColumn colLastModifiedTime;
        private DevExpress.XtraGrid.Columns.GridColumn colInternalFilename;
        private DevExpress.XtraGrid.Columns.GridColumn colFileType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxFileType;
        private DevExpress.XtraGrid.Columns.GridColumn colCheckSum;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxUnibusType;
        private DevExpress.XtraEditors.PanelControl pnlFiles;
        private DevExpress.XtraEditors.PanelControl pnlFooter;
        private DevExpress.XtraEditors.SimpleButton CloseButton;
        private DevExpress.XtraEditors.SimpleButton btnUpdateSelected;
        private DevExpress.XtraEditors.LabelControl lblFilesInDatabase;
        private DevExpress.XtraEditors.SimpleButton btnRemoveSelected;
        private DevExpress.XtraEditors.SimpleButton btnAddFile;
        private DevExpress.XtraEditors.PanelControl panelModuleSelection;
        private DevExpress.XtraEditors.CheckEdit m_chkAllModules;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboUnibusModule;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboModuleType;
        private DevExpress.XtraEditors.LabelControl lblModuleType;
        private DevExpress.XtraEditors.CheckEdit m_chkForceDefault;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboLanModuleType;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        /// <summary>
        /// Bound to the progress grid in the constructor. OnFirmwareUpdateMessage adds to this list
        /// and to m_progressItemsDict together, so both hold the same items, one per controller ID.
        /// </summary>
        BindingList<FirmwareUpdateForm.FirmwareUpdateProgressItem> m_progressItems = new BindingList<FirmwareUpdateForm.FirmwareUpdateProgressItem>();
        Dictionary<int, FirmwareUpdateForm.FirmwareUpdateProgressItem> m_progressItemsDict = new Dictionary<int, FirmwareUpdateForm.FirmwareUpdateProgressItem>(); //Use this to efficiently find the progress item when refreshing the grid
        public FirmwareUpdateControl()
        {
            InitializeComponent();

            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return; // Just stop here when in design mode.

            // The file grid is filled before the support check below, so stored files appear even
            // when the module combos are left without items.
            FillFilesToUpdate();
            m_gridProgress.DataSource = m_progressItems;

            // When this returns early, the three module combos get no items and their EditValue
            // stays null.
            if (!EntityInfo.HasControllerFirmwareUpdate)
                return;

            m_cboModuleType.Properties.SmallImages = EntityInfo.Registry.Images16x16;
            // The first entry carries eNONE. m_filesGridView_FocusedRowChanged never writes eNONE
            // into this combo, so a file with no target type leaves the current choice in place.
            m_cboModuleType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("(" + TS.Translate("Any Module Type") + ")", ModuleType.eNONE));
            // The sort key is each type's Description, except for ePanel, whose key is a lone ")".
            // That key sorts ahead of the letter-led descriptions, so Panel is listed first and
            // the rest follow in order.
            foreach (ModuleType modType in Enum.GetValues(typeof(ModuleType)).Cast<ModuleType>().OrderBy(x => x != ModuleType.ePanel ? x.Description() : ")").ToList()) //Do this little dance to get ")" added first
            {
                // Types with no entity class are skipped here, and dynamically created ones are
                // skipped below. The combo therefore holds only types that have a fixed entity and
                // an icon.
                Type entityType = EntityManager.GetEntityInfo(modType).Type;
                if (entityType == null)
                    continue;

                EntityInfo entityVisuals = EntityInfo.Registry.GetTypeInfo(entityType); //Get the icons for this entity

                if (entityVisuals.IsDynamicallyCreated)
                    continue;

                m_cboModuleType.Properties.Items.Add(new ImageComboBoxItem(modType.Description(), modType, entityVisuals.ImageIndex));
            }

            ActionHelpers.PopulateEnumItems(m_cboUnibusModule, typeof(UnibusType));
            ActionHelpers.PopulateEnumItems(m_cboLanModuleType, typeof(LANModuleType));
        }

        /// <summary>
        /// Runs once the control is parented. The FormClosing hook is attached here because
        /// ParentForm is still null during the constructor.
        /// </summary>
        void ctlFirmwareUpdate_Load(object sender, EventArgs e)
        {
            if (IXLAVO.UI.Misc.ThoroughIsDesignTime(this))
                return;

            ParentForm.FormClosing += ParentForm_FormClosing;

            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate += OnFirmwareUpdateMessage; // Subscribe to firmware update messages for when we are open

            // Applies the filter for the starting state. InitializeComponent also routes changes
            // of the check, the module type combo and the peripheral combo to this same method.
            UpdateModuleComboRules();
        }

        /// <summary>
        /// Pairs with the subscription in Load, so the service stops calling into this control
        /// after its form closes.
        /// </summary>
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClientContext.ClientSession.Services.ControllerFileServices.OnFirmwareUpdate -= OnFirmwareUpdateMessage; // Unsubscribe from firmware update messages when we are closed
        }

        /// <summary>
        /// Fetches the full file list and rebinds it, replacing the earlier list. Add and remove
        /// call this so the grid shows what is stored. If the fetch throws, the old binding stays
        /// and a message box shows the error.
        /// </summary>
        private void FillFilesToUpdate()
        {
            if (ClientContext.ClientSession.Services == null)
                return;

            try
            {
                List<ControllerFileObject> files = ClientContext.ClientSession.DataServices.ObjectServices<ControllerFileObject>().List();

                m_filesGrid.DataSource = files;
                // The view has GroupCount 1, so rows are grouped by the first sort column, module
                // type, with versions sorted descending inside each group. Expanding every group
                // keeps all files visible after a reload.
                m_filesGridView.ExpandAllGroups();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Format(IXLAVO.Util.TS.Translate("Unable to load existing uploaded files from database: {0}"), ex.Message));
            }

        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            string selectedFileName;
            using (OpenFileDialog fileOpenDialog = new OpenFileDialog())
            {
                fileOpenDialog.Filter = "Firmware files (*.dld)|*.dld|All files (*.*)|*.*";
                if (fileOpenDialog.ShowDialog() != DialogResult.OK)
                    return;

                if (string.IsNullOrWhiteSpace(fileOpenDialog.FileName))
                    return;

                selectedFileName = fileOpenDialog.FileName;

                // The message states the rule this helper enforces: an 8-character name with a
                // 3-character extension. Files that fail it are rejected before any data object is
                // built.
                if (!FileHelper.IsValidFATFormatFileName(selectedFileName))
                {
                    MessageBox.Show(
                        IXLAVO.Util.TS.Translate(
                            "Only DOS-format file names (8 characters name; 3 characters extension) can be uploaded to the controller."
                        )
                    );
                    return;
                }
            }

            try
            {
                ControllerFileDataObject file = ControllerFileDataObject.Create(selectedFileName);

                // Ask user for file description
                ctlUpdateFileDescriptionForm ctlUpdateFileDescriptionForm = new ctlUpdateFileDescriptionForm(ref file);
                // The dialog result is not read, so the file is stored whether the description
                // dialog is accepted or dismissed.
                ctlUpdateFileDescriptionForm.ShowDialogCentered(this.FindForm());
                ClientContext.ClientSession.DataServices.ObjectServices<ControllerFileObject>().AddObject(file);

            }
            catch (Exception ex)
            {
                MessageBox.Show(IXLAVO.Util.TS.TranslateFS("Unable to load file {0}:\r\n{1}",selectedFileName,ex.Message), IXLAVO.Util.TS.Translate("Error sending file"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after a failure as well, so the grid always shows the stored set.
            FillFilesToUpdate();
            
        }

        private void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            // With multi-select on, the selection can include group rows. GetRow returns no
            // ControllerFileObject for those, so the type test skips them.
            foreach (int rowHandle in m_filesGridView.GetSelectedRows())
            {
                if (m_filesGridView.GetRow(rowHandle) is ControllerFileObject cfile)
                    ClientContext.ClientSession.DataServices.ObjectServices<ControllerFileObject>().RemoveObject(cfile);
            }

            FillFilesToUpdate();
        }


        /// <summary>
        /// Builds a plain form at the control's designed size of 838 by 622, with the control
        /// docked to fill it. The caller shows the form; closing it triggers the unsubscribe in
        /// ParentForm_FormClosing.
        /// </summary>
        public static Form CreateHostForm()
        {
            Form container = new Form();
            FirmwareUpdateControl control = new FirmwareUpdateControl();
            container.Size = control.Size;
            control.Dock = DockStyle.Fill;
            container.Controls.Add(control);
            container.Text = TS.Translate("Update Firmware");
            container.ShowIcon = false;
            container.StartPosition = FormStartPosition.CenterParent;
            return container;
        }

        private void m_filesGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // A focused group row is not a file, so it leaves the combos untouched.
            ControllerFileObject selectedFile = m_filesGridView.GetFocusedRow() as ControllerFileObject;
            if (selectedFile == null)
                return;

            if (selectedFile.TargetModuleType != ModuleType.eNONE)
                m_cboModuleType.EditValue = selectedFile.TargetModuleType;
            m_cboUnibusModule.EditValue = selectedFile.TargetUnibusType;
            // Setting these combos fires their change handlers, which reapply the module filter.
            m_cboLanModuleType.EditValue = selectedFile.LanModuleType;
        }

        private void m_chkAllModules_CheckedChanged(object sender, EventArgs e)
        {
            UpdateModuleComboRules();
        }

        /// <summary>
        /// With the all-modules check on, the list is filtered to ePanel so that whole controllers
        /// are checked. Otherwise it uses the chosen module type, and a non-enum value leaves the
        /// previous filter in place. Nodes are expanded only when a peripheral type other than
        /// eNone is chosen.
        /// </summary>
        private void UpdateModuleComboRules()
        {
            if(m_chkAllModules.Checked)
            {
                m_modules.ApplyModuleTypeFilter(ModuleType.ePanel);
            }
            else
            {
                if(m_cboModuleType.EditValue is ModuleType)
                     m_modules.ApplyModuleTypeFilter((ModuleType)m_cboModuleType.EditValue);
            }

            m_modules.SetAllExpanded((m_cboUnibusModule.EditValue != null && (UnibusType)m_cboUnibusModule.EditValue != UnibusType.eNone));
        }

        private void btnUpdateSelected_Click(object sender, EventArgs e)
        {
            try
            {

                ControllerFileObject selectedFile = m_filesGridView.GetFocusedRow() as ControllerFileObject;

                if (selectedFile == null)
                    return;

                if (selectedFile.FileType == FirmwareFileType.LANControllerFirmware
                    && selectedFile.LanModuleType == LANModuleType.eI3
                    )
                {
                    // Only the major and minor numbers are compared. With a client version of 4.2,
                    // a file version of 4.3 or 5.0 shows the warning, while 4.2.9 does not. A file
                    // version that cannot be parsed skips the check entirely.
                    Version clientVersion = new Version(Misc.GetApplicationVersionString());
                    if (Version.TryParse(selectedFile.Version, out Version firmwareFileVersion))
                    {
                        if (firmwareFileVersion.Major > clientVersion.Major || (firmwareFileVersion.Major == clientVersion.Major && firmwareFileVersion.Minor > clientVersion.Minor))
                        {
                            if (DialogResult.Cancel == MessageBox.Show(
                            TS.Translate("The selected firmware is newer than this software edition.\r\nThis is NOT supported.\r\n\r\nYou should cancel this update, and try again after updating your software.")
                            , TS.Translate("Firmware Update"), MessageBoxButtons.OKCancel,MessageBoxIcon.Warning))
                                return;

                        }
                    }
                }

                // In all-modules mode these are controller IDs, because the list was filtered to
                // ePanel. In the other mode they are individual module IDs.
                List<long> moduleIds = m_modules.CheckedIds;
                if (moduleIds.Count == 0)
                {
                    MessageBox.Show(
                        TS.Translate("Please select a LAN module first."),
                        TS.Translate("Firmware Update")
                    );
                    return;
                }

                // The three combo values are unboxed straight to their enums. Any exception raised
                // here ends in the catch below.
                LANModuleType lanModuleType = (LANModuleType)m_cboLanModuleType.EditValue;

                ControllerFileInfo fileInfo = new ControllerFileInfo(selectedFile);

                if (m_chkAllModules.Checked)
                {
                    // NaturalKey.GetPartition maps each checked ID to its controller, and Distinct
                    // drops repeats. For example, three checked IDs on two controllers yield two
                    // entries. The module type tells the service which modules to update on each
                    // controller.
                    ClientContext.ClientSession.Services.ControllerFileServices.AutoUpdateFirmwareAllModules(selectedFile.ID, fileInfo, 
                        (ModuleType)m_cboModuleType.EditValue, moduleIds.Select(lt => NaturalKey.GetPartition(lt)).Distinct().ToList(),/*ToList of unique Panel IDs*/ m_chkForceDefault.Checked, (UnibusType)m_cboUnibusModule.EditValue, lanModuleType);
                }
                else
                {
                    // Each checked module is passed to the service as its own target.
                    ClientContext.ClientSession.Services.ControllerFileServices.AutoUpdateFirmware(selectedFile.ID, fileInfo, moduleIds, m_chkForceDefault.Checked, (UnibusType)m_cboUnibusModule.EditValue, lanModuleType);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, TS.Translate("Error Starting Firmware Update"));
            }
        }

        // Called when progress is received from the server.
        private void OnFirmwareUpdateMessage(object sender, FirmwareUpdateOperationEventArgs e)
        {
            // The event may arrive off the UI thread. BeginInvoke re-posts the same call to the UI
            // thread without blocking the sender, and on that second pass InvokeRequired is false.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<FirmwareUpdateOperationEventArgs>(OnFirmwareUpdateMessage), sender, e);
                return;
            }

            FirmwareUpdateForm.FirmwareUpdateProgressItem progressItem;
            // Rows are keyed only by controller ID. Messages for several modules or operations on
            // one controller update the same row, which keeps the OperationID from its first
            // message.
            if (!m_progressItemsDict.TryGetValue(e.Message.ControllerID, out progressItem))
            {
                // The controller name comes from the navigation state. The module column starts as
                // "--".
                HardwareInfo info = NavigationState.Instance.GetHardwareInfo(new HardwareInfoID(HardwareInfoType.Panel, e.Message.ControllerID));
                progressItem = new FirmwareUpdateForm.FirmwareUpdateProgressItem(e.Message.ControllerID, e.Message.OperationID,
                    info.Name,
                    "--",
                    e.Message.FileInfo?.FileName
                );

                m_progressItemsDict.Add(progressItem.PanelId, progressItem);
                m_progressItems.Add(progressItem);

            }

            // For example, StatusText "Sending" with PercentDone 40 gives "Sending (Total: 40%)".
            string statusText = TS.TranslateFS($"{e.Message.StatusText} (Total: {e.Message.PercentDone}%)");
            // The maximum is fixed at 100, so PercentDone is read as a percentage.
            progressItem.UpdateProgress(e.Message.PercentDone, 100, statusText);

            // Refresh the grid ( progress bar does not update on its own, sadly )
            m_gridProgress.RefreshDataSource();
        }

        /// <summary>
        /// Closing the parent form also runs ParentForm_FormClosing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            ParentForm.Close();
        }

        private void m_cancelUpdate_Click(object sender, EventArgs e)
        {
            // The grid's cancel button acts on the focused row. A missing row ends the handler
            // without calling the service.
            FirmwareUpdateForm.FirmwareUpdateProgressItem progressItem = m_gridViewProgress.GetRow(m_gridViewProgress.FocusedRowHandle) as FirmwareUpdateForm.FirmwareUpdateProgressItem;
            if (progressItem == null)
                return;
            // The service is given the operation and controller recorded in the row. The row stays
            // in the grid until new messages update it.
            ClientContext.ClientSession.Services.ControllerFileServices.CancelFirmwareUpdate(progressItem.OperationID, progressItem.PanelId);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Splits the control vertically. The top half holds the file grid, its button panel and
        /// the module selection group. The progress grid and footer sit in a lower panel of fixed
        /// height. The check, module type combo and peripheral combo all route to
        /// m_chkAllModules_CheckedChanged, and the files view's FocusedRowChanged and the button
        /// clicks are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdateControl));
            m_split1 = new DevExpress.XtraEditors.SplitContainerControl();
            m_split2 = new DevExpress.XtraEditors.SplitContainerControl();
            m_filesGrid = new DevExpress.XtraGrid.GridControl();
            m_filesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            colSize = new DevExpress.XtraGrid.Columns.GridColumn();
            colModuleType = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemComboBoxModuleType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            colFirmwareVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            colCreateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastModifiedTime = new DevExpress.XtraGrid.Columns.GridColumn();
            colInternalFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            colFileType = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemComboBoxFileType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            colCheckSum = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemComboBoxUnibusType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            pnlFiles = new DevExpress.XtraEditors.PanelControl();
            btnRemoveSelected = new DevExpress.XtraEditors.SimpleButton();
            btnAddFile = new DevExpress.XtraEditors.SimpleButton();
            lblFilesInDatabase = new DevExpress.XtraEditors.LabelControl();
            grpModulesToUpdate = new DevExpress.XtraEditors.GroupControl();
            m_modules = new UnibusModuleListPanel();
            panelModuleSelection = new DevExpress.XtraEditors.PanelControl();
            m_cboLanModuleType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            m_chkAllModules = new DevExpress.XtraEditors.CheckEdit();
            m_cboUnibusModule = new DevExpress.XtraEditors.ImageComboBoxEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            m_cboModuleType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            lblModuleType = new DevExpress.XtraEditors.LabelControl();
            m_gridProgress = new DevExpress.XtraGrid.GridControl();
            m_gridViewProgress = new DevExpress.XtraGrid.Views.Grid.GridView();
            colPanelName = new DevExpress.XtraGrid.Columns.GridColumn();
            comModuleName = new DevExpress.XtraGrid.Columns.GridColumn();
            colFileNameString = new DevExpress.XtraGrid.Columns.GridColumn();
            colProgress = new DevExpress.XtraGrid.Columns.GridColumn();
            m_editProgress = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            colCancel = new DevExpress.XtraGrid.Columns.GridColumn();
            m_cancelUpdate = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            m_editProgressError = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            m_displayDetails = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            pnlFooter = new DevExpress.XtraEditors.PanelControl();
            m_chkForceDefault = new DevExpress.XtraEditors.CheckEdit();
            CloseButton = new DevExpress.XtraEditors.SimpleButton();
            btnUpdateSelected = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)m_split1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_split1.Panel1).BeginInit();
            m_split1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_split1.Panel2).BeginInit();
            m_split1.Panel2.SuspendLayout();
            m_split1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_split2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_split2.Panel1).BeginInit();
            m_split2.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_split2.Panel2).BeginInit();
            m_split2.Panel2.SuspendLayout();
            m_split2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_filesGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_filesGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxModuleType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxFileType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxUnibusType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlFiles).BeginInit();
            pnlFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grpModulesToUpdate).BeginInit();
            grpModulesToUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelModuleSelection).BeginInit();
            panelModuleSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_cboLanModuleType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_chkAllModules.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cboUnibusModule.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cboModuleType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_gridProgress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_gridViewProgress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editProgress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_cancelUpdate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editProgressError).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_displayDetails).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlFooter).BeginInit();
            pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_chkForceDefault.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_split1
            // 
            m_split1.Dock = DockStyle.Fill;
            m_split1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            m_split1.Horizontal = false;
            m_split1.Location = new System.Drawing.Point(0, 0);
            m_split1.Margin = new Padding(3, 2, 3, 2);
            m_split1.Name = "m_split1";
            m_split1.Panel1.Controls.Add(m_split2);
            m_split1.Panel1.Text = TS.Translate("Panel1");
            m_split1.Panel2.Controls.Add(m_gridProgress);
            m_split1.Panel2.Controls.Add(pnlFooter);
            m_split1.Panel2.Text = TS.Translate("Panel2");
            m_split1.Size = new System.Drawing.Size(838, 622);
            m_split1.SplitterPosition = 194;
            m_split1.TabIndex = 0;
            m_split1.Text = TS.Translate("splitContainerControl1");
            // 
            // m_split2
            // 
            m_split2.Dock = DockStyle.Fill;
            m_split2.Horizontal = false;
            m_split2.Location = new System.Drawing.Point(0, 0);
            m_split2.Margin = new Padding(3, 2, 3, 2);
            m_split2.Name = "m_split2";
            m_split2.Panel1.Controls.Add(m_filesGrid);
            m_split2.Panel1.Controls.Add(pnlFiles);
            m_split2.Panel1.Text = TS.Translate("Panel1");
            m_split2.Panel2.Controls.Add(grpModulesToUpdate);
            m_split2.Panel2.Text = TS.Translate("Panel2");
            m_split2.Size = new System.Drawing.Size(838, 418);
            m_split2.SplitterPosition = 176;
            m_split2.TabIndex = 0;
            m_split2.Text = TS.Translate("splitContainerControl1");
            // 
            // m_filesGrid
            // 
            m_filesGrid.Dock = DockStyle.Fill;
            m_filesGrid.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            m_filesGrid.Location = new System.Drawing.Point(122, 0);
            m_filesGrid.MainView = m_filesGridView;
            m_filesGrid.Margin = new Padding(3, 2, 3, 2);
            m_filesGrid.Name = "m_filesGrid";
            m_filesGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                repositoryItemCheckEdit1,
                repositoryItemComboBoxModuleType,
                repositoryItemComboBoxUnibusType,
                repositoryItemComboBoxFileType});
            m_filesGrid.Size = new System.Drawing.Size(716, 176);
            m_filesGrid.TabIndex = 3;
            m_filesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                m_filesGridView});
            // 
            // m_filesGridView
            // 
            m_filesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                colFileName,
                colDescription,
                colSize,
                colModuleType,
                colFirmwareVersion,
                colCreateTime,
                colLastModifiedTime,
                colInternalFilename,
                colFileType,
                colCheckSum});
            m_filesGridView.DetailHeight = 240;
            m_filesGridView.GridControl = m_filesGrid;
            m_filesGridView.GroupCount = 1;
            m_filesGridView.Name = "m_filesGridView";
            m_filesGridView.OptionsNavigation.AutoFocusNewRow = true;
            m_filesGridView.OptionsSelection.MultiSelect = true;
            m_filesGridView.OptionsView.ShowGroupedColumns = true;
            m_filesGridView.OptionsView.ShowGroupPanel = false;
            m_filesGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colModuleType, DevExpress.Data.ColumnSortOrder.Ascending),
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colFirmwareVersion, DevExpress.Data.ColumnSortOrder.Descending)});
            m_filesGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(m_filesGridView_FocusedRowChanged);
            // 
            // colFileName
            // 
            colFileName.Caption = TS.Translate("Filename");
            colFileName.FieldName = "FileName";
            colFileName.MinWidth = 14;
            colFileName.Name = "colFileName";
            colFileName.OptionsColumn.AllowEdit = false;
            colFileName.OptionsColumn.AllowFocus = false;
            colFileName.OptionsColumn.ReadOnly = true;
            colFileName.Visible = true;
            colFileName.VisibleIndex = 0;
            colFileName.Width = 56;
            // 
            // colDescription
            // 
            colDescription.Caption = TS.Translate("Description");
            colDescription.FieldName = "Description";
            colDescription.MinWidth = 14;
            colDescription.Name = "colDescription";
            colDescription.OptionsColumn.AllowEdit = false;
            colDescription.OptionsColumn.AllowFocus = false;
            colDescription.OptionsColumn.ReadOnly = true;
            colDescription.Visible = true;
            colDescription.VisibleIndex = 1;
            colDescription.Width = 92;
            // 
            // colSize
            // 
            colSize.Caption = TS.Translate("Size (Bytes)");
            colSize.FieldName = "SizeBytes";
            colSize.MinWidth = 14;
            colSize.Name = "colSize";
            colSize.OptionsColumn.AllowEdit = false;
            colSize.OptionsColumn.AllowFocus = false;
            colSize.OptionsColumn.ReadOnly = true;
            colSize.Visible = true;
            colSize.VisibleIndex = 4;
            colSize.Width = 38;
            // 
            // colModuleType
            // 
            colModuleType.Caption = TS.Translate("Module Type");
            colModuleType.ColumnEdit = repositoryItemComboBoxModuleType;
            colModuleType.FieldName = "TargetType";
            colModuleType.MinWidth = 14;
            colModuleType.Name = "colModuleType";
            colModuleType.OptionsColumn.AllowEdit = false;
            colModuleType.OptionsColumn.AllowFocus = false;
            colModuleType.OptionsColumn.ReadOnly = true;
            colModuleType.Visible = true;
            colModuleType.VisibleIndex = 2;
            colModuleType.Width = 52;
            // 
            // repositoryItemComboBoxModuleType
            // 
            repositoryItemComboBoxModuleType.AutoHeight = false;
            repositoryItemComboBoxModuleType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            repositoryItemComboBoxModuleType.Name = "repositoryItemComboBoxModuleType";
            // 
            // colFirmwareVersion
            // 
            colFirmwareVersion.Caption = TS.Translate("Version");
            colFirmwareVersion.FieldName = "Version";
            colFirmwareVersion.MinWidth = 14;
            colFirmwareVersion.Name = "colFirmwareVersion";
            colFirmwareVersion.OptionsColumn.AllowEdit = false;
            colFirmwareVersion.OptionsColumn.AllowFocus = false;
            colFirmwareVersion.OptionsColumn.ReadOnly = true;
            colFirmwareVersion.Visible = true;
            colFirmwareVersion.VisibleIndex = 3;
            colFirmwareVersion.Width = 44;
            // 
            // colCreateTime
            // 
            colCreateTime.Caption = TS.Translate("Created On");
            colCreateTime.FieldName = "CreationTime";
            colCreateTime.MinWidth = 14;
            colCreateTime.Name = "colCreateTime";
            colCreateTime.OptionsColumn.AllowEdit = false;
            colCreateTime.OptionsColumn.AllowFocus = false;
            colCreateTime.OptionsColumn.ReadOnly = true;
            colCreateTime.Visible = true;
            colCreateTime.VisibleIndex = 5;
            colCreateTime.Width = 60;
            // 
            // colLastModifiedTime
            // 
            colLastModifiedTime.Caption = TS.Translate("Last Modified On");
            colLastModifiedTime.FieldName = "LastModifiedTime";
            colLastModifiedTime.MinWidth = 14;
            colLastModifiedTime.Name = "colLastModifiedTime";
            colLastModifiedTime.OptionsColumn.AllowEdit = false;
            colLastModifiedTime.OptionsColumn.AllowFocus = false;
            colLastModifiedTime.OptionsColumn.ReadOnly = true;
            colLastModifiedTime.Width = 68;
            // 
            // colInternalFilename
            // 
            colInternalFilename.Caption = TS.Translate("Internal Name");
            colInternalFilename.FieldName = "InternalFileName";
            colInternalFilename.MinWidth = 14;
            colInternalFilename.Name = "colInternalFilename";
            colInternalFilename.OptionsColumn.AllowEdit = false;
            colInternalFilename.OptionsColumn.ReadOnly = true;
            colInternalFilename.Width = 34;
            // 
            // colFileType
            // 
            colFileType.Caption = TS.Translate("File Type");
            colFileType.ColumnEdit = repositoryItemComboBoxFileType;
            colFileType.FieldName = "FileType";
            colFileType.MinWidth = 14;
            colFileType.Name = "colFileType";
            colFileType.OptionsColumn.AllowEdit = false;
            colFileType.OptionsColumn.AllowFocus = false;
            colFileType.OptionsColumn.ReadOnly = true;
            colFileType.Width = 34;
            // 
            // repositoryItemComboBoxFileType
            // 
            repositoryItemComboBoxFileType.AutoHeight = false;
            repositoryItemComboBoxFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            repositoryItemComboBoxFileType.Name = "repositoryItemComboBoxFileType";
            // 
            // colCheckSum
            // 
            colCheckSum.Caption = TS.Translate("Checksum");
            colCheckSum.FieldName = "CheckSum";
            colCheckSum.MinWidth = 14;
            colCheckSum.Name = "colCheckSum";
            colCheckSum.OptionsColumn.AllowEdit = false;
            colCheckSum.OptionsColumn.AllowFocus = false;
            colCheckSum.OptionsColumn.ReadOnly = true;
            colCheckSum.Width = 56;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemComboBoxUnibusType
            // 
            repositoryItemComboBoxUnibusType.AutoHeight = false;
            repositoryItemComboBoxUnibusType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            repositoryItemComboBoxUnibusType.Name = "repositoryItemComboBoxUnibusType";
            // 
            // pnlFiles
            // 
            pnlFiles.Controls.Add(btnRemoveSelected);
            pnlFiles.Controls.Add(btnAddFile);
            pnlFiles.Controls.Add(lblFilesInDatabase);
            pnlFiles.Dock = DockStyle.Left;
            pnlFiles.Location = new System.Drawing.Point(0, 0);
            pnlFiles.Margin = new Padding(3, 2, 3, 2);
            pnlFiles.Name = "pnlFiles";
            pnlFiles.Size = new System.Drawing.Size(122, 176);
            pnlFiles.TabIndex = 4;
            // 
            // btnRemoveSelected
            // 
            btnRemoveSelected.Location = new System.Drawing.Point(21, 51);
            btnRemoveSelected.Margin = new Padding(3, 2, 3, 2);
            btnRemoveSelected.Name = "btnRemoveSelected";
            btnRemoveSelected.Size = new System.Drawing.Size(75, 50);
            btnRemoveSelected.TabIndex = 2;
            btnRemoveSelected.Text = TS.Translate("Remove \r\nSelected");
            btnRemoveSelected.Click += new EventHandler(btnRemoveSelected_Click);
            // 
            // btnAddFile
            // 
            btnAddFile.Location = new System.Drawing.Point(21, 22);
            btnAddFile.Margin = new Padding(3, 2, 3, 2);
            btnAddFile.Name = "btnAddFile";
            btnAddFile.Size = new System.Drawing.Size(75, 24);
            btnAddFile.TabIndex = 1;
            btnAddFile.Text = TS.Translate("Add...");
            btnAddFile.Click += new EventHandler(btnAddFile_Click);
            // 
            // lblFilesInDatabase
            // 
            lblFilesInDatabase.Location = new System.Drawing.Point(4, 2);
            lblFilesInDatabase.Margin = new Padding(3, 2, 3, 2);
            lblFilesInDatabase.Name = "lblFilesInDatabase";
            lblFilesInDatabase.Size = new System.Drawing.Size(81, 13);
            lblFilesInDatabase.TabIndex = 0;
            lblFilesInDatabase.Text = TS.Translate("Files in Database");
            // 
            // grpModulesToUpdate
            // 
            grpModulesToUpdate.Controls.Add(m_modules);
            grpModulesToUpdate.Controls.Add(panelModuleSelection);
            grpModulesToUpdate.Dock = DockStyle.Fill;
            grpModulesToUpdate.Location = new System.Drawing.Point(0, 0);
            grpModulesToUpdate.Margin = new Padding(3, 2, 3, 2);
            grpModulesToUpdate.Name = "grpModulesToUpdate";
            grpModulesToUpdate.Size = new System.Drawing.Size(838, 232);
            grpModulesToUpdate.TabIndex = 1;
            grpModulesToUpdate.Text = TS.Translate("Modules To Update");
            // 
            // m_modules
            // 
            m_modules.AllowFilter = true;
            m_modules.AllowModifyColumns = true;
            m_modules.AllowSort = true;
            m_modules.Dock = DockStyle.Fill;
            m_modules.ListEmptyText = null;
            m_modules.Location = new System.Drawing.Point(2, 77);
            m_modules.Margin = new Padding(4, 4, 4, 4);
            m_modules.Name = "m_modules";
            m_modules.ShowCheckBoxes = true;
            m_modules.Size = new System.Drawing.Size(834, 153);
            m_modules.TabIndex = 0;
            // 
            // panelModuleSelection
            // 
            panelModuleSelection.Controls.Add(m_cboLanModuleType);
            panelModuleSelection.Controls.Add(labelControl2);
            panelModuleSelection.Controls.Add(m_chkAllModules);
            panelModuleSelection.Controls.Add(m_cboUnibusModule);
            panelModuleSelection.Controls.Add(labelControl1);
            panelModuleSelection.Controls.Add(m_cboModuleType);
            panelModuleSelection.Controls.Add(lblModuleType);
            panelModuleSelection.Dock = DockStyle.Top;
            panelModuleSelection.Location = new System.Drawing.Point(2, 23);
            panelModuleSelection.Margin = new Padding(3, 2, 3, 2);
            panelModuleSelection.Name = "panelModuleSelection";
            panelModuleSelection.Size = new System.Drawing.Size(834, 54);
            panelModuleSelection.TabIndex = 1;
            // 
            // m_cboLanModuleType
            // 
            m_cboLanModuleType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_cboLanModuleType.Location = new System.Drawing.Point(682, 30);
            m_cboLanModuleType.Margin = new Padding(3, 2, 3, 2);
            m_cboLanModuleType.Name = "m_cboLanModuleType";
            m_cboLanModuleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_cboLanModuleType.Size = new System.Drawing.Size(147, 20);
            m_cboLanModuleType.TabIndex = 6;
            // 
            // labelControl2
            // 
            labelControl2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelControl2.Location = new System.Drawing.Point(593, 32);
            labelControl2.Margin = new Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(83, 13);
            labelControl2.TabIndex = 5;
            labelControl2.Text = TS.Translate("LAN Module Type");
            // 
            // m_chkAllModules
            // 
            m_chkAllModules.Location = new System.Drawing.Point(19, 27);
            m_chkAllModules.Margin = new Padding(3, 2, 3, 2);
            m_chkAllModules.Name = "m_chkAllModules";
            m_chkAllModules.Properties.Caption = TS.Translate("All LAN Modules for a Controller");
            m_chkAllModules.Size = new System.Drawing.Size(257, 20);
            m_chkAllModules.TabIndex = 4;
            m_chkAllModules.CheckedChanged += new EventHandler(m_chkAllModules_CheckedChanged);
            // 
            // m_cboUnibusModule
            // 
            m_cboUnibusModule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_cboUnibusModule.Location = new System.Drawing.Point(682, 6);
            m_cboUnibusModule.Margin = new Padding(3, 2, 3, 2);
            m_cboUnibusModule.Name = "m_cboUnibusModule";
            m_cboUnibusModule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_cboUnibusModule.Size = new System.Drawing.Size(147, 20);
            m_cboUnibusModule.TabIndex = 3;
            m_cboUnibusModule.SelectedValueChanged += new EventHandler(m_chkAllModules_CheckedChanged);
            // 
            // labelControl1
            // 
            labelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelControl1.Location = new System.Drawing.Point(566, 8);
            labelControl1.Margin = new Padding(3, 2, 3, 2);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(110, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = TS.Translate("Peripheral Device Type");
            // 
            // m_cboModuleType
            // 
            m_cboModuleType.Location = new System.Drawing.Point(72, 5);
            m_cboModuleType.Margin = new Padding(3, 2, 3, 2);
            m_cboModuleType.Name = "m_cboModuleType";
            m_cboModuleType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_cboModuleType.Size = new System.Drawing.Size(153, 20);
            m_cboModuleType.TabIndex = 1;
            m_cboModuleType.EditValueChanged += new EventHandler(m_chkAllModules_CheckedChanged);
            // 
            // lblModuleType
            // 
            lblModuleType.Location = new System.Drawing.Point(5, 8);
            lblModuleType.Margin = new Padding(3, 2, 3, 2);
            lblModuleType.Name = "lblModuleType";
            lblModuleType.Size = new System.Drawing.Size(61, 13);
            lblModuleType.TabIndex = 0;
            lblModuleType.Text = TS.Translate("Module Type");
            // 
            // m_gridProgress
            // 
            m_gridProgress.Dock = DockStyle.Fill;
            m_gridProgress.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            m_gridProgress.Location = new System.Drawing.Point(0, 0);
            m_gridProgress.MainView = m_gridViewProgress;
            m_gridProgress.Margin = new Padding(3, 2, 3, 2);
            m_gridProgress.Name = "m_gridProgress";
            m_gridProgress.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                m_editProgress,
                m_editProgressError,
                m_cancelUpdate,
                m_displayDetails});
            m_gridProgress.Size = new System.Drawing.Size(838, 143);
            m_gridProgress.TabIndex = 22;
            m_gridProgress.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                m_gridViewProgress});
            // 
            // m_gridViewProgress
            // 
            m_gridViewProgress.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                colPanelName,
                comModuleName,
                colFileNameString,
                colProgress,
                colCancel});
            m_gridViewProgress.DetailHeight = 240;
            m_gridViewProgress.GridControl = m_gridProgress;
            m_gridViewProgress.Name = "m_gridViewProgress";
            m_gridViewProgress.OptionsView.ShowGroupPanel = false;
            m_gridViewProgress.OptionsView.ShowIndicator = false;
            // 
            // colPanelName
            // 
            colPanelName.Caption = TS.Translate("Controller Name");
            colPanelName.FieldName = "PanelName";
            colPanelName.MinWidth = 14;
            colPanelName.Name = "colPanelName";
            colPanelName.OptionsColumn.AllowFocus = false;
            colPanelName.OptionsColumn.FixedWidth = true;
            colPanelName.OptionsColumn.ReadOnly = true;
            colPanelName.Visible = true;
            colPanelName.VisibleIndex = 0;
            colPanelName.Width = 113;
            // 
            // comModuleName
            // 
            comModuleName.Caption = TS.Translate("Module");
            comModuleName.FieldName = "ModuleName";
            comModuleName.MinWidth = 14;
            comModuleName.Name = "comModuleName";
            comModuleName.Width = 37;
            // 
            // colFileNameString
            // 
            colFileNameString.Caption = TS.Translate("File");
            colFileNameString.FieldName = "FileName";
            colFileNameString.MinWidth = 14;
            colFileNameString.Name = "colFileNameString";
            colFileNameString.Visible = true;
            colFileNameString.VisibleIndex = 1;
            colFileNameString.Width = 61;
            // 
            // colProgress
            // 
            colProgress.ColumnEdit = m_editProgress;
            colProgress.FieldName = "Progress";
            colProgress.MinWidth = 14;
            colProgress.Name = "colProgress";
            colProgress.OptionsColumn.AllowFocus = false;
            colProgress.OptionsColumn.ReadOnly = true;
            colProgress.Visible = true;
            colProgress.VisibleIndex = 2;
            colProgress.Width = 224;
            // 
            // m_editProgress
            // 
            m_editProgress.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgress.AppearanceDisabled.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgress.AppearanceFocused.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgress.AppearanceReadOnly.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgress.Name = "m_editProgress";
            m_editProgress.PercentView = false;
            m_editProgress.ShowTitle = true;
            // 
            // colCancel
            // 
            colCancel.Caption = TS.Translate(" ");
            colCancel.ColumnEdit = m_cancelUpdate;
            colCancel.FieldName = "colCancel";
            colCancel.MinWidth = 14;
            colCancel.Name = "colCancel";
            colCancel.OptionsColumn.FixedWidth = true;
            colCancel.ToolTip = "Cancel Firmware Update";
            colCancel.Visible = true;
            colCancel.VisibleIndex = 3;
            colCancel.Width = 40;
            // 
            // m_cancelUpdate
            // 
            m_cancelUpdate.AutoHeight = false;
            m_cancelUpdate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right, "Cancel", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Cancel", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            m_cancelUpdate.Name = "m_cancelUpdate";
            m_cancelUpdate.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            m_cancelUpdate.Click += new EventHandler(m_cancelUpdate_Click);
            // 
            // m_editProgressError
            // 
            m_editProgressError.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgressError.AppearanceDisabled.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgressError.AppearanceFocused.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgressError.AppearanceReadOnly.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            m_editProgressError.EndColor = System.Drawing.Color.Red;
            m_editProgressError.LookAndFeel.UseDefaultLookAndFeel = false;
            m_editProgressError.Name = "m_editProgressError";
            m_editProgressError.PercentView = false;
            m_editProgressError.ShowTitle = true;
            m_editProgressError.StartColor = System.Drawing.Color.Red;
            // 
            // m_displayDetails
            // 
            m_displayDetails.AutoHeight = false;
            m_displayDetails.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Left, "Details", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Details", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            m_displayDetails.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            m_displayDetails.Name = "m_displayDetails";
            m_displayDetails.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(m_chkForceDefault);
            pnlFooter.Controls.Add(CloseButton);
            pnlFooter.Controls.Add(btnUpdateSelected);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new System.Drawing.Point(0, 143);
            pnlFooter.Margin = new Padding(3, 2, 3, 2);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new System.Drawing.Size(838, 51);
            pnlFooter.TabIndex = 12;
            // 
            // m_chkForceDefault
            // 
            m_chkForceDefault.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_chkForceDefault.Location = new System.Drawing.Point(404, 6);
            m_chkForceDefault.Margin = new Padding(3, 2, 3, 2);
            m_chkForceDefault.Name = "chkForceDefault";
            m_chkForceDefault.Properties.Appearance.Options.UseTextOptions = true;
            m_chkForceDefault.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            m_chkForceDefault.Properties.AutoHeight = false;
            m_chkForceDefault.Properties.Caption = TS.Translate("Force a 'default' when upgrading Controller Firmware");
            m_chkForceDefault.Size = new System.Drawing.Size(286, 28);
            m_chkForceDefault.TabIndex = 14;
            // 
            // CloseButton
            // 
            CloseButton.Location = new System.Drawing.Point(3, 2);
            CloseButton.Margin = new Padding(3, 2, 3, 2);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(64, 43);
            CloseButton.TabIndex = 13;
            CloseButton.Text = TS.Translate("Close");
            CloseButton.Click += new EventHandler(btnCancel_Click);
            // 
            // btnUpdateSelected
            // 
            btnUpdateSelected.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnUpdateSelected.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnUpdateSelected.ImageOptions.Image");
            btnUpdateSelected.Location = new System.Drawing.Point(706, 2);
            btnUpdateSelected.Margin = new Padding(3, 2, 3, 2);
            btnUpdateSelected.Name = "btnUpdateSelected";
            btnUpdateSelected.Size = new System.Drawing.Size(128, 43);
            btnUpdateSelected.TabIndex = 11;
            btnUpdateSelected.Text = TS.Translate("Update Selected");
            btnUpdateSelected.Click += new EventHandler(btnUpdateSelected_Click);
            // 
            // FirmwareUpdateControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_split1);
            Margin = new Padding(3, 2, 3, 2);
            Name = "ctlFirmwareUpdate";
            Size = new System.Drawing.Size(838, 622);
            Load += new EventHandler(ctlFirmwareUpdate_Load);
            ((System.ComponentModel.ISupportInitialize)m_split1.Panel1).EndInit();
            m_split1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_split1.Panel2).EndInit();
            m_split1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_split1).EndInit();
            m_split1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_split2.Panel1).EndInit();
            m_split2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_split2.Panel2).EndInit();
            m_split2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_split2).EndInit();
            m_split2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_filesGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_filesGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxModuleType).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxFileType).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBoxUnibusType).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlFiles).EndInit();
            pnlFiles.ResumeLayout(false);
            pnlFiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)grpModulesToUpdate).EndInit();
            grpModulesToUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelModuleSelection).EndInit();
            panelModuleSelection.ResumeLayout(false);
            panelModuleSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)m_cboLanModuleType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_chkAllModules.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cboUnibusModule.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cboModuleType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_gridProgress).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_gridViewProgress).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editProgress).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_cancelUpdate).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editProgressError).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_displayDetails).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlFooter).EndInit();
            pnlFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_chkForceDefault.Properties).EndInit();
            ResumeLayout(false);
        }

    }
}
