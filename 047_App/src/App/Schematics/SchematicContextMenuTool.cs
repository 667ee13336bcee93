/*
 * Builds and drives the right-click menu and editing tools of a schematic map view.
 * InitializeContextMenu creates the menu items once, and each item's Tag holds an IEditCommand
 * that OnMenuItemClicked runs against this view. Each time the menu opens,
 * OnContextMenuStripOpening decides which of those items to show and enables them from the current
 * selection, rebuilding the layer submenus each time. Field-of-view items and database objects
 * dropped onto the map become history entries through ElementFovChange, ElementSelectionCommand or
 * ElementFormatCommand, so they can be undone. FindPresenter picks the presenter that a dropped
 * database object is drawn with.
 */
namespace App.Schematics;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DesignTools;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Util;

public partial class SchematicContextMenuTool : SchematicMapViewBase
{
    /// <summary>
    /// The menu items are created once in InitializeContextMenu and the same instances are added to
    /// the menu on every opening, so their Enabled and Tag values carry over from the previous
    /// opening until they are set again.
    /// </summary>
    private ToolStripMenuItem cutToolStripMenuItem;
    private ToolStripMenuItem copyToolStripMenuItem;
    private ToolStripMenuItem pasteToolStripMenuItem;
    private ToolStripMenuItem deleteToolStripMenuItem;
    private ToolStripMenuItem bringToFrontToolStripMenuItem;
    private ToolStripMenuItem sendtoBackToolStripMenuItem;
    private ToolStripMenuItem alignToolStripMenuItem;
    private ToolStripMenuItem distributeToolStripMenuItem;
    private ToolStripMenuItem groupToolStripMenuItem;
    private ToolStripMenuItem ungroupToolStripMenuItem;
    private ToolStripMenuItem groupToolStripMenuItem2;
    private ToolStripMenuItem addToLayerToolStripMenuItem;
    private ToolStripMenuItem removeFromLayerToolStripMenuItem;
    /// <summary>
    /// The rotate fields are numbered 0 and 2 to 5 and hold Reset, Left 90°, Left 45°, Right 45°
    /// and Right 90° in that order; rotateToolStripMenuItem is their parent.
    /// </summary>
    private ToolStripMenuItem rotateToolStripMenuItem0;
    private ToolStripMenuItem rotateToolStripMenuItem2;
    private ToolStripMenuItem rotateToolStripMenuItem3;
    private ToolStripMenuItem rotateToolStripMenuItem4;
    private ToolStripMenuItem rotateToolStripMenuItem5;
    private ToolStripMenuItem rotateToolStripMenuItem;
    private ToolStripMenuItem addFixedFov;
    private ToolStripMenuItem addPtzFov;
    private ToolStripMenuItem deleteFovMenuItem;
    private ToolStripMenuItem changePtzIdFovMenuItem;

    /// <summary>
    /// Ten tools are filled in by InitializeComponents; SelectTool2, which is first, is also the
    /// type GetDefaultToolType returns.
    /// </summary>
    public List<VectorTool> Tools = new List<VectorTool>();
    /// <summary>
    /// Starts as true, so by default RefreshElementDetails returns to the select tool after an
    /// element is added.
    /// </summary>
    bool switchToDefaultToolAfterElementAdd = true;

    public SchematicContextMenuTool()
    {
        InitializeComponents();
        // The menu items must exist before the opening handler is attached, because
        // OnContextMenuStripOpening reads all of them.
        InitializeContextMenu();
        ContextMenuOpening += OnContextMenuStripOpening;
        // Drag-drop is hooked only if VectorGraphicsManager already exists at this point; when it
        // is null, the constructor attaches no drop handler.
        VectorGraphicsManager_ManagerCreated();
    }

    public override bool SupportsLayers => true;

    protected override void OnBrowserLoaded(object sender, EventArgs e)
    {
        base.OnBrowserLoaded(sender, e);
    }

    private void VectorGraphicsManager_ManagerCreated()
    {
        if (VectorGraphicsManager is null)
            return;

        VectorGraphicsManager.EntityDragDrop += VectorGraphicsManager_ElementDragDrop;
    }

