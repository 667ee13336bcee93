/*
 * A WinForms user control for editing a schematic map. It binds the map's site, name,
 * last-changed-by, dates and notes through a BindingSource, hosts a map editor control, and shows
 * an HTML legend of mouse and keyboard hints that is rebuilt each time the editor raises
 * SelectionChanged. Setting DataSource hands the same map to both the BindingSource and the
 * editor. The editor's dock panel layout is persisted per active layout as an XML string: OnLoad
 * reads it back when a layout id is set, and RefreshNested writes it after reloading the editor
 * view. The surrounding layout control's customization can be toggled, saved to and restored from
 * a string, and its customization form is passed out through CustomizationShown.
 */
namespace App.Schematics {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using System.Xml;
  using DevExpress.XtraEditors;
  using DevExpress.XtraLayout;
  using IXLAVO.Integriti.DbObjects;
  using IXLAVO.Integriti.Design.Elements;
  using DesignTools;
  using IXLAVO.Util;
  using IXLAVO.RPC;

  public class EditSchematicMapControl : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable {
    public event EventHandler CustomizationShown;
    /// <summary>
    /// Holds the edited map, or null when DataSource was given something that is not a
    /// SchematicMap, because the setter uses an as-cast.
    /// </summary>
    SchematicMap m_map;
    LayoutBinder m_binder;
    IControlHighlighter m_highlighter;
    /// <summary>
    /// InitializeComponent must run first, since the binder and the event subscription use
    /// m_layout, the editor and BSO created there. The initial UpdateLegend call passes a null
    /// tool, which leaves the legend empty.
    /// </summary>
    public EditSchematicMapControl() {
      InitializeComponent();
      m_binder = new LayoutBinder(m_layout, ctlSchematicsMapEditor1.MapProperties, BSO);
      m_layout.ShowCustomization += OnLayoutShowCustomization;
      UpdateLegend(new List<Element>(), null, null);
    }
    /// <summary>
    /// Raises CustomizationShown with the layout's customization form as the sender rather than
    /// this control.
    /// </summary>
    void OnLayoutShowCustomization(object sender, EventArgs e){
      if (CustomizationShown != null) {
        CustomizationShown(m_layout.CustomizationForm, new EventArgs());
      }
    }
    /// <summary>
    /// The layout's default is set before base.OnLoad and the editor's layout state is saved after
    /// it. When no layout id is active, the method returns before any server query, so the editor
    /// keeps its current panel arrangement.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      m_layout.SetDefaultLayout();
      base.OnLoad(e);
      ctlSchematicsMapEditor1.SaveLayoutState();
      if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty) {
        return;
      }
      // Takes the first stored panel layout whose parent layout id equals the active id; records
      // with no parent layout are skipped rather than dereferenced.
      SchematicsEditorPanelLayout panelLayout = ClientContext.ClientSession.DataServices.Query<SchematicsEditorPanelLayout>()
        .FirstOrDefault((SchematicsEditorPanelLayout spl) => spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);
      if (panelLayout != null) {
        ApplyPanelLayout(panelLayout);
      }
    }

    public LayoutControl LayoutControl {
      get {
        return m_layout;
      }
    }
    public void RestoreDefaultLayout2() {
      m_layout.RestoreDefaultLayout();
    }
    public string SaveLayout(){
      return m_layout.SaveLayoutToString();
    }
    public void LoadLayout(string layout) {
      m_layout.RestoreLayoutFromString(layout);
    }
    public void SetCustomizationAllowed(bool allow) {
      m_layout.AllowCustomization = allow;
    }
    /// <summary>
    /// Chooses show or hide from the layout control's current customization mode, so repeated calls
    /// alternate.
    /// </summary>
    public void ToggleCustomizationForm(){
      if (!((ILayoutControl)m_layout).EnableCustomizationMode) {
        m_layout.ShowCustomizationForm();
      } else {
        m_layout.HideCustomizationForm();
      }
    }

    public Object DataSource{
      get {
        return m_map;
      }

      // A value that is not a SchematicMap still goes through BindMap, so both the fields and the
      // editor are bound to null.
      set {
        m_map = value as SchematicMap;
        BindMap();
      }
    }
    public IControlHighlighter HighLighting {
      get {
        return m_highlighter;
      }

      set {
        m_highlighter = value;
      }
    }


    /// <summary>
    /// Passing false tells the BindingSource that only values changed, not the property schema, so
    /// the bound editors re-read the current map's fields.
    /// </summary>
    public void RefreshBindings(){
      BSO.ResetBindings(false);
    }
    void BindMap() {
      BSO.DataSource = m_map;
      ctlSchematicsMapEditor1.SetSchematic(m_map);
    }

    void OnMapSelectionChanged(object sender, SchematicMapEditor2.SelectionChangedEventArgs2 e){
      UpdateLegend(e.CurrentSelection, e.CurrentTool, e.CurrentMap);
    }
    /// <summary>
    /// A null tool produces plain empty text, while any other tool replaces the legend with HTML.
    /// </summary>
    void UpdateLegend(List<Element> selection, VectorTool tool, SchematicMap map){
      if (tool == null) {
        m_richTextEditLegend.Text = "";
        return;
      }
      StringBuilder sb = new StringBuilder();
      BuildLegend(sb, selection, tool, map);
      m_richTextEditLegend.HtmlText = sb.ToString();
    }
    /// <summary>
    /// Sections are appended in a fixed order: current tool, selected element summary, pan hints
    /// unless already panning, tool-specific hints, then copy/paste/delete and undo/redo, which are
    /// always shown. For example, with SelectAndEdit and a single GroupElement holding 3 children,
    /// the summary reads "&lt;type description&gt;: 3 elements in group", followed by the group
    /// resize and ungroup hints.
    /// </summary>
    void BuildLegend(StringBuilder sb, List<Element> selection, VectorTool tool, SchematicMap map) {
      sb.AppendLine(String.Format("<b>{0}: {1}</b><br>", TS.TranslateHtml("Current Tool"), EnumDescriptionTypeConverter.GetEnumDescription(tool.Kind)));
      sb.AppendLine(TS.TranslateHtml("<br><b>Selected Element:</b><br>"));
      if (selection.Count == 0) {
        sb.AppendLine(TS.TranslateHtml("No elements selected<br>"));
      } else if (selection.Count == 1) {
        Element element = selection[0];
        GroupElement c = element as GroupElement;
        if (c != null) {
          sb.AppendLine(String.Format("{0}: {1} {2}<br>", element.ElementTypeDescription, c.Elements.Count, TS.TranslateHtml("elements in group")));
        } else {
          sb.AppendLine(String.Format("{0}: {1}<br>", element.ElementTypeDescription, element.ElementDetailsDescription));
        }
      } else {
        sb.AppendLine(TS.TranslateHtml("Multi elements selected<br>"));
      }
      // Skipped in pan mode because panning is then the tool's own behaviour.
      if (tool.Kind != DesignTool.PanMode) {
        sb.AppendLine(TS.TranslateHtml("<br><b>To Pan Map</b><br>"));
        sb.AppendLine(TS.TranslateHtml("Hold Space and use Left Mouse Button<br>"));
        sb.AppendLine(TS.TranslateHtml("OR<br>"));
        sb.AppendLine(TS.TranslateHtml("Use Right Mouse Button<br>"));
      }
      if (tool.Kind == DesignTool.SelectAndEdit) {
        sb.AppendLine(TS.TranslateHtml("<br><b>To select Element/s</b><br>"));
        sb.AppendLine(TS.TranslateHtml("Left click on Element<br>"));
        sb.AppendLine(TS.TranslateHtml("OR<br>"));
        sb.AppendLine(TS.TranslateHtml("Ctrl + left click on Element to select or deselect<br>"));
        sb.AppendLine(TS.TranslateHtml("OR<br>"));
        sb.AppendLine(TS.TranslateHtml("Left click on empty area and drag over Element<br>"));
        if (selection.Count == 1) {
          ElementTypes e = selection[0].ElementType;
          // Every single-element type other than the two line kinds, groups and free-form shapes
          // gets resize and rotate hints; those four get path or group hints below.
          if (!(e == ElementTypes.LineShapeElement || e == ElementTypes.MultiSegmentLineShapeElement || e == ElementTypes.GroupElement || e == ElementTypes.FreeFormShapeElement)) {
            sb.AppendLine(TS.TranslateHtml("<br><b>To resize Element</b><br>"));
            sb.AppendLine(TS.TranslateHtml("Left click on control point and drag.<br>"));
            sb.AppendLine(TS.TranslateHtml("Use Shift key to preserve aspect ratio.<br>"));
            sb.AppendLine(TS.TranslateHtml("<br><b>To rotate Element</b><br>"));
            sb.AppendLine(TS.TranslateHtml("Left click on rotate control point and drag.<br>"));
            sb.AppendLine(TS.TranslateHtml("Use Ctrl key to disable incremental rotation.<br>"));
          } else if (e == ElementTypes.LineShapeElement || e == ElementTypes.MultiSegmentLineShapeElement) {
            sb.AppendLine(TS.TranslateHtml("<br><b>To edit path</b><br>"));
            sb.AppendLine(TS.TranslateHtml("<b>Move path point:</b> Left click and drag on blue control point<br>"));
            sb.AppendLine(TS.TranslateHtml("<b>New path point:</b> Left click and drag on green control point<br>"));
            sb.AppendLine(TS.TranslateHtml("<b>Delete path point:</b> Ctrl + left click on blue control point<br>"));
          } else if (e == ElementTypes.FreeFormShapeElement) {
            sb.AppendLine(TS.TranslateHtml("<br><b>To edit path</b><br>"));
            sb.AppendLine(TS.TranslateHtml("Move path point: Left click and drag on blue control point<br>"));
          } else if (e == ElementTypes.GroupElement) {
            sb.AppendLine(TS.TranslateHtml("<br><b>To resize element/s</b><br>"));
            sb.AppendLine(TS.TranslateHtml("Left click on control point and drag.<br>"));
            sb.AppendLine(TS.TranslateHtml("<br><b>To ungroup</b><br>"));
            sb.AppendLine(TS.TranslateHtml("Use Ctrl + Shift + G<br>"));
          }
        } else if (selection.Count > 1) {
          sb.AppendLine(TS.TranslateHtml("<br><b>To resize selection</b><br>"));
          sb.AppendLine(TS.TranslateHtml("Left Click on control point and drag<br>"));
          sb.AppendLine(TS.TranslateHtml("<br><b>To group</b><br>"));
          sb.AppendLine(TS.TranslateHtml("Use Ctrl + G<br>"));
        }
        AppendGridSnapHint(sb, map);
      } else if (tool.Kind != DesignTool.PanMode) {
        if (tool.Kind == DesignTool.AddRectangle || tool.Kind == DesignTool.AddIcon
          || tool.Kind == DesignTool.AddLabel || tool.Kind == DesignTool.AddEllipse
          || tool.Kind == DesignTool.AddBitmap) {
          sb.AppendLine(TS.TranslateHtml("<br><b>To add new Element</b><br>"));
          sb.AppendLine(TS.TranslateHtml("Left Click on map<br>"));
          sb.AppendLine(TS.TranslateHtml("OR<br>"));
          sb.AppendLine(TS.TranslateHtml("Left Click and drag to create a region where new element will be inserted<br>"));
        } else {
          sb.AppendLine(TS.TranslateHtml("<br><b>To add new Element</b><br>"));
          sb.AppendLine(TS.TranslateHtml("Left Click on map to insert path points<br>"));
          if (tool.Kind != DesignTool.AddLine) {
            sb.AppendLine(TS.TranslateHtml("Double left click or use Escape key to end drawing path<br>"));
          }
        }
        AppendGridSnapHint(sb, map);
      }
      sb.AppendLine(TS.TranslateHtml("<br><b>Copy, Paste, Delete</b><br>"));
      sb.AppendLine(TS.TranslateHtml("Ctrl + C - Copy<br>"));
      sb.AppendLine(TS.TranslateHtml("Ctrl + V - Paste<br>"));
      sb.AppendLine(TS.TranslateHtml("Delete Key - Delete<br>"));
      sb.AppendLine(TS.TranslateHtml("<br><b>Undo/Redo</b><br>"));
      sb.AppendLine(TS.TranslateHtml("Ctrl + Z - Undo<br>"));
      sb.AppendLine(TS.TranslateHtml("Ctrl + Y - Redo<br>"));
    }
    /// <summary>
    /// Only adds text when the map has grid snapping turned on, telling the user that holding Ctrl
    /// suspends snapping temporarily.
    /// </summary>
    void AppendGridSnapHint(StringBuilder sb, SchematicMap map) {
      if (map.SnapToGrid) {
        sb.AppendLine(TS.TranslateHtml("<br><b>To disable Grid Snapping</b><br>"));
        sb.AppendLine(TS.TranslateHtml("Use Ctrl key while moving Element/s or control point to temporarily disable Grid Snapping<br>"));
      }
    }

    /// <summary>
    /// Reloads the editor view, then saves its current dock panel layout for the active layout,
    /// creating a new panel-layout record if none matches the active layout id. A
    /// NoRPCConnectionException is swallowed, so when no connection exists the reload still happens
    /// but nothing is saved.
    /// </summary>
    public void RefreshNested(){
      ctlSchematicsMapEditor1.ReloadView();
      try {
        Layout activeLayout = ClientMetadataHolder.Instance.GetLayout();
        if (activeLayout == null) {
          return;
        }
        SchematicsEditorPanelLayout panelLayout = ClientContext.ClientSession.DataServices.Query<SchematicsEditorPanelLayout>()
          .FirstOrDefault((SchematicsEditorPanelLayout spl) => spl.ParentLayout != null && spl.ParentLayout.ID == ClientMetadataHolder.Instance.LayoutId);
        if (panelLayout == null) {
          panelLayout = new SchematicsEditorPanelLayout {
            ParentLayout = activeLayout
          };
        }
        panelLayout.PanelLayoutData = BuildPanelLayoutData();
        ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
      }
      catch (NoRPCConnectionException) { }
    }

    /// <summary>
    /// Produces
    /// &lt;layoutData&gt;&lt;DockPanelLayout&gt;…&lt;/DockPanelLayout&gt;&lt;/layoutData&gt;. The
    /// editor's layout XML is assigned as InnerText, so it is stored escaped as text rather than as
    /// child elements, and ApplyPanelLayout reads it back the same way.
    /// </summary>
    private string BuildPanelLayoutData() {
      XmlDocument document = new XmlDocument();
      document.LoadXml("<layoutData />");
      XmlNode rootNode = document.SelectSingleNode("layoutData");
      XmlElement dockPanelNode = document.CreateElement("DockPanelLayout");
      dockPanelNode.InnerText = ctlSchematicsMapEditor1.LayoutXml;
      rootNode.AppendChild(dockPanelNode);
      return document.OuterXml;
    }

    /// <summary>
    /// Expects exactly the shape written by BuildPanelLayoutData; InnerText un-escapes the stored
    /// text back into the editor's layout XML.
    /// </summary>
    void ApplyPanelLayout(SchematicsEditorPanelLayout panelLayout) {
      XmlDocument document = new XmlDocument();
      document.LoadXml(panelLayout.PanelLayoutData);
      XmlNode rootNode = document.SelectSingleNode("layoutData/DockPanelLayout");
      ctlSchematicsMapEditor1.LayoutXml = rootNode.InnerText;
    }

    /// <summary>
    /// Always reports a clean outcome; this control performs no checks here.
    /// </summary>
    public ValidationOutcome GetLayoutOptions() {
      return ValidationOutcome.Clean;
    }
    /// <summary>
    /// Pushes any pending element edits from the editor into the map before reporting completion.
    /// </summary>
    public SaveResult GetMarginOptions(){
      ctlSchematicsMapEditor1.ApplyElementChanges();
      return SaveResult.Completed;
    }
    public SaveResult GetPaddingOptions(){
      return SaveResult.Completed;
    }


    /// <summary>
    /// The default font is reapplied each time the legend document loads, because UpdateLegend
    /// replaces the whole document with new HTML.
    /// </summary>
    void OnLegendDocumentLoaded(object sender, EventArgs e) {
      m_richTextEditLegend.Document.DefaultCharacterProperties.FontName = "Tahoma";
      m_richTextEditLegend.Document.DefaultCharacterProperties.FontSize = 8.25f;
    }



    /// <summary>
    /// The BindingSource starts with the SchematicMap type as its data source, so the field
    /// bindings can be created before a map instance is assigned. The editor's SelectionChanged
    /// handler and the legend's DocumentLoaded handler are also attached here, which is what keeps
    /// the legend in step with the editor.
    /// </summary>
    void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.BSO = new System.Windows.Forms.BindingSource(this.components);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSchematicMapControl));
      this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
      this.m_richTextEditLegend = new DevExpress.XtraRichEdit.RichEditControl();
      this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
      this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
      this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
      this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
      this.ctlSchematicsMapEditor1 = new SchematicMapEditor2();
      this.NameTextEdit = new DevExpress.XtraEditors.TextEdit();
      this.NotesMemoEdit = new DevExpress.XtraEditors.MemoEdit();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.autoGeneratedGroup0 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.ItemForNotes = new DevExpress.XtraLayout.LayoutControlItem();
      this.ItemForName = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
      this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
      this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.BSO)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
      this.m_layout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NameTextEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NotesMemoEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.autoGeneratedGroup0)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ItemForNotes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // BSO
      // 
      this.BSO.DataSource = typeof(IXLAVO.Integriti.DbObjects.SchematicMap);
      // 
      // m_layout
      // 
      this.m_layout.AllowCustomization = false;
      this.m_layout.Controls.Add(this.m_richTextEditLegend);
      this.m_layout.Controls.Add(this.m_editDateModified);
      this.m_layout.Controls.Add(this.m_editDateCreated);
      this.m_layout.Controls.Add(this.m_editActor);
      this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
      this.m_layout.Controls.Add(this.ctlSchematicsMapEditor1);
      this.m_layout.Controls.Add(this.NameTextEdit);
      this.m_layout.Controls.Add(this.NotesMemoEdit);
      this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_layout.IsPerformingLayoutOperation = false;
      this.m_layout.Location = new System.Drawing.Point(0, 0);
      this.m_layout.Name = "m_layout";
      this.m_layout.OptionsView.UseParentAutoScaleFactor = true;
      this.m_layout.Root = this.layoutControlGroup1;
      this.m_layout.Size = new System.Drawing.Size(1408, 787);
      this.m_layout.TabIndex = 0;
      this.m_layout.Text = IXLAVO.Util.TS.Translate("irDataLayoutControl1");
      // 
      // m_richTextEditLegend
      // 
      this.m_richTextEditLegend.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
      this.m_richTextEditLegend.Appearance.Text.Font = new System.Drawing.Font("Tahoma", 8.25F);
      this.m_richTextEditLegend.Appearance.Text.Options.UseFont = true;
      this.m_richTextEditLegend.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
      this.m_richTextEditLegend.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
      this.m_richTextEditLegend.Location = new System.Drawing.Point(18, 390);
      this.m_richTextEditLegend.Name = "m_richTextEditLegend";
      this.m_richTextEditLegend.ReadOnly = true;
      this.m_richTextEditLegend.Size = new System.Drawing.Size(228, 379);
      this.m_richTextEditLegend.TabIndex = 13;
      this.m_richTextEditLegend.Text = IXLAVO.Util.TS.Translate("richEditControl1");
      this.m_richTextEditLegend.Views.SimpleView.Padding = new DevExpress.Portable.PortablePadding(4, 4, 4, 0);
      this.m_richTextEditLegend.Views.SimpleView.AdjustColorsToSkins = true;
      this.m_richTextEditLegend.DocumentLoaded += OnLegendDocumentLoaded;
      // 
      // m_editDateModified
      // 
      this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "ModifiedDate", true));
      this.m_editDateModified.EditValue = null;
      this.m_editDateModified.Location = new System.Drawing.Point(121, 159);
      this.m_editDateModified.Name = "m_editDateModified";
      this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.m_editDateModified.Properties.ReadOnly = true;
      this.m_editDateModified.Size = new System.Drawing.Size(125, 20);
      this.m_editDateModified.StyleController = this.m_layout;
      this.m_editDateModified.TabIndex = 11;
      // 
      // m_editDateCreated
      // 
      this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "CreationDate", true));
      this.m_editDateCreated.EditValue = null;
      this.m_editDateCreated.Location = new System.Drawing.Point(18, 159);
      this.m_editDateCreated.Name = "m_editDateCreated";
      this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.m_editDateCreated.Properties.ReadOnly = true;
      this.m_editDateCreated.Size = new System.Drawing.Size(99, 20);
      this.m_editDateCreated.StyleController = this.m_layout;
      this.m_editDateCreated.TabIndex = 10;
      // 
      // m_editActor
      // 
      this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "ModifiedBy", true));
      this.m_editActor.Location = new System.Drawing.Point(18, 121);
      this.m_editActor.Name = "m_editActor";
      this.m_editActor.Properties.ReadOnly = true;
      this.m_editActor.Size = new System.Drawing.Size(228, 20);
      this.m_editActor.StyleController = this.m_layout;
      this.m_editActor.TabIndex = 9;
      // 
      // SiteIRHyperlinkEdit
      // 
      this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "Site", true));
      this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(18, 34);
      this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
      this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
      this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(228, 20);
      this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
      this.SiteIRHyperlinkEdit.TabIndex = 8;
      // 
      // ctlSchematicsMapEditor1
      // 
      this.ctlSchematicsMapEditor1.Location = new System.Drawing.Point(263, 15);
      this.ctlSchematicsMapEditor1.Margin = new System.Windows.Forms.Padding(4);
      this.ctlSchematicsMapEditor1.Name = "ctlSchematicsMapEditor1";
      this.ctlSchematicsMapEditor1.Size = new System.Drawing.Size(1130, 757);
      this.ctlSchematicsMapEditor1.TabIndex = 7;
      this.ctlSchematicsMapEditor1.SelectionChanged += OnMapSelectionChanged;
      // 
      // NameTextEdit
      // 
      this.NameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "Name", true));
      this.NameTextEdit.Location = new System.Drawing.Point(18, 72);
      this.NameTextEdit.Name = "NameTextEdit";
      this.NameTextEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F);
      this.NameTextEdit.Properties.Appearance.Options.UseFont = true;
      this.NameTextEdit.Size = new System.Drawing.Size(228, 30);
      this.NameTextEdit.StyleController = this.m_layout;
      this.NameTextEdit.TabIndex = 5;
      // 
      // NotesMemoEdit
      // 
      this.NotesMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.BSO, "Notes", true));
      this.NotesMemoEdit.Location = new System.Drawing.Point(18, 197);
      this.NotesMemoEdit.Name = "NotesMemoEdit";
      this.NotesMemoEdit.Size = new System.Drawing.Size(228, 163);
      this.NotesMemoEdit.StyleController = this.m_layout;
      this.NotesMemoEdit.TabIndex = 6;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.autoGeneratedGroup0});
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Size = new System.Drawing.Size(1408, 787);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // autoGeneratedGroup0
      // 
      this.autoGeneratedGroup0.AllowDrawBackground = false;
      this.autoGeneratedGroup0.CustomizationFormText = IXLAVO.Util.TS.Translate("autoGeneratedGroup0");
      this.autoGeneratedGroup0.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlItem1});
      this.autoGeneratedGroup0.Location = new System.Drawing.Point(0, 0);
      this.autoGeneratedGroup0.Name = "autoGeneratedGroup0";
      this.autoGeneratedGroup0.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.autoGeneratedGroup0.Size = new System.Drawing.Size(1388, 767);
      this.autoGeneratedGroup0.TextVisible = false;
      // 
      // layoutControlGroup3
      // 
      this.layoutControlGroup3.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup3");
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ItemForNotes,
            this.ItemForName,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.splitterItem1,
            this.splitterItem2,
            this.layoutControlItem7});
      this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup3.Name = "layoutControlGroup3";
      this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup3.Size = new System.Drawing.Size(248, 761);
      this.layoutControlGroup3.TextVisible = false;
      // 
      // ItemForNotes
      // 
      this.ItemForNotes.Control = this.NotesMemoEdit;
      this.ItemForNotes.CustomizationFormText = IXLAVO.Util.TS.Translate("Notes");
      this.ItemForNotes.Location = new System.Drawing.Point(0, 163);
      this.ItemForNotes.MinSize = new System.Drawing.Size(82, 38);
      this.ItemForNotes.Name = "ItemForNotes";
      this.ItemForNotes.Size = new System.Drawing.Size(232, 183);
      this.ItemForNotes.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.ItemForNotes.Text = IXLAVO.Util.TS.Translate("Notes");
      this.ItemForNotes.TextLocation = DevExpress.Utils.Locations.Top;
      this.ItemForNotes.TextSize = new System.Drawing.Size(81, 13);
      // 
      // ItemForName
      // 
      this.ItemForName.Control = this.NameTextEdit;
      this.ItemForName.CustomizationFormText = IXLAVO.Util.TS.Translate("Name");
      this.ItemForName.Location = new System.Drawing.Point(0, 38);
      this.ItemForName.MaxSize = new System.Drawing.Size(0, 49);
      this.ItemForName.MinSize = new System.Drawing.Size(82, 49);
      this.ItemForName.Name = "ItemForName";
      this.ItemForName.Size = new System.Drawing.Size(232, 49);
      this.ItemForName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.ItemForName.Text = IXLAVO.Util.TS.Translate("Name");
      this.ItemForName.TextLocation = DevExpress.Utils.Locations.Top;
      this.ItemForName.TextSize = new System.Drawing.Size(81, 13);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.SiteIRHyperlinkEdit;
      this.layoutControlItem2.CustomizationFormText = IXLAVO.Util.TS.Translate("Site");
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem2.MaxSize = new System.Drawing.Size(0, 38);
      this.layoutControlItem2.MinSize = new System.Drawing.Size(82, 38);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(232, 38);
      this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem2.Text = IXLAVO.Util.TS.Translate("Site");
      this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(81, 13);
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.m_editActor;
      this.layoutControlItem3.CustomizationFormText = IXLAVO.Util.TS.Translate("Last Changed By");
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 87);
      this.layoutControlItem3.MaxSize = new System.Drawing.Size(0, 38);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(82, 38);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(232, 38);
      this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.Text = IXLAVO.Util.TS.Translate("Last Changed By");
      this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(81, 13);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.m_editDateCreated;
      this.layoutControlItem4.CustomizationFormText = IXLAVO.Util.TS.Translate("Created");
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 125);
      this.layoutControlItem4.MaxSize = new System.Drawing.Size(0, 38);
      this.layoutControlItem4.MinSize = new System.Drawing.Size(82, 38);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(103, 38);
      this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem4.Text = IXLAVO.Util.TS.Translate("Created");
      this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem4.TextSize = new System.Drawing.Size(81, 13);
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.m_editDateModified;
      this.layoutControlItem5.CustomizationFormText = IXLAVO.Util.TS.Translate("Modified");
      this.layoutControlItem5.Location = new System.Drawing.Point(103, 125);
      this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 38);
      this.layoutControlItem5.MinSize = new System.Drawing.Size(82, 38);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Size = new System.Drawing.Size(129, 38);
      this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem5.Text = IXLAVO.Util.TS.Translate("Modified");
      this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem5.TextSize = new System.Drawing.Size(81, 13);
      // 
      // splitterItem1
      // 
      this.splitterItem1.AllowHotTrack = true;
      this.splitterItem1.Location = new System.Drawing.Point(0, 346);
      this.splitterItem1.Name = "splitterItem1";
      this.splitterItem1.Size = new System.Drawing.Size(232, 10);
      // 
      // splitterItem2
      // 
      this.splitterItem2.AllowHotTrack = true;
      this.splitterItem2.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
      this.splitterItem2.Location = new System.Drawing.Point(232, 0);
      this.splitterItem2.Name = "splitterItem2";
      this.splitterItem2.Size = new System.Drawing.Size(10, 755);
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.m_richTextEditLegend;
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 356);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Size = new System.Drawing.Size(232, 399);
      this.layoutControlItem7.Text = IXLAVO.Util.TS.Translate("Legend");
      this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem7.TextSize = new System.Drawing.Size(81, 13);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.ctlSchematicsMapEditor1;
      this.layoutControlItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("Map");
      this.layoutControlItem1.Location = new System.Drawing.Point(248, 0);
      this.layoutControlItem1.MinSize = new System.Drawing.Size(5, 5);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(1134, 761);
      this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Map");
      this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // EditSchematicMap
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_layout);
      this.Name = "EditSchematicMap";
      this.Size = new System.Drawing.Size(1408, 787);
      ((System.ComponentModel.ISupportInitialize)(this.BSO)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
      this.m_layout.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NameTextEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NotesMemoEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.autoGeneratedGroup0)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ItemForNotes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      this.ResumeLayout(false);
    }
    System.ComponentModel.IContainer components;
    /// <summary>
    /// Shared binding source for all field editors; BindMap swaps its data source to the current
    /// map.
    /// </summary>
    System.Windows.Forms.BindingSource BSO;
    IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
    DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    /// <summary>
    /// Map editor that draws and edits the schematic and owns the dock panel layout XML that gets
    /// persisted.
    /// </summary>
    SchematicMapEditor2 ctlSchematicsMapEditor1;
    DevExpress.XtraEditors.TextEdit NameTextEdit;
    DevExpress.XtraEditors.MemoEdit NotesMemoEdit;
    DevExpress.XtraLayout.LayoutControlGroup autoGeneratedGroup0;
    DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    DevExpress.XtraLayout.LayoutControlItem ItemForNotes;
    DevExpress.XtraLayout.LayoutControlItem ItemForName;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    DevExpress.XtraEditors.DateEdit m_editDateModified;
    DevExpress.XtraEditors.DateEdit m_editDateCreated;
    IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit m_editActor;
    IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit SiteIRHyperlinkEdit;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    DevExpress.XtraLayout.SplitterItem splitterItem1;
    DevExpress.XtraLayout.SplitterItem splitterItem2;
    /// <summary>
    /// Read-only legend whose HTML is rebuilt by UpdateLegend on each selection change.
    /// </summary>
    DevExpress.XtraRichEdit.RichEditControl m_richTextEditLegend;
    DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
  }
}
