/*
 * Hosts a browser-based vector drawing surface inside a WinForms control and connects it to a list
 * of SchematicDocument objects. The constructor builds the child controls and the undo history,
 * and creates the VectorGraphicsManager only at runtime, so in the designer the manager stays
 * null. Events coming back from the script side carry a map ID, and each is routed to the document
 * whose Schematic ID matches it; if no document matches, the event is dropped. The view also
 * raises its own events for hosts, maps Ctrl shortcuts and arrow-key nudging onto the current
 * document (always the first entry in Documents), and owns the single active VectorTool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.VectorGraphics.Formats;
using IXLAVO.Logging;
using IXLAVO.Util;
using Microsoft.Win32;
using KeyEventArgs = IXLAVO.Integriti.VectorGraphics.KeyEventArgs;
using Schematic = IXLAVO.Integriti.DbObjects.Schematics.Schematic;

namespace DesignTools
{
  public abstract class VectorDocumentViewBase : UserControl
  {
    public const string DevBarSettingName = "ShowSchematicsDevBar";
    private UndoHistory history;
    private VectorGraphicsManager vectorGraphicsManager;
    private VectorTool activeTool;
    private bool browserReady;
    private bool readyToLoadMap;
    private bool disposed;
    private IContainer components = null;
    private Panel panelDev;
    private Button btnVersion;
    private Button btnDefaultPrint;
    private Button btnScreenshot;
    private Button btnShowDevTool;
    private Panel panelBrowser;
    private CheckBox chkBoxShowMapTile;
    private Button btnLayers;
    private Button btnCrashMainProcess;
    private Button btnCrashGpuProcess;
    private Button btnCrashRendererProcess;
    /// <summary>
    /// Pushed to the browser in OnBrowserReady and again by SetTooltipMode, so a value set before
    /// the browser is ready still takes effect.
    /// </summary>
    public ApplicationFormat.ShowTooltips TooltipMode = ApplicationFormat.ShowTooltips.All;
    public ApplicationFormat.ShowFovs FovMode = ApplicationFormat.ShowFovs.All;
    /// <summary>
    /// The first entry is the current document, so insertion order decides which document
    /// shortcuts, nudging and script history act on.
    /// </summary>
    public ObservableCollection<SchematicDocument> Documents = new ObservableCollection<SchematicDocument>();

    public UndoHistory History
    {
      get => this.history;
      private set => this.history = value;
    }

    /// <summary>
    /// Null when Documents is empty; every keyboard and edit path checks for that before acting.
    /// </summary>
    public SchematicDocument CurrentDocument => this.Documents.FirstOrDefault<SchematicDocument>();

    public VectorGraphicsManager VectorGraphicsManager
    {
      get => this.vectorGraphicsManager;
      private set => this.vectorGraphicsManager = value;
    }

    public VectorTool ActiveTool
    {
      get => this.activeTool;
      private set => this.activeTool = value;
    }

    public abstract bool CanHandleKeys { get; }

    protected bool BrowserReady
    {
      get => this.browserReady;
      set => this.browserReady = value;
    }

    protected bool ReadyToLoadMap
    {
      get => this.readyToLoadMap;
      set => this.readyToLoadMap = value;
    }

    /// <summary>
    /// Returns the manager's menu, or null while the manager does not exist, such as in the
    /// designer.
    /// </summary>
    public override ContextMenuStrip ContextMenuStrip
    {
      get
      {
        VectorGraphicsManager vectorGraphicsManager = this.VectorGraphicsManager;
        return vectorGraphicsManager == null ? null : vectorGraphicsManager.ContextMenuStrip;
      }
    }

    protected VectorDocumentViewBase()
    {
      this.InitializeComponent();
      this.History = new UndoHistory(this);
      // Skipping the manager at design time keeps the designer from starting a browser; the
      // members that use VectorGraphicsManager without a null check assume runtime.
      if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
        this.InitVectorGraphicsManager();
      string valueSetDefault = RegistryHelper.GetValueSetDefault(Registry.CurrentUser, SettingsKeys.SchematicsToolKey, DevBarSettingName, (object) false)?.ToString();
      bool result;
      // bool.TryParse ignores case, so "True" or "false" parse; a null, empty or other value
      // leaves the dev panel hidden.
      if (!bool.TryParse(valueSetDefault, out result))
        result = false;
      this.panelDev.Visible = result;
    }

    private void InitVectorGraphicsManager()
    {
      this.VectorGraphicsManager = new VectorGraphicsManager();
      this.VectorGraphicsManager.Init(this.panelBrowser);
      // Every handler below is attached right after Init, so no script event can arrive before the
      // view is listening.
      this.VectorGraphicsManager.BrowserReady += new EventHandler(this.OnBrowserReady);
      this.VectorGraphicsManager.ElementsSelected += new EventHandler<ElementsSelectedFromJSArgs>(this.VectorGraphicsManager_ElementsSelected);
      this.VectorGraphicsManager.MouseUp += new EventHandler(this.VectorGraphicsManager_MouseUp);
      this.VectorGraphicsManager.MouseClick += new EventHandler(this.VectorGraphicsManager_MouseClick);
      this.VectorGraphicsManager.ElementCreate += new EventHandler<ElementCreateArgs>(this.OnElementCreate);
      this.VectorGraphicsManager.OnHistoryAddedFromJS += new EventHandler(this.VectorGraphicsManager_OnHistoryAddedFromJS);
      this.VectorGraphicsManager.OnUpdateElementPropertiesFromJS += new EventHandler<ElementPropertiyUpdatesFromJSArgs>(this.VectorGraphicsManager_OnUpdateElementPropertiesFromJS);
      this.VectorGraphicsManager.OnUpdateLayerPropertiesFromJS += new EventHandler<LayerPropertyUpdatesFromJSArgs>(this.VectorGraphicsManager_OnUpdateLayerPropertiesFromJS);
      this.VectorGraphicsManager.KeyUp += new EventHandler<KeyEventArgs>(this.VectorGraphicsManager_KeyUp);
      this.VectorGraphicsManager.KeyDown += new EventHandler<KeyEventArgs>(this.VectorGraphicsManager_KeyDown);
      this.VectorGraphicsManager.OnUpdateMapPropertiesFromJS += new EventHandler<MapPropertyUpdatesFromJSArgs>(this.VectorGraphicsManager_OnUpdateMapPropertiesFromJS);
      this.VectorGraphicsManager.OnDoDragFromJs += new EventHandler<OnDoDragFromJsEventArgs>(this.VectorGraphicsManager_OnDoDragFromJs);
    }

    private void VectorGraphicsManager_OnDoDragFromJs(
      object sender,
      OnDoDragFromJsEventArgs e)
    {
      // The matching document, not the current one, receives the drag; the null-conditional calls
      // skip schematics without an ID and unmatched maps.
      this.Documents.FirstOrDefault<SchematicDocument>(x =>
      {
        Guid? id = ((Schematic) x.Schematic)?.ID;
        Guid mapId = e.MapId;
        return id.HasValue && id.GetValueOrDefault() == mapId;
      })?.OnDoDragFromJs(e);
    }

    /// <summary>
    /// Script-side edits are stored as an undo step against the current document; they are dropped
    /// when no document is loaded.
    /// </summary>
    private void VectorGraphicsManager_OnHistoryAddedFromJS(object sender, EventArgs e)
    {
      SchematicDocument document = this.CurrentDocument;
      if (document == null)
        return;
      this.History.RecordCommand(new UndoRedoCommand(document));
    }

    public event EventHandler Reset;

    /// <summary>
    /// Subscribers get a null sender; the undo history is cleared after them, so they still see it
    /// as it was.
    /// </summary>
    protected virtual void OnReset()
    {
      EventHandler reset = this.Reset;
      if (reset != null)
        reset(null, EventArgs.Empty);
      this.History.Clear();
    }

    protected virtual void OnBrowserReady(object sender, EventArgs e)
    {
      // Both display modes go out in one update once the browser can accept it; BrowserReady is
      // set only after that send.
      ApplicationFormat cf = new ApplicationFormat()
      {
        ShowFov = new ApplicationFormat.ShowFovs?(this.FovMode),
        ShowTooltip = new ApplicationFormat.ShowTooltips?(this.TooltipMode)
      };
      this.VectorGraphicsManager.SendApplicationPropertyUpdateToJS(cf);
      this.BrowserReady = true;
    }

    protected virtual void OnMapReady(SchematicMap map)
    {
    }

    public virtual void OnSchematicLoaded(Schematic newSchematic)
    {
    }

    /// <summary>
    /// Each document is disposed before the collection empties, so DisposeDocument overrides see
    /// every document; the map is cleared only when a manager exists.
    /// </summary>
    protected void ClearDocuments()
    {
      foreach (SchematicDocument document in this.Documents)
        this.DisposeDocument(document);
      this.Documents.Clear();
      VectorGraphicsManager vectorGraphicsManager = this.VectorGraphicsManager;
      if (vectorGraphicsManager == null)
        return;
      vectorGraphicsManager.ClearMap();
    }

    protected virtual void DisposeDocument(SchematicDocument document) => document.Dispose();

    public event EventHandler<Guid> MapIdChanged;

    protected void OnMapIdChanged(object sender, Guid e)
    {
      EventHandler<Guid> mapIdChanged = this.MapIdChanged;
      if (mapIdChanged == null)
        return;
      mapIdChanged(sender, e);
    }

    public event EventHandler<Guid> MapLoaded;

    protected void OnMapLoaded(object sender, Guid e)
    {
      EventHandler<Guid> mapLoaded = this.MapLoaded;
      if (mapLoaded == null)
        return;
      mapLoaded(sender, e);
    }

    public event EventHandler ContentChanged;

    protected void OnContentChanged(object sender, EventArgs e)
    {
      EventHandler contentChanged = this.ContentChanged;
      if (contentChanged == null)
        return;
      contentChanged(sender, e);
    }

    public event EventHandler<TabbedElementsArgs> ElementsTabRequested;

    public void ShowElementsTab(List<Element> selectedElements, TabbedElementsArgs.ElementTabKind selectionTab)
    {
      EventHandler<TabbedElementsArgs> elementsTabRequested = this.ElementsTabRequested;
      if (elementsTabRequested == null)
        return;
      elementsTabRequested(this, new TabbedElementsArgs(selectedElements, selectionTab));
    }

    public event EventHandler<ElementsSelectedFromJSArgs> ElementsChosen;

    public event EventHandler<ToolStripItemCollection> ContextMenuOpening;

    /// <summary>
    /// Any previous menu items are removed and the menu closed first, so a stale menu never stays
    /// open when the selection changes.
    /// </summary>
    private void VectorGraphicsManager_ElementsSelected(
      object sender,
      ElementsSelectedFromJSArgs e)
    {
      this.ContextMenuStrip.Items.Clear();
      this.ContextMenuStrip.Close();
      // Guid.Empty means no map; the method returns after the menu reset, and SelectionCleared is
      // not raised.
      if (e.MapId == Guid.Empty)
        return;
      try
      {
        SchematicDocument document = this.Documents.FirstOrDefault<SchematicDocument>(x =>
        {
          Guid? id = ((Schematic) x.Schematic)?.ID;
          Guid mapId = e.MapId;
          return id.HasValue && id.GetValueOrDefault() == mapId;
        });
        if (document != null)
          document.OnElementsSelectedFromJs(e);
      }
      catch (Exception ex)
      {
        // On failure, the error is logged and the method returns before SelectionCleared or any
        // follow-up event.
        Log.WriteException(LogLevel.Error, ex, "Could not select elements!");
        return;
      }
      // SelectionCleared is raised for every successful selection, before ElementsChosen or the
      // context menu.
      this.RaiseSelectionCleared();
      if (e.SelectionMethod == SelectionMethods.Click)
      {
        EventHandler<ElementsSelectedFromJSArgs> elementsChosen = this.ElementsChosen;
        if (elementsChosen == null)
          return;
        elementsChosen(null, e);
      }
      else
      {
        if (e.SelectionMethod != SelectionMethods.ContextMenu)
          return;
        // Subscribers fill the menu's item list, and the menu then opens at the script-reported
        // mouse position, truncated to whole pixels.
        EventHandler<ToolStripItemCollection> contextMenuOpening = this.ContextMenuOpening;
        if (contextMenuOpening != null)
          contextMenuOpening(this, this.ContextMenuStrip.Items);
        this.ContextMenuStrip.Show((int) e.MousePosition.X, (int) e.MousePosition.Y);
      }
    }

    public event EventHandler MouseReleased;

    private void VectorGraphicsManager_MouseUp(object sender, EventArgs e)
    {
      EventHandler mouseReleased = this.MouseReleased;
      if (mouseReleased == null)
        return;
      mouseReleased(sender, e);
    }

    public event EventHandler MouseClicked;

    private void VectorGraphicsManager_MouseClick(object sender, EventArgs e)
    {
      EventHandler mouseClicked = this.MouseClicked;
      if (mouseClicked == null)
        return;
      mouseClicked(sender, e);
    }

    public event EventHandler SelectionCleared;

    public void RaiseSelectionCleared()
    {
      EventHandler selectionCleared = this.SelectionCleared;
      if (selectionCleared == null)
        return;
      selectionCleared(null, EventArgs.Empty);
    }

    public virtual void RefreshElementDetails(Element newElement = null)
    {
    }

    public ElementDetails GetElementDetails(
      Element newElement,
      VectorTool sourcetool = null)
    {
      // Returns null when no document is loaded; the lookup uses only the current document and
      // newElement.
      return this.CurrentDocument?.GetElementDetails(newElement);
    }

    /// <summary>
    /// Points from the script side are handed to the active tool; with no tool they are discarded.
    /// </summary>
    protected void OnElementCreate(object sender, ElementCreateArgs e)
    {
      if (this.ActiveTool == null)
        return;
      this.ActiveTool.ReceivePoints(e);
    }

    private void VectorGraphicsManager_OnUpdateLayerPropertiesFromJS(
      object sender,
      LayerPropertyUpdatesFromJSArgs e)
    {
      this.Documents.FirstOrDefault<SchematicDocument>(x =>
      {
        Guid id = x.Schematic.ID;
        Guid mapId = e.MapId;
        return id == mapId;
      })?.OnLayerPropertiesUpdatedFromJs(e);
    }

    private void VectorGraphicsManager_OnUpdateElementPropertiesFromJS(
      object sender,
      ElementPropertiyUpdatesFromJSArgs e)
    {
      SchematicDocument document = this.Documents.FirstOrDefault<SchematicDocument>(x =>
      {
        Guid id = x.Schematic.ID;
        Guid mapId = e.MapId;
        return id == mapId;
      });
      if (document == null)
        return;
      document.OnElementPropertiesUpdatedFromJs(e);
      // Only updates flagged for history become an undo step, and it records the matching document
      // rather than the current one.
      if (!e.AddToHistory)
        return;
      this.History.RecordCommand(new UndoRedoCommand(document));
    }

    private void VectorGraphicsManager_OnUpdateMapPropertiesFromJS(
      object sender,
      MapPropertyUpdatesFromJSArgs e)
    {
      this.Documents.FirstOrDefault<SchematicDocument>(x => x.Schematic.ID == e.MapId)?.ApplyMapFormat(e.MapFormat);
    }

    /// <summary>
    /// Every edit entry point passes through here, so commands run only when a document exists and
    /// receive this view as their context.
    /// </summary>
    private void CopyPasteHandler(IEditCommand copyPast)
    {
      if (this.CurrentDocument == null || copyPast == null)
        return;
      copyPast.Execute(this);
    }

    public void Cut()
    {
      this.CopyPasteHandler(new ArrangeSelectionAction());
    }

    public void Delete()
    {
      this.CopyPasteHandler(new CopyToLayersCommandHandler());
    }

    public void Paste()
    {
      this.CopyPasteHandler(new PasteElementsCommandHandler());
    }

    public void Copy() => this.CopyPasteHandler(new CopyElementsCommandHandler());

    public void Ungroup()
    {
      this.CopyPasteHandler(new GroupZOrderAction());
    }

    public void Group()
    {
      this.CopyPasteHandler(new ZOrderCommand());
    }

    public void Undo()
    {
      this.CopyPasteHandler(new HistoryResetHandler());
    }

    public void Redo()
    {
      this.CopyPasteHandler(new HistoryCheckpointHandler());
    }

    private void VectorGraphicsManager_KeyUp(object sender, KeyEventArgs e)
    {
      if (!this.CanHandleKeys || this.CurrentDocument == null)
        return;
      // Marked handled up front; each unmatched branch resets it to false, so only recognised
      // shortcuts are consumed.
      e.Handled = true;
      if (e.Modifiers.HasFlag(KeyEventArgs.KeyEventFlags.ControlDown))
      {
        switch (e.Key)
        {
          case Keys.C:
            this.Copy();
            break;
          case Keys.G:
            // Ctrl+Shift+G and Ctrl+G share a key; the Shift flag selects between the two calls.
            if (e.Modifiers.HasFlag(KeyEventArgs.KeyEventFlags.ShiftDown))
            {
              this.Ungroup();
              break;
            }
            this.Group();
            break;
          case Keys.V:
            this.Paste();
            break;
          case Keys.X:
            this.Cut();
            break;
          case Keys.Y:
            this.Redo();
            break;
          case Keys.Z:
            this.Undo();
            break;
          default:
            e.Handled = false;
            break;
        }
      }
      else if (e.Key == Keys.Delete)
        this.Delete();
      else
        e.Handled = false;
    }

    private void VectorGraphicsManager_KeyDown(object sender, KeyEventArgs e)
    {
      this.MoveSelectionWithKeys(e);
    }

    /// <summary>
    /// Nudges every selected element by one arrow key press and sends each new position to the
    /// script side, one update per element. Keys other than the four arrows are left unhandled.
    /// </summary>
    private void MoveSelectionWithKeys(KeyEventArgs keyPressEvent)
    {
      if (!this.CanHandleKeys)
        return;
      SchematicDocument currentDocument = this.CurrentDocument;
      if (currentDocument == null || !currentDocument.Selection.HasElements)
        return;
      keyPressEvent.Handled = true;
      bool flag1 = keyPressEvent.Modifiers.HasFlag(KeyEventArgs.KeyEventFlags.ControlDown);
      bool flag2 = keyPressEvent.Modifiers.HasFlag(KeyEventArgs.KeyEventFlags.AltDown);
      // The grid step applies when Ctrl is held with snap on, or whenever Alt is held; with Ctrl
      // alone and snap off the step stays 0 and the move is plain.
      int num1 = (flag1 && this.CurrentDocument.Schematic.SnapToGrid) | flag2 ? this.CurrentDocument.Schematic.BlockWidth : 0;
      int num2 = (flag1 && this.CurrentDocument.Schematic.SnapToGrid) | flag2 ? this.CurrentDocument.Schematic.BlockHeight : 0;
      double num3 = 0.0;
      double num4 = 0.0;
      switch (keyPressEvent.Key)
      {
        case Keys.Left:
          // Ctrl makes a plain move 10 units instead of 1; when a grid step applies, only the sign
          // of this value is used.
          num3 = flag1 ? -10.0 : -1.0;
          break;
        case Keys.Up:
          num4 = flag1 ? -10.0 : -1.0;
          break;
        case Keys.Right:
          num3 = flag1 ? 10.0 : 1.0;
          break;
        case Keys.Down:
          num4 = flag1 ? 10.0 : 1.0;
          break;
        default:
          keyPressEvent.Handled = false;
          return;
      }
      foreach (Element element in this.CurrentDocument.Selection.Elements)
      {
        if (num3 != 0.0)
        {
          // Without a step, the shifted value is rounded to a whole unit: X=37.4 with Right gives
          // 38.4, stored as 38.
          if (num1 == 0)
            element.VecPosition.X = Math.Round(element.VecPosition.X + num3);
          else
            element.VecPosition.X = this.RoundToStep(element.VecPosition.X + num1 * (num3 > 0.0 ? 1 : -1), num1);
        }
        if (num4 != 0.0)
        {
          if (num2 == 0)
            element.VecPosition.Y = Math.Round(element.VecPosition.Y + num4);
          else
            element.VecPosition.Y = this.RoundToStep(element.VecPosition.Y + num2 * (num4 > 0.0 ? 1 : -1), num2);
        }
        // Only Position is set, so the update sent to the script side changes just the position.
        ElementFormat formatItemChanges = new ElementFormat()
        {
          Position = new VGVec2D(element.VecPosition)
        };
        this.VectorGraphicsManager.UpdateElementProperties(this.CurrentDocument.Schematic.ID, element.ID, formatItemChanges);
      }
    }

    /// <summary>
    /// Snaps to the nearest multiple of step. Math.Round uses banker's rounding by default, so 50
    /// with step 20 gives 2.5, rounded to 2, which is 40, not 60. A step of 0 only rounds the
    /// value.
    /// </summary>
    private int RoundToStep(double value, int step)
    {
      if (step == 0)
        return (int) Math.Round(value);
      return step * (int) Math.Round(value / step);
    }

    private void btnShowDevTool_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.ShowDevTools();
    }

    private void btnScreenshot_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.TakeScreenshot();
    }

    private void btnDefaultPrint_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.PrintDefault();
    }

    private void btnVersion_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.ShowVersion();
    }

    private void btnLayers_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.EnableLayerMenu(true);
    }

    private void chkBoxShowMapTile_CheckedChanged(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.EnableMapTiles(this.chkBoxShowMapTile.Checked);
    }

    private void btnCrashMainProcess_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.CrashMainProcess();
    }

    private void btnCrashGpuProcess_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.CrashGpuProcess();
    }

    private void btnCrashRendererProcess_Click(object sender, EventArgs e)
    {
      this.VectorGraphicsManager.CrashRendererProcess();
    }

    public VectorTool CreateTool(Type toolType) => VectorDocumentViewBase.CreateTool(toolType, this);

    /// <summary>
    /// Needs a public constructor taking a single VectorDocumentViewBase; if it is missing,
    /// GetConstructor returns null and the Invoke call throws.
    /// </summary>
    private static VectorTool CreateTool(Type toolType, VectorDocumentViewBase mapView) => (VectorTool) toolType.GetConstructor(new Type[1]
    {
      typeof (VectorDocumentViewBase)
    }).Invoke(new object[1]{ mapView });

    public void ActivateTool(Type toolType)
    {
      // Choosing the type already active reactivates the existing tool instead of replacing it; a
      // null type clears the active tool.
      if (toolType != null && !(toolType == this.ActiveTool?.GetType()))
      {
        this.SetActiveTool(this.CreateTool(toolType));
      }
      else
      {
        if (toolType == null)
        {
          this.SetActiveTool(null);
          return;
        }
        this.ReactivateTool();
      }
    }

    public void ReactivateTool()
    {
      if (this.ActiveTool == null)
        return;
      this.ActiveTool.Activate();
    }

    /// <summary>
    /// ToolChanging fires before the old tool is disposed, and ToolChanged fires only when a new
    /// tool is installed. A fresh instance of newTool's type is built and activated, so the passed
    /// object is used only for its type.
    /// </summary>
    public void SetActiveTool(VectorTool newTool)
    {
      this.SetToolDisabledBase();
      if (this.ActiveTool != null)
      {
        this.ActiveTool.Dispose();
        this.ActiveTool = null;
      }
      if (newTool == null)
        return;
      this.ActiveTool = VectorDocumentViewBase.CreateTool(newTool.GetType(), this);
      this.ActiveTool.Activate();
      this.SetToolActivatedBase();
    }

    public event EventHandler ToolChanging;

    protected void SetToolDisabledBase()
    {
      EventHandler toolChanging = this.ToolChanging;
      if (toolChanging == null)
        return;
      toolChanging(this, EventArgs.Empty);
    }

    public event EventHandler ToolChanged;

    protected void SetToolActivatedBase()
    {
      EventHandler toolChanged = this.ToolChanged;
      if (toolChanged == null)
        return;
      toolChanged(this, EventArgs.Empty);
    }

    public void SetTooltipMode(ApplicationFormat.ShowTooltips options)
    {
      this.TooltipMode = options;
      // Only the tooltip field is set in this update, so the FOV mode is not sent along with it.
      this.VectorGraphicsManager.SendApplicationPropertyUpdateToJS(new ApplicationFormat()
      {
        ShowTooltip = new ApplicationFormat.ShowTooltips?(this.TooltipMode)
      });
    }

    public void SetFovMode(ApplicationFormat.ShowFovs options)
    {
      this.FovMode = options;
      this.VectorGraphicsManager.SendApplicationPropertyUpdateToJS(new ApplicationFormat()
      {
        ShowFov = new ApplicationFormat.ShowFovs?(this.FovMode)
      });
    }

    protected override void Dispose(bool disposing)
    {
      // The flag makes sure the browser is closed at most once, even if Dispose runs more than
      // once.
      if (!this.disposed)
      {
        this.disposed = true;
        this.VectorGraphicsManager?.CloseBrowser();
      }
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// panelBrowser is added before panelDev, so the dev strip docks to the bottom first and the
    /// browser panel fills what remains. The dev panel starts hidden here, and the constructor then
    /// sets its visibility from the registry.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelDev = new Panel();
      this.btnLayers = new Button();
      this.chkBoxShowMapTile = new CheckBox();
      this.btnVersion = new Button();
      this.btnDefaultPrint = new Button();
      this.btnScreenshot = new Button();
      this.btnShowDevTool = new Button();
      this.panelBrowser = new Panel();
      this.btnCrashMainProcess = new Button();
      this.btnCrashRendererProcess = new Button();
      this.btnCrashGpuProcess = new Button();
      this.panelDev.SuspendLayout();
      this.SuspendLayout();
      this.panelDev.Controls.Add(this.btnCrashGpuProcess);
      this.panelDev.Controls.Add(this.btnCrashRendererProcess);
      this.panelDev.Controls.Add(this.btnCrashMainProcess);
      this.panelDev.Controls.Add(this.btnLayers);
      this.panelDev.Controls.Add(this.chkBoxShowMapTile);
      this.panelDev.Controls.Add(this.btnVersion);
      this.panelDev.Controls.Add(this.btnDefaultPrint);
      this.panelDev.Controls.Add(this.btnScreenshot);
      this.panelDev.Controls.Add(this.btnShowDevTool);
      this.panelDev.Dock = DockStyle.Bottom;
      this.panelDev.Location = new Point(0, 649);
      this.panelDev.Name = "m_panelDev";
      this.panelDev.Size = new Size(889, 32);
      this.panelDev.TabIndex = 2;
      this.panelDev.Visible = false;
      this.btnLayers.Location = new Point(327, 3);
      this.btnLayers.Name = "btnLayers";
      this.btnLayers.Size = new Size(75, 23);
      this.btnLayers.TabIndex = 6;
      this.btnLayers.Text = TS.Translate("Layer");
      this.btnLayers.UseVisualStyleBackColor = true;
      this.btnLayers.Click += new EventHandler(this.btnLayers_Click);
      this.chkBoxShowMapTile.AutoSize = true;
      this.chkBoxShowMapTile.Location = new Point(408, 7);
      this.chkBoxShowMapTile.Name = "chkBoxShowMapTile";
      this.chkBoxShowMapTile.Size = new Size(102, 17);
      this.chkBoxShowMapTile.TabIndex = 5;
      this.chkBoxShowMapTile.Text = TS.Translate("Show Map Tiles");
      this.chkBoxShowMapTile.UseVisualStyleBackColor = true;
      this.chkBoxShowMapTile.CheckedChanged += new EventHandler(this.chkBoxShowMapTile_CheckedChanged);
      this.btnVersion.Location = new Point(246, 3);
      this.btnVersion.Name = "btnVersion";
      this.btnVersion.Size = new Size(75, 23);
      this.btnVersion.TabIndex = 4;
      this.btnVersion.Text = TS.Translate("Version");
      this.btnVersion.UseVisualStyleBackColor = true;
      this.btnVersion.Click += new EventHandler(this.btnVersion_Click);
      this.btnDefaultPrint.Location = new Point(165, 3);
      this.btnDefaultPrint.Name = "btnDefaultPrint";
      this.btnDefaultPrint.Size = new Size(75, 23);
      this.btnDefaultPrint.TabIndex = 3;
      this.btnDefaultPrint.Text = TS.Translate("Print");
      this.btnDefaultPrint.UseVisualStyleBackColor = true;
      this.btnDefaultPrint.Click += new EventHandler(this.btnDefaultPrint_Click);
      this.btnScreenshot.Location = new Point(84, 3);
      this.btnScreenshot.Name = "btnScreenshot";
      this.btnScreenshot.Size = new Size(75, 23);
      this.btnScreenshot.TabIndex = 2;
      this.btnScreenshot.Text = TS.Translate("Screenshot");
      this.btnScreenshot.UseVisualStyleBackColor = true;
      this.btnScreenshot.Click += new EventHandler(this.btnScreenshot_Click);
      this.btnShowDevTool.Location = new Point(3, 3);
      this.btnShowDevTool.Name = "btnShowDevTool";
      this.btnShowDevTool.Size = new Size(75, 23);
      this.btnShowDevTool.TabIndex = 1;
      this.btnShowDevTool.Text = TS.Translate("Dev ");
      this.btnShowDevTool.UseVisualStyleBackColor = true;
      this.btnShowDevTool.Click += new EventHandler(this.btnShowDevTool_Click);
      this.panelBrowser.AutoSize = true;
      this.panelBrowser.BorderStyle = BorderStyle.FixedSingle;
      this.panelBrowser.Dock = DockStyle.Fill;
      this.panelBrowser.Location = new Point(0, 0);
      this.panelBrowser.Name = "m_panelBrowser";
      this.panelBrowser.Size = new Size(889, 649);
      this.panelBrowser.TabIndex = 3;
      this.btnCrashMainProcess.Location = new Point(516, 3);
      this.btnCrashMainProcess.Name = "btnCrashMainProcess";
      this.btnCrashMainProcess.Size = new Size(112, 23);
      this.btnCrashMainProcess.TabIndex = 7;
      this.btnCrashMainProcess.Text = TS.Translate("Crash Main Process");
      this.btnCrashMainProcess.UseVisualStyleBackColor = true;
      this.btnCrashMainProcess.Click += new EventHandler(this.btnCrashMainProcess_Click);
      this.btnCrashRendererProcess.Location = new Point(634, 3);
      this.btnCrashRendererProcess.Name = "btnCrashRendererProcess";
      this.btnCrashRendererProcess.Size = new Size(133, 23);
      this.btnCrashRendererProcess.TabIndex = 8;
      this.btnCrashRendererProcess.Text = TS.Translate("Crash Renderer Process");
      this.btnCrashRendererProcess.UseVisualStyleBackColor = true;
      this.btnCrashRendererProcess.Click += new EventHandler(this.btnCrashRendererProcess_Click);
      this.btnCrashGpuProcess.Location = new Point(773, 3);
      this.btnCrashGpuProcess.Name = "btnCrashGpuProcess";
      this.btnCrashGpuProcess.Size = new Size(133, 23);
      this.btnCrashGpuProcess.TabIndex = 9;
      this.btnCrashGpuProcess.Text = TS.Translate("Crash GPU Process");
      this.btnCrashGpuProcess.UseVisualStyleBackColor = true;
      this.btnCrashGpuProcess.Click += new EventHandler(this.btnCrashGpuProcess_Click);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.panelBrowser);
      this.Controls.Add(this.panelDev);
      this.Name = "VGDocumentView";
      this.Size = new Size(889, 681);
      this.panelDev.ResumeLayout(false);
      this.panelDev.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Carries the elements to show and which tab to open, for the ElementsTabRequested event
    /// raised by ShowElementsTab.
    /// </summary>
    public class TabbedElementsArgs
    {
      private List<Element> elements;
      private VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind tabPage;

      public TabbedElementsArgs(
        List<Element> selectedElements,
        VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind selectionTab)
      {
        this.Elements = selectedElements;
        this.TabPage = selectionTab;
      }

      public List<Element> Elements
      {
        get => this.elements;
        set => this.elements = value;
      }

      public VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind TabPage
      {
        get => this.tabPage;
        set => this.tabPage = value;
      }

      public enum ElementTabKind
      {
        FirstTab,
        SecondTab,
        ThirdTab,
        FourthTab,
        FifthTab,
      }
    }
  }
}
