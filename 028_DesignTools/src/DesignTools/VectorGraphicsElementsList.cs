/*
 * Shows the elements of a schematic as a tree in a DevExpress tree list and keeps it in step with
 * the schematic canvas in both directions. Setting Document hooks the view's Reset event, and each
 * reset rebinds to the view's current SchematicDocument and rebuilds the tree. Selection flows
 * from tree to canvas and from canvas to tree, and edits to the description, lock and hide cells
 * become ElementFormatCommand entries in the view's History. Several boolean flags are set around
 * each programmatic update so that the events it raises are not handled as user actions and echoed
 * back.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.Util;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

#endregion

namespace DesignTools
{
  public class VectorGraphicsElementsList : XtraUserControl
  {
    #region Instance Variables

    /// <summary>
    /// Set while PopulateTree rebuilds the nodes, so the SelectionChanged events raised by clearing
    /// and appending nodes are not pushed to the canvas.
    /// </summary>
    private bool m_changingSelection;
    /// <summary>
    /// Re-entrancy guard shared by both selection directions: set while this control changes either
    /// the tree selection or the canvas selection, so the opposite handler returns at once.
    /// </summary>
    private bool m_handlingSelectionChange;
    /// <summary>
    /// Upper zoom limit passed when zooming to an element by double-click or by the Locate button.
    /// </summary>
    private readonly uint m_maximumLocateZoomLevel = 10;
    /// <summary>
    /// A bare editor item registered in the constructor and handed out by
    /// TreeList_CustomNodeCellEdit to replace the lock and hide check boxes on nested rows.
    /// </summary>
    private RepositoryItem m_textReadOnlyEdit;
    private VectorDocumentViewBase m_editControl;
    private SchematicDocument m_schematicCanvas;
    /// <summary>
    /// Set while UpdateElementInTree writes cell values, so TreeList_CellValueChanged does not
    /// record them as user edits.
    /// </summary>
    private bool m_updatingElementInTree;
    /// <summary>
    /// Set while this control runs its own format command, so OnSchematicElementFormatChanged
    /// ignores any format change raised during that call.
    /// </summary>
    private bool m_updatingFromElementChange;
    #endregion

    #region Designer Variables

    private System.ComponentModel.IContainer components;
    private BarManager m_barManager;
    private Bar m_toolsBar;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private BarButtonItem btnMoveElementDown;
    private BarButtonItem btnMoveElementUp;
    private BarButtonItem btnDeleteElement;
    private BarButtonItem btnClearSelection;
    private TreeList m_treeList;
    private TreeListColumn colElementTypeDescription;
    private TreeListColumn colElementDetailsDescription;
    private ImageCollection m_imageCollection;
    private RepositoryItemTextEdit m_textEditDescription;
    private TreeListColumn colElementEditLock;
    private RepositoryItemCheckEdit m_checkEditLock;
    private TreeListColumn colElementEditVisibility;
    private RepositoryItemCheckEdit m_checkEditHide;
    private TreeListColumn colElementDescription;
    private BarButtonItem btnLocateElements;

    #endregion

    #region Constructors

    public VectorGraphicsElementsList() {
      InitializeComponent();
      // The item must be in the tree's RepositoryItems before CustomNodeCellEdit can assign it to
      // a cell.
      m_textReadOnlyEdit = new DevExpress.XtraEditors.Repository.RepositoryItem();
      m_treeList.RepositoryItems.Add(m_textReadOnlyEdit);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Assigning a view subscribes to its Reset event; the tree stays empty until that event fires
    /// with a non-null CurrentDocument.
    /// </summary>
    public VectorDocumentViewBase Document {
      get { return m_editControl; }
      set {
        DetachFromTheDocument ();
        m_editControl = value;

        AttachToTheDocument ();
      }
    }

    private void DetachFromTheDocument ()
    {
    }

    private void AttachToTheDocument ()
    {
      // A null view leaves any previously bound canvas subscribed.
      if (Document == null) return;

      // Unhooks the old canvas so its events no longer reach this control; OnDocumentReset then
      // binds the new one.
      if (m_schematicCanvas != null)
      {
        m_schematicCanvas.Selection.Changed -= new EventHandler(Selection_VectorGraphicsElementSelectionChanged);
        m_schematicCanvas.Changed -= new EventHandler(OnSchematicChanged);
        m_schematicCanvas.ElementFormatChanged -= new EventHandler<ElementFormatEventArgs>(OnSchematicElementFormatChanged);
        m_schematicCanvas = null;
      }
      m_editControl.Reset += new EventHandler(OnDocumentReset);
    }

    /// <summary>
    /// Rebinds to whatever document the view holds after a reset, moving the three handlers from
    /// the old canvas to the new one, then rebuilds the tree. A reset with no current document
    /// keeps the old binding.
    /// </summary>
    private void OnDocumentReset(object sender, EventArgs e) {
      var schematicDocument = m_editControl.CurrentDocument;
      if (schematicDocument == null) return;

      if (m_schematicCanvas != null) {
        m_schematicCanvas.Selection.Changed -= new EventHandler(Selection_VectorGraphicsElementSelectionChanged);
        m_schematicCanvas.Changed -= new EventHandler(OnSchematicChanged);
        m_schematicCanvas.ElementFormatChanged -= new EventHandler<ElementFormatEventArgs>(OnSchematicElementFormatChanged);
      }
      m_schematicCanvas = schematicDocument;
      m_schematicCanvas.Selection.Changed += new EventHandler(Selection_VectorGraphicsElementSelectionChanged);
      m_schematicCanvas.Changed += new EventHandler(OnSchematicChanged);
      m_schematicCanvas.ElementFormatChanged += new EventHandler<ElementFormatEventArgs>(OnSchematicElementFormatChanged);
      UpdateElementsTree();
    }

    private void OnSchematicElementFormatChanged(object sender, ElementFormatEventArgs e) {
      // Changes made by this control itself are skipped here because the tree row already shows
      // the edited value.
      if (m_updatingFromElementChange || e.Element == null || e.ElementFormat == null) return;

      // Only formats that carry a lock, hide or description value, or a DefaultElementFormat, can
      // alter the cells shown, so other format changes are ignored.
      if (!((e.ElementFormat.IsEditLocked != null) || (e.ElementFormat.IsEditHidden != null) ||
          e.ElementFormat.Description != null || e.ElementFormat is DefaultElementFormat)) return;
      
      // Searches the whole tree, nested rows included, for the node whose Tag is that exact
      // element instance.
      var node = m_treeList.FindNode(nd => nd.Tag == e.Element);
      if (node == null) return;

      UpdateElementInTree(node, e.Element);
    }

    private void OnSchematicChanged(object sender, EventArgs e) {
      UpdateElementsTree();
    }

    #endregion

    #region Private Methods

    private void UpdateElementsTree() {
      if (m_schematicCanvas == null) return;

      // PopulateTree clears and refills the node list, and the flag keeps those changes off the
      // canvas selection.
      m_changingSelection = true;
      PopulateTree();
      m_changingSelection = false;

      // The rebuilt tree starts with nothing selected; the guard inside ClearTreeSelection leaves
      // the canvas selection as it is, but the buttons are still refreshed and become disabled.
      ClearTreeSelection();
    }

    private void PopulateTree() {
      m_treeList.BeginUpdate();
      m_treeList.Nodes.Clear();

      if (m_schematicCanvas == null) {
        return;
      }

      // Sorting ascending and reversing puts the highest ZIndex at the top of the tree; ZIndex 1,
      // 3, 2 gives rows 3, 2, 1. Elements with equal ZIndex appear in reverse of their collection
      // order.
      var sortedElements = m_schematicCanvas.VisibleElements.OrderBy(x => x.ZIndex).ToList();
      sortedElements.Reverse();

      foreach (var element in sortedElements) {
        var node = AddNodeToParentNode(null, element); // First add a root node
        if (element is GroupElement)
          AddElementsToNode(node, element as GroupElement); // Then the elements within incrementing each level
      }
      m_treeList.EndUpdate();
    }

    private void AddElementsToNode(TreeListNode parentNode, GroupElement groupElement) {
      // The explicit type argument selects the LINQ Reverse, which yields a reversed sequence
      // without reordering the group's own collection. Nesting is handled by recursion, one tree
      // level per group level.
      foreach (var element in groupElement.Elements.Reverse<Element>()) {
        var node = AddNodeToParentNode(parentNode, element);
        if (element is GroupElement)
          AddElementsToNode(node, element as GroupElement); // Then the elements within incrementing each level
      }
    }

    private TreeListNode AddNodeToParentNode(TreeListNode parentNode, Element element) {
      // Nodes are created with no bound data; every cell value is written through SetValue in
      // UpdateElementInTree.
      var node = m_treeList.AppendNode(null, parentNode);
      UpdateElementInTree(node, element);
      // The Tag is what every later handler uses to map a row back to its element, for selection,
      // edits and FindNode lookups.
      node.Tag = element;
      node.StateImageIndex = GetElementImageIndex(element);
      return node;
    }

    private void UpdateElementInTree(TreeListNode node, Element element) {
      // Copies five element properties into the row's cells; the flag makes the CellValueChanged
      // events from these writes be ignored.
      m_updatingElementInTree = true;
      node.SetValue(colElementDescription, element.Description);
      node.SetValue(colElementDetailsDescription, element.ElementDetailsDescription);
      node.SetValue(colElementEditLock, element.IsEditLocked);
      node.SetValue(colElementEditVisibility, element.IsEditHidden);
      node.SetValue(colElementTypeDescription, element.ElementTypeDescription);
      m_updatingElementInTree = false;
    }

    private int GetElementImageIndex(Element element) {
      // Indices 0 to 8 match the order of the keys given to m_imageCollection in
      // InitializeComponent; any other element type gets 9.
      switch (element.ElementType) {
        case ElementTypes.RectangleShapeElement:
          return 0;
        case ElementTypes.EllipseShapeElement:
          return 1;
        case ElementTypes.LineShapeElement:
          return 2;
        case ElementTypes.MultiSegmentLineShapeElement:
          return 3;
        case ElementTypes.FreeFormShapeElement:
          return 4;
        case ElementTypes.IconElement:
          return 5;
        case ElementTypes.LabelElement:
          return 6;
        case ElementTypes.BitmapElement:
          return 7;
        case ElementTypes.GroupElement:
          return 8;
        default:
          return 9;
      }
    }

    private void OnMoveElementDown(object sender, ItemClickEventArgs e) {
      MoveSelectedElementsZOrderDown(false);
    }

    private void OnMoveElementUp(object sender, ItemClickEventArgs e) {
      MoveSelectedElementsZOrderDown(true);
    }

    /// <summary>
    /// true moves the selection up and false moves it down; ZOrderAction3 works on the view's own
    /// selection, not on the tree.
    /// </summary>
    private void MoveSelectedElementsZOrderDown(bool selectedUp) {
      if (m_schematicCanvas == null) return;
      // Update Element ZIndex
      var moveElements = new ZOrderAction3(selectedUp);
      moveElements.Execute(m_editControl);

      // Need to ensure one of and the first selection of the multiple selection is focussed
      if (m_treeList.Selection.Count > 0) m_treeList.SetFocusedNode(m_treeList.Selection[0]);
    }

    private void DeleteSelectedElements(object sender, ItemClickEventArgs e) {
      if (m_schematicCanvas == null) return;
      var deleteElements = new CopyToLayersCommandHandler();
      deleteElements.Execute(m_editControl);
    }

    private void ClearButtonClick(object sender, ItemClickEventArgs e) {
      // The guard stops TreeList_SelectionChanged from pushing the emptied tree selection to the
      // canvas, which is cleared directly on the next line instead.
      m_handlingSelectionChange = true;
      m_treeList.Selection.Clear();
      if (m_schematicCanvas != null)
        m_schematicCanvas.ClearSelection();
      m_handlingSelectionChange = false;
    }

    private void TreeList_SelectionChanged(object sender, EventArgs e) {
      UpdateElementsOperationsButtons();
      UpdateSchematicDocument ();
    }

    /// <summary>
    /// Sends the tree selection to the canvas unless a rebuild or another selection update is in
    /// progress.
    /// </summary>
    private void UpdateSchematicDocument() {
      // Convert the list of selected nodes back to a list of managed elements by the schematic canvas
      if (m_handlingSelectionChange || m_changingSelection || m_schematicCanvas == null) return;

      var elements = GetSelectedElements();

      m_handlingSelectionChange = true;
      m_schematicCanvas.SelectElements(elements);
      m_handlingSelectionChange = false;
    }

    private void ClearTreeSelection() {
      m_handlingSelectionChange = true;
      m_treeList.BeginUpdate();
      m_treeList.Selection.Clear();
      m_treeList.EndUpdate();
      m_handlingSelectionChange = false;
    }

    /// <summary>
    /// Rebuilds the tree selection from the canvas selection, selecting the matching nodes and
    /// expanding or scrolling so each can be seen.
    /// </summary>
    private void Selection_VectorGraphicsElementSelectionChanged(object sender, EventArgs e) {
      // Selection has changed on the screen
      if (m_handlingSelectionChange) return;
      if (!(sender is ElementSelection)) return;
      ReadOnlyCollection<Element> selected = ((ElementSelection)sender).Elements;

      // Update the tree to select the entries for the selected elements
      m_handlingSelectionChange = true;
      m_treeList.BeginUpdate();
      m_treeList.Selection.Clear();

      var op = new SelectNodesOperation(selected.ToList());
      m_treeList.NodesIterator.DoOperation(op);
      // Takes a copy of the selection before iterating, since MakeNodeVisible may change the tree
      // while the loop runs.
      foreach (var node in m_treeList.Selection.ToList()) {
        m_treeList.MakeNodeVisible(node);
      }
      m_treeList.EndUpdate();
      m_handlingSelectionChange = false;
    }

    /// <summary>
    /// Translates tree rows into the elements to act on. If the last selected row is nested, that
    /// single element is returned; otherwise only root rows count. Selecting root A, then root B,
    /// then child c returns [c]; selecting c, then A returns [A].
    /// </summary>
    private List<Element> GetSelectedElements() {
      var topParentElements = new List<Element>();
      if (m_treeList.Selection.Count == 0) return topParentElements;

      var focusedNode = m_treeList.Selection.Last();
      if (focusedNode.Level != 0) {
        var activeElement = focusedNode.Tag as Element;
        if (activeElement != null) {
          topParentElements.Add(activeElement);
          return topParentElements;
        }
      }

      foreach (TreeListNode node in m_treeList.Selection) {
        if (node.Level == 0) {
          var topElement = node.Tag as Element;
          if (topElement != null) topParentElements.Add(topElement);
        }
      }
      return topParentElements;
    }

    private void TreeList_DoubleClick(object sender, EventArgs e) {
      var focusedNode = m_treeList.FocusedNode;
      if (focusedNode == null) return;

      var focusedElement = focusedNode.Tag as Element;
      var parentNode = focusedElement;
      // For a nested row, the hidden flag of its top-level ancestor decides whether the element
      // can be seen, so that ancestor is the one checked.
      if (focusedNode.Level != 0)
        parentNode = focusedNode.RootNode != null ? focusedNode.RootNode.Tag as Element : null;
      if (focusedElement == null || parentNode == null) return;

      if (parentNode.IsEditHidden) {
        // Clear the Hidden during edit on the top level since moving to the selected element
        parentNode.IsEditHidden = false;
        // Undo restores hidden and redo clears it; the element is already changed before the
        // command is recorded.
        var undoFormat = new ElementFormat { IsEditHidden = true };
        var redoFormat = new ElementFormat { IsEditHidden = false };
        m_editControl.History.Do(new ElementFormatCommand(m_schematicCanvas, parentNode, undoFormat, redoFormat));
      }

      // Move to the selected element
      m_schematicCanvas.ZoomToElement(focusedElement, m_maximumLocateZoomLevel);
    }

    private void CheckEditLock_CheckedChanged(object sender, EventArgs e) {
      // Closing the editor commits the check box value at once, so CellValueChanged fires on the
      // click instead of when focus leaves the cell.
      m_treeList.CloseEditor();
    }

    private void CheckEditHide_CheckedChanged(object sender, EventArgs e) {
      m_treeList.CloseEditor();
    }

    private void TreeList_CellValueChanged(object sender, CellValueChangedEventArgs e) {
      // Only want to record edit changes when change by user
      if (m_updatingElementInTree) return;

      if (e.Column == colElementEditLock) {
        // Lock value change
        LockValueChange(e);
        return;
      }
      
      if (e.Column == colElementEditVisibility) {
        // Hide value change
        HideValueChange(e);
        return;
      }

      if (e.Column == colElementDescription) {
        DescriptionChanged(e);
      }
    }

    private void DescriptionChanged(CellValueChangedEventArgs e) {
      Element element = null;
      if (m_schematicCanvas != null)
      {
        element = e.Node.Tag as Element;
        if (element == null) return;
      }
      else
        return;

      // Determine the old and new values for undo/redo of the change
      var undoFormat = new ElementFormat { Description = element.Description };
      element.Description = (string)e.Value;
      var redoFormat = new ElementFormat { Description = element.Description };

      ChangeElementFormat (new ElementFormatCommand (m_schematicCanvas, element, undoFormat, redoFormat));
    }

    private void HideValueChange(CellValueChangedEventArgs e) {
      Element element = null;
      if (m_schematicCanvas != null) {
        element = e.Node.Tag as Element;
        if (element == null) return;
      }
      else
        return;

      // Determine the old and new values for undo/redo of the change
      var undoFormat = new ElementFormat { IsEditHidden = element.IsEditHidden };
      element.IsEditHidden = (bool)e.Value;
      var redoFormat = new ElementFormat { IsEditHidden = element.IsEditHidden };

      ChangeElementFormat(new ElementFormatCommand(m_schematicCanvas, element, undoFormat, redoFormat));
    }

    private void LockValueChange(CellValueChangedEventArgs e) {
      Element element = null;
      if (m_schematicCanvas != null) {
        element = e.Node.Tag as Element;
        if (element == null) return;
      }
      else
        return;

      // Determine the old and new values for undo/redo of the change
      var undoFormat = new ElementFormat { IsEditLocked = element.IsEditLocked };
      element.IsEditLocked = (bool)e.Value;
      var redoFormat = new ElementFormat { IsEditLocked = element.IsEditLocked };

      ChangeElementFormat(new ElementFormatCommand(m_schematicCanvas, element, undoFormat, redoFormat));
      // Reselects the element on the canvas after its lock state changes.
      m_schematicCanvas.SelectElement(element);
    }

    private void ChangeElementFormat(ElementFormatCommand elementDetails)
    {
      // Any format change raised while the command runs is ignored by
      // OnSchematicElementFormatChanged while this flag is set.
      m_updatingFromElementChange = true;
      m_editControl.History.Do(elementDetails);
      m_updatingFromElementChange = false;
    }

    private void TreeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e) {
      // Root rows keep their check boxes; nested rows below get the bare item in the lock and hide
      // columns, so those two settings can be toggled only on top-level elements.
      if (e.Node.ParentNode == null) return;

      if (e.Column == this.colElementEditLock || e.Column == this.colElementEditVisibility)
        e.RepositoryItem = m_textReadOnlyEdit;
    }

    private void barBtnLocateElement_ItemClick(object sender, ItemClickEventArgs e) {
      try {
        // Each selected element that is hidden is shown first, so it can be seen once zoomed to;
        // any failure in this path is logged and not rethrown.
        foreach (var element in GetSelectedElements())
          ShowHiddenElement(element);

        m_editControl.VectorGraphicsManager.ZoomToSelectedElements(m_schematicCanvas.Schematic.ID.ToString(), m_maximumLocateZoomLevel);
      }
      catch (Exception ex) {
        Log.WriteException (LogLevel.Error, ex, "Unable to locate selected elements");
      }
    }

    private void ShowHiddenElement(Element element) {
      if (!element.IsEditHidden) return;

      // Applied directly through UpdateElementProperties, with no History entry, unlike the
      // double-click path.
      element.IsEditHidden = false;
      m_schematicCanvas.UpdateElementProperties(element, new ElementFormat { IsEditHidden = false });
    }

    private void UpdateElementsOperationsButtons() {

      // With nothing selected every toolbar button is disabled.
      if (m_treeList.Selection.Count == 0) {
        //DeleteButton
        this.btnDeleteElement.Enabled = false;

        //Down Arrow
        btnMoveElementDown.Enabled = false;

        //Up Arrow
        this.btnMoveElementUp.Enabled = false;
        this.btnLocateElements.Enabled = false;
        this.btnClearSelection.Enabled = false;
        return;
      }

      this.btnDeleteElement.Enabled = true;

      this.btnMoveElementDown.Enabled = true;

      this.btnMoveElementUp.Enabled = true;
      this.btnLocateElements.Enabled = true;
      this.btnClearSelection.Enabled = true;

      var focusedNode = m_treeList.Selection.Last();
      // Mirrors GetSelectedElements: when the last selected row is a nested element, delete and
      // both move buttons are disabled, while locate and clear stay enabled.
      if (focusedNode.Level == 0 || !(focusedNode.Tag is Element)) return;

      this.btnDeleteElement.Enabled = false;

      //Down Arrow
      btnMoveElementDown.Enabled = false;

      //Up Arrow
      this.btnMoveElementUp.Enabled = false;
    }
    #endregion

    #region Designer

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar with five buttons and the tree with five columns. The lock and hide
    /// columns use check boxes with custom images, and their field names Lock and Hidden are the
    /// cells filled by UpdateElementInTree. The element type column is not made visible here, so it
    /// starts hidden even though it is still filled in. The image collection keys are in the same
    /// order as the indices returned by GetElementImageIndex.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      SuperToolTip superToolTip1 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
      ToolTipItem toolTipItem1 = new ToolTipItem();
      SuperToolTip superToolTip2 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
      ToolTipItem toolTipItem2 = new ToolTipItem();
      SuperToolTip superToolTip3 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem3 = new ToolTipTitleItem();
      ToolTipItem toolTipItem3 = new ToolTipItem();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(VectorGraphicsElementsList));
      SuperToolTip superToolTip4 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem4 = new ToolTipTitleItem();
      ToolTipItem toolTipItem4 = new ToolTipItem();
      SuperToolTip superToolTip5 = new SuperToolTip();
      ToolTipTitleItem toolTipTitleItem5 = new ToolTipTitleItem();
      ToolTipItem toolTipItem5 = new ToolTipItem();
      this.m_barManager = new BarManager(this.components);
      this.m_toolsBar = new Bar();
      this.btnMoveElementUp = new BarButtonItem();
      this.btnMoveElementDown = new BarButtonItem();
      this.btnDeleteElement = new BarButtonItem();
      this.btnLocateElements = new BarButtonItem();
      this.btnClearSelection = new BarButtonItem();
      this.barDockControlTop = new BarDockControl();
      this.barDockControlBottom = new BarDockControl();
      this.barDockControlLeft = new BarDockControl();
      this.barDockControlRight = new BarDockControl();
      this.m_treeList = new TreeList();
      this.colElementDetailsDescription = new TreeListColumn();
      this.colElementDescription = new TreeListColumn();
      this.m_textEditDescription = new RepositoryItemTextEdit();
      this.colElementTypeDescription = new TreeListColumn();
      this.colElementEditLock = new TreeListColumn();
      this.m_checkEditLock = new RepositoryItemCheckEdit();
      this.colElementEditVisibility = new TreeListColumn();
      this.m_checkEditHide = new RepositoryItemCheckEdit();
      this.m_imageCollection = new ImageCollection(this.components);
      ((ISupportInitialize)this.m_barManager).BeginInit();
      ((ISupportInitialize)this.m_treeList).BeginInit();
      ((ISupportInitialize)this.m_textEditDescription).BeginInit();
      ((ISupportInitialize)this.m_checkEditLock).BeginInit();
      ((ISupportInitialize)this.m_checkEditHide).BeginInit();
      ((ISupportInitialize)this.m_imageCollection).BeginInit();
      this.SuspendLayout();
      // 
      // m_barManager
      // 
      this.m_barManager.Bars.AddRange(new Bar[] { this.m_toolsBar });
      this.m_barManager.DockControls.Add(this.barDockControlTop);
      this.m_barManager.DockControls.Add(this.barDockControlBottom);
      this.m_barManager.DockControls.Add(this.barDockControlLeft);
      this.m_barManager.DockControls.Add(this.barDockControlRight);
      this.m_barManager.Form = this;
      this.m_barManager.Items.AddRange(new BarItem[] {
        this.btnMoveElementDown,
        this.btnMoveElementUp,
        this.btnDeleteElement,
        this.btnClearSelection,
        this.btnLocateElements});
      this.m_barManager.MaxItemId = 6;
      // 
      // m_toolsBar
      // 
      this.m_toolsBar.BarName = "Tools";
      this.m_toolsBar.DockCol = 0;
      this.m_toolsBar.DockRow = 0;
      this.m_toolsBar.DockStyle = BarDockStyle.Top;
      this.m_toolsBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
        new LinkPersistInfo(this.btnMoveElementUp),
        new LinkPersistInfo(this.btnMoveElementDown),
        new LinkPersistInfo(this.btnDeleteElement, true),
        new LinkPersistInfo(this.btnLocateElements, true),
        new LinkPersistInfo(this.btnClearSelection, true)});
      this.m_toolsBar.OptionsBar.AllowQuickCustomization = false;
      this.m_toolsBar.OptionsBar.DrawDragBorder = false;
      this.m_toolsBar.OptionsBar.UseWholeRow = true;
      this.m_toolsBar.Text = TS.Translate("Tools");
      // 
      // btnMoveElementUp
      // 
      this.btnMoveElementUp.Caption = TS.Translate("Move Element Up");
      this.btnMoveElementUp.Enabled = false;
      this.btnMoveElementUp.Id = 1;
      this.btnMoveElementUp.ImageOptions.SvgImage = ImageResources.moveup;
      this.btnMoveElementUp.Name = "btnMoveElementUp";
      toolTipTitleItem1.Text = TS.Translate("Move Element Up");
      toolTipItem1.LeftIndent = 6;
      toolTipItem1.Text = TS.Translate("Move Selected Elements Up");
      superToolTip1.Items.Add(toolTipTitleItem1);
      superToolTip1.Items.Add(toolTipItem1);
      this.btnMoveElementUp.SuperTip = superToolTip1;
      this.btnMoveElementUp.ItemClick += new ItemClickEventHandler(this.OnMoveElementUp);
      // 
      // btnMoveElementDown
      // 
      this.btnMoveElementDown.Caption = TS.Translate("Move Element Down");
      this.btnMoveElementDown.Enabled = false;
      this.btnMoveElementDown.Id = 0;
      this.btnMoveElementDown.ImageOptions.SvgImage = ImageResources.movedown;
      this.btnMoveElementDown.Name = "btnMoveElementDown";
      toolTipTitleItem2.Text = TS.Translate("Move Element Down");
      toolTipItem2.LeftIndent = 6;
      toolTipItem2.Text = TS.Translate("Move Selected Elements Down");
      superToolTip2.Items.Add(toolTipTitleItem2);
      superToolTip2.Items.Add(toolTipItem2);
      this.btnMoveElementDown.SuperTip = superToolTip2;
      this.btnMoveElementDown.ItemClick += new ItemClickEventHandler(this.OnMoveElementDown);
      // 
      // btnDeleteElement
      // 
      this.btnDeleteElement.Caption = TS.Translate("Delete Element");
      this.btnDeleteElement.Enabled = false;
      this.btnDeleteElement.Id = 2;
      this.btnDeleteElement.ImageOptions.SvgImage = ImageResources.actions_delete;
      this.btnDeleteElement.Name = "btnDeleteElement";
      toolTipTitleItem3.Text = TS.Translate("Delete");
      toolTipItem3.LeftIndent = 6;
      toolTipItem3.Text = TS.Translate("Delete Selected Elements");
      superToolTip3.Items.Add(toolTipTitleItem3);
      superToolTip3.Items.Add(toolTipItem3);
      this.btnDeleteElement.SuperTip = superToolTip3;
      this.btnDeleteElement.ItemClick += new ItemClickEventHandler(this.DeleteSelectedElements);
      // 
      // btnLocateElements
      // 
      this.btnLocateElements.Caption = TS.Translate("Locate Selection");
      this.btnLocateElements.Enabled = false;
      this.btnLocateElements.Id = 5;
      this.btnLocateElements.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnLocateElements.ImageOptions.SvgImage");
      this.btnLocateElements.Name = "btnLocateElements";
      toolTipTitleItem4.Text = TS.Translate("Locate");
      toolTipItem4.LeftIndent = 6;
      toolTipItem4.Text = TS.Translate("Locate Selected Elements on Map");
      superToolTip4.Items.Add(toolTipTitleItem4);
      superToolTip4.Items.Add(toolTipItem4);
      this.btnLocateElements.SuperTip = superToolTip4;
      this.btnLocateElements.ItemClick += new ItemClickEventHandler(this.barBtnLocateElement_ItemClick);
      // 
      // btnClearSelection
      // 
      this.btnClearSelection.Caption = TS.Translate("Clear Selection");
      this.btnClearSelection.Enabled = false;
      this.btnClearSelection.Id = 3;
      this.btnClearSelection.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnClearSelection.ImageOptions.SvgImage");
      this.btnClearSelection.Name = "btnClearSelection";
      toolTipTitleItem5.Text = TS.Translate("Clear Selection");
      toolTipItem5.LeftIndent = 6;
      toolTipItem5.Text = TS.Translate("Clear Any Element Selection From Map");
      superToolTip5.Items.Add(toolTipTitleItem5);
      superToolTip5.Items.Add(toolTipItem5);
      this.btnClearSelection.SuperTip = superToolTip5;
      this.btnClearSelection.ItemClick += new ItemClickEventHandler(this.ClearButtonClick);
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new Point(0, 0);
      this.barDockControlTop.Manager = this.m_barManager;
      this.barDockControlTop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.barDockControlTop.Size = new Size(443, 30);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new Point(0, 565);
      this.barDockControlBottom.Manager = this.m_barManager;
      this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.barDockControlBottom.Size = new Size(443, 0);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new Point(0, 30);
      this.barDockControlLeft.Manager = this.m_barManager;
      this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.barDockControlLeft.Size = new Size(0, 535);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new Point(443, 30);
      this.barDockControlRight.Manager = this.m_barManager;
      this.barDockControlRight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.barDockControlRight.Size = new Size(0, 535);
      // 
      // m_treeList
      // 
      this.m_treeList.Columns.AddRange(new TreeListColumn[] {
        this.colElementDetailsDescription,
        this.colElementDescription,
        this.colElementTypeDescription,
        this.colElementEditLock,
        this.colElementEditVisibility});
      this.m_treeList.Cursor = System.Windows.Forms.Cursors.Default;
      this.m_treeList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_treeList.Location = new Point(0, 30);
      this.m_treeList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.m_treeList.MenuManager = this.m_barManager;
      this.m_treeList.MinWidth = 23;
      this.m_treeList.Name = "m_treeList";
      this.m_treeList.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
      this.m_treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.m_treeList.OptionsSelection.KeepSelectedOnClick = false;
      this.m_treeList.OptionsSelection.MultiSelect = true;
      this.m_treeList.OptionsView.ShowAutoFilterRow = true;
      this.m_treeList.RepositoryItems.AddRange(new RepositoryItem[] {
        this.m_textEditDescription,
        this.m_checkEditLock,
        this.m_checkEditHide});
      this.m_treeList.ShowButtonMode = ShowButtonModeEnum.Default;
      this.m_treeList.Size = new Size(443, 535);
      this.m_treeList.StateImageList = this.m_imageCollection;
      this.m_treeList.TabIndex = 9;
      this.m_treeList.TreeLevelWidth = 21;
      this.m_treeList.CustomNodeCellEdit += new GetCustomNodeCellEditEventHandler(this.TreeList_CustomNodeCellEdit);
      this.m_treeList.SelectionChanged += new EventHandler(this.TreeList_SelectionChanged);
      this.m_treeList.CellValueChanged += new CellValueChangedEventHandler(this.TreeList_CellValueChanged);
      this.m_treeList.DoubleClick += new EventHandler(this.TreeList_DoubleClick);
      // 
      // colElementDetailsDescription
      // 
      this.colElementDetailsDescription.Caption = TS.Translate("Linked Item");
      this.colElementDetailsDescription.FieldName = "ElementDetailsDescription";
      this.colElementDetailsDescription.MinWidth = 23;
      this.colElementDetailsDescription.Name = "colElementDetailsDescription";
      this.colElementDetailsDescription.OptionsColumn.AllowEdit = false;
      this.colElementDetailsDescription.OptionsColumn.AllowSort = false;
      this.colElementDetailsDescription.OptionsColumn.ReadOnly = true;
      this.colElementDetailsDescription.ToolTip = "Items Linked To Element";
      this.colElementDetailsDescription.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
      this.colElementDetailsDescription.Visible = true;
      this.colElementDetailsDescription.VisibleIndex = 0;
      this.colElementDetailsDescription.Width = 220;
      // 
      // colElementDescription
      // 
      this.colElementDescription.Caption = TS.Translate("Description");
      this.colElementDescription.ColumnEdit = this.m_textEditDescription;
      this.colElementDescription.FieldName = "Description";
      this.colElementDescription.MinWidth = 58;
      this.colElementDescription.Name = "colElementDescription";
      this.colElementDescription.OptionsColumn.AllowSort = false;
      this.colElementDescription.Visible = true;
      this.colElementDescription.VisibleIndex = 1;
      this.colElementDescription.Width = 87;
      // 
      // m_textEditDescription
      // 
      this.m_textEditDescription.AutoHeight = false;
      this.m_textEditDescription.Name = "m_textEditDescription";
      // 
      // colElementTypeDescription
      // 
      this.colElementTypeDescription.Caption = TS.Translate("Element Type");
      this.colElementTypeDescription.FieldName = "ElementTypeDescription";
      this.colElementTypeDescription.MinWidth = 23;
      this.colElementTypeDescription.Name = "colElementTypeDescription";
      this.colElementTypeDescription.OptionsColumn.AllowEdit = false;
      this.colElementTypeDescription.OptionsColumn.AllowSort = false;
      this.colElementTypeDescription.OptionsColumn.ReadOnly = true;
      this.colElementTypeDescription.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
      this.colElementTypeDescription.Width = 134;
      // 
      // colElementEditLock
      // 
      this.colElementEditLock.Caption = TS.Translate("Editor Lock");
      this.colElementEditLock.ColumnEdit = this.m_checkEditLock;
      this.colElementEditLock.FieldName = "Lock";
      this.colElementEditLock.MinWidth = 33;
      this.colElementEditLock.Name = "colElementEditLock";
      this.colElementEditLock.OptionsColumn.AllowSort = false;
      this.colElementEditLock.OptionsFilter.AllowAutoFilter = false;
      this.colElementEditLock.OptionsFilter.AllowFilter = false;
      this.colElementEditLock.ToolTip = "Lock Items During Editing";
      this.colElementEditLock.Visible = true;
      this.colElementEditLock.VisibleIndex = 2;
      this.colElementEditLock.Width = 33;
      // 
      // m_checkEditLock
      // 
      this.m_checkEditLock.AutoHeight = false;
      this.m_checkEditLock.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
      this.m_checkEditLock.ImageOptions.ImageChecked = ImageResources.DBEdit_Lock_16x16;
      this.m_checkEditLock.ImageOptions.ImageUnchecked = ImageResources.DBEdit_Unlock_16x16;
      this.m_checkEditLock.Name = "m_checkEditLock";
      this.m_checkEditLock.CheckedChanged += new EventHandler(this.CheckEditLock_CheckedChanged);
      // 
      // colElementEditVisibility
      // 
      this.colElementEditVisibility.Caption = TS.Translate("Editor Visibility");
      this.colElementEditVisibility.ColumnEdit = this.m_checkEditHide;
      this.colElementEditVisibility.FieldName = "Hidden";
      this.colElementEditVisibility.MinWidth = 33;
      this.colElementEditVisibility.Name = "colElementEditVisibility";
      this.colElementEditVisibility.OptionsColumn.AllowSort = false;
      this.colElementEditVisibility.OptionsFilter.AllowAutoFilter = false;
      this.colElementEditVisibility.OptionsFilter.AllowFilter = false;
      this.colElementEditVisibility.ToolTip = "Hide Items During Editing";
      this.colElementEditVisibility.Visible = true;
      this.colElementEditVisibility.VisibleIndex = 3;
      this.colElementEditVisibility.Width = 33;
      // 
      // m_checkEditHide
      // 
      this.m_checkEditHide.AutoHeight = false;
      this.m_checkEditHide.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
      this.m_checkEditHide.ImageOptions.ImageChecked = (Image)resources.GetObject("m_checkEditHide.ImageOptions.ImageChecked");
      this.m_checkEditHide.ImageOptions.ImageUnchecked = (Image)resources.GetObject("m_checkEditHide.ImageOptions.ImageUnchecked");
      this.m_checkEditHide.Name = "m_checkEditHide";
      this.m_checkEditHide.CheckedChanged += new EventHandler(this.CheckEditHide_CheckedChanged);
      // 
      // m_imageCollection
      // 
      this.m_imageCollection.ImageStream = (ImageCollectionStreamer)resources.GetObject("m_imageCollection.ImageStream");
      this.m_imageCollection.Images.SetKeyName(0, "Design_Rectangle_16x16.png");
      this.m_imageCollection.Images.SetKeyName(1, "Design_Ellipse_16x16.png");
      this.m_imageCollection.Images.SetKeyName(2, "Design_Line_16x16.png");
      this.m_imageCollection.Images.SetKeyName(3, "Design_Multisegment_Line_16x16.png");
      this.m_imageCollection.Images.SetKeyName(4, "Design_Freeform_16x16.png");
      this.m_imageCollection.Images.SetKeyName(5, "Design_Icon_16x16.png");
      this.m_imageCollection.Images.SetKeyName(6, "Design_Text_16x16.png");
      this.m_imageCollection.Images.SetKeyName(7, "Design_Image_16x16.png");
      this.m_imageCollection.Images.SetKeyName(8, "DBEdit_Group_16x16.png");
      // 
      // VectorGraphicsElementsList
      // 
      this.AutoScaleDimensions = new SizeF(7F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_treeList);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "ctlVGElementsList";
      this.Size = new Size(443, 565);
      ((ISupportInitialize)this.m_barManager).EndInit();
      ((ISupportInitialize)this.m_treeList).EndInit();
      ((ISupportInitialize)this.m_textEditDescription).EndInit();
      ((ISupportInitialize)this.m_checkEditLock).EndInit();
      ((ISupportInitialize)this.m_checkEditHide).EndInit();
      ((ISupportInitialize)this.m_imageCollection).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