    private void OnContextMenuStripOpening(object sender, ToolStripItemCollection e)
    {
        // Paste is enabled from the shared clipboard state, not from the selection, so it can be
        // used even with nothing selected.
        pasteToolStripMenuItem.Enabled = CacheHost.Instance.Settings.HasClipboardData;
        
        var selection = SchematicMapControl.Selection;

        // With nothing selected, the menu holds only Paste and returns before any selection-based
        // state is computed.
        if (!selection.HasElements)
        {
            //add the elements to the paste so that if something was cut and copied the option is there
            e.Add(pasteToolStripMenuItem);
            return;
        }

        // A sub-selection on the first entry means a field-of-view element is picked rather than a
        // whole element. Only the two FOV items are shown, each with that element in its Tag so
        // the click handlers know what to act on.
        if (selection.SelectedEntries.Count > 0 && selection.SelectedEntries[0].Selection is not null)
        {
            var element = selection.SelectedEntries[0].Selection.Element;
            deleteFovMenuItem.Tag = element;
            e.Add(deleteFovMenuItem);
            // Changing the preset ID only applies to PTZ views; the item is still shown, but
            // disabled, for fixed ones.
            changePtzIdFovMenuItem.Enabled = ((IFovElement)element).FovType == FovTypes.Ptz;
            changePtzIdFovMenuItem.Tag = element;
            e.Add(changePtzIdFovMenuItem);
            return;
        }

        // Grouping needs at least two elements. Ungroup needs every selected element to be a
        // group, so one plain element mixed in disables it. The Group parent is enabled when
        // either child is.
        groupToolStripMenuItem.Enabled = selection.Elements.Count > 1;
        ungroupToolStripMenuItem.Enabled = selection.Elements.All(z => z is GroupElement);
        groupToolStripMenuItem2.Enabled = groupToolStripMenuItem.Enabled || ungroupToolStripMenuItem.Enabled;
        // Distribute needs at least three selected elements; with two it stays disabled.
        distributeToolStripMenuItem.Enabled = selection.Elements.Count > 2;

        // The layer submenus are cleared before being rebuilt, otherwise each opening would append
        // another copy of every layer.
        addToLayerToolStripMenuItem.DropDownItems.Clear();
        LoadLayerMenu(addToLayerToolStripMenuItem, selection.Elements);

        removeFromLayerToolStripMenuItem.DropDownItems.Clear();
        PopulateRemoveLayerMenu(removeFromLayerToolStripMenuItem, selection.Elements);

        // Groups are expanded into their members so that the rotate check below looks at the
        // actual shapes and not at the group wrapper.
        var elementsFlattened = new List<Element>();

        foreach (var selectedElement in selection.Elements)
        {
            if (selectedElement is GroupElement groupElement)
            {
                elementsFlattened.AddRange(groupElement.GetFlattenedElements(false));
            }
            else
            {
                elementsFlattened.Add(selectedElement);
            }
        }

        // Rotation is allowed only when every flattened element is a rectangle, icon, bitmap,
        // label or ellipse. For example, a group holding one line and one rectangle disables all
        // six rotate items.
        var allIsShape = elementsFlattened.All(z => z is RectangleShapeElement or IconElement or BitmapElement or LabelElement or EllipseShapeElement);
        
        rotateToolStripMenuItem.Enabled = allIsShape;
        rotateToolStripMenuItem0.Enabled = allIsShape;
        rotateToolStripMenuItem2.Enabled = allIsShape;
        rotateToolStripMenuItem3.Enabled = allIsShape;
        rotateToolStripMenuItem4.Enabled = allIsShape;
        rotateToolStripMenuItem5.Enabled = allIsShape;
        
        bool isSingleMapLink = false;

        // FOV items are offered only for a single element, after flattening, whose details include
        // an object info with an IFieldOfViewProvider object.
        if (elementsFlattened.Count == 1)
        {
            if (((SchematicElementDetails)elementsFlattened[0].ElementDetails).ObjectInfos.FirstOrDefault(z => z.AssociatedObject is IFieldOfViewProvider) is {} obInfo)
            {
                isSingleMapLink = true;
                addFixedFov.Enabled = false;

                // Add Fixed FOV stays disabled if the element already has a fixed field of view.
                // Add PTZ FOV is never disabled here, so several PTZ views can be added.
                var fovElement = elementsFlattened[0].FovElements?.FirstOrDefault(z => ((IFovElement)z).FovType == FovTypes.Fixed);

                if (fovElement == null)
                {
                    addFixedFov.Enabled = true;
                }
            }
        }
        
        e.Add(cutToolStripMenuItem);
        e.Add(copyToolStripMenuItem);
        e.Add(pasteToolStripMenuItem);
        e.Add(deleteToolStripMenuItem);

        e.Add(new ToolStripSeparator());

        e.Add(bringToFrontToolStripMenuItem);
        e.Add(sendtoBackToolStripMenuItem);
        e.Add(alignToolStripMenuItem);
        e.Add(distributeToolStripMenuItem);
        e.Add(groupToolStripMenuItem2);

        e.Add(new ToolStripSeparator());

        e.Add(addToLayerToolStripMenuItem);
        e.Add(removeFromLayerToolStripMenuItem);
        e.Add(new ToolStripSeparator());

        e.Add(rotateToolStripMenuItem);
        e.Add(new ToolStripSeparator());
        
        if (isSingleMapLink)
        {
            e.Add(addFixedFov);
            e.Add(addPtzFov);
            e.Add(new ToolStripSeparator());
        }

        // The Properties item is created anew on each opening and calls OnSelectionCommand.
        e.Add(new ToolStripMenuItem(TS.Translate("Properties"), new SvgBitmap(ImageResources.DBEdit_SystemSettings).Render(new Size(16, 16), SvgPaletteHelper.GetSvgPalette(DevExpress.LookAndFeel.UserLookAndFeel.Default, ObjectState.Normal), DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default), OnSelectionCommand));
    }
    
