/*
 * Hosts a two-sided photo ID card template editor, with one drawing workspace per card side, each
 * paired with an element list and a properties panel. The DataSource property carries the design
 * record: assigning it calls UpdatePhotoDesignData, which loads each side's template XML into its
 * workspace, and SaveDesignData writes the XML back. Tool choice, grid and ruler toggles, and
 * alignment go through one shared toolbar. Tool changes are mirrored so both sides always use the
 * same tool. Undo, redo, alignment and keyboard input act only on the side whose tab is selected.
 * The card properties dialog can change units, DPI, size and sidedness, and resizes the documents
 * to match.
 */
using DesignTools;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class PhotoIdTemplateEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Backing field for DataSource; it stays null until a value is assigned or the getter
        /// first reads it.
        /// </summary>
        private PhotoIDDesignData PhotoDesignData;

        public PhotoIdTemplateEditor()
        {
            // Must run first, because every later line uses the workspaces, lists and bars it
            // creates.
            InitializeComponent();

            // These handlers are subscribed before LoadTools runs, so tool selections made while
            // tools load already reach the handlers.
            editingWorkspaceFront.ToolSelected += new EventHandler(editingWorkspaceFront_ToolSelected);
            editingWorkspaceBack.ToolSelected += new EventHandler(editingWorkspaceBack_ToolSelected);

            // LoadToolbar enumerates the front workspace's Tools, so the tools must be loaded
            // before the toolbar is built.
            editingWorkspaceFront.LoadTools();
            editingWorkspaceBack.LoadTools();

            LoadToolbar();

            editingWorkspaceFront.Selection.Changed += new EventHandler(editingWorkspaceFront_Selection_Changed);
            editingWorkspaceBack.Selection.Changed += new EventHandler(editingWorkspaceBack_Selection_Changed);

            editingWorkspaceFront.History.HistoryUpdated += new EventHandler(History_HistoryUpdated);
            editingWorkspaceBack.History.HistoryUpdated += new EventHandler(History_HistoryUpdated);

            // Binds each element list to its side's workspace; the designer leaves Workspace null.
            elemListFront.Workspace = editingWorkspaceFront;
            elemListBack.Workspace = editingWorkspaceBack;
        }

        /// <summary>
        /// Both workspaces' histories raise this one handler, and it sets the shared Undo and Redo
        /// buttons from the sender's CanUndo and CanRedo flags.
        /// </summary>
        void History_HistoryUpdated(object sender, EventArgs e)
        {
            var history = sender as HistoryChangedEventArgs;
            btnRedo.Enabled = history.CanRedo;
            btnUndo.Enabled = history.CanUndo;
        }

        /// <summary>
        /// Only the first selected element is shown in the properties panel; with an empty
        /// selection FirstOrDefault gives null.
        /// </summary>
        void editingWorkspaceBack_Selection_Changed(object sender, EventArgs e)
        {
            ctlElementPropertiesEditorBack.SelectedElement = editingWorkspaceBack.Selection.Selection.FirstOrDefault();
        }

        void editingWorkspaceFront_Selection_Changed(object sender, EventArgs e)
        {
            ctlElementPropertiesEditorFront.SelectedElement = editingWorkspaceFront.Selection.Selection.FirstOrDefault();
        }

        /// <summary>
        /// Builds one check-style button per tool, taking the tools from the front workspace only;
        /// the back workspace is expected to hold the same tool types. Each button's image index
        /// comes from the order in which its icon is added to the shared ImageCollection.
        /// </summary>
        void LoadToolbar()
        {
            var imageCollection = new DevExpress.Utils.ImageCollection();
            foreach (ToolInfo tool in editingWorkspaceFront.Tools)
            {
                int index = imageCollection.Images.Add(tool.Icon16, tool.Name);
                var btn = new BarButtonItem(barManager1, tool.Name, index);
                btn.Hint = tool.HelpText;
                btn.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                btn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(ToolbarItem_Clicked);
                // The ToolInfo stored in Tag lets ToolbarItem_Clicked and UpdateToolbarButtons
                // tell tool buttons apart from the other bar items.
                btn.Tag = tool;
                btn.ButtonStyle = BarButtonStyle.Check;

                barEditor.AddItem(btn);
            }

            // The collection is assigned only after the loop, so the image indexes stored on the
            // buttons resolve against the finished list.
            barManager1.Images = imageCollection;
        }

        /// <summary>
        /// Sets the same tool type on both workspaces so that switching tabs keeps the active tool.
        /// Items without a ToolInfo tag are ignored.
        /// </summary>
        private void ToolbarItem_Clicked(object sender, ItemClickEventArgs e)
        {
            var tool = e.Item.Tag as ToolInfo;
            if(tool == null)
            {
                return;
            }
            editingWorkspaceFront.SetSelectedTool(tool.ToolType);
            editingWorkspaceBack.SetSelectedTool(tool.ToolType);
        }

        /// <summary>
        /// Syncs the toolbar to the front tool, then passes the tool type to the back workspace.
        /// This happens only when the back holds a different tool object and the new tool is not
        /// null, so clearing the tool on one side does not clear it on the other.
        /// </summary>
        void editingWorkspaceFront_ToolSelected(object sender, EventArgs e)
        {
            var tool = editingWorkspaceFront.SelectedTool;
            UpdateToolbarButtons(tool);

            if (editingWorkspaceBack.SelectedTool != tool)
            {
                if (tool != null)
                {
                    editingWorkspaceBack.SetSelectedTool(tool.GetType());
                }
            }
        }

        /// <summary>
        /// Mirror of the front handler, running in the other direction.
        /// </summary>
        void editingWorkspaceBack_ToolSelected(object sender, EventArgs e)
        {
            var tool = editingWorkspaceBack.SelectedTool;
            UpdateToolbarButtons(tool);

            if (editingWorkspaceFront.SelectedTool != tool)
            {
                if (tool != null)
                {
                    editingWorkspaceFront.SetSelectedTool(tool.GetType());
                }
            }
        }

        /// <summary>
        /// Presses the button whose tagged ToolInfo equals the selected tool's ToolInfo and
        /// releases every other tool button. With no tool selected, the comparison is against null.
        /// </summary>
        private void UpdateToolbarButtons(IActiveTool selectedTool)
        {
            foreach (BarItemLink btn in barEditor.ItemLinks)
            {
                if (btn.Item.Tag is ToolInfo)
                {
                    ((BarButtonItem)btn.Item).Down = btn.Item.Tag.Equals(selectedTool?.ToolInfo);
                }
            }
        }

        /// <summary>
        /// The designer never serializes this value; it is meant to be set at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [IXLAVO.Util.Translation.IRCategory("Data")]
        public PhotoIDDesignData DataSource
        {
            // Lazily creates an empty design so callers such as SaveDesignData and the properties
            // dialog never get null.
            get
            {
                if (PhotoDesignData == null)
                {
                    PhotoDesignData = new PhotoIDDesignData();
                }

                return PhotoDesignData;
            }
            // Every assignment reloads both workspaces. Assigning null resets both sides to blank
            // documents of the default card size, and the next read of the getter creates a fresh
            // empty design.
            set
            {
                PhotoDesignData = value;
                UpdatePhotoDesignData();
            }
        }

        /// <summary>
        /// Rebuilds both workspaces from PhotoDesignData. Whichever branch runs, the properties
        /// panels are then pointed at the resulting documents.
        /// </summary>
        private void UpdatePhotoDesignData()
        {
            if (PhotoDesignData == null)
            {
                int width = CardSizeConverter.GetCardWidthPixels();
                int height = CardSizeConverter.GetCardHeightPixels();

                editingWorkspaceFront.Document = new Document(width, height);
                editingWorkspaceBack.Document = new Document(width, height);
            }
            else
            {
                try
                {
                    // Single-sided designs hide both the tab headers and the Back page, which
                    // leaves only the front visible.
                    xtraTabControl1.ShowTabHeader = PhotoDesignData.DoubleSided ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                    tabCardBack.PageVisible = PhotoDesignData.DoubleSided;
                    editingWorkspaceFront.Units = (PhotoDesignData.Units == UnitsType.Inches) ? DocumentUnits.Inches : DocumentUnits.Millimetres;
                    editingWorkspaceBack.Units = (PhotoDesignData.Units == UnitsType.Inches) ? DocumentUnits.Inches : DocumentUnits.Millimetres;
                    // Re-applies the current grid and ruler check states, because the units were
                    // just changed.
                    editingWorkspaceFront.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
                    editingWorkspaceBack.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
                    // Assigning TemplateXml parses the stored XML; a parse failure throws and
                    // lands in the catch below.
                    editingWorkspaceFront.TemplateXml = PhotoDesignData.FrontTemplateDataXML;
                    editingWorkspaceFront.Refresh();
                    editingWorkspaceBack.TemplateXml = PhotoDesignData.BackTemplateDataXML;
                    editingWorkspaceBack.Refresh();

                    Enabled = true;
                }
                catch (Exception ex)
                {
                    // On failure the error is logged, the user is told, and the whole control is
                    // disabled so the partly loaded design cannot be edited.
                    IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, ex, "Unable to process Photo ID Design XML.");

                    // XML deserialization errors are commonly wrapped in
                    // InvalidOperationException, so the inner exception is logged as well because
                    // it carries the XML detail.
                    if (ex is InvalidOperationException && ex.InnerException != null)
                    {
                        IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.ERROR, ex.InnerException, "XML error:");
                    }

                    MessageBox.Show(TS.Translate("Unable to open the Photo ID Design. See the log file for more information."), TS.Translate("Unable to Open"));
                    Enabled = false;
                }
            }

            ctlElementPropertiesEditorFront.CurrentDocument = editingWorkspaceFront.Document;
            ctlElementPropertiesEditorBack.CurrentDocument = editingWorkspaceBack.Document;
        }

        /// <summary>
        /// Copies both sides' XML into DataSource. The getter is used, so a design record is
        /// created if none exists; other design fields are not touched here.
        /// </summary>
        internal void SaveDesignData()
        {
            DataSource.FrontTemplateDataXML = editingWorkspaceFront.TemplateXml;
            DataSource.BackTemplateDataXML = editingWorkspaceBack.TemplateXml;
        }

        /// <summary>
        /// Reports true if either side's document exists and is dirty.
        /// </summary>
        public bool HasUnsavedChanges
        {
            get
            {
                return (editingWorkspaceFront.Document != null && editingWorkspaceFront.Document.Dirty) || (editingWorkspaceBack.Document != null && editingWorkspaceBack.Document.Dirty);
            }
            // Any assigned value, true or false, clears the dirty flag on both documents.
            set
            {
                if (editingWorkspaceFront.Document != null)
                {
                    editingWorkspaceFront.Document.Dirty = false;
                }
                if (editingWorkspaceBack.Document != null)
                {
                    editingWorkspaceBack.Document.Dirty = false;
                }
            }
        }

        /// <summary>
        /// Keyboard events go only to the active tool of the workspace on the selected tab. Nothing
        /// is forwarded when that workspace has no tool.
        /// </summary>
        private void PhotoIdTemplateEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront && editingWorkspaceFront.SelectedTool != null)
            {
                editingWorkspaceFront.SelectedTool.Workspace_KeyDown(e);
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack && editingWorkspaceBack.SelectedTool != null)
            {
                editingWorkspaceBack.SelectedTool.Workspace_KeyDown(e);
            }
        }

        private void PhotoIdTemplateEditor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront && editingWorkspaceFront.SelectedTool != null)
            {
                editingWorkspaceFront.SelectedTool.Workspace_KeyPress(e);
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack && editingWorkspaceBack.SelectedTool != null)
            {
                editingWorkspaceBack.SelectedTool.Workspace_KeyPress(e);
            }
        }

        private void PhotoIdTemplateEditor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront && editingWorkspaceFront.SelectedTool != null)
            {
                editingWorkspaceFront.SelectedTool.Workspace_KeyUp(e);
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack && editingWorkspaceBack.SelectedTool != null)
            {
                editingWorkspaceBack.SelectedTool.Workspace_KeyUp(e);
            }
        }

        /// <summary>
        /// Shows the card properties dialog and applies its changes in three stages: sidedness,
        /// then units and grid spacing, then document size. A cancelled dialog changes nothing.
        /// </summary>
        private void btnCardProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (var dialog = new TemplatePropertiesForm())
            {
                dialog.LoadDesignData(DataSource);
                dialog.ShowDialog();

                if (dialog.Cancelled)
                {
                    return;
                }

                bool doubleSidedChanged = false;
                if (DataSource.DoubleSided != dialog.Properties.DoubleSided)
                {
                    // Any change of sidedness discards the back document and replaces it with an
                    // empty one.
                    editingWorkspaceBack.Document = new Document();

                    DataSource.DoubleSided = dialog.Properties.DoubleSided;
                    // This is true only when the design becomes double-sided. It forces the resize
                    // step below, so the new back document gets card dimensions.
                    doubleSidedChanged = DataSource.DoubleSided;
                    xtraTabControl1.SelectedTabPage = tabCardBack;

                    xtraTabControl1.ShowTabHeader = DataSource.DoubleSided ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                    tabCardBack.PageVisible = DataSource.DoubleSided;
                }
                // DoubleSided was already copied above, so that term is equal by now; only a DPI
                // or units change enters this block.
                if (DataSource.DPI != dialog.Properties.DPI || DataSource.Units != dialog.Properties.Units || DataSource.DoubleSided != dialog.Properties.DoubleSided)
                {
                    // Gives the grid block size in pixels: one inch, or ten millimetres in metric
                    // mode. For example, 300 DPI with a factor of 25.4 gives (int)(3000 / 25.4) =
                    // 118.
                    var pixelsPerUnit = dialog.Properties.Units == UnitsType.Inches ? dialog.Properties.DPI : (int)((dialog.Properties.DPI * 10) / CardSizeConverter.InchesToMillimetres(1d));
                    editingWorkspaceFront.Document.BlockHeight = pixelsPerUnit;
                    editingWorkspaceFront.Document.BlockWidth = pixelsPerUnit;
                    editingWorkspaceFront.Units = dialog.Properties.Units == UnitsType.Inches ? DocumentUnits.Inches : DocumentUnits.Millimetres;
                    editingWorkspaceFront.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
                    // The back side's grid is updated only when the card is double-sided.
                    if (DataSource.DoubleSided)
                    {
                        editingWorkspaceBack.Document.BlockHeight = pixelsPerUnit;
                        editingWorkspaceBack.Document.BlockWidth = pixelsPerUnit;
                        editingWorkspaceBack.Units = dialog.Properties.Units == UnitsType.Inches ? DocumentUnits.Inches : DocumentUnits.Millimetres;
                        editingWorkspaceBack.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
                    }
                    DataSource.Units = dialog.Properties.Units;
                }

                // A resize is needed when DPI or card size type changes, when a custom card's
                // dimensions change, when orientation flips (the dialog's width >= height no
                // longer matches the front document), or when the design has just become
                // double-sided.
                if (DataSource.DPI != dialog.Properties.DPI || DataSource.CardSize != dialog.Properties.CardSize ||
                    (DataSource.CardSize == CardSizeType.Custom && (DataSource.CustomCardWidth != dialog.Properties.CardWidth || DataSource.CustomCardHeight != dialog.Properties.CardHeight)) ||
                    (dialog.Properties.CardWidth >= dialog.Properties.CardHeight != editingWorkspaceFront.Document.Width >= editingWorkspaceFront.Document.Height) || doubleSidedChanged)
                {
                    var cardWidth = Convert.ToDouble(dialog.Properties.CardWidth);
                    var cardHeight = Convert.ToDouble(dialog.Properties.CardHeight);
                    // The dialog's dimensions are converted with the new units and DPI. The pixel
                    // values are rounded up so the document never falls short of the card.
                    var width = CardSizeConverter.ConvertToPixels(cardWidth, dialog.Properties.Units, dialog.Properties.DPI);
                    var height = CardSizeConverter.ConvertToPixels(cardHeight, dialog.Properties.Units, dialog.Properties.DPI);

                    // A document is resized only if it differs from the target, which avoids
                    // needless rescrolling and redraws.
                    if (width != editingWorkspaceFront.Document.Width || height != editingWorkspaceFront.Document.Height)
                    {
                        editingWorkspaceFront.Document.ResizeDocument((int)Math.Ceiling(width), (int)Math.Ceiling(height));
                        editingWorkspaceFront.AdjustScroll();
                        editingWorkspaceFront.Document.Invalidate();
                    }

                    if (dialog.Properties.DoubleSided)
                    {
                        if (width != editingWorkspaceBack.Document.Width || height != editingWorkspaceBack.Document.Height)
                        {
                            editingWorkspaceBack.Document.ResizeDocument((int)Math.Ceiling(width), (int)Math.Ceiling(height));
                            editingWorkspaceBack.AdjustScroll();
                            editingWorkspaceBack.Document.Invalidate();
                        }
                    }

                    // DataSource.DPI is stored only here, so the DPI comparison in the units block
                    // above still saw the old value.
                    DataSource.DPI = dialog.Properties.DPI;
                    DataSource.CardSize = dialog.Properties.CardSize;
                    DataSource.Units = dialog.Properties.Units;
                    DataSource.Orientation = dialog.Properties.Orientation;

                    // Custom dimensions are stored only for custom card sizes; preset sizes leave
                    // the previous custom values as they were.
                    if (DataSource.CardSize == CardSizeType.Custom)
                    {
                        DataSource.CustomCardWidth = Convert.ToDouble(dialog.Properties.CardWidth);
                        DataSource.CustomCardHeight = Convert.ToDouble(dialog.Properties.CardHeight);
                    }
                }
            }

        }

        /// <summary>
        /// Both the grid and ruler check items share this handler. It always pushes both flags to
        /// both workspaces.
        /// </summary>
        private void barChkShowGrid_DownChanged(object sender, ItemClickEventArgs e)
        {
            editingWorkspaceFront.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
            editingWorkspaceBack.UpdateGridSettings(barChkShowGrid.Checked, barChkShowRulers.Checked);
        }

        /// <summary>
        /// Builds an AlignCommand and runs it only on the selected tab's workspace.
        /// </summary>
        void AlignElements(AlignmentActions.AlignmentKind alignment)
        {
            var command = new AlignCommand(alignment);

            if (xtraTabControl1.SelectedTabPage == tabCardFront)
            {
                command.Execute(editingWorkspaceFront);
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack)
            {
                command.Execute(editingWorkspaceBack);
            }
        }

        private void btnAlignLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignLeft);
        }

        private void btnAlignCenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignCenter);
        }

        private void btnAlignRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignRight);
        }

        private void btnAlignTop_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignTop);
        }

        private void btnAlignMiddle_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignMiddle);
        }

        private void btnAlignBottom_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlignElements(AlignmentActions.AlignmentKind.AlignBottom);
        }

        /// <summary>
        /// Undo and Redo act only on the history of the side currently shown.
        /// </summary>
        private void btnUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront)
            {
                editingWorkspaceFront.History.Undo();
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack)
            {
                editingWorkspaceBack.History.Undo();
            }
        }

        private void btnRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront)
            {
                editingWorkspaceFront.History.Redo();
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack)
            {
                editingWorkspaceBack.History.Redo();
            }
        }

        /// <summary>
        /// The Undo and Redo buttons are shared between sides, so they are refreshed from the
        /// history of the side that just became visible.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage == tabCardFront)
            {
                btnRedo.Enabled = editingWorkspaceFront.History.CanRedo;
                btnUndo.Enabled = editingWorkspaceFront.History.CanUndo;
            }
            else if (xtraTabControl1.SelectedTabPage == tabCardBack)
            {
                btnRedo.Enabled = editingWorkspaceBack.History.CanRedo;
                btnUndo.Enabled = editingWorkspaceBack.History.CanUndo;
            }
        }
    }
}
