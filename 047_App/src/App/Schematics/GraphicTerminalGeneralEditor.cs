/*
 * A WinForms control that edits the general settings of a graphic terminal held in a shared module
 * cache. Most editors are bound through terminalBindingSource to terminal properties. Door
 * location, alarm message categories and the Q-pair list are synced by hand, because they map onto
 * a reader object, a separate flags type or a wrapped list. Assigning ModuleCache subscribes to
 * its PropertyChanged event and loads the current module, and every later "Module" change reloads
 * it. Hand-synced edits and Q-pair list changes are reported back with NotifyObjectUpdated.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Client.UI.Modules.ModuleDashboard;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using System;
using System.ComponentModel;

namespace App.Schematics
{
    public class GraphicTerminalGeneralEditor : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {
        /// <summary>
        /// Wraps the current terminal's QPairs list so the Q-pair editor can see list changes. It
        /// is rebuilt on every LoadModule call.
        /// </summary>
        private BindingList<TerminalQPair> qPairs;
        /// <summary>
        /// Holds the terminal being edited in its Module property. It stays null until the
        /// ModuleCache setter runs, and AttachModuleCache does nothing while it is null.
        /// </summary>
        private ModuleComponentCache moduleCache;
        private System.Windows.Forms.BindingSource cacheBindingSource;
        private IXLAVO.Integriti.SharedTypes.RPCInterfaces.IModuleDashboardQuery query;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource terminalBindingSource;
        private DevExpress.XtraDataLayout.DataLayoutControl dataLayoutControl1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbIdleDisplay;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypAssociatedArea;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypAssociatedDoor;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Has no data binding. LoadModule fills it from Reader1.Location, and
        /// cmbDoorLocation_SelectedValueChanged writes it back.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbDoorLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        /// <summary>
        /// Bound to PinAttemptTimeout. timeSpanEdit1 is bound to Lockout, and both are capped in
        /// InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.TimeSpanEdit timeSpanEdit2;
        private DevExpress.XtraEditors.TimeSpanEdit timeSpanEdit1;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.CheckEdit checkEdit10;
        private DevExpress.XtraEditors.CheckEdit checkEdit9;
        private DevExpress.XtraEditors.CheckEdit checkEdit8;
        private DevExpress.XtraEditors.CheckEdit checkEdit7;
        private DevExpress.XtraEditors.CheckEdit checkEdit6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        /// <summary>
        /// Has no data binding. It is kept in step with InputAlarmMessagesCategories through
        /// MessageCategoryMapper.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit chkCmbMessageCategories;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbIdleAreaOffMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit irHyperlinkEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit entityCollectionEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        /// <summary>
        /// Receives qPairs as its DataSource and the terminal as its ParentEntity in LoadModule.
        /// </summary>
        private QPairEditor ctlEditQPair1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;

        public GraphicTerminalGeneralEditor()
        {
            InitializeComponent();

            // Both idle combos take their items from the same GraphicTerminalIdleDisplay enum.
            ActionHelpers.PopulateEnumItems(cmbIdleDisplay, typeof(GraphicTerminal.GraphicTerminalIdleDisplay));
            ActionHelpers.PopulateEnumItems(cmbIdleAreaOffMode, typeof(GraphicTerminal.GraphicTerminalIdleDisplay));
            ActionHelpers.PopulateEnumItems(cmbDoorLocation, typeof(ReaderLocation));
            // Fills the checked combo with one check item per MessageCategories flag, so its
            // EditValue is a combination of flags.
            chkCmbMessageCategories.Properties.SetFlags(typeof(MessageCategories));

            // Sets the row type before LoadModule assigns any DataSource to the Q-pair editor.
            ctlEditQPair1.QpairType = typeof(TerminalQPair);
        }
        public ModuleComponentCache ModuleCache
        {
            get { return moduleCache; }
            // Assigning a cache loads its module at once, so the control shows data as soon as the
            // property is set.
            set
            {
                moduleCache = value;
                AttachModuleCache();
            }
        }

        private void AttachModuleCache()
        {
            if (moduleCache == null)
                return;

            moduleCache.PropertyChanged += ModuleCache_PropertyChanged;
            LoadModule();
        }

        /// <summary>
        /// Only a change of the "Module" property triggers a reload; all other property
        /// notifications are ignored.
        /// </summary>
        private void ModuleCache_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Module"))
                LoadModule();
        }

        private void LoadModule()
        {
            var terminal = moduleCache.Module as GraphicTerminal;
            // Assigned before the null check, so a module that is not a GraphicTerminal clears
            // every bound editor. The hand-synced editors below then keep their previous values.
            terminalBindingSource.DataSource = terminal;

            if (terminal == null)
                return;

            // Reader location to combo: InsideDoor1 becomes Inside, OutsideDoor1 becomes Outside,
            // and any other value becomes None. If Reader1 is null the combo is left untouched.
            if (terminal.Reader1 != null)
            {
                switch (terminal.Reader1.Location)
                {
                    case IXLAVO.Integriti.DbObjects.Reader.ReaderLocations.InsideDoor1:
                        cmbDoorLocation.EditValue = ReaderLocation.Inside;
                        break;
                    case IXLAVO.Integriti.DbObjects.Reader.ReaderLocations.OutsideDoor1:
                        cmbDoorLocation.EditValue = ReaderLocation.Outside;
                        break;
                    default:
                        cmbDoorLocation.EditValue = ReaderLocation.None;
                        break;
                }
            }
             
            // Converts the terminal's categories into the flags value the combo displays. This is
            // skipped when the terminal has no category list.
            if (terminal.InputAlarmMessagesCategories != null)
                chkCmbMessageCategories.SetEditValue(MessageCategoryMapper.ToMessageCategories(terminal.InputAlarmMessagesCategories));

            // Detaches from the previous wrapper so that edits to the old terminal's list can no
            // longer mark the cache as updated.
            if (qPairs != null)
                qPairs.ListChanged -= QPairs_ListChanged;

            // BindingList wraps the list instead of copying it, so adds and deletes through the
            // editor change terminal.QPairs directly.
            qPairs = new BindingList<TerminalQPair>(terminal.QPairs);
            qPairs.ListChanged += QPairs_ListChanged;
            ctlEditQPair1.ParentEntity = terminal;
            ctlEditQPair1.DataSource = qPairs;
        }

        /// <summary>
        /// Only ItemAdded, ItemChanged and ItemDeleted count as edits. Reset, ItemMoved and
        /// property-descriptor changes do not notify the cache.
        /// </summary>
        private void QPairs_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemChanged ||
                e.ListChangedType == ListChangedType.ItemDeleted)
            {
                ModuleCache.NotifyObjectUpdated(ModuleCache.Module);
            }
        }

        public System.Windows.Forms.BindingSource CacheBindingSource
        {
            get { return cacheBindingSource; }
            set { cacheBindingSource = value; }
        }

        public IXLAVO.Integriti.SharedTypes.RPCInterfaces.IModuleDashboardQuery Query
        {
            get { return query; }
            set { query = value; }
        }
        
        /// <summary>
        /// Combo to reader location: Inside becomes InsideDoor1, Outside becomes OutsideDoor1, and
        /// None or any other value keeps the default of None.
        /// </summary>
        private void cmbDoorLocation_SelectedValueChanged(object sender, EventArgs e)
        {
            IXLAVO.Integriti.DbObjects.Reader.ReaderLocations loc = IXLAVO.Integriti.DbObjects.Reader.ReaderLocations.None;
            switch ((ReaderLocation)cmbDoorLocation.EditValue)
            {
                case ReaderLocation.Inside:
                    loc = IXLAVO.Integriti.DbObjects.Reader.ReaderLocations.InsideDoor1;
                    break;
                case ReaderLocation.Outside:
                    loc = IXLAVO.Integriti.DbObjects.Reader.ReaderLocations.OutsideDoor1;
                    break;
            }

            var terminal = moduleCache.Module as GraphicTerminal;
            // The inequality check matters because LoadModule setting the combo can raise this
            // event. Reloading a terminal whose reader is OutsideDoor1 yields the same location,
            // so no spurious update is sent.
            if(terminal != null && terminal.Reader1 != null && terminal.Reader1.Location != loc)
            {
                terminal.Reader1.Location = loc;
                ModuleCache.NotifyObjectUpdated(terminal);
            }
        }

        private void chkCmbMessageCategories_EditValueChanged(object sender, EventArgs e)
        {
            // The early returns cover events raised before a cache is assigned, a module that is
            // not a terminal, and a terminal without categories.
            if (moduleCache == null)
                return;

            var terminal = moduleCache.Module as GraphicTerminal;
            if (terminal == null || terminal.InputAlarmMessagesCategories == null)
                return;

            // Notifies only when the mapper reports a difference between the terminal's categories
            // and the combo's current flags. Re-showing an unchanged value therefore sends
            // nothing.
            if(MessageCategoryMapper.HasAnyCategoryChanged( terminal.InputAlarmMessagesCategories, 
                (MessageCategories)chkCmbMessageCategories.EditValue))
                ModuleCache.NotifyObjectUpdated(terminal);
        }

        /// <summary>
        /// Disposes the designer container, which owns terminalBindingSource, then lets the base
        /// class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binding paths such as "PinAttemptTimeout" or "IdleEntities" are strings that must match
        /// GraphicTerminal property names, and the compiler does not check them. Both time span
        /// editors cap at 255000 ms, which is 4 min 15 s and shows as "4 mins 15 secs".
        /// cmbDoorLocation and chkCmbMessageCategories get event handlers here instead of bindings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            terminalBindingSource = new System.Windows.Forms.BindingSource(components);
            dataLayoutControl1 = new DevExpress.XtraDataLayout.DataLayoutControl();
            entityCollectionEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit();
            irHyperlinkEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            cmbIdleAreaOffMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            chkCmbMessageCategories = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            checkEdit10 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit9 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit8 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit7 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            timeSpanEdit2 = new DevExpress.XtraEditors.TimeSpanEdit();
            timeSpanEdit1 = new DevExpress.XtraEditors.TimeSpanEdit();
            spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            cmbDoorLocation = new DevExpress.XtraEditors.ImageComboBoxEdit();
            hypAssociatedDoor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            cmbIdleDisplay = new DevExpress.XtraEditors.ImageComboBoxEdit();
            hypAssociatedArea = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            txtName = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            ctlEditQPair1 = new QPairEditor();
            layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(terminalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dataLayoutControl1)).BeginInit();
            dataLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(entityCollectionEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(irHyperlinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbIdleAreaOffMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkCmbMessageCategories.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeSpanEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeSpanEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbDoorLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(hypAssociatedDoor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbIdleDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(hypAssociatedArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).BeginInit();
            SuspendLayout();
            // 
            // terminalBindingSource
            // 
            terminalBindingSource.DataSource = typeof(GraphicTerminal);
            // 
            // dataLayoutControl1
            // 
            dataLayoutControl1.Controls.Add(ctlEditQPair1);
            dataLayoutControl1.Controls.Add(entityCollectionEdit1);
            dataLayoutControl1.Controls.Add(irHyperlinkEdit1);
            dataLayoutControl1.Controls.Add(cmbIdleAreaOffMode);
            dataLayoutControl1.Controls.Add(chkCmbMessageCategories);
            dataLayoutControl1.Controls.Add(checkEdit10);
            dataLayoutControl1.Controls.Add(checkEdit9);
            dataLayoutControl1.Controls.Add(checkEdit8);
            dataLayoutControl1.Controls.Add(checkEdit7);
            dataLayoutControl1.Controls.Add(checkEdit6);
            dataLayoutControl1.Controls.Add(checkEdit5);
            dataLayoutControl1.Controls.Add(checkEdit4);
            dataLayoutControl1.Controls.Add(checkEdit3);
            dataLayoutControl1.Controls.Add(checkEdit2);
            dataLayoutControl1.Controls.Add(checkEdit1);
            dataLayoutControl1.Controls.Add(timeSpanEdit2);
            dataLayoutControl1.Controls.Add(timeSpanEdit1);
            dataLayoutControl1.Controls.Add(spinEdit1);
            dataLayoutControl1.Controls.Add(cmbDoorLocation);
            dataLayoutControl1.Controls.Add(hypAssociatedDoor);
            dataLayoutControl1.Controls.Add(cmbIdleDisplay);
            dataLayoutControl1.Controls.Add(hypAssociatedArea);
            dataLayoutControl1.Controls.Add(memoEdit1);
            dataLayoutControl1.Controls.Add(txtName);
            dataLayoutControl1.DataSource = terminalBindingSource;
            dataLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            dataLayoutControl1.Location = new System.Drawing.Point(0, 0);
            dataLayoutControl1.Name = "dataLayoutControl1";
            dataLayoutControl1.Root = layoutControlGroup1;
            dataLayoutControl1.Size = new System.Drawing.Size(802, 585);
            dataLayoutControl1.TabIndex = 1;
            dataLayoutControl1.Text = TS.Translate("dataLayoutControl1");
            // 
            // entityCollectionEdit1
            // 
            entityCollectionEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "IdleEntities", true));
            entityCollectionEdit1.Location = new System.Drawing.Point(24, 363);
            entityCollectionEdit1.Name = "entityCollectionEdit1";
            entityCollectionEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            entityCollectionEdit1.Properties.ReadOnly = false;
            entityCollectionEdit1.Size = new System.Drawing.Size(389, 20);
            entityCollectionEdit1.StyleController = dataLayoutControl1;
            entityCollectionEdit1.TabIndex = 27;
            // 
            // irHyperlinkEdit1
            // 
            irHyperlinkEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "EOLConfig", true));
            irHyperlinkEdit1.Location = new System.Drawing.Point(212, 74);
            irHyperlinkEdit1.Name = "irHyperlinkEdit1";
            irHyperlinkEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            irHyperlinkEdit1.Properties.ReadOnly = false;
            irHyperlinkEdit1.Size = new System.Drawing.Size(201, 20);
            irHyperlinkEdit1.StyleController = dataLayoutControl1;
            irHyperlinkEdit1.TabIndex = 26;
            // 
            // cmbIdleAreaOffMode
            // 
            cmbIdleAreaOffMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "IdleAreaOffMode", true));
            cmbIdleAreaOffMode.Location = new System.Drawing.Point(212, 323);
            cmbIdleAreaOffMode.Name = "cmbIdleAreaOffMode";
            cmbIdleAreaOffMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbIdleAreaOffMode.Size = new System.Drawing.Size(201, 20);
            cmbIdleAreaOffMode.StyleController = dataLayoutControl1;
            cmbIdleAreaOffMode.TabIndex = 9;
            // 
            // chkCmbMessageCategories
            // 
            chkCmbMessageCategories.EditValue = "";
            chkCmbMessageCategories.Location = new System.Drawing.Point(24, 403);
            chkCmbMessageCategories.Name = "chkCmbMessageCategories";
            chkCmbMessageCategories.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            chkCmbMessageCategories.Size = new System.Drawing.Size(389, 20);
            chkCmbMessageCategories.StyleController = dataLayoutControl1;
            chkCmbMessageCategories.TabIndex = 25;
            chkCmbMessageCategories.EditValueChanged += new System.EventHandler(chkCmbMessageCategories_EditValueChanged);
            // 
            // checkEdit10
            // 
            checkEdit10.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LoggedOffPanic", true));
            checkEdit10.Location = new System.Drawing.Point(24, 542);
            checkEdit10.Name = "checkEdit10";
            checkEdit10.Properties.Caption = TS.Translate("Allow Logged Off Panic");
            checkEdit10.Size = new System.Drawing.Size(389, 19);
            checkEdit10.StyleController = dataLayoutControl1;
            checkEdit10.TabIndex = 24;
            // 
            // checkEdit9
            // 
            checkEdit9.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LoggedOffShowInfo", true));
            checkEdit9.Location = new System.Drawing.Point(212, 519);
            checkEdit9.Name = "checkEdit9";
            checkEdit9.Properties.Caption = TS.Translate("Allow Show Info");
            checkEdit9.Size = new System.Drawing.Size(201, 19);
            checkEdit9.StyleController = dataLayoutControl1;
            checkEdit9.TabIndex = 23;
            // 
            // checkEdit8
            // 
            checkEdit8.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LoggedOffAirconControl", true));
            checkEdit8.Location = new System.Drawing.Point(24, 519);
            checkEdit8.Name = "checkEdit8";
            checkEdit8.Properties.Caption = TS.Translate("Allow AirCon Control");
            checkEdit8.Size = new System.Drawing.Size(184, 19);
            checkEdit8.StyleController = dataLayoutControl1;
            checkEdit8.TabIndex = 22;
            // 
            // checkEdit7
            // 
            checkEdit7.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LoggedOffUserActions", true));
            checkEdit7.Location = new System.Drawing.Point(212, 496);
            checkEdit7.Name = "checkEdit7";
            checkEdit7.Properties.Caption = TS.Translate("Allow Named Actions");
            checkEdit7.Size = new System.Drawing.Size(201, 19);
            checkEdit7.StyleController = dataLayoutControl1;
            checkEdit7.TabIndex = 21;
            // 
            // checkEdit6
            // 
            checkEdit6.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LoggedOffQuickAlarmReview", true));
            checkEdit6.Location = new System.Drawing.Point(24, 496);
            checkEdit6.Name = "checkEdit6";
            checkEdit6.Properties.Caption = TS.Translate("Allow Quick Alarm Review");
            checkEdit6.Size = new System.Drawing.Size(184, 19);
            checkEdit6.StyleController = dataLayoutControl1;
            checkEdit6.TabIndex = 20;
            // 
            // checkEdit5
            // 
            checkEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "LimitedMsg", true));
            checkEdit5.Location = new System.Drawing.Point(24, 473);
            checkEdit5.Name = "checkEdit5";
            checkEdit5.Properties.Caption = TS.Translate("Display Area Arm Warning");
            checkEdit5.Size = new System.Drawing.Size(389, 19);
            checkEdit5.StyleController = dataLayoutControl1;
            checkEdit5.TabIndex = 18;
            // 
            // checkEdit4
            // 
            checkEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "DisplayInputLevels", true));
            checkEdit4.Location = new System.Drawing.Point(212, 450);
            checkEdit4.Name = "checkEdit4";
            checkEdit4.Properties.Caption = TS.Translate("Display Input Levels");
            checkEdit4.Size = new System.Drawing.Size(201, 19);
            checkEdit4.StyleController = dataLayoutControl1;
            checkEdit4.TabIndex = 17;
            // 
            // checkEdit3
            // 
            checkEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "DisplayLcdMsg", true));
            checkEdit3.Location = new System.Drawing.Point(24, 450);
            checkEdit3.Name = "checkEdit3";
            checkEdit3.Properties.Caption = TS.Translate("Display LCD Messages");
            checkEdit3.Size = new System.Drawing.Size(184, 19);
            checkEdit3.StyleController = dataLayoutControl1;
            checkEdit3.TabIndex = 16;
            // 
            // checkEdit2
            // 
            checkEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "DisplayStatusMsg", true));
            checkEdit2.Location = new System.Drawing.Point(212, 427);
            checkEdit2.Name = "checkEdit2";
            checkEdit2.Properties.Caption = TS.Translate("Display Status Messages");
            checkEdit2.Size = new System.Drawing.Size(201, 19);
            checkEdit2.StyleController = dataLayoutControl1;
            checkEdit2.TabIndex = 15;
            // 
            // checkEdit1
            // 
            checkEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "DisplayAlarmMsg", true));
            checkEdit1.Location = new System.Drawing.Point(24, 427);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Properties.Caption = TS.Translate("Display Alarm Messages");
            checkEdit1.Size = new System.Drawing.Size(184, 19);
            checkEdit1.StyleController = dataLayoutControl1;
            checkEdit1.TabIndex = 14;
            // 
            // timeSpanEdit2
            // 
            timeSpanEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "PinAttemptTimeout", true));
            timeSpanEdit2.EditValue = System.TimeSpan.Parse("00:00:00");
            timeSpanEdit2.Location = new System.Drawing.Point(286, 240);
            timeSpanEdit2.Name = "timeSpanEdit2";
            timeSpanEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            timeSpanEdit2.Properties.DisplayFormat.FormatString = "T";
            timeSpanEdit2.Properties.EditFormat.FormatString = "T";
            timeSpanEdit2.Properties.Mask.EditMask = "m 'mins' ss 'secs'";
            timeSpanEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
            timeSpanEdit2.Properties.MaxValue = System.TimeSpan.FromMilliseconds(255000L);
            timeSpanEdit2.Properties.TimeEditStyle = DevExpress.XtraEditors.Repository.TimeEditStyle.SpinButtons;
            timeSpanEdit2.Size = new System.Drawing.Size(127, 20);
            timeSpanEdit2.StyleController = dataLayoutControl1;
            timeSpanEdit2.TabIndex = 13;
            // 
            // timeSpanEdit1
            // 
            timeSpanEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "Lockout", true));
            timeSpanEdit1.EditValue = System.TimeSpan.Parse("00:00:00");
            timeSpanEdit1.Location = new System.Drawing.Point(155, 240);
            timeSpanEdit1.Name = "timeSpanEdit1";
            timeSpanEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            timeSpanEdit1.Properties.DisplayFormat.FormatString = "T";
            timeSpanEdit1.Properties.EditFormat.FormatString = "T";
            timeSpanEdit1.Properties.Mask.EditMask = "m 'mins' ss 'secs'";
            timeSpanEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            timeSpanEdit1.Properties.MaxValue = System.TimeSpan.FromMilliseconds(255000L);
            timeSpanEdit1.Properties.TimeEditStyle = DevExpress.XtraEditors.Repository.TimeEditStyle.SpinButtons;
            timeSpanEdit1.Size = new System.Drawing.Size(127, 20);
            timeSpanEdit1.StyleController = dataLayoutControl1;
            timeSpanEdit1.TabIndex = 12;
            // 
            // spinEdit1
            // 
            spinEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "MaxFailedPins", true));
            spinEdit1.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            spinEdit1.Location = new System.Drawing.Point(24, 240);
            spinEdit1.Name = "spinEdit1";
            spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            spinEdit1.Size = new System.Drawing.Size(127, 20);
            spinEdit1.StyleController = dataLayoutControl1;
            spinEdit1.TabIndex = 11;
            // 
            // cmbDoorLocation
            // 
            cmbDoorLocation.Location = new System.Drawing.Point(220, 157);
            cmbDoorLocation.Name = "cmbDoorLocation";
            cmbDoorLocation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbDoorLocation.Size = new System.Drawing.Size(193, 20);
            cmbDoorLocation.StyleController = dataLayoutControl1;
            cmbDoorLocation.TabIndex = 10;
            cmbDoorLocation.SelectedValueChanged += new System.EventHandler(cmbDoorLocation_SelectedValueChanged);
            // 
            // hypAssociatedDoor
            // 
            hypAssociatedDoor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "Door1", true));
            hypAssociatedDoor.Location = new System.Drawing.Point(24, 157);
            hypAssociatedDoor.Name = "hypAssociatedDoor";
            hypAssociatedDoor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            hypAssociatedDoor.Properties.ReadOnly = false;
            hypAssociatedDoor.Size = new System.Drawing.Size(192, 20);
            hypAssociatedDoor.StyleController = dataLayoutControl1;
            hypAssociatedDoor.TabIndex = 9;
            // 
            // cmbIdleDisplay
            // 
            cmbIdleDisplay.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "IdleMode", true));
            cmbIdleDisplay.Location = new System.Drawing.Point(24, 323);
            cmbIdleDisplay.Name = "cmbIdleDisplay";
            cmbIdleDisplay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbIdleDisplay.Size = new System.Drawing.Size(184, 20);
            cmbIdleDisplay.StyleController = dataLayoutControl1;
            cmbIdleDisplay.TabIndex = 8;
            // 
            // hypAssociatedArea
            // 
            hypAssociatedArea.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "AssociatedArea", true));
            hypAssociatedArea.Location = new System.Drawing.Point(24, 74);
            hypAssociatedArea.Name = "hypAssociatedArea";
            hypAssociatedArea.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            hypAssociatedArea.Properties.ReadOnly = false;
            hypAssociatedArea.Size = new System.Drawing.Size(184, 20);
            hypAssociatedArea.StyleController = dataLayoutControl1;
            hypAssociatedArea.TabIndex = 7;
            // 
            // memoEdit1
            // 
            memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "Notes", true));
            memoEdit1.Location = new System.Drawing.Point(429, -7);
            memoEdit1.Name = "memoEdit1";
            memoEdit1.Size = new System.Drawing.Size(344, 302);
            memoEdit1.StyleController = dataLayoutControl1;
            memoEdit1.TabIndex = 5;
            // 
            // txtName
            // 
            txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", terminalBindingSource, "Name", true));
            txtName.Location = new System.Drawing.Point(12, -7);
            txtName.Name = "txtName";
            txtName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtName.Properties.Appearance.Options.UseFont = true;
            txtName.Properties.ValidateOnEnterKey = true;
            txtName.Size = new System.Drawing.Size(403, 30);
            txtName.StyleController = dataLayoutControl1;
            txtName.TabIndex = 6;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem3,
                layoutControlGroup2,
                layoutControlGroup3,
                layoutControlGroup4,
                layoutControlGroup5,
                layoutControlItem24});
            layoutControlGroup1.Location = new System.Drawing.Point(0, -35);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new System.Drawing.Size(785, 620);
            layoutControlGroup1.Text = TS.Translate("layoutControlGroup1");
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = txtName;
            layoutControlItem1.CustomizationFormText = TS.Translate("Name");
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(407, 50);
            layoutControlItem1.MinSize = new System.Drawing.Size(407, 50);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(417, 50);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.Text = TS.Translate("Name");
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = memoEdit1;
            layoutControlItem3.CustomizationFormText = TS.Translate("Notes");
            layoutControlItem3.Location = new System.Drawing.Point(417, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(348, 322);
            layoutControlItem3.Text = TS.Translate("Notes");
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem3.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.CustomizationFormText = TS.Translate("Common");
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem2,
                layoutControlItem15});
            layoutControlGroup2.Location = new System.Drawing.Point(0, 50);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Size = new System.Drawing.Size(417, 83);
            layoutControlGroup2.Text = TS.Translate("Common");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = hypAssociatedArea;
            layoutControlItem2.CustomizationFormText = TS.Translate("Associated Area");
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(188, 40);
            layoutControlItem2.Text = TS.Translate("Associated Area");
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = irHyperlinkEdit1;
            layoutControlItem15.CustomizationFormText = TS.Translate("EOL Index");
            layoutControlItem15.Location = new System.Drawing.Point(188, 0);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new System.Drawing.Size(205, 40);
            layoutControlItem15.Text = TS.Translate("EOL Index");
            layoutControlItem15.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem15.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.CustomizationFormText = TS.Translate("Access Control");
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem5,
                layoutControlItem6});
            layoutControlGroup3.Location = new System.Drawing.Point(0, 133);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new System.Drawing.Size(417, 83);
            layoutControlGroup3.Text = TS.Translate("Access Control");
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = hypAssociatedDoor;
            layoutControlItem5.CustomizationFormText = TS.Translate("Door");
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(196, 40);
            layoutControlItem5.Text = TS.Translate("Door");
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem5.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = cmbDoorLocation;
            layoutControlItem6.CustomizationFormText = TS.Translate("Location");
            layoutControlItem6.Location = new System.Drawing.Point(196, 0);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(197, 40);
            layoutControlItem6.Text = TS.Translate("Location");
            layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem6.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.CustomizationFormText = TS.Translate("Security");
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem7,
                layoutControlItem8,
                layoutControlItem9});
            layoutControlGroup4.Location = new System.Drawing.Point(0, 216);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Size = new System.Drawing.Size(417, 83);
            layoutControlGroup4.Text = TS.Translate("Security");
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = spinEdit1;
            layoutControlItem7.CustomizationFormText = TS.Translate("Lockout Attempts");
            layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(131, 40);
            layoutControlItem7.Text = TS.Translate("Lockout Attempts");
            layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem7.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = timeSpanEdit1;
            layoutControlItem8.CustomizationFormText = TS.Translate("Lockout Time");
            layoutControlItem8.Location = new System.Drawing.Point(131, 0);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(131, 40);
            layoutControlItem8.Text = TS.Translate("Lockout Time");
            layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem8.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = timeSpanEdit2;
            layoutControlItem9.CustomizationFormText = TS.Translate("Attempt Timeout");
            layoutControlItem9.Location = new System.Drawing.Point(262, 0);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(131, 40);
            layoutControlItem9.Text = TS.Translate("Attempt Timeout");
            layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem9.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.CustomizationFormText = TS.Translate("Logged Off Settings");
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem14,
                layoutControlItem10,
                layoutControlItem21,
                layoutControlItem11,
                layoutControlItem16,
                layoutControlItem17,
                layoutControlItem19,
                layoutControlItem18,
                layoutControlItem13,
                layoutControlItem12,
                layoutControlItem20,
                layoutControlItem4,
                layoutControlItem22,
                layoutControlItem23});
            layoutControlGroup5.Location = new System.Drawing.Point(0, 299);
            layoutControlGroup5.Name = "layoutControlGroup5";
            layoutControlGroup5.Size = new System.Drawing.Size(417, 301);
            layoutControlGroup5.Text = TS.Translate("Logged Off Settings");
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = checkEdit5;
            layoutControlItem14.CustomizationFormText = TS.Translate("layoutControlItem14");
            layoutControlItem14.Location = new System.Drawing.Point(0, 166);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new System.Drawing.Size(393, 23);
            layoutControlItem14.Text = TS.Translate("layoutControlItem14");
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextToControlDistance = 0;
            layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = checkEdit1;
            layoutControlItem10.CustomizationFormText = TS.Translate("layoutControlItem10");
            layoutControlItem10.Location = new System.Drawing.Point(0, 120);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(188, 23);
            layoutControlItem10.Text = TS.Translate("layoutControlItem10");
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextToControlDistance = 0;
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            layoutControlItem21.Control = chkCmbMessageCategories;
            layoutControlItem21.CustomizationFormText = TS.Translate("Alarm Message Categories");
            layoutControlItem21.Location = new System.Drawing.Point(0, 80);
            layoutControlItem21.Name = "layoutControlItem21";
            layoutControlItem21.Size = new System.Drawing.Size(393, 40);
            layoutControlItem21.Text = TS.Translate("Alarm Message Categories");
            layoutControlItem21.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem21.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = checkEdit2;
            layoutControlItem11.CustomizationFormText = TS.Translate("layoutControlItem11");
            layoutControlItem11.Location = new System.Drawing.Point(188, 120);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(205, 23);
            layoutControlItem11.Text = TS.Translate("layoutControlItem11");
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextToControlDistance = 0;
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = checkEdit6;
            layoutControlItem16.CustomizationFormText = TS.Translate("layoutControlItem16");
            layoutControlItem16.Location = new System.Drawing.Point(0, 189);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new System.Drawing.Size(188, 23);
            layoutControlItem16.Text = TS.Translate("layoutControlItem16");
            layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem16.TextToControlDistance = 0;
            layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            layoutControlItem17.Control = checkEdit7;
            layoutControlItem17.CustomizationFormText = TS.Translate("layoutControlItem17");
            layoutControlItem17.Location = new System.Drawing.Point(188, 189);
            layoutControlItem17.Name = "layoutControlItem17";
            layoutControlItem17.Size = new System.Drawing.Size(205, 23);
            layoutControlItem17.Text = TS.Translate("layoutControlItem17");
            layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem17.TextToControlDistance = 0;
            layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem19
            // 
            layoutControlItem19.Control = checkEdit9;
            layoutControlItem19.CustomizationFormText = TS.Translate("layoutControlItem19");
            layoutControlItem19.Location = new System.Drawing.Point(188, 212);
            layoutControlItem19.Name = "layoutControlItem19";
            layoutControlItem19.Size = new System.Drawing.Size(205, 23);
            layoutControlItem19.Text = TS.Translate("layoutControlItem19");
            layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem19.TextToControlDistance = 0;
            layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            layoutControlItem18.Control = checkEdit8;
            layoutControlItem18.CustomizationFormText = TS.Translate("layoutControlItem18");
            layoutControlItem18.Location = new System.Drawing.Point(0, 212);
            layoutControlItem18.Name = "layoutControlItem18";
            layoutControlItem18.Size = new System.Drawing.Size(188, 23);
            layoutControlItem18.Text = TS.Translate("layoutControlItem18");
            layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem18.TextToControlDistance = 0;
            layoutControlItem18.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = checkEdit4;
            layoutControlItem13.CustomizationFormText = TS.Translate("layoutControlItem13");
            layoutControlItem13.Location = new System.Drawing.Point(188, 143);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new System.Drawing.Size(205, 23);
            layoutControlItem13.Text = TS.Translate("layoutControlItem13");
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextToControlDistance = 0;
            layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = checkEdit3;
            layoutControlItem12.CustomizationFormText = TS.Translate("layoutControlItem12");
            layoutControlItem12.Location = new System.Drawing.Point(0, 143);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(188, 23);
            layoutControlItem12.Text = TS.Translate("layoutControlItem12");
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextToControlDistance = 0;
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = checkEdit10;
            layoutControlItem20.CustomizationFormText = TS.Translate("layoutControlItem20");
            layoutControlItem20.Location = new System.Drawing.Point(0, 235);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Size = new System.Drawing.Size(393, 23);
            layoutControlItem20.Text = TS.Translate("layoutControlItem20");
            layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem20.TextToControlDistance = 0;
            layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = cmbIdleDisplay;
            layoutControlItem4.CustomizationFormText = TS.Translate("Idle Display");
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(188, 40);
            layoutControlItem4.Text = TS.Translate("Idle Display");
            layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem4.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem22
            // 
            layoutControlItem22.Control = cmbIdleAreaOffMode;
            layoutControlItem22.CustomizationFormText = TS.Translate("Idle Area Off Display");
            layoutControlItem22.Location = new System.Drawing.Point(188, 0);
            layoutControlItem22.Name = "layoutControlItem22";
            layoutControlItem22.Size = new System.Drawing.Size(205, 40);
            layoutControlItem22.Text = TS.Translate("Idle Area Off Display");
            layoutControlItem22.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem22.TextSize = new System.Drawing.Size(127, 13);
            // 
            // layoutControlItem23
            // 
            layoutControlItem23.Control = entityCollectionEdit1;
            layoutControlItem23.CustomizationFormText = TS.Translate("Idle Entities");
            layoutControlItem23.Location = new System.Drawing.Point(0, 40);
            layoutControlItem23.Name = "layoutControlItem23";
            layoutControlItem23.Size = new System.Drawing.Size(393, 40);
            layoutControlItem23.Text = TS.Translate("Idle Entities");
            layoutControlItem23.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem23.TextSize = new System.Drawing.Size(127, 13);
            // 
            // ctlEditQPair1
            // 
            ctlEditQPair1.HighLighting = null;
            ctlEditQPair1.Location = new System.Drawing.Point(429, 315);
            ctlEditQPair1.Name = "ctlEditQPair1";
            ctlEditQPair1.ParentEntity = null;
            ctlEditQPair1.QpairType = null;
            ctlEditQPair1.Size = new System.Drawing.Size(344, 258);
            ctlEditQPair1.TabIndex = 28;
            // 
            // layoutControlItem24
            // 
            layoutControlItem24.Control = ctlEditQPair1;
            layoutControlItem24.CustomizationFormText = TS.Translate("Extra Restrictions");
            layoutControlItem24.Location = new System.Drawing.Point(417, 322);
            layoutControlItem24.Name = "layoutControlItem24";
            layoutControlItem24.Size = new System.Drawing.Size(348, 278);
            layoutControlItem24.Text = TS.Translate("Extra Restrictions");
            layoutControlItem24.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem24.TextSize = new System.Drawing.Size(127, 13);
            // 
            // GraphicTerminalGeneralEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(dataLayoutControl1);
            Name = "ctlGraphicTerminalGeneralEditor";
            Size = new System.Drawing.Size(802, 585);
            ((System.ComponentModel.ISupportInitialize)(terminalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dataLayoutControl1)).EndInit();
            dataLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(entityCollectionEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(irHyperlinkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbIdleAreaOffMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkCmbMessageCategories.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeSpanEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeSpanEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbDoorLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(hypAssociatedDoor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbIdleDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(hypAssociatedArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem24)).EndInit();
            ResumeLayout(false);
        }
    }
}
