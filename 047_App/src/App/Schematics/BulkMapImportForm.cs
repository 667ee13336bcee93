/*
 * Imports a set of image files as new schematic maps, one map per file, with each image as the
 * map's background. The filenames constructor stores the file list. The Import button first copies
 * the option controls into fields with UpdateValues, then replaces the options panel with a
 * progress control and starts a background thread running PerformImportToSchematic. That thread
 * reads only those copied fields: it may shrink each image, may add a navigation image linked to a
 * destination map, then saves the map. Progress, failure and completion reach the UI thread
 * through BeginInvoke, and a cancel flag is checked before each file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
 
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Client.UI.ImportExport;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;
using DevExpress.XtraEditors;
 
using System.Threading;
using System.IO;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using DevExpress.Utils;
using IXLAVO.Integriti.Design;
using DevExpress.XtraEditors.Controls;


namespace App.Schematics
{
    public class BulkMapImportForm : XtraForm
    {
        /// <summary>
        /// Set only by the constructor that takes filenames; the progress and completion code reads
        /// its Count, so the form must be built with that constructor before Import is pressed.
        /// </summary>
        private ICollection<string> m_ImportedFiles;

        #region Private Fields
        /// <summary>
        /// Marked as a background thread in btnImport_Click, so a running import does not keep the
        /// process alive.
        /// </summary>
        private Thread m_ImportThread;
        /// <summary>
        /// Written on the UI thread by the progress cancel button and read by the worker before
        /// each file; a file that is already being imported still finishes and is saved.
        /// </summary>
        private bool m_Canceled;
        /// <summary>
        /// These fields hold a copy of the control values taken by UpdateValues, so the worker
        /// thread never reads the controls.
        /// </summary>
        private bool mb_MaxImageSize;
        private int mi_MaxImageWidth;
        private int mi_MaxImageHeight;
        /// <summary>
        /// Null means no navigation element is added, either because the checkbox is off or because
        /// the image editor was cleared.
        /// </summary>
        private Bitmap mb_NavImage;
        private NavigationImageLocation m_NavImageLocation;
        private SchematicMap m_DestinationMap;
        /// <summary>
        /// With the Custom location these two fields hold the X and Y position of the navigation
        /// image, not a size.
        /// </summary>
        private int mi_NavImageWidth;
        private int mi_NavImageHeight;
        private int mi_NavImageAlpha;
        private float mi_NavImageScale;

        #endregion Private Fields

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl grpImportOptions;
        private DevExpress.XtraEditors.LabelControl lblHeight;
        private DevExpress.XtraEditors.TextEdit m_txtHeight;
        private DevExpress.XtraEditors.LabelControl lblWidth;
        private DevExpress.XtraEditors.TextEdit m_txtWidth;
        private DevExpress.XtraEditors.CheckEdit m_chkMaxImageSize;
        private DevExpress.XtraEditors.LabelControl lblNavY;
        private DevExpress.XtraEditors.TextEdit m_txtNavY;
        private DevExpress.XtraEditors.LabelControl lblNavX;
        private DevExpress.XtraEditors.TextEdit m_txtNavX;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboNavLocation;
        private DevExpress.XtraEditors.LabelControl lblNavDestination;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editNavDestination;
        private DevExpress.XtraEditors.CheckEdit m_chkAddNav;
        private DevExpress.XtraEditors.GroupControl grpSummary;
        private DevExpress.XtraEditors.LabelControl lblImportSummary;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private IXLAVO.UI.ctlProgress m_progress;
        private DevExpress.XtraEditors.LabelControl lblNavImage;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRImageButtonEdit m_editNavImage;

        /// <summary>
        /// Fills the location combo from the enum, then sets a default home image at full opacity
        /// and scale 1 and places it bottom left. UpdateNavControlState runs last so the enabled
        /// states match the initial values.
        /// </summary>
        public BulkMapImportForm()
        {
            InitializeComponent();
            
            ActionHelpers.PopulateEnumItems(this.m_cboNavLocation.Properties, typeof(NavigationImageLocation));
            this.m_editNavImage.EditValue = new ImportNavImageFormat { DisplayImage = ImageResources.Schematics_Default_Home_Blk_64, Opacity = 255, Scale = 1 }; ;
            this.m_cboNavLocation.EditValue = NavigationImageLocation.BottomLeft;
            this.UpdateNavControlState();
        }

        public BulkMapImportForm(ICollection<string> filenames)
            : this()
        {
            m_ImportedFiles = filenames;
            this.lblImportSummary.Text = TS.TranslateFS("{0} Maps to Import", filenames.Count);
        }

        /// <summary>
        /// The size fields are enabled only while the limit box is checked. The X/Y fields need
        /// both the add-navigation box checked and Custom chosen; the type test keeps the enum cast
        /// from running on a null combo value.
        /// </summary>
        private void UpdateNavControlState()
        {
            this.lblWidth.Enabled = this.lblHeight.Enabled = this.m_txtHeight.Enabled = m_txtWidth.Enabled = this.m_chkMaxImageSize.Checked;

            this.lblNavX.Enabled = this.lblNavY.Enabled = this.m_txtNavX.Enabled = m_txtNavY.Enabled = (this.m_chkAddNav.Checked && this.m_cboNavLocation.EditValue is NavigationImageLocation && (NavigationImageLocation)this.m_cboNavLocation.EditValue == NavigationImageLocation.Custom);

            this.m_editNavImage.Enabled = this.lblNavImage.Enabled = this.m_cboNavLocation.Enabled = this.m_editNavDestination.Enabled = this.lblNavDestination.Enabled = m_chkAddNav.Checked;
         
        }

        /// <summary>
        /// Shared handler for both checkboxes and the location combo, so any of them updates every
        /// enabled state.
        /// </summary>
        private void UpdateNavModeControlState(object sender, EventArgs e)
        {
            this.UpdateNavControlState();
        }

     
        /// <summary>
        /// UpdateValues must run before the thread starts, because the worker reads only the copied
        /// fields. ResumeLayout sits in finally, so layout is restored even if reading the values
        /// throws.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();
            try
            {
                this.UpdateValues();

                this.grpImportOptions.Visible = false;
                this.m_progress.Dock = DockStyle.Fill;
                this.m_progress.Visible = true;

                // Shows "0 of N" until the worker reports its first file.
                this.UpdateImportProgress(0);

                this.m_ImportThread = new Thread(PerformImportToSchematic);
                this.m_ImportThread.IsBackground = true;
                this.m_ImportThread.Start();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// A size or position field whose text fails to parse is left at 0; for example "abc" in
        /// Width gives a width of 0, which ResizeImageBitmap treats as no limit.
        /// </summary>
        private void UpdateValues()
        {
            mb_MaxImageSize = m_chkMaxImageSize.Checked;
            int.TryParse(m_txtWidth.Text, out mi_MaxImageWidth);
            int.TryParse(m_txtHeight.Text, out mi_MaxImageHeight);

            if (m_chkAddNav.Checked)
            {
                var item = (m_editNavImage.EditValue as ImportNavImageFormat);

                mb_NavImage = null;
                mi_NavImageAlpha = 255;
                mi_NavImageScale = 1.0f;

                if (item !=null)
                {
                    mb_NavImage = item.DisplayImage;
                    mi_NavImageAlpha = item.Opacity;
                    mi_NavImageScale = item.Scale;
                }

                
                int.TryParse(m_txtNavX.Text, out mi_NavImageWidth);
                int.TryParse(m_txtNavY.Text, out mi_NavImageHeight);
                m_NavImageLocation = (NavigationImageLocation)this.m_cboNavLocation.EditValue;
                m_DestinationMap = (SchematicMap)this.m_editNavDestination.EditValue;
            }
            else
            {
                // Only the image is cleared; the other navigation fields keep older values, but
                // SetMapNavigationImage returns before using them.
                mb_NavImage = null;
            }
        }

        /// <summary>
        /// On the worker thread the call re-posts itself to the UI thread without waiting and
        /// returns at once, so the worker is not held up by the display.
        /// </summary>
        private void UpdateImportProgress(int progress)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<int>(UpdateImportProgress), new object[] { progress });
                return;
            }

            this.m_progress.Caption = TS.Translate("Importing Maps");
            this.m_progress.UpdateProgress(progress, m_ImportedFiles.Count);
            this.m_progress.Description = (TS.TranslateFS("Importing {0} of {1} Schematic Maps", progress, m_ImportedFiles.Count));
        }

        private void PerformImportToSchematic()
        {
            try
            {


                // Starts at 1, so the first file is shown as "1 of N" while it is being processed.
                int progress = 1;

                foreach (string path in m_ImportedFiles)
                {
                    if (m_Canceled)
                        throw new OperationCanceledException();

                    UpdateImportProgress(progress++);

                    var map = new SchematicMap { MapData = new SchematicMapData() };
                    map.Name = Path.GetFileNameWithoutExtension(path);

                    // A file that cannot be read as an image throws here and ends the whole run at
                    // that file.
                    var tmpBitmap = new Bitmap(path);


                    tmpBitmap = ResizeImageBitmap(tmpBitmap);


                    // Forces a collection so that the bitmaps from earlier files, and any bitmap
                    // replaced by resizing, can be reclaimed before the next file loads.
                    GC.Collect();

                    BackgroundBitmapElement mapElement = new BackgroundBitmapElement();
                    ((BoundedElement)mapElement).Width = tmpBitmap.Width;
                    ((BoundedElement)mapElement).Height = tmpBitmap.Height;
                    ((PositionedElement)mapElement).Location = new Point(0, 0);
                    ((BitmapElement)mapElement).Bitmap = (tmpBitmap);

                    // The map takes its size from the background element, so it matches the image
                    // after any resizing.
                    map.Width = (int)((BoundedElement)mapElement).Width;
                    map.Height = (int)((BoundedElement)mapElement).Height;
                    map.BackgroundImage = mapElement;


                    // Must run after the map's Width and Height are set, because the corner
                    // positions are measured from them.
                    SetMapNavigationImage(map);

                    ClientContext.ClientSession.DataServices.SaveEntity(map);
                }

                // FinishUp touches controls, so it is posted to the UI thread.
                this.BeginInvoke((MethodInvoker)FinishUp);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "Error in Bulk Map Import");
                try
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.m_progress.Description = (TS.TranslateFS("Operation Failed: {0}", e.Message));
                        this.m_progress.SetCompletedError();
                    });
                }
                catch (InvalidOperationException)
                {
                    // The form was closed while the import was running; there is nothing left to update.
                }

            }
        }

   

        /// <summary>
        /// The element's size is the image size times the scale. For a 64x64 image at scale 0.5
        /// that is 32x32, and on an 800x600 map BottomRight gives x = 800 - 32 - 5 = 763 and y =
        /// 600 - 32 - 5 = 563. Corners keep a 5-pixel margin, Custom uses the typed X/Y as given,
        /// and any other value leaves the image at 0,0.
        /// </summary>
        private void SetMapNavigationImage(SchematicMap newMap)
        {
            if (mb_NavImage == null)
                return;

            BitmapElement bmp = new BitmapElement();
            // The details link the element to the chosen destination map, which is where the
            // navigation button leads.
            SchematicElementDetails details = SchematicElementDetails.Create(bmp, null);
            details.AssociatedObject = this.m_DestinationMap;
            bmp.ElementDetails = details;


            ((BoundedElement)bmp).Width = ((float)mb_NavImage.Width) * this.mi_NavImageScale;
            ((BoundedElement)bmp).Height = ((float)mb_NavImage.Height) * this.mi_NavImageScale;
            bmp.Bitmap = mb_NavImage;
            bmp.Opacity = mi_NavImageAlpha;

            int buffer = 5;
            int x = 0;
            int y = 0;
            switch (m_NavImageLocation)
            {
                case NavigationImageLocation.TopLeft:
                    x = buffer;
                    y = buffer;
                    break;
                case NavigationImageLocation.TopRight:
                    x = newMap.Width - (int)((BoundedElement)bmp).Width - buffer;
                    y = buffer;
                    break;
                case NavigationImageLocation.BottomLeft:
                    x = buffer;
                    y = newMap.Height - (int)((BoundedElement)bmp).Height - buffer;
                    break;
                case NavigationImageLocation.BottomRight:
                    x = newMap.Width - (int)((BoundedElement)bmp).Width - buffer;
                    y = newMap.Height - (int)((BoundedElement)bmp).Height - buffer;
                    break;
                case NavigationImageLocation.Custom:
                    x = this.mi_NavImageWidth;
                    y = this.mi_NavImageHeight;
                    break;
                default:
                    break;
            }


            ((PositionedElement)bmp).Location = new Point(x, y);

            // Reads the map's element list with the same extra known types used to write it back,
            // appends the navigation element, and stores the list again as XML.
            var oldElements = SerializeHelper.DeserializeItem<List<Element>>(newMap.MapData.ElementsXML, new Type[] { typeof(IconElement), typeof(SchematicElementDetails) });

            oldElements.Add(bmp);
            newMap.MapData.ElementsXML = SerializeHelper.SerializeItem(oldElements, new Type[] { typeof(IconElement), typeof(SchematicElementDetails) });
        }

        /// <summary>
        /// Scales by the smaller of the two ratios, so the whole image fits both limits and keeps
        /// its aspect ratio. For example, 2000x1000 with limits 800x600 gives ratios of 0.4 and
        /// 0.6; 0.4 is used, giving 800x400. Because the test uses &gt;=, an image exactly at a
        /// limit is also resampled.
        /// </summary>
        private Bitmap ResizeImageBitmap(Bitmap tmpBitmap)
        {
            // A width or height field that failed to parse is zero, in which case the image is
            // kept at its original size.
            if (this.mb_MaxImageSize && this.mi_MaxImageWidth > 0 && this.mi_MaxImageHeight > 0 && (tmpBitmap.Width >= this.mi_MaxImageWidth || tmpBitmap.Height >= this.mi_MaxImageHeight))
            {
                double widthRatio = (double)this.mi_MaxImageWidth / (double)tmpBitmap.Width;
                double heightRatio = (double)this.mi_MaxImageHeight / (double)tmpBitmap.Height;
                double ratio = widthRatio < heightRatio ? widthRatio : heightRatio;
                int newHeight = Convert.ToInt32(tmpBitmap.Height * ratio);
                int newWidth = Convert.ToInt32(tmpBitmap.Width * ratio);
                var newBmp = new Bitmap(tmpBitmap, newWidth, newHeight);
                // Saves the result in the source image's format and reloads it from memory. The
                // stream is left open, which a Bitmap built from a stream needs for as long as it
                // is used.
                MemoryStream ms = new MemoryStream();
                newBmp.Save(ms, tmpBitmap.RawFormat);
                ms.Seek(0, SeekOrigin.Begin);
                return new Bitmap(ms);
            }

            return tmpBitmap;
        }



        private void m_progress_CancelButtonPressed(object sender, EventArgs e)
        {
            m_Canceled = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnFinished_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Delete clears the value, so no navigation element is added even when the checkbox is on.
        /// Ellipsis edits the current settings, or new ones at full opacity and scale 1; the editor
        /// value is replaced only when the dialog returns OK.
        /// </summary>
        private void editButton_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit edit = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
            else if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                var co = edit.EditValue as ImportNavImageFormat;

                if (co == null)
                {
                    co = new ImportNavImageFormat();
                    co.Opacity = 255;
                    co.Scale = 1.0f;
                }


                var filter = co;

                using (var dialog = new FormatDataDialog { DataSource = filter })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        edit.EditValue = dialog.DataSource;
                    }
                }
            }
        }

        /// <summary>
        /// Delete clears the destination. Ellipsis opens the map picker, and a null result leaves
        /// the current choice unchanged.
        /// </summary>
        private void btnPickMap_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                edit.EditValue = null;
            }
            else if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                var map = FindEntityForm.SelectObject<SchematicMap>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (map != null)
                {
                    edit.EditValue = map;
                }
            }
        }




        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

















        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpImportOptions = new DevExpress.XtraEditors.GroupControl();
            this.m_editNavImage = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRImageButtonEdit();
            this.lblNavImage = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.lblNavY = new DevExpress.XtraEditors.LabelControl();
            this.m_txtNavY = new DevExpress.XtraEditors.TextEdit();
            this.lblNavX = new DevExpress.XtraEditors.LabelControl();
            this.m_txtNavX = new DevExpress.XtraEditors.TextEdit();
            this.m_cboNavLocation = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblNavDestination = new DevExpress.XtraEditors.LabelControl();
            this.m_editNavDestination = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_chkAddNav = new DevExpress.XtraEditors.CheckEdit();
            this.lblHeight = new DevExpress.XtraEditors.LabelControl();
            this.m_txtHeight = new DevExpress.XtraEditors.TextEdit();
            this.lblWidth = new DevExpress.XtraEditors.LabelControl();
            this.m_txtWidth = new DevExpress.XtraEditors.TextEdit();
            this.m_chkMaxImageSize = new DevExpress.XtraEditors.CheckEdit();
            this.grpSummary = new DevExpress.XtraEditors.GroupControl();
            this.lblImportSummary = new DevExpress.XtraEditors.LabelControl();
            this.m_progress = new IXLAVO.UI.ctlProgress();
            ((System.ComponentModel.ISupportInitialize)(this.grpImportOptions)).BeginInit();
            this.grpImportOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNavImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNavY.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNavX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboNavLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNavDestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkAddNav.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkMaxImageSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSummary)).BeginInit();
            this.grpSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpImportOptions
            // 
            this.grpImportOptions.Controls.Add(this.m_editNavImage);
            this.grpImportOptions.Controls.Add(this.lblNavImage);
            this.grpImportOptions.Controls.Add(this.btnCancel);
            this.grpImportOptions.Controls.Add(this.btnImport);
            this.grpImportOptions.Controls.Add(this.lblNavY);
            this.grpImportOptions.Controls.Add(this.m_txtNavY);
            this.grpImportOptions.Controls.Add(this.lblNavX);
            this.grpImportOptions.Controls.Add(this.m_txtNavX);
            this.grpImportOptions.Controls.Add(this.m_cboNavLocation);
            this.grpImportOptions.Controls.Add(this.lblNavDestination);
            this.grpImportOptions.Controls.Add(this.m_editNavDestination);
            this.grpImportOptions.Controls.Add(this.m_chkAddNav);
            this.grpImportOptions.Controls.Add(this.lblHeight);
            this.grpImportOptions.Controls.Add(this.m_txtHeight);
            this.grpImportOptions.Controls.Add(this.lblWidth);
            this.grpImportOptions.Controls.Add(this.m_txtWidth);
            this.grpImportOptions.Controls.Add(this.m_chkMaxImageSize);
            this.grpImportOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpImportOptions.Location = new System.Drawing.Point(0, 52);
            this.grpImportOptions.Name = "grpImportOptions";
            this.grpImportOptions.Size = new System.Drawing.Size(544, 217);
            this.grpImportOptions.TabIndex = 0;
            this.grpImportOptions.Text = TS.Translate("Import Options");
            // 
            // m_editNavImage
            // 
            this.m_editNavImage.Location = new System.Drawing.Point(169, 98);
            this.m_editNavImage.Name = "m_editNavImage";
            this.m_editNavImage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editNavImage.Size = new System.Drawing.Size(327, 20);
            this.m_editNavImage.TabIndex = 20;
            this.m_editNavImage.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editButton_ButtonPressed);
            // 
            // lblNavImage
            // 
            this.lblNavImage.Location = new System.Drawing.Point(133, 103);
            this.lblNavImage.Name = "lblNavImage";
            this.lblNavImage.Size = new System.Drawing.Size(30, 13);
            this.lblNavImage.TabIndex = 18;
            this.lblNavImage.Text = TS.Translate("Image");
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(370, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(457, 182);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 16;
            this.btnImport.Text = TS.Translate("Import");
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblNavY
            // 
            this.lblNavY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNavY.Location = new System.Drawing.Point(436, 75);
            this.lblNavY.Name = "lblNavY";
            this.lblNavY.Size = new System.Drawing.Size(6, 13);
            this.lblNavY.TabIndex = 9;
            this.lblNavY.Text = TS.Translate("Y");
            // 
            // m_txtNavY
            // 
            this.m_txtNavY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtNavY.Location = new System.Drawing.Point(448, 72);
            this.m_txtNavY.Name = "m_txtNavY";
            this.m_txtNavY.Size = new System.Drawing.Size(48, 20);
            this.m_txtNavY.TabIndex = 10;
            // 
            // lblNavX
            // 
            this.lblNavX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNavX.Location = new System.Drawing.Point(370, 75);
            this.lblNavX.Name = "lblNavX";
            this.lblNavX.Size = new System.Drawing.Size(6, 13);
            this.lblNavX.TabIndex = 7;
            this.lblNavX.Text = TS.Translate("X");
            // 
            // m_txtNavX
            // 
            this.m_txtNavX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtNavX.Location = new System.Drawing.Point(382, 72);
            this.m_txtNavX.Name = "m_txtNavX";
            this.m_txtNavX.Size = new System.Drawing.Size(48, 20);
            this.m_txtNavX.TabIndex = 8;
            // 
            // m_cboNavLocation
            // 
            this.m_cboNavLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cboNavLocation.Location = new System.Drawing.Point(169, 72);
            this.m_cboNavLocation.Name = "m_cboNavLocation";
            this.m_cboNavLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboNavLocation.Size = new System.Drawing.Size(195, 20);
            this.m_cboNavLocation.TabIndex = 6;
            this.m_cboNavLocation.EditValueChanged += new System.EventHandler(this.UpdateNavModeControlState);
            // 
            // lblNavDestination
            // 
            this.lblNavDestination.Location = new System.Drawing.Point(86, 127);
            this.lblNavDestination.Name = "lblNavDestination";
            this.lblNavDestination.Size = new System.Drawing.Size(77, 13);
            this.lblNavDestination.TabIndex = 13;
            this.lblNavDestination.Text = TS.Translate("Destination Map");
            // 
            // m_editNavDestination
            // 
            this.m_editNavDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editNavDestination.Location = new System.Drawing.Point(169, 124);
            this.m_editNavDestination.Name = "m_editNavDestination";
            this.m_editNavDestination.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editNavDestination.Properties.ReadOnly = false;
            this.m_editNavDestination.Size = new System.Drawing.Size(327, 20);
            this.m_editNavDestination.TabIndex = 14;
            this.m_editNavDestination.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnPickMap_ButtonPressed);
            // 
            // m_chkAddNav
            // 
            this.m_chkAddNav.Location = new System.Drawing.Point(15, 73);
            this.m_chkAddNav.Name = "m_chkAddNav";
            this.m_chkAddNav.Properties.Caption = TS.Translate("Add \"Home\" Button");
            this.m_chkAddNav.Size = new System.Drawing.Size(148, 19);
            this.m_chkAddNav.TabIndex = 5;
            this.m_chkAddNav.CheckedChanged += new System.EventHandler(this.UpdateNavModeControlState);
            // 
            // lblHeight
            // 
            this.lblHeight.Location = new System.Drawing.Point(253, 35);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(31, 13);
            this.lblHeight.TabIndex = 3;
            this.lblHeight.Text = TS.Translate("Height");
            // 
            // m_txtHeight
            // 
            this.m_txtHeight.Location = new System.Drawing.Point(290, 32);
            this.m_txtHeight.Name = "m_txtHeight";
            this.m_txtHeight.Size = new System.Drawing.Size(78, 20);
            this.m_txtHeight.TabIndex = 4;
            // 
            // lblWidth
            // 
            this.lblWidth.Location = new System.Drawing.Point(135, 35);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(28, 13);
            this.lblWidth.TabIndex = 1;
            this.lblWidth.Text = TS.Translate("Width");
            // 
            // m_txtWidth
            // 
            this.m_txtWidth.Location = new System.Drawing.Point(169, 32);
            this.m_txtWidth.Name = "m_txtWidth";
            this.m_txtWidth.Size = new System.Drawing.Size(78, 20);
            this.m_txtWidth.TabIndex = 2;
            // 
            // m_chkMaxImageSize
            // 
            this.m_chkMaxImageSize.Location = new System.Drawing.Point(15, 33);
            this.m_chkMaxImageSize.Name = "m_chkMaxImageSize";
            this.m_chkMaxImageSize.Properties.Caption = TS.Translate("Limit Image Size");
            this.m_chkMaxImageSize.Size = new System.Drawing.Size(114, 19);
            this.m_chkMaxImageSize.TabIndex = 0;
            this.m_chkMaxImageSize.CheckedChanged += new System.EventHandler(this.UpdateNavModeControlState);
            // 
            // grpSummary
            // 
            this.grpSummary.Controls.Add(this.lblImportSummary);
            this.grpSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpSummary.Location = new System.Drawing.Point(0, 0);
            this.grpSummary.Name = "groupControl1";
            this.grpSummary.Size = new System.Drawing.Size(544, 52);
            this.grpSummary.TabIndex = 0;
            this.grpSummary.Text = TS.Translate("Files to Import");
            // 
            // lblImportSummary
            // 
            this.lblImportSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImportSummary.AutoEllipsis = true;
            this.lblImportSummary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblImportSummary.Location = new System.Drawing.Point(12, 27);
            this.lblImportSummary.Name = "lblImportSummary";
            this.lblImportSummary.Size = new System.Drawing.Size(520, 13);
            this.lblImportSummary.TabIndex = 0;
            this.lblImportSummary.Text = TS.Translate("{0} Files to Import");
            // 
            // m_progress
            // 
            this.m_progress.ButtonsVisible = true;
            this.m_progress.CanCancel = true;
            this.m_progress.Caption = TS.Translate("Please Wait");
            this.m_progress.Description = TS.Translate("Loading ...");
            this.m_progress.Location = new System.Drawing.Point(0, 240);
            this.m_progress.Name = "m_progress";
            this.m_progress.Size = new System.Drawing.Size(339, 64);
            this.m_progress.TabIndex = 17;
            this.m_progress.Visible = false;
            this.m_progress.CancelButtonPressed += new System.EventHandler(this.m_progress_CancelButtonPressed);
            this.m_progress.FinishButtonPressed += new System.EventHandler(this.btnFinished_Click);
            // 
            // BulkMapImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 269);
            this.Controls.Add(this.m_progress);
            this.Controls.Add(this.grpImportOptions);
            this.Controls.Add(this.grpSummary);
            this.Name = "frmBulkMapImport";
            this.ShowIcon = false;
            this.Text = TS.Translate("Schematics Map Bulk Import");
            ((System.ComponentModel.ISupportInitialize)(this.grpImportOptions)).EndInit();
            this.grpImportOptions.ResumeLayout(false);
            this.grpImportOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNavImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNavY.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtNavX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboNavLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNavDestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkAddNav.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkMaxImageSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSummary)).EndInit();
            this.grpSummary.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



        /// <summary>
        /// Runs on the UI thread through BeginInvoke and fills the bar to N of N, after every file
        /// has been saved.
        /// </summary>
        private void FinishUp()
        {
            this.m_progress.Caption = TS.Translate( "Import Completed");
            this.m_progress.UpdateProgress(m_ImportedFiles.Count, m_ImportedFiles.Count);
            this.m_progress.Description = TS.TranslateFS("Successfully Imported {0} Schematic Maps", m_ImportedFiles.Count);
            this.m_progress.SetCompletedSuccess();
        }
    }
}
