/*
 * Builds the command bar of a layout customization form: five icon buttons that import, export,
 * reset and save the layout to a layout set. Init subscribes to the owning LayoutControl's load
 * events, so defaultLayoutLoaded is true only while the shown layout came from a default load, and
 * each save clears it again. The two save handlers read that flag together with IsModified. They
 * then either clear the parent editor's stored layout or save its current layout through
 * LayoutContext.LayoutSetStore. Saving to the current set hands over to the set picker when no set
 * is active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout.Customization.Controls;
namespace App.Schematics
{
  public class LayoutButtonsPanel : ButtonsPanel
  {
    private SimpleButton exportButton;
    private SimpleButton resetButton;
    private SimpleButton saveToCurrentSetButton;
    private SimpleButton saveToOtherSetButton;
    private SimpleButton importButton;
    /// <summary>
    /// True only between the owner's DefaultLayoutLoaded event and the next BeforeLoadLayout or
    /// save, marking the on-screen layout as the untouched default.
    /// </summary>
    private bool defaultLayoutLoaded;

    public LayoutButtonsPanel()
    {
    }

    /// <summary>
    /// Events are hooked only for a LayoutControl owner; with any other owner the flag stays false
    /// and the save handlers store nothing, since they also require a LayoutControl.
    /// </summary>
    protected override void Init()
    {
      base.Init();
      if (!(this.OwnerControl is LayoutControl))
        return;
      ((LayoutControl) this.OwnerControl).BeforeLoadLayout += new LayoutAllowEventHandler(this.OnBeforeLoadLayout);
      ((LayoutControl) this.OwnerControl).DefaultLayoutLoaded += new EventHandler(this.OnDefaultLayoutLoaded);
    }

    /// <summary>
    /// Lays out two borderless horizontal subgroups side by side: import and export in the first,
    /// then reset and the two save buttons in the second. Each item hides its text so only the
    /// 22x22 icon button shows, with 25x25 passed to AddItemSetDefaults as the item minimum size.
    /// </summary>
    protected override void CreateCommandBar(LayoutControlGroup group)
    {
      group.DefaultLayoutType = LayoutType.Horizontal;
      this.CreateButtons(new Size(22, 22));
      Size defaultMinSize = new Size(25, 25);
      LayoutControlGroup commandBarGroup1 = this.CreateCommandBarGroup(group);
      commandBarGroup1.GroupBordersVisible = false;
      commandBarGroup1.DefaultLayoutType = LayoutType.Horizontal;
      LayoutControlItem importItem = this.AddItemSetDefaults(defaultMinSize, commandBarGroup1);
      importItem.Control = (Control) this.importButton;
      importItem.TextVisible = false;
      LayoutControlItem exportItem = this.AddItemSetDefaults(defaultMinSize, commandBarGroup1);
      exportItem.Control = (Control) this.exportButton;
      exportItem.TextVisible = false;
      LayoutControlGroup commandBarGroup2 = this.CreateCommandBarGroup(group);
      commandBarGroup2.GroupBordersVisible = false;
      commandBarGroup2.DefaultLayoutType = LayoutType.Horizontal;
      LayoutControlItem resetItem = this.AddItemSetDefaults(defaultMinSize, commandBarGroup2);
      resetItem.Control = (Control) this.resetButton;
      resetItem.TextVisible = false;
      LayoutControlItem saveToCurrentSetItem = this.AddItemSetDefaults(defaultMinSize, commandBarGroup2);
      saveToCurrentSetItem.Control = (Control) this.saveToCurrentSetButton;
      saveToCurrentSetItem.TextVisible = false;
      LayoutControlItem saveToOtherSetItem = this.AddItemSetDefaults(defaultMinSize, commandBarGroup2);
      saveToOtherSetItem.Control = (Control) this.saveToOtherSetButton;
      saveToOtherSetItem.TextVisible = false;
    }

    /// <summary>
    /// Each button has AllowFocus off, so a click leaves keyboard focus where it was. Import,
    /// export and reset use bitmap images; the two save buttons use 16x16 SVG images.
    /// </summary>
    private void CreateButtons(Size buttonSize)
    {
      this.importButton = this.CreateSimpleButton(buttonSize);
      this.importButton.Image = ImageResources.DBEdit_Layout_Import_16x16;
      // OnLoadLayoutButtonClick and OnSaveLayoutButtonClick come from the ButtonsPanel base class.
      this.importButton.Click += new EventHandler(this.OnLoadLayoutButtonClick);
      this.importButton.AllowFocus = false;
      ((BaseControl) this.importButton).ToolTip = "Import a layout for this editor from an XML file";
      ((BaseControl) this.importButton).ToolTipTitle = "Import a Layout";
      this.exportButton = this.CreateSimpleButton(buttonSize);
      this.exportButton.Image = ImageResources.DBEdit_Layout_Export_16x16;
      this.exportButton.Click += new EventHandler(this.OnSaveLayoutButtonClick);
      this.exportButton.AllowFocus = false;
      ((BaseControl) this.exportButton).ToolTip = "Export the layout for this editor to an XML file";
      ((BaseControl) this.exportButton).ToolTipTitle = "Export the Layout";
      this.resetButton = this.CreateSimpleButton(buttonSize);
      this.resetButton.Image = ImageResources.DBEdit_Layout_Reset_16x16;
      this.resetButton.Click += new EventHandler(this.OnResetLayoutButtonClick);
      this.resetButton.AllowFocus = false;
      ((BaseControl) this.resetButton).ToolTip = "Reset the editor layout to the default";
      ((BaseControl) this.resetButton).ToolTipTitle = "Reset Layout";
      this.saveToCurrentSetButton = this.CreateSimpleButton(buttonSize);
      this.saveToCurrentSetButton.ImageOptions.SvgImage = ImageResources.Icon_Save;
      this.saveToCurrentSetButton.ImageOptions.SvgImageSize = new Size(16, 16);
      this.saveToCurrentSetButton.Click += new EventHandler(this.OnSaveToCurrentSetButtonClick);
      this.saveToCurrentSetButton.AllowFocus = false;
      ((BaseControl) this.saveToCurrentSetButton).ToolTip = "Save this layout to the currently active layout set";
      ((BaseControl) this.saveToCurrentSetButton).ToolTipTitle = "Save to Current Set";
      this.saveToOtherSetButton = this.CreateSimpleButton(buttonSize);
      this.saveToOtherSetButton.ImageOptions.SvgImage = ImageResources.DBEdit_Layout_Save;
      this.saveToOtherSetButton.ImageOptions.SvgImageSize = new Size(16, 16);
      this.saveToOtherSetButton.Click += new EventHandler(this.OnSaveToOtherSetButtonClick);
      this.saveToOtherSetButton.AllowFocus = false;
      ((BaseControl) this.saveToOtherSetButton).ToolTip = "Save this layout to another set, selected from a list";
      ((BaseControl) this.saveToOtherSetButton).ToolTipTitle = "Save to Another Set";
    }

    private void OnDefaultLayoutLoaded(object sender, EventArgs e)
    {
      this.defaultLayoutLoaded = true;
    }

    /// <summary>
    /// Cleared before every layout load, so an imported or stored layout is not treated as the
    /// default when saving.
    /// </summary>
    private void OnBeforeLoadLayout(object sender, LayoutAllowEventArgs e)
    {
      this.defaultLayoutLoaded = false;
    }

    private void OnResetLayoutButtonClick(object sender, EventArgs e)
    {
      if (this.OwnerControl.DesignMode)
        return;
      this.OwnerControl.RestoreDefaultLayout();
    }

    /// <summary>
    /// A negative CurrentLayoutSetID means no set is active. For example, an ID of -1 passes the
    /// same sender and args to OnSaveToOtherSetButtonClick, so the user picks a set instead.
    /// </summary>
    private void OnSaveToCurrentSetButtonClick(object sender, EventArgs e)
    {
      if (this.OwnerControl.DesignMode)
        return;
      if (LayoutContext.LayoutSetStore.CurrentLayoutSetID < 0)
      {
        this.OnSaveToOtherSetButtonClick(sender, e);
      }
      else
      {
        // Storing needs the parent editor as both IDataBoundEditor, which supplies the DataSource
        // key, and ILayoutEditor, which supplies the saved layout. If either check fails, nothing
        // is stored but the flag is still cleared.
        if (this.OwnerControl.Parent is IDataBoundEditor && this.OwnerControl.Parent is ILayoutEditor && this.OwnerControl is LayoutControl)
        {
          IDataBoundEditor parent1 = (IDataBoundEditor) this.OwnerControl.Parent;
          ILayoutEditor parent2 = (ILayoutEditor) this.OwnerControl.Parent;
          // An unmodified default layout clears the entry for this data source instead of storing
          // a copy of the default; any edit, or any non-default load, saves the editor's current
          // layout.
          if (this.defaultLayoutLoaded && !((LayoutControl) this.OwnerControl).IsModified)
            LayoutContext.LayoutSetStore.ClearLayout(parent1.DataSource);
          else
            LayoutContext.LayoutSetStore.SaveLayout(parent1.DataSource, parent2.SaveLayout());
        }
        // Cleared after storing, so a second save without a reload writes the layout instead of
        // clearing again.
        this.defaultLayoutLoaded = false;
      }
    }

    private void OnSaveToOtherSetButtonClick(object sender, EventArgs e)
    {
      if (this.OwnerControl.DesignMode)
        return;
      // The picker gets the store's layout sets; a null result skips storing, and only the flag
      // reset below runs.
      IXLAVO.Integriti.DbObjects.EditorLayoutSet iEditorLayoutSet = SelectLayoutSetForm.SelectLayoutSet(LayoutContext.LayoutSetStore.GetLayoutSets(), true);
      if (iEditorLayoutSet != null && this.OwnerControl.Parent is IDataBoundEditor && (this.OwnerControl.Parent is ILayoutEditor && this.OwnerControl is LayoutControl))
      {
        IDataBoundEditor parent1 = (IDataBoundEditor) this.OwnerControl.Parent;
        ILayoutEditor parent2 = (ILayoutEditor) this.OwnerControl.Parent;
        // Same clear-or-save choice as for the current set, but keyed by the chosen set's ID.
        if (this.defaultLayoutLoaded && !((LayoutControl) this.OwnerControl).IsModified)
          LayoutContext.LayoutSetStore.ClearLayout(parent1.DataSource, iEditorLayoutSet.ID);
        else
          LayoutContext.LayoutSetStore.SaveLayout(parent1.DataSource, parent2.SaveLayout(), iEditorLayoutSet.ID);
      }
      // Unlike the current-set path, this reset also runs when no set was chosen or the owner
      // checks failed.
      this.defaultLayoutLoaded = false;
    }
  }
}