    /// <summary>
    /// Add menu items to the specified menu item that allow adding the specified elements to layers.
    /// </summary>
    private void LoadLayerMenu(ToolStripMenuItem parent, IEnumerable<Element> elements)
    {
        // When there is no map control, the submenu stays cleared and keeps its Enabled value from
        // the previous opening.
        if (this.SchematicMapControl is null)
            return;

        // Flatten any group elements to see how they'd look if not grouped
        var elementsF = this.SchematicMapControl.FlattenElements(elements, false);

        // Add a menu item for each layer that isn't already a superset of the specified elements
        foreach (var layer in this.SchematicMapControl.Layers)
        {
            // Example: for selected A and B, a layer holding A, B and C is skipped here and listed
            // only under Remove, while a layer holding only A is listed here.
            if (layer.IsSupersetOf(elementsF))
                continue;

            // Clicking runs AddToLayerCommand through OnMenuItemClicked, like the fixed menu
            // items.
            var item = new ToolStripMenuItem(layer.Name, null, OnMenuItemClicked);
            item.Tag = new AddToLayerCommand(layer);
            parent.DropDownItems.Add(item);
        }

        // If there are any menu items, the parent is enabled
        parent.Enabled = parent.DropDownItems.Count > 0;
    }
    
    /// <summary>
    /// Add menu items to the specified menu item that allow removing the specified elements from layers.
    /// </summary>
    private void PopulateRemoveLayerMenu(ToolStripMenuItem parent, IEnumerable<Element> elements)
    {
        // When there is no map control, the submenu stays cleared and keeps its Enabled value from
        // the previous opening.
        if (this.SchematicMapControl is null)
            return;

        // Flatten any group elements to see how they'd look if not grouped
        var elementsF = this.SchematicMapControl.FlattenElements(elements, false);

        // Add a menu item for each layer that fully contains the elements
        foreach (var layer in this.SchematicMapControl.Layers)
        {
            // This is the opposite of the test in LoadLayerMenu, so each layer appears in exactly
            // one of the two submenus for a given selection.
            if (!layer.IsSupersetOf(elementsF))
                continue;

            var item = new ToolStripMenuItem(layer.Name, null, OnMenuItemClicked);
            item.Tag = new LayerMoveAction(layer);
            parent.DropDownItems.Add(item);
        }

        // If there are any menu items, the parent is enabled
        parent.Enabled = parent.DropDownItems.Count > 0;
    }

    protected override void OnSchematicLoaded(SchematicMap schematicMap)
    {
        base.OnSchematicLoaded(schematicMap);

        // A new SchematicElementMapper is created and added to Documents for each loaded map. It
        // is given the map before its selection is subscribed to and before the layer menu is
        // enabled on its VectorGraphicsManager.
        var toolManager = new SchematicElementMapper(this);
        Documents.Add(toolManager);

        toolManager.AssignMap(schematicMap);

        toolManager.Selection.SelectionChanged += OnSelectionChanged;

        // Load layers settings into layer menu
        toolManager.VectorGraphicsManager.EnableLayerMenu(true);

        // Restores whichever tool was active so it works against the newly loaded map.
        ReactivateTool();
    }
    
    private void InitializeComponents()
    {
        Tools.Add(new SelectTool2(this));
        Tools.Add(new PanTool2(this));
        Tools.Add(new ZoomTool(this));
        Tools.Add(new LineTool(this));
        Tools.Add(new RectangleTool(this));
        Tools.Add(new LabelTool2(this));
        Tools.Add(new IconTool(this));
        Tools.Add(new LinkTool(this));
        Tools.Add(new MeasureTool(this));
        Tools.Add(new FovTool(this));
    }

