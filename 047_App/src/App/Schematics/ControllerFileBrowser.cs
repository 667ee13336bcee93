/*
 * Lets a user browse and manage the files on one controller's drives: it lists drives and files,
 * and starts rename, delete, upload, firmware test and firmware install requests through the
 * controller file service. Each request carries a new Guid kept in a field, and the replies arrive
 * later as service events. The handlers move onto the UI thread and act only on a reply whose Guid
 * matches the latest request of its kind. Choosing a drive requests that drive's file list, and a
 * finished rename, delete, test or install requests the list again. Upload progress arrives as
 * separate transfer events, is cached per controller, drive and upper-cased file name, and is
 * drawn in the size column as a progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraBars;
using IXLAVO.Integriti.DbObjects.Messages;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.IO;
using IXLAVO.Util;
using IXLAVO.ORM.LinqProvider;
using System.Linq.Expressions;
using DriveType = IXLAVO.Integriti.DbObjects.Messages.DriveType;

namespace App.Schematics
{
    public class ControllerFileBrowser : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Dictionary key for transfer state, built on Tuple's value equality over controller ID,
        /// drive and file name. The name is upper-cased first, so "fw.dld" and "FW.DLD" on the same
        /// drive of the same controller give equal keys.
        /// </summary>
        class FileTransferKey : Tuple<int, DriveType, string>
        {
            public FileTransferKey(int ControllerId, DriveType drive, string fileName)
                : base(ControllerId, drive, fileName.ToUpperInvariant())
            {
            }
        }

        /// <summary>
        /// Holds the latest transfer event for each file. OnFileTransfer writes an entry for every
        /// event, and the size column reads it back through GetFileTransferOperation to choose
        /// between a progress bar and the plain size.
        /// </summary>
        Dictionary<FileTransferKey, FileTransferOperationEventArgs> Operations = new Dictionary<FileTransferKey, FileTransferOperationEventArgs>();

        public ControllerFileBrowser()
        {
            InitializeComponent();
        }

        IXLAVO.Integriti.DbObjects.Controller m_controller;

        /// <summary>
        /// The controller passed in supplies the ID for every service call and reply filter, and
        /// the Name used in messages. The handlers read it without a null check, so a browser made
        /// with the parameterless constructor has no controller to work on.
        /// </summary>
        public ControllerFileBrowser(Controller controller) : this()
        {
            this.m_controller = controller;
        }

        private void ctlBrowseControllerFiles_Load(object sender, EventArgs e)
        {
            // At design time there is no parent form, so no service events are hooked and nothing
            // is requested.
            if (ParentForm == null)
                return; //In Designer

            // Unhooking when the hosting form closes stops the shared service from calling back
            // into a closed control.
            ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);

            ClientContext.ClientSession.Services.ControllerFileServices.OnFilesystemOperation += new EventHandler<FilesystemOperationEventArgs>(ControllerFileServices_OnFilesystemOperation);
            ClientContext.ClientSession.Services.ControllerFileServices.OnFileTransfer += new EventHandler<FileTransferOperationEventArgs>(ControllerFileServices_OnFileTransfer);
            // Must come after the two subscriptions above, or the drive listing reply could arrive
            // before anything is listening for it.
            BrowseControllerDrive();
        }

        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClientContext.ClientSession.Services.ControllerFileServices.OnFileTransfer -= ControllerFileServices_OnFileTransfer;

            ClientContext.ClientSession.Services.ControllerFileServices.OnFilesystemOperation -= ControllerFileServices_OnFilesystemOperation;
        }

        #region CS actions

        /// <summary>
        /// Each Guid records the latest request of its kind. A reply whose RequestID matches none
        /// of them, such as the reply to a request since superseded, is ignored by
        /// OnFilesystemOperation.
        /// </summary>
        Guid m_getDrivesOperationGuid;
        Guid m_getFilesOperationGuid;
        /// <summary>
        /// Key is the Guid of the latest rename, delete, test or install; Value is the
        /// onlyReportSuccess flag later passed to HandleReportableOperation (true only for a
        /// firmware test).
        /// </summary>
        KeyValuePair<Guid, bool> m_generalOperationGuid;

        void BrowseControllerDrive()
        {
            m_getDrivesOperationGuid = Guid.NewGuid();

            ClientContext.ClientSession.Services.ControllerFileServices.GetDrives(m_getDrivesOperationGuid, m_controller.ID);
        }

        void GetControllerFiles(DriveType drive)
        {
            m_getFilesOperationGuid = Guid.NewGuid();

            ClientContext.ClientSession.Services.ControllerFileServices.GetFiles(m_getFilesOperationGuid, m_controller.ID, drive);
        }

        /// <summary>
        /// Sends the rename for the focused row. A null, empty or whitespace-only name, or no
        /// focused row, sends nothing.
        /// </summary>
        void RenameFile(string newName)
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if ((sel == null) || (string.IsNullOrWhiteSpace(newName)))
                return;

            m_generalOperationGuid = new KeyValuePair<Guid, bool>(Guid.NewGuid(),false);

            ClientContext.ClientSession.Services.ControllerFileServices.RenameFile(m_generalOperationGuid.Key, m_controller.ID, sel, newName);
        }

        void UploadFile(string filePath)
        {
            try
            {
                // Looks for a stored file object with the same file name and byte size as the
                // local file. Only when none exists is a new one created from the path, given
                // default ownership, saved, and then read back by ID, so both branches end with a
                // stored object of the same type.
                FileInfo fi = new FileInfo(filePath);

                //Attempt to find an already existing file object whose file name and file size match the file being uploaded
                ControllerFileObject file = ClientContext.ClientSession.DataServices.ListAll<ControllerFileObject>().Where(o => o.FileName == Path.GetFileName(filePath) && o.SizeBytes == fi.Length).FirstOrDefault();

                // The upload request below uses a throwaway Guid, not m_generalOperationGuid, so
                // no completion message comes through HandleReportableOperation; progress shows
                // only through OnFileTransfer events.
                if (file == null)
                {
                    //not found. create one
                    ControllerFileDataObject newFile = ControllerFileDataObject.Create(filePath);
                    FirmwareVersions.SetDefaultOwnership(ref newFile);

                    //save it
                    ClientContext.ClientSession.DataServices.SaveEntity(newFile);
                    file = ClientContext.ClientSession.DataServices.GetObjectById<ControllerFileObject>(newFile.ID);
                }

                //object created successfully
                ControllerFileInfo info = new ControllerFileInfo(file)
                {
                    DriveType = selectedDriveInfo.Drive,
                };

                //Now ask the controller to upload it
                ClientContext.ClientSession.Services.ControllerFileServices.UploadFile(Guid.NewGuid(), m_controller.ID, file.ID, info);

            }
            catch (Exception ex)
            {
                // Any exception raised while finding, creating or saving the file object, or
                // sending the request, ends here, and no upload is requested.
                MessageBox.Show(TS.TranslateFS("Error Starting File Transfer: {0}", ex.Message), TS.Translate("File Transfer Error"));
            }
        }

        void DeleteFile()
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            m_generalOperationGuid = new KeyValuePair<Guid, bool>(Guid.NewGuid(),false);

            ClientContext.ClientSession.Services.ControllerFileServices.DeleteFile(m_generalOperationGuid.Key, m_controller.ID, sel);
        }

        void TestFile()
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            MessageBox.Show(TS.TranslateFS("Test of {0} on {1} started.", sel.FileName, m_controller.Name), TS.Translate("Firmware Test"));

            // Passing true as Value makes HandleReportableOperation show a message on success as
            // well as on error.
            m_generalOperationGuid = new KeyValuePair<Guid, bool>(Guid.NewGuid(),true);

            ClientContext.ClientSession.Services.ControllerFileServices.TestFirmware(m_generalOperationGuid.Key, m_controller.ID, sel);
        }

        void InstallFile()
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            MessageBox.Show(TS.TranslateFS("Install of {0} on {1} started.", sel.FileName, m_controller.Name), TS.Translate("Firmware Install"));

            m_generalOperationGuid = new KeyValuePair<Guid, bool>(Guid.NewGuid(), false);

            // The last argument selects plain install (false) or install and default (true), the
            // only difference from InstallAndDefaultFile.
            ClientContext.ClientSession.Services.ControllerFileServices.BootFirmware(m_generalOperationGuid.Key, m_controller.ID, sel, false);
        }

        void InstallAndDefaultFile()
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            MessageBox.Show(TS.TranslateFS("Install and Default of {0} on {1} started.", sel.FileName, m_controller.Name), TS.Translate("Firmware Install"));

            m_generalOperationGuid = new KeyValuePair<Guid, bool>(Guid.NewGuid(), false);

            ClientContext.ClientSession.Services.ControllerFileServices.BootFirmware(m_generalOperationGuid.Key, m_controller.ID, sel, true);
        }

        /// <summary>
        /// Null until a drive listing has filled the combo and a value has been chosen.
        /// </summary>
        ControllerDriveInfo selectedDriveInfo
        {
            get
            {
                return this.m_editDrive.EditValue as ControllerDriveInfo;
            }
        }

        /// <summary>
        /// Returns null when no transfer event has been seen for this controller, drive and name;
        /// the name is compared without regard to case through FileTransferKey.
        /// </summary>
        FileTransferOperationEventArgs GetFileTransferOperation(ControllerFileInfo file)
        {
            FileTransferKey key = new FileTransferKey(m_controller.ID, file.DriveType, file.FileName);

            FileTransferOperationEventArgs found;

            if (!Operations.TryGetValue(key, out found))
            {
                return null;
            }

            return found;
        }

        #endregion

        #region CS event handlers

        void ControllerFileServices_OnFileTransfer(object sender, FileTransferOperationEventArgs e)
        {
            // Transfer events from the shared service cover every controller, so events for other
            // controllers are dropped before any work is queued.
            if (e.ControllerID != m_controller.ID)
                return;

            // Service events can be raised off the UI thread. The handler re-posts itself with the
            // same arguments to the control's thread and returns, so the code below always runs on
            // the UI thread.
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<FileTransferOperationEventArgs>(ControllerFileServices_OnFileTransfer), sender, e);
                return;
            }

            List<ControllerFileInfo> newItems = m_gridViewFiles.DataSource as List<ControllerFileInfo>;

            if (newItems != null)
            {
                // A file still uploading may not be in the listing yet, so a row with only the
                // drive and name is added; the case-insensitive match avoids a second row for a
                // name that differs only in case.
                if (!newItems.Any(cf => (cf.DriveType == e.FileInfo.DriveType) && (cf.FileName.ToUpperInvariant().Equals(e.FileInfo.FileName.ToUpperInvariant()))))
                {
                    newItems.Add(new ControllerFileInfo() { DriveType = e.FileInfo.DriveType, FileName = e.FileInfo.FileName });
                }
            }

            FileTransferKey key = new FileTransferKey(e.ControllerID, e.FileInfo.DriveType, e.FileInfo.FileName);

            // Overwrites any earlier event for the same file, so the dictionary always holds the
            // latest state.
            Operations[key] = e;

            // RefreshData makes the grid ask for the unbound size value again, which turns the new
            // state into a progress bar or a plain size.
            this.m_gridViewFiles.RefreshData();
        }

        void ControllerFileServices_OnFilesystemOperation(object sender, FilesystemOperationEventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<FilesystemOperationEventArgs>(ControllerFileServices_OnFilesystemOperation), sender, e);
                return;
            }

            // The casts assume the service raises the listing subclasses for the drive and file
            // requests; a reply with any other RequestID is left unhandled.
            if (e.RequestID == m_getDrivesOperationGuid)
            {
                HandleDriveListing((FilesystemDriveListingEventArgs)e);
            }
            else if (e.RequestID == m_getFilesOperationGuid)
            {
                HandleFilesListing((FilesystemFileListingEventArgs)e);
            }
            else if (e.RequestID == m_generalOperationGuid.Key)
            {
                HandleReportableOperation((FilesystemOperationEventArgs)e, m_generalOperationGuid.Value);
            }
        }

        /// <summary>
        /// For a test (flag true): SuccessWithWarning shows success with the warning text, any
        /// other non-success shows an error, and plain success shows "Success". For the other
        /// operations (flag false) only a result other than OperationSuccessful, SuccessWithWarning
        /// included, shows a message, as an error. In every case the file list of the selected
        /// drive is then requested again.
        /// </summary>
        private void HandleReportableOperation(FilesystemOperationEventArgs args, bool onlyReportSuccess)
        {
            if (onlyReportSuccess && (args.Error == FileIOError.SuccessWithWarning))
            {
                MessageBox.Show(TS.TranslateFS("Success. {0}", args.ErrorText), TS.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (args.Error != FileIOError.OperationSuccessful)
            {
                MessageBox.Show(TS.TranslateFS("Error: {0}", args.ErrorText), TS.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (onlyReportSuccess)
            {
                MessageBox.Show(TS.Translate("Success"), TS.Translate("Success"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            ControllerDriveInfo selected = this.m_editDrive.EditValue as ControllerDriveInfo;

            if (selected == null)
                return;

            GetControllerFiles(selected.Drive);
        }

        void HandleFilesListing(FilesystemFileListingEventArgs args)
        {
            // Replaces the grid's data source outright with the list from the reply, dropping any
            // rows added by OnFileTransfer; later transfer events add rows back only when the
            // source is a List of ControllerFileInfo.
            this.m_gridFiles.DataSource = args.Files;
        }

        void HandleDriveListing(FilesystemDriveListingEventArgs args)
        {
            // BeginUpdate and EndUpdate in the finally block keep the combo from redrawing while
            // its items are rebuilt, even if adding an item throws.
            this.m_rEditDrives.BeginUpdate();

            try
            {

                ControllerDriveInfo current = this.m_editDrive.EditValue as ControllerDriveInfo;

                this.m_rEditDrives.Items.Clear();

                foreach (var drive in args.Drives)
                {
                    // Keeps the user's choice across refreshes. With no earlier choice, the first
                    // drive listed is taken; with one, the listed drive of the same Drive value
                    // replaces it. If that drive is missing, the old object stays selected.
                    if (current == null || current.Drive == drive.Drive)
                    {
                        current = drive;
                    }

                    this.m_rEditDrives.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(drive.ToString(), drive));
                }

                if (current != null)
                {
                    // When this changes the edit value, m_editDrive_EditValueChanged runs and
                    // requests the file list for the drive.
                    m_editDrive.EditValue = current;
                }
            }
            finally
            {
                this.m_rEditDrives.EndUpdate();
            }
        }

        #endregion

        #region UI event handlers

        private void btnRefreshDrives_ItemClick(object sender, ItemClickEventArgs e)
        {
            BrowseControllerDrive();
        }

        private void btnRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            // Editing is turned on just for this edit; m_gridViewFiles_HiddenEditor turns it off
            // again when the editor closes, so the grid is otherwise read-only.
            m_gridViewFiles.OptionsBehavior.Editable = true;

            m_colFileName.OptionsColumn.AllowEdit = true;
            m_colFileName.OptionsColumn.AllowFocus = true;

            this.m_gridViewFiles.FocusedColumn = m_colFileName;
            this.m_gridViewFiles.ShowEditor();
        }

        private void m_rEditFileName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DevExpress.XtraEditors.TextEdit sender1 = (DevExpress.XtraEditors.TextEdit)sender;

            // The typed name goes to the controller as a rename request rather than into the row.
            RenameFile(sender1.EditValue as string);

            // Restoring the old value keeps the grid from showing the new name before the
            // controller confirms it. The list is refreshed when the rename reply reaches
            // HandleReportableOperation.
            sender1.EditValue = sender1.OldEditValue; //stop default behaviour
        }

        private void btnUploadFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Filter = "Firmware files (*.dld)|*.dld|All files (*.*)|*.*";
                ofd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer);

                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;

                // The controller accepts only 8.3 names, for example "FIRMWARE.DLD", so other
                // names are refused here before any file object is stored.
                if (FileHelper.IsValidFATFormatFileName(ofd.FileName) == false)
                {
                    MessageBox.Show(TS.Translate("Only DOS-format file names (8 characters name; 3 characters extension) can be uploaded to the controller."));
                    return;
                }

                UploadFile(ofd.FileName);
            }
        }

        private void btnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            ControllerFileInfo sel = this.m_gridViewFiles.GetFocusedRow() as ControllerFileInfo;

            if (sel == null)
                return;

            DeleteFile();
        }

        private void m_editDrive_EditValueChanged(object sender, EventArgs e)
        {
            ControllerDriveInfo selected = this.m_editDrive.EditValue as ControllerDriveInfo;

            if (selected == null)
                return;

            GetControllerFiles(selected.Drive);
        }

        private void btnTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            TestFile();
        }

        private void btnInstall_ItemClick(object sender, ItemClickEventArgs e)
        {
            InstallFile();
        }
        
        private void btnInstallAndDefault_ItemClick(object sender, ItemClickEventArgs e)
        {
            InstallAndDefaultFile();
        }

        #endregion

        #region GridView helpers

        /// <summary>
        /// Draws the file name cell by hand: the selection background and focus rectangle over
        /// bounds grown by one pixel, a 16x16 file icon at the cell's top-left, and the text moved
        /// 28 pixels right with its width cut to match. Setting Handled stops the default drawing
        /// on top.
        /// </summary>
        private void m_gridViewFiles_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if(e.Column != m_colFileName)
                return;

            Rectangle bounds = e.Bounds;
            bounds.Inflate(1, 1);

            GridRowCellState state = ((GridCellInfo)e.Cell).State;

            if ((state & GridRowCellState.Selected) == GridRowCellState.Selected)
            {
                e.Cache.FillRectangle(e.Appearance.GetBackBrush(e.Cache), bounds);
            }
            if ((state & GridRowCellState.Focused) == GridRowCellState.Focused)
            {
                e.Cache.Paint.DrawFocusRectangle(e.Cache.Graphics, bounds, e.Appearance.ForeColor, e.Appearance.BackColor);
            }

            e.Cache.DrawImage(ImageResources.DBEdit_File_16x16, e.Bounds.Location);

            Rectangle bounds2 = e.Bounds;
            bounds2.Width -= 28;
            bounds2.X += 28;

            e.Appearance.DrawString(e.Cache, e.DisplayText, bounds2);

            e.Handled = true;
        }

        private void m_gridViewFiles_HiddenEditor(object sender, EventArgs e)
        {
            this.m_gridViewFiles.OptionsBehavior.Editable = false;

            m_colFileName.OptionsColumn.AllowEdit = false;
            m_colFileName.OptionsColumn.AllowFocus = false;
        }

        private void m_gridViewFiles_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column != m_colSize)
                return;
                
            // The size column normally holds a plain number; only while a transfer is live does it
            // hold a TransferProgress, and only then is the progress bar editor used.
            if (e.CellValue is TransferProgress)
                e.RepositoryItem = m_editUploadProgress;           
        }

        private void m_colSize_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != m_colSize)
                return;

            ControllerFileInfo row = e.Row as ControllerFileInfo;

            if (row == null)
                return;

            FileTransferOperationEventArgs status = GetFileTransferOperation(row);

            // Example: an InProgress event with BytesDone 512 for a 2048-byte file yields a
            // TransferProgress at 25 percent. With no event, or once the state is Completed or
            // Cancelled, the column shows the listed Size.
            if ((status != null) && (status.State != AsyncOperationState.Completed) && (status.State != AsyncOperationState.Cancelled))
                e.Value = new TransferProgress(status.BytesDone, (int)status.FileInfo.Size, status);
            else
                e.Value = row.Size;
        }

        /// <summary>
        /// Wraps a new browser in a plain form sized to the control's designer size and titled with
        /// the controller name; the caller shows the form.
        /// </summary>
        public static Form CreateBrowserForm(IXLAVO.Integriti.DbObjects.Controller controller)
        {
            Form ctlHost = new Form();

            var ctl = new ControllerFileBrowser(controller);
            ctlHost.Size = ctl.Size;

            ctl.Dock = DockStyle.Fill;
            ctlHost.Controls.Add(ctl);

            ctlHost.ShowIcon = false;

            ctlHost.Text = TS.TranslateFS("Browsing files on '{0}'", controller.Name);

            return ctlHost;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Value placed in the size column during a transfer. Through IConvertible it reads as an
        /// Int32 equal to Percent, and ToString gives the state text.
        /// </summary>
        class TransferProgress : ConvertibleBase, IConvertible
        {
            private int BytesDone;
            private int FileSize;
            private FileTransferOperationEventArgs status;

            /// <summary>
            /// The parameters are stored as bytes done and file size, and the description is worked
            /// out once here from the event's state at that moment.
            /// </summary>
            internal TransferProgress(int itemIndex, int itemMaxIndex, FileTransferOperationEventArgs status)
            {
                this.BytesDone = itemIndex;
                this.FileSize = itemMaxIndex;
                this.status = status;
                this.Description = DescriptionProvider();
            }

            internal string Description { get; private set; }

            private string DescriptionProvider()
            {
                switch (status.State)
                {
                    case AsyncOperationState.InProgress:
                        return TS.TranslateFS("Uploading ({0} of {1})", Misc.SmartFormatBytes((ulong)status.BytesDone), Misc.SmartFormatBytes((ulong)status.FileInfo.Size));
                    case AsyncOperationState.Error:
                    case AsyncOperationState.Blocked:
                        // For Error and Blocked the event's own error text is shown; other states
                        // besides InProgress show an empty string.
                        return ((FilesystemOperationEventArgs)status).ErrorText;
                    default:
                        return "";
                }
            }


            internal int Percent
            {
                get
                {
                    // A zero or negative file size gives 0 instead of dividing by zero.
                    if (FileSize <= 0)
                        return 0;

                    // Truncates toward zero, for example 999 of 1000 bytes gives 99, not 100.
                    return (int)(((double)BytesDone / (double)FileSize) * 100);
                }
            }

            System.TypeCode IConvertible.GetTypeCode()
            {
                return TypeCode.Int32;
            }

            int IConvertible.ToInt32(IFormatProvider provider)
            {
                return this.Percent;
            }

            public override string ToString()
            {
                return Description;
            }

        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar m_barTools;
        private DevExpress.XtraBars.BarEditItem m_editDrive;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_rEditDrives;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl m_gridFiles;
        private System.Windows.Forms.BindingSource m_bindingSourceFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewFiles;
        private DevExpress.XtraGrid.Columns.GridColumn m_colFileName;
        private DevExpress.XtraGrid.Columns.GridColumn m_colSize;
        private DevExpress.XtraGrid.Columns.GridColumn m_colLastModified;
        private DevExpress.XtraBars.BarButtonItem btnRefreshDrives;
        private DevExpress.XtraBars.BarButtonItem btnUploadFile;
        private DevExpress.XtraBars.BarButtonItem btnRename;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_editFileName;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_editUploadProgress;
        private DevExpress.XtraBars.BarButtonItem btnTest;
        private DevExpress.XtraBars.BarButtonItem btnInstall;
        private DevExpress.XtraBars.BarButtonItem btnInstallAndDefault;
        private DevExpress.XtraBars.PopupMenu m_contextMenu;

        /// <summary>
        /// Disposes the designer container, which holds the bar manager, the binding source and the
        /// popup menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar (drive combo, refresh, upload, rename, delete, test, install, install
        /// and default), the popup menu of the same actions, and the three-column file grid, and
        /// wires every handler above. The size column is unbound and filled by
        /// m_colSize_CustomUnboundColumnData.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barTools = new DevExpress.XtraBars.Bar();
            this.m_editDrive = new DevExpress.XtraBars.BarEditItem();
            this.m_rEditDrives = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnRefreshDrives = new DevExpress.XtraBars.BarButtonItem();
            this.btnUploadFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnRename = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_gridFiles = new DevExpress.XtraGrid.GridControl();
            this.m_bindingSourceFiles = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_colFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editFileName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.m_colSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_colLastModified = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editUploadProgress = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.btnTest = new DevExpress.XtraBars.BarButtonItem();
            this.btnInstall = new DevExpress.XtraBars.BarButtonItem();
            this.btnInstallAndDefault = new DevExpress.XtraBars.BarButtonItem();
            this.m_contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rEditDrives)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editUploadProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barTools});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_editDrive,
            this.btnRefreshDrives,
            this.btnUploadFile,
            this.btnRename,
            this.btnDelete,
            this.btnTest,
            this.btnInstall,
            this.btnInstallAndDefault});
            this.m_barManager.MaxItemId = 8;
            this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_rEditDrives});
            // 
            // m_barTools
            // 
            this.m_barTools.BarName = "Tools";
            this.m_barTools.DockCol = 0;
            this.m_barTools.DockRow = 0;
            this.m_barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_editDrive),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefreshDrives),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUploadFile, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRename, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTest, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInstall),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInstallAndDefault)});
            this.m_barTools.OptionsBar.AllowQuickCustomization = false;
            this.m_barTools.OptionsBar.DisableClose = true;
            this.m_barTools.OptionsBar.DisableCustomization = true;
            this.m_barTools.OptionsBar.UseWholeRow = true;
            this.m_barTools.Text = TS.Translate("Tools");
            // 
            // m_editDrive
            // 
            this.m_editDrive.Caption = TS.Translate("Drive");
            this.m_editDrive.Edit = this.m_rEditDrives;
            this.m_editDrive.Id = 0;
            this.m_editDrive.Name = "m_editDrive";
            this.m_editDrive.Width = 213;
            this.m_editDrive.EditValueChanged += new System.EventHandler(this.m_editDrive_EditValueChanged);
            // 
            // m_rEditDrives
            // 
            this.m_rEditDrives.AutoHeight = false;
            this.m_rEditDrives.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_rEditDrives.Name = "m_rEditDrives";
            this.m_rEditDrives.NullText = "Loading Drives...";
            // 
            // btnRefreshDrives
            // 
            this.btnRefreshDrives.Caption = TS.Translate("Refresh");
            this.btnRefreshDrives.Glyph = ImageResources.DBEdit_Refresh_16x16;
            this.btnRefreshDrives.Id = 1;
            this.btnRefreshDrives.Name = "btnRefreshDrives";
            this.btnRefreshDrives.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshDrives_ItemClick);
            // 
            // btnUploadFile
            // 
            this.btnUploadFile.Caption = TS.Translate("Upload File");
            this.btnUploadFile.Id = 2;
            this.btnUploadFile.Name = "btnUploadFile";
            this.btnUploadFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUploadFile_ItemClick);
            // 
            // btnRename
            // 
            this.btnRename.Caption = TS.Translate("Rename");
            this.btnRename.Id = 3;
            this.btnRename.Name = "btnRename";
            this.btnRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRename_ItemClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = TS.Translate("Delete");
            this.btnDelete.Id = 4;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(760, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 370);
            this.barDockControlBottom.Size = new System.Drawing.Size(760, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 339);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(760, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 339);
            // 
            // m_gridFiles
            // 
            this.m_gridFiles.DataSource = this.m_bindingSourceFiles;
            this.m_gridFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridFiles.Location = new System.Drawing.Point(0, 31);
            this.m_gridFiles.MainView = this.m_gridViewFiles;
            this.m_gridFiles.MenuManager = this.m_barManager;
            this.m_gridFiles.Name = "m_gridFiles";
            this.m_gridFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editFileName,
            this.m_editUploadProgress});
            this.m_gridFiles.Size = new System.Drawing.Size(760, 339);
            this.m_gridFiles.TabIndex = 4;
            this.m_gridFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewFiles});
            // 
            // m_bindingSourceFiles
            // 
            this.m_bindingSourceFiles.DataSource = typeof(IXLAVO.Integriti.DbObjects.Messages.ControllerFileInfo);
            // 
            // m_gridViewFiles
            // 
            this.m_gridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_colFileName,
            this.m_colSize,
            this.m_colLastModified});
            this.m_gridViewFiles.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_gridViewFiles.GridControl = this.m_gridFiles;
            this.m_gridViewFiles.Name = "m_gridViewFiles";
            this.m_gridViewFiles.OptionsBehavior.Editable = false;
            this.m_gridViewFiles.OptionsCustomization.AllowFilter = false;
            this.m_gridViewFiles.OptionsCustomization.AllowGroup = false;
            this.m_gridViewFiles.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridViewFiles.OptionsCustomization.AllowRowSizing = true;
            this.m_gridViewFiles.OptionsView.ShowGroupPanel = false;
            this.m_gridViewFiles.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewFiles.OptionsView.ShowIndicator = false;
            this.m_gridViewFiles.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.m_gridViewFiles.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_gridViewFiles_CustomDrawCell);
            this.m_gridViewFiles.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_gridViewFiles_CustomRowCellEdit);
            this.m_gridViewFiles.HiddenEditor += new System.EventHandler(this.m_gridViewFiles_HiddenEditor);
            this.m_gridViewFiles.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.m_colSize_CustomUnboundColumnData);
            // 
            // m_colFileName
            // 
            this.m_colFileName.ColumnEdit = this.m_editFileName;
            this.m_colFileName.FieldName = "FileName";
            this.m_colFileName.Name = "colFileName";
            this.m_colFileName.OptionsColumn.AllowFocus = false;
            this.m_colFileName.Visible = true;
            this.m_colFileName.VisibleIndex = 0;
            // 
            // m_editFileName
            // 
            this.m_editFileName.AutoHeight = false;
            this.m_editFileName.Name = "m_editFileName";
            this.m_editFileName.Validating += new System.ComponentModel.CancelEventHandler(this.m_rEditFileName_Validating);
            // 
            // m_colSize
            // 
            this.m_colSize.Caption = TS.Translate("File Size");
            this.m_colSize.FieldName = "colSize";
            this.m_colSize.Name = "colSize";
            this.m_colSize.OptionsColumn.AllowFocus = false;
            this.m_colSize.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.m_colSize.Visible = true;
            this.m_colSize.VisibleIndex = 1;
            this.m_colSize.Width = 101;
            // 
            // m_colLastModified
            // 
            this.m_colLastModified.FieldName = "LastModified";
            this.m_colLastModified.Name = "colLastModified";
            this.m_colLastModified.OptionsColumn.AllowFocus = false;
            this.m_colLastModified.Visible = true;
            this.m_colLastModified.VisibleIndex = 2;
            // 
            // m_editUploadProgress
            // 
            this.m_editUploadProgress.AllowFocused = false;
            this.m_editUploadProgress.Name = "m_editUploadProgress";
            this.m_editUploadProgress.PercentView = false;
            this.m_editUploadProgress.ShowTitle = true;
            // 
            // btnTest
            // 
            this.btnTest.Caption = TS.Translate("Test");
            this.btnTest.Id = 5;
            this.btnTest.Name = "btnTest";
            this.btnTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTest_ItemClick);
            // 
            // btnInstall
            // 
            this.btnInstall.Caption = TS.Translate("Install");
            this.btnInstall.Id = 6;
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInstall_ItemClick);
            // 
            // btnInstallAndDefault
            // 
            this.btnInstallAndDefault.Caption = TS.Translate("Install and Default");
            this.btnInstallAndDefault.Id = 7;
            this.btnInstallAndDefault.Name = "btnInstallAndDefault";
            this.btnInstallAndDefault.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInstallAndDefault_ItemClick);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUploadFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRename, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTest, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInstall),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInstallAndDefault)});
            this.m_contextMenu.Manager = this.m_barManager;
            this.m_contextMenu.Name = "m_contextMenu";
            // 
            // ControllerFileBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridFiles);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlBrowseControllerFiles";
            this.Size = new System.Drawing.Size(760, 370);
            this.Load += new System.EventHandler(this.ctlBrowseControllerFiles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rEditDrives)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editUploadProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
