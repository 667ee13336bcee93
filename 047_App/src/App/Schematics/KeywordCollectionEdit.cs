/*
 * A user control that lists the records linked to one label keyword and lets the user add or
 * remove links. Setting Keyword reloads the list with every entity whose Keywords collection holds
 * that keyword's ID. The Add menu and drag-and-drop both feed AddObjects, which calls the
 * navigation services to associate items with the keyword and then reloads. Remove disassociates
 * the selected items the same way. All three paths read Keyword.ID, so Keyword must be set before
 * the toolbar or a drop is used.
 */
namespace App.Schematics
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using IXLAVO.Integriti.Client;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Util;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class KeywordCollectionEdit : XtraUserControl
    {
        private LabelKeyword keyword;
        private IContainer components;
        private BarManager barManager;
        private Bar ToolsBar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnRemove;
        private EntityListView m_list;
        private BarSubItem barSubItem1;
        private BarButtonItem m_btnAddEntity;
        private BarButtonItem m_btnAddIntegratedDevice;

        public KeywordCollectionEdit()
        {
            this.InitializeComponent();
            this.m_list.RefreshTypes = EntityRefreshTypes.none;
        }

        public LabelKeyword Keyword
        {
            get
            {
                return this.keyword;
            }
            // Every assignment reloads, even if the same keyword is assigned again. Assigning null
            // leaves the rows already shown in place, because RefreshList returns early.
            set
            {
                this.keyword = value;
                this.RefreshList();
            }
        }

        private void RefreshList()
        {
            if (this.keyword == null)
            {
                return;
            }
            // The grid holds rows of type Entity, filtered by a contains test against a
            // one-element array holding only this keyword's ID.
            this.m_list.ApplyItemPermissions(new App.Grid.ListQuery(typeof(Entity), Filter.CollectionContains("Keywords", new int[] { this.keyword.ID })));
        }

        private void m_btnAddEntity_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Collections.Generic.List<FindEntityForm.EntityCategory> items = new System.Collections.Generic.List<FindEntityForm.EntityCategory>();
            // Only concrete Entity types become picker categories. Each category uses the SVG icon
            // if there is one, else the small image.
            foreach (EntityInfo tabledefinition in EntityInfo.Registry.Entities.Where(tabledefinition => typeof(Entity).IsAssignableFrom(tabledefinition.EntityType) && !tabledefinition.EntityType.IsAbstract))
            {
                items.Add(new FindEntityForm.EntityCategory(tabledefinition.PluralName, (object)tabledefinition.IconSvg ?? tabledefinition.SmallIconImage, tabledefinition.EntityType));
            }
            System.Collections.Generic.IEnumerable<Entity> types = FindEntityForm.SelectObjects<Entity>(items, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            // A null result is treated as no selection, and nothing is associated.
            if (types != null)
            {
                this.AddObjects(types);
            }
        }

        private void m_btnAddIntegratedDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Collections.Generic.List<FindEntityForm.EntityCategory> list = new System.Collections.Generic.List<FindEntityForm.EntityCategory>();
            // Same as the entity picker, but limited to concrete IntegratedDevice types.
            foreach (EntityInfo tabledefinition in EntityInfo.Registry.Entities.Where(tabledefinition => typeof(IntegratedDevice).IsAssignableFrom(tabledefinition.EntityType) && !tabledefinition.EntityType.IsAbstract))
            {
                list.Add(new FindEntityForm.EntityCategory(tabledefinition.PluralName, (object)tabledefinition.IconSvg ?? tabledefinition.SmallIconImage, tabledefinition.EntityType));
            }
            System.Collections.Generic.IEnumerable<IntegratedDevice> devices = FindEntityForm.SelectObjects<IntegratedDevice>(list, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            if (devices != null)
            {
                this.AddObjects(devices);
            }
        }

        private void AddObjects(System.Collections.Generic.IEnumerable<AbstractIntegritiObject> objects)
        {
            // Items that are not IPermissionableObject are dropped. The rest are grouped by
            // runtime type, so each service call carries one type. For example, two doors and one
            // device of one type give two calls.
            foreach (IGrouping<Type, IPermissionableObject> grouping in from item in objects.OfType<IPermissionableObject>()
                group item by item.GetType())
            {
                System.Collections.IEnumerable obj2;
                // Entity groups send GetEntityIdentity values. Any other group is cast to
                // IntegratedDevice and sends its Guid IDs.
                if (typeof(Entity).IsAssignableFrom(grouping.Key))
                {
                    obj2 = grouping.Select<IPermissionableObject, object>(item => item.GetEntityIdentity()).ToList<object>();
                }
                else
                {
                    obj2 = grouping.Cast<IntegratedDevice>().Select<IntegratedDevice, Guid>(device => device.ID).ToList<Guid>();
                }
                ClientContext.ClientSession.Services.NavigationServices.AssociateToKeyword(this.Keyword.ID, grouping.Key, obj2);
            }
            // The list is reloaded once, after every group has been sent.
            this.RefreshList();
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The selection is split into entities and integrated devices, and each part is sent
            // only if it is non-empty. Here the base types Entity and IntegratedDevice are passed,
            // not each item's runtime type as in AddObjects.
            System.Collections.Generic.List<object> selection = this.m_list.GetSelectedObjects();
            System.Collections.Generic.List<object> list = (from item in selection.OfType<Entity>()
                select item.GetEntityIdentity()).ToList<object>();
            if (list.Any<object>())
            {
                ClientContext.ClientSession.Services.NavigationServices.DisassociateFromKeyword(this.Keyword.ID, typeof(Entity), list);
            }
            System.Collections.Generic.IEnumerable<Guid> enumerable = from device in selection.OfType<IntegratedDevice>() select device.ID;
            if (enumerable.Any<Guid>())
            {
                ClientContext.ClientSession.Services.NavigationServices.DisassociateFromKeyword(this.Keyword.ID, typeof(IntegratedDevice), enumerable);
            }
            this.RefreshList();
        }

        private void m_list_DragDrop(object sender, DragEventArgs e)
        {
            IXLAVO.Integriti.Client.DBObjectCollectionDragObject data = e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject)) as IXLAVO.Integriti.Client.DBObjectCollectionDragObject;
            // Only DBObjectCollectionDragObject payloads are accepted, and only their
            // IntegritiObject items are passed on.
            if (data != null)
            {
                this.AddObjects(data.Items.OfType<IntegritiObject>());
            }
        }

        private void m_list_DragOver(object sender, DragEventArgs e)
        {
            // The drop is refused by default. Copy is allowed only when at least one dragged type
            // derives from Entity, so a drag of devices alone shows no drop cursor.
            e.Effect = DragDropEffects.None;
            IXLAVO.Integriti.Client.DBObjectCollectionDragObject data = e.Data.GetData(typeof(IXLAVO.Integriti.Client.DBObjectCollectionDragObject)) as IXLAVO.Integriti.Client.DBObjectCollectionDragObject;
            if (data != null && data.ItemTypes.Any<Type>(type => typeof(Entity).IsAssignableFrom(type)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar with Add (Entities, Integrated Devices) and Remove, and a
        /// drop-enabled grid whose column layout comes from the resource file. Item IDs 1 to 4 stay
        /// below MaxItemId 5.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(KeywordCollectionEdit));
            this.barManager = new BarManager(this.components);
            this.ToolsBar = new Bar();
            this.barSubItem1 = new BarSubItem();
            this.m_btnAddEntity = new BarButtonItem();
            this.m_btnAddIntegratedDevice = new BarButtonItem();
            this.btnRemove = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.m_list = new EntityListView();
            this.barManager.BeginInit();
            base.SuspendLayout();
            this.barManager.Bars.AddRange(new Bar[] { this.ToolsBar });
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] { this.btnRemove, this.barSubItem1, this.m_btnAddEntity, this.m_btnAddIntegratedDevice });
            this.barManager.MaxItemId = 5;
            this.ToolsBar.BarName = "Tools";
            this.ToolsBar.DockCol = 0;
            this.ToolsBar.DockRow = 0;
            this.ToolsBar.DockStyle = BarDockStyle.Top;
            this.ToolsBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.barSubItem1), new LinkPersistInfo(this.btnRemove) });
            this.ToolsBar.OptionsBar.AllowQuickCustomization = false;
            this.ToolsBar.OptionsBar.DisableClose = true;
            this.ToolsBar.OptionsBar.DisableCustomization = true;
            this.ToolsBar.OptionsBar.DrawDragBorder = false;
            this.ToolsBar.OptionsBar.UseWholeRow = true;
            this.ToolsBar.Text = TS.Translate("Tools");
            this.barSubItem1.Caption = TS.Translate("Add...");
            this.barSubItem1.Id = 2;
            this.barSubItem1.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.barSubItem1.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.m_btnAddEntity), new LinkPersistInfo(this.m_btnAddIntegratedDevice) });
            this.barSubItem1.Name = "barSubItem1";
            this.barSubItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnAddEntity.Caption = TS.Translate("Entities");
            this.m_btnAddEntity.Id = 3;
            this.m_btnAddEntity.ImageOptions.SvgImage = ImageResources.DBEdit_Everything;
            this.m_btnAddEntity.Name = "m_btnAddEntity";
            this.m_btnAddEntity.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnAddEntity.ItemClick += new ItemClickEventHandler(this.m_btnAddEntity_ItemClick);
            this.m_btnAddIntegratedDevice.Caption = TS.Translate("Integrated Devices");
            this.m_btnAddIntegratedDevice.Id = 4;
            this.m_btnAddIntegratedDevice.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_OtherIntegratedDevice;
            this.m_btnAddIntegratedDevice.Name = "m_btnAddIntegratedDevice";
            this.m_btnAddIntegratedDevice.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.m_btnAddIntegratedDevice.ItemClick += new ItemClickEventHandler(this.m_btnAddIntegratedDevice_ItemClick);
            this.btnRemove.Caption = TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new Size(0x10, 0x10);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new ItemClickEventHandler(this.btnRemove_ItemClick);
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new Size(0x263, 0x18);
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 0x13c);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new Size(0x263, 0);
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0x18);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new Size(0, 0x124);
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(0x263, 0x18);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new Size(0, 0x124);
            this.m_list.AllowDrop = true;
            this.m_list.AllowFilter = true;
            this.m_list.AllowModifyColumns = true;
            this.m_list.AllowSort = true;
            this.m_list.Dock = DockStyle.Fill;
            this.m_list.LayoutXml = manager.GetString("m_list.GridViewLayout");
            this.m_list.ListEmptyText = null;
            this.m_list.Location = new Point(0, 0x18);
            this.m_list.Margin = new Padding(6);
            this.m_list.Name = "m_list";
            this.m_list.CurrentIndex = -1;
            this.m_list.LiveRefreshPaused = false;
            this.m_list.Size = new Size(0x263, 0x124);
            this.m_list.TabIndex = 4;
            this.m_list.DragDrop += new DragEventHandler(this.m_list_DragDrop);
            this.m_list.DragOver += new DragEventHandler(this.m_list_DragOver);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.m_list);
            base.Controls.Add(this.barDockControlLeft);
            base.Controls.Add(this.barDockControlRight);
            base.Controls.Add(this.barDockControlBottom);
            base.Controls.Add(this.barDockControlTop);
            base.Name = "ctlKeywordCollectionEdit";
            base.Size = new Size(0x263, 0x13c);
            this.barManager.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