    private void InitializeContextMenu()
    {
        // Each Tag is what OnMenuItemClicked executes. Parents that only hold submenus, such as
        // Align, Group and Rotate, get no Tag, so clicking them does nothing.
        this.cutToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Cut"), ImageResources.DBEdit_Cut_16x16, OnMenuItemClicked) {Tag = new ArrangeSelectionAction()};
        this.copyToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Copy"), ImageResources.DBEdit_Copy_16x16, OnMenuItemClicked) {Tag = new CopyElementsCommandHandler()};
        this.pasteToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Paste"), ImageResources.DBEdit_Paste_16x16, OnMenuItemClicked) {Tag = new PasteElementsCommandHandler()};
        this.deleteToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Delete"), new SvgBitmap(ImageResources.Icon_Minus).Render(new Size(16,16), SvgPaletteHelper.GetSvgPalette(DevExpress.LookAndFeel.UserLookAndFeel.Default, ObjectState.Normal), DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default), OnMenuItemClicked) {Tag = new CopyToLayersCommandHandler()};

        this.bringToFrontToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Bring To Front"), ImageResources.DBEdit_Bring_To_Front_16x16, OnMenuItemClicked) {Tag = new BringToFrontCommandHandler()};
        this.sendtoBackToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Send To Back"), ImageResources.DBEdit_Send_To_Back_16x16, OnMenuItemClicked) {Tag = new SelectionHistoryCommand()};

        this.alignToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Align"), ImageResources.DBEdit_AlignLeft_16x16, OnMenuItemClicked);

        ToolStripMenuItem item = new ToolStripMenuItem(TS.Translate("Align Left"), ImageResources.DBEdit_AlignLeft_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.Left)};
        alignToolStripMenuItem.DropDownItems.Add(item);
        item = new ToolStripMenuItem(TS.Translate("Align Center"), ImageResources.DBEdit_AlignCenter_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.HorizontalCenter)};
        alignToolStripMenuItem.DropDownItems.Add(item);
        item = new ToolStripMenuItem(TS.Translate("Align Right"), ImageResources.DBEdit_AlignRight_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.Right)};
        alignToolStripMenuItem.DropDownItems.Add(item);
        alignToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
        item = new ToolStripMenuItem(TS.Translate("Align Top"), ImageResources.DBEdit_AlignTop_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.Top)};
        alignToolStripMenuItem.DropDownItems.Add(item);
        item = new ToolStripMenuItem(TS.Translate("Align Middle"), ImageResources.DBEdit_AlignMiddle_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.VerticalCenter)};
        alignToolStripMenuItem.DropDownItems.Add(item);
        item = new ToolStripMenuItem(TS.Translate("Align Bottom"), ImageResources.DBEdit_AlignBottom_16x16, OnMenuItemClicked) {Tag = new MoveElementsCommand(ElementLayout.AlignmentEdge.Bottom)};
        alignToolStripMenuItem.DropDownItems.Add(item);

        // Unlike the other items, the Distribute children call their own handlers directly instead
        // of going through a Tag.
        this.distributeToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Distribute"), ImageResources.Distribute_Horizontal_Center_16x16);
        distributeToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Distribute Horizontally"), ImageResources.Distribute_Horizontal_Center_16x16, DistributeHorizontally));
        distributeToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Distribute Vertically"), ImageResources.Distribute_Vertical_Center_16x16, DistributeVertically));

        this.groupToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Group"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked) {Tag = new ZOrderCommand()};
        this.ungroupToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Ungroup"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked) {Tag = new GroupZOrderAction()};    //intentionally the same image as the Group command as they are opposites

        // This second Group item is only a parent holding Group and Ungroup; it has no Tag.
        this.groupToolStripMenuItem2 = new ToolStripMenuItem(TS.Translate("Group"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked);
        this.groupToolStripMenuItem2.DropDownItems.Add(this.groupToolStripMenuItem);
        this.groupToolStripMenuItem2.DropDownItems.Add(this.ungroupToolStripMenuItem);

        //Layers
        this.addToLayerToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Add To Layer"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked);
        this.removeFromLayerToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Remove From Layer"), ImageResources.DBEdit_Group_16x16, OnMenuItemClicked);

        //Rotate
        Image rotate_left = new SvgBitmap(ImageResources.Icon_Rotate_CounterClockwise).Render(new Size(16,16), SvgPaletteHelper.GetSvgPalette(DevExpress.LookAndFeel.UserLookAndFeel.Default, ObjectState.Normal), DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default);
        Image rotate_right = new SvgBitmap(ImageResources.Icon_Rotate_Clockwise).Render(new Size(16,16), SvgPaletteHelper.GetSvgPalette(DevExpress.LookAndFeel.UserLookAndFeel.Default, ObjectState.Normal), DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default);

        // Reset uses a parameterless action, while the other four pass signed degrees: negative
        // for left (counter-clockwise), positive for right.
        this.rotateToolStripMenuItem0 = new ToolStripMenuItem(TS.Translate("Reset To 0°"), null, OnMenuItemClicked) {Tag = new RotateSelectionAction()};
        this.rotateToolStripMenuItem2 = new ToolStripMenuItem(TS.Translate("Left 90°"), rotate_left, OnMenuItemClicked) {Tag = new RotateSelectionAction2(-90)};
        this.rotateToolStripMenuItem3 = new ToolStripMenuItem(TS.Translate("Left 45°"), rotate_left, OnMenuItemClicked) {Tag = new RotateSelectionAction2(-45)};
        this.rotateToolStripMenuItem4 = new ToolStripMenuItem(TS.Translate("Right 45°"), rotate_right, OnMenuItemClicked) {Tag = new RotateSelectionAction2(45)};
        this.rotateToolStripMenuItem5 = new ToolStripMenuItem(TS.Translate("Right 90°"), rotate_right, OnMenuItemClicked) {Tag = new RotateSelectionAction2(90)};
        this.rotateToolStripMenuItem = new ToolStripMenuItem(TS.Translate("Rotate Element"), rotate_left, OnMenuItemClicked);
        this.rotateToolStripMenuItem.DropDownItems.Add(this.rotateToolStripMenuItem0);
        this.rotateToolStripMenuItem.DropDownItems.Add(this.rotateToolStripMenuItem2);
        this.rotateToolStripMenuItem.DropDownItems.Add(this.rotateToolStripMenuItem3);
        this.rotateToolStripMenuItem.DropDownItems.Add(this.rotateToolStripMenuItem4);
        this.rotateToolStripMenuItem.DropDownItems.Add(this.rotateToolStripMenuItem5);

        // The FOV items use CustomMenuItem_Click and a FovMenuTag rather than an IEditCommand. The
        // first argument of FovMenuTag is true for the Simple variant and false for the Advanced
        // one.
        addFixedFov = new ToolStripMenuItem(TS.Translate("Add Fixed Field Of View"), null);
        addFixedFov.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Add Simple Field Of View"), null, CustomMenuItem_Click) {Tag = new FovMenuTag(true, FovTypes.Fixed)});
        addFixedFov.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Add Advanced Field Of View"), null, CustomMenuItem_Click) {Tag = new FovMenuTag(false, FovTypes.Fixed)});
        addPtzFov = new ToolStripMenuItem(TS.Translate("Add PTZ Field Of View"), null);
        addPtzFov.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Add Simple Field Of View"), null, CustomMenuItem_Click) {Tag = new FovMenuTag(true, FovTypes.Ptz)});
        addPtzFov.DropDownItems.Add(new ToolStripMenuItem(TS.Translate("Add Advanced Field Of View"), null, CustomMenuItem_Click) {Tag = new FovMenuTag(false, FovTypes.Ptz)});
        deleteFovMenuItem = new ToolStripMenuItem(TS.Translate("Delete Field of View"), null, DeleteFovMenuItem_Click);
        changePtzIdFovMenuItem = new ToolStripMenuItem(TS.Translate("Change Preset ID"), null, ChangePtzIdFovMenuItem_Click);
    }
    
    public void OnMenuItemClicked(object sender, EventArgs e)
    {
        // Items with no Tag, or a Tag that is not an IEditCommand, are ignored without error.
        if (sender is not ToolStripMenuItem item ||
            item.Tag is null)
            return;

        // Give instance of the schematic control to the command
        if (item.Tag is IEditCommand command)
        {
            command.Execute(this);
            return;
        }
    }
    
    private void DeleteFovMenuItem_Click(object sender,  EventArgs e)
    {
        // The Tag was set to the picked FOV element when the menu opened.
        if (((ToolStripMenuItem)sender).Tag is not Element element)
            return;

        //update the current element
        var currentElementFormat = new ElementFormat();
        // This Delete format and the Create format built below are two sides of one change. As in
        // every FOV handler here, the format passed fourth to ElementFovChange rebuilds the state
        // before the change, and the one passed fifth applies it.
        currentElementFormat.AddFovElementUpdateFormat(new ElementUpdateFormat(element.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Delete));

        //create element format for the update
        var elementFormat = new ElementFormat();
        var fovElementUpdateFormat = new ElementUpdateFormat(element.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Create) {TargetElement = element};
        // The Create side captures the element's full FOV format through CreateFovElementFormat,
        // so undoing the delete can recreate it as it was.
        fovElementUpdateFormat.ElementFormat = SchematicMapControl.CreateFovElementFormat(element);

        elementFormat.AddFovElementUpdateFormat(fovElementUpdateFormat);

        // The element is recorded against its parent, the element the field of view belongs to,
        // and History.Do carries out the change.
        ElementFovChange history = new ElementFovChange(SchematicMapControl, ((IFovElement)element).ParentElement, element, elementFormat, currentElementFormat);
        History.Do(history);
    }
    
    private void ChangePtzIdFovMenuItem_Click(object sender, EventArgs e)
    {
        if (((ToolStripMenuItem)sender).Tag is not Element element)
            return;

        //getPtzPresetId
        string presetId = GetPtzPresetId(((IFovElement)element).PresetId);

        // A null result from the prompt ends the click without recording any change.
        if (presetId == null)
            return;

        //update the current element
        var currentElementFormat = new ElementFormat();
        var fovElementUpdateFormat = new ElementUpdateFormat(element.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.SetPresetId);
        fovElementUpdateFormat.ElementFormat = new ElementFormat {FovPresetId = presetId};

        currentElementFormat.AddFovElementUpdateFormat(fovElementUpdateFormat);

        //create element format for the update
        var elementFormat = new ElementFormat();
        var fovElementUpdateFormat2 = new ElementUpdateFormat(element.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.SetPresetId);
        fovElementUpdateFormat2.ElementFormat = new ElementFormat {FovPresetId = ((IFovElement)element).PresetId};

        elementFormat.AddFovElementUpdateFormat(fovElementUpdateFormat2);

        ElementFovChange history = new ElementFovChange(SchematicMapControl, ((IFovElement)element).ParentElement, element, elementFormat, currentElementFormat);
        History.Do(history);
    }
    
    private string GetPtzPresetId(string currentValue)
    {
        // The current ID is offered as the starting text. Callers treat a null return as nothing
        // to apply.
        return TextEntryDialog.Prompt("PTZ Preset ID", "Enter the ID of the PTZ Preset associated with this FOV", currentValue);
    }
    
    /// <summary>
    /// Carries the choice made in the FOV submenu to CustomMenuItem_Click.
    /// </summary>
    private class FovMenuTag
    {
        /// <summary>
        /// True (Simple) produces a sector-shaped view; false (Advanced) produces a free-form
        /// polygon.
        /// </summary>
        public bool IsSector = true;
        public FovTypes FovType;

        public FovMenuTag(bool simple, FovTypes type)
        {
            IsSector = simple;
            FovType = type;
        }
    }

    private void CustomMenuItem_Click(object sender, EventArgs e)
    {
        // A field of view is only added when exactly one element is selected and it is not a
        // group, since the new view is attached to that element.
        if (SchematicMapControl.Selection.Elements.Count != 1)
            return;

        var selectedElement = SchematicMapControl.Selection.Elements[0];

        if (selectedElement is GroupElement)
            return;

        var item = (ToolStripMenuItem)sender;
        var fovElement = (FovMenuTag)item.Tag;

        string presetId = null;

        // PTZ views need a preset ID before anything is created, and cancelling the prompt aborts.
        // Fixed views keep a null preset ID.
        if (fovElement.FovType == FovTypes.Ptz)
        {
            presetId = GetPtzPresetId(null);
            if (presetId is null)
                return;
        }

        Element newElement = null;

        if (fovElement.IsSector)
        {
            var sectorElement = new FovSectorElement();
            // The sector starts at a random whole angle from 0 to 359 and always spans 45 degrees.
            // For example, a start of 300 gives an end of 345.0, and a start of 350 gives 395.0,
            // since it is not wrapped. The radius is three times the element's width, so a width
            // of 20 gives 60.
            sectorElement.StartAngle = new Random().Next(0, 360);
            sectorElement.EndAngle = sectorElement.StartAngle + 45.0;
            sectorElement.Radius = selectedElement.VecSize.X * 3;
            newElement = sectorElement;
        }
        else
        {
            // The polygon has three points: the origin, and a point three widths away rotated by
            // 45 and by 90 degrees. For a width of 20, the unrotated point is (0, -60).
            var point = new VGVec2D(0, -selectedElement.VecSize.X * 3);
            var points = new List<Vec2D>();
            points.Add(new Vec2D(0, 0));
            points.Add(Vec2DHelpers.Rotate(point, 45.0));
            points.Add(Vec2DHelpers.Rotate(point, 90.0));
            var shapeElement = new FovFreeFormShapeElement();
            shapeElement.Points = points.Select(x => new PointF((float)x.X, (float)x.Y)).ToList();
            newElement = shapeElement;
        }

        ((IFovElement)newElement).PresetId = presetId;
        ((IFovElement)newElement).FovType = fovElement.FovType;
        ((IFovElement)newElement).ParentElement = selectedElement;

        //create an element format and an undo format
        var elementFormat = new ElementFormat();
        // Creating is the applied side; Deleting the new element's ID is the undo side, matching
        // the argument order used in DeleteFovMenuItem_Click.
        var fovUpdateFormat1 = new ElementUpdateFormat(newElement.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Create) {TargetElement = newElement};
        fovUpdateFormat1.ElementFormat = SchematicMapControl.CreateFovElementFormat(newElement);

        elementFormat.AddFovElementUpdateFormat(fovUpdateFormat1);

        var undoUpdateFormat = new ElementFormat();
        undoUpdateFormat.AddFovElementUpdateFormat(new ElementUpdateFormat(newElement.ID.ToString(), FovElementUpdateFormat.FovElementUpdateType.Delete));

        ElementFovChange history = new ElementFovChange(SchematicMapControl, selectedElement, newElement, undoUpdateFormat, elementFormat);
        History.Do(history);
    }

    public void DistributeElements(VectorGraphicsManager.ElementDistributionTypes distributionType)
    {
        // Does nothing when no map control is loaded.
        SchematicMapControl?.DistributeSelectedElements(distributionType);
    }

    public void DistributeHorizontally(object sender, EventArgs e)
    {
        this.DistributeElements(VectorGraphicsManager.ElementDistributionTypes.Horizontal);
    }

    public void DistributeVertically(object sender, EventArgs e)
    {
        this.DistributeElements(VectorGraphicsManager.ElementDistributionTypes.Vertical);
    }

    public Type GetDefaultToolType()
    {
        return typeof(SelectTool2);
    }

    public bool SwitchToDefaultToolAfterElementAdd { get => switchToDefaultToolAfterElementAdd; set => switchToDefaultToolAfterElementAdd = value; }

    public override void RefreshElementDetails(Element newElement = null)
    {
        if (SchematicMapControl is null)
            return;

        if (SwitchToDefaultToolAfterElementAdd)
        {
            // Switching to SelectTool2 comes first so the new element is selected with the select
            // tool active. The element is found by its ID together with the current schematic's
            // ID.
            ActivateTool(GetDefaultToolType());
            // Select the element for easier configuration
            if (newElement is not null)
                this.VectorGraphicsManager.SelectElement(newElement.ID.ToString(), ((IXLAVO.Integriti.DbObjects.Schematics.Schematic)this.SchematicMapControl.CurrentSchematic).ID.ToString());
        }
        else
        {
            // When the flag is false, the current drawing tool stays active so several elements
            // can be placed in a row.
            this.ReactivateTool();
        }
    }

    public void OnSelectionCommand(object sender, EventArgs e)
    {
        // The Properties command opens the first tab for every selected element, and does nothing
        // without a selection.
        if (!SchematicMapControl.Selection.HasElements)
            return;
        
        this.ShowElementsTab(SchematicMapControl?.Selection?.Elements?.ToList() ?? new List<Element>(), VectorDocumentViewBase.TabbedElementsArgs.ElementTabKind.FirstTab);
    }

    private void VectorGraphicsManager_ElementDragDrop(object sender, EntityDroppedEventArgs e)
    {
        // Only the first dragged object is used when something is already selected. In that case
        // it is linked into the first selected element instead of creating new icons.
        var selected = IXLAVO.Integriti.Client.DBObjectCollectionDragObject.LastDrag?.FirstItem;

        if (selected is null || SchematicMapControl is null)
            return;

        if (SchematicMapControl.Selection.Elements.Count >= 1)
        {
            DroppedDBObjectItem(e, selected);
            return;
        }

        // With nothing selected, every dragged object becomes its own new icon element.
        var list = IXLAVO.Integriti.Client.DBObjectCollectionDragObject.LastDrag?.Items;

        if (list.Count >= 1)
        {
            DroppedDBObjectItems(e, list);
        }
    }
    
    private void DroppedDBObjectItems(EntityDroppedEventArgs e, List<IXLAVO.ORM.DBObject> selected)
    {
        var elements = new List<Element>();

        var pos = new Vec2D(0, 0);

        // Objects for which FindPresenter finds no presenter are skipped and get no element.
        void AddDbObject(IXLAVO.ORM.DBObject o)
        {
            var presenter = FindPresenter(o);

            if (presenter is null)
                return;

            //now create an element

            var element = new IconElement
            {
                VecPosition = Vec2DHelpers.Add(e.DropPosition, pos),
                VecSize = new(e.ElementCreationSize)
            };

            // The offset grows by half the creation size after each icon placed, so icons are
            // staggered diagonally. For a 32 by 32 size, the offsets run (0,0), (16,16), (32,32).
            // Skipped objects do not advance it.
            Vec2DHelpers.AddTo(pos, Vec2DHelpers.Div(e.ElementCreationSize, 2));

            // Details are created first, then given the dropped object and its presenter when they
            // are SchematicElementDetails.
            element.ElementDetails = GetElementDetails(element, null);
            var elementDetails = element.ElementDetails as SchematicElementDetails;

            if (elementDetails is not null)
            {
                elementDetails.AssociatedObject = o;
                elementDetails.ElementPresenter = presenter;
            }

            elements.Add(element);
        };

        selected.ForEach(AddDbObject);
        
        // All new icons are added as one history command, and only if at least one was created.
        if (elements.Count != 0)
            History.Do(new ElementSelectionCommand(SchematicMapControl, this, elements));
    }
    
    //when dragging one element into an existing one
    private void DroppedDBObjectItem(EntityDroppedEventArgs e, IXLAVO.ORM.DBObject selected)
    {
        var firstSelected = SchematicMapControl.Selection.Elements.FirstOrDefault();

        // A drop onto a group, or onto an element without SchematicElementDetails, changes
        // nothing.
        if (firstSelected is null || firstSelected is GroupElement || firstSelected.ElementDetails is not SchematicElementDetails elementDetails)
            return;
        
        ElementFormat updateFormat = null;
        
        if (selected is SchematicBaseElementPresenter baseElementPresenter)
        {
            // In each branch, GetLinkedItemUpdateFormat is called before the details are changed,
            // so updateFormat is the snapshot of the state before the change.
            updateFormat = elementDetails.GetLinkedItemUpdateFormat();

            // A dropped presenter replaces the element's presenter, and the multi-item flag
            // follows the presenter's type.
            elementDetails.IsMultiItem = baseElementPresenter is SchematicMapMultiItemElementPresenter;
            elementDetails.ElementPresenter = baseElementPresenter;
        }
        else if (elementDetails.ElementPresenter is SchematicMapMultiItemElementPresenter)
        {
            SchematicObjectInfo control = null;

            // For a multi-item presenter, the dragged object fills the first associated slot whose
            // TargetType accepts its type. If no slot fits, updateFormat stays null and nothing is
            // recorded.
            foreach (var obj in elementDetails.AssociatedObjects.Where(s => s.TargetType?.IsAssignableFrom(selected.GetType()) == true))
            {
                control = obj;
                break;
            }

            if (control is not null)
            {
                updateFormat = elementDetails.GetLinkedItemUpdateFormat();

                control.AssociatedObject = selected;
            }
        }
        else
        {
            // In this default branch, the dragged object becomes the element's single associated
            // object, and a presenter is looked up only if none is set.
            updateFormat = elementDetails.GetLinkedItemUpdateFormat();
            
            // If there is no presenter yet for this element, set the default
            if (elementDetails.ElementPresenter is null)
            {
                var foundDefaultPresenter = FindPresenter(selected);

                if (foundDefaultPresenter is not null)
                    elementDetails.ElementPresenter = foundDefaultPresenter;
            }

            elementDetails.AssociatedObject = selected;
        }

        if (updateFormat is not null)
        {
            // The details were already changed above. The command gets the snapshot from before
            // and a fresh one from now, and the map is then told the element was added so it
            // refreshes.
            History.RecordCommand(new ElementFormatCommand(SchematicMapControl, firstSelected, updateFormat, elementDetails.GetLinkedItemUpdateFormat()));
            SchematicMapControl.OnElementAdded(firstSelected);
        }
    }
    
    public static SchematicMapElementPresenter FindPresenter(IXLAVO.ORM.DBObject selected)
    {
        // First, look for a default presenter for the target type
        var defaultPresenter = ClientContext.ClientSession.DataServices.CreateQuery<SchematicMapDefaultPresenter>().Where(IXLAVO.ORM.Filter.Equal("DBObjectTypeName", selected.GetType().FullName)).FirstResult();
        if (defaultPresenter is not null && defaultPresenter.Presenter is not null)
            return defaultPresenter.Presenter;

        // Among the presenters registered for the type, one whose name is in this set is preferred
        // over the first one listed.
        var modernPresenters = new HashSet<string> { "Macro", "Intercom System Server", "Standard Door", "Aux Light Bulb", "Custom Item", "Operator Console", "Intercom Point", "Module Prisma Terminal", "Area Green Armed", "Reed Zone", "Module LCD Terminal", "CCTV Recorder", "Folded Map Link", "Fixed Camera" };
        var presenters = ClientContext.ClientSession.DataServices.CreateQuery<SchematicMapElementPresenter>().Where(IXLAVO.ORM.Filter.Equal("DBObjectTypeName", selected.GetType().FullName)).List();

        // An Input whose InputType is not Normal only ever gets the presenter named Analog Value,
        // or null if the type has none. It does not fall back to the other presenters.
        if (selected is Input { InputType: not InputType.Normal } input)
            return presenters.FirstOrDefault(z => z.Name == "Analog Value");

        // Returns null when no presenter is registered for the object's type.
        return presenters.FirstOrDefault(z => modernPresenters.Contains(z.Name)) ?? presenters.FirstOrDefault();
    }
}
