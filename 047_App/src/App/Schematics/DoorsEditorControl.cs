/*
 * Shows a stacked list of buttons in the scroll panel, one for each lock output of a door access
 * module, and rebuilds the list from scratch whenever the cache is assigned, its Module property
 * changes, or its UnibusModules list has items added, changed or deleted. An empty door slot gets
 * an add button tagged with its 1-based lock number, and an existing door gets an edit button
 * tagged with the Door itself. The click handler picks its action from the type of that tag.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using IXLAVO.Util;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace App.Schematics
{
    /// <summary>
    /// Control that shows a button for every lock output of a door access module.
    /// </summary>
    public partial class DoorsEditorControl : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache _ModuleCache;
        private BindingSource _CacheBindingSource;
        private IModuleDashboardQuery _Query;



		public DoorsEditorControl()
        {
            InitializeComponent();
        }


        #region Properties
        /// <summary>
        /// A cache object containing the system object to edit.
        /// </summary>
        public ModuleComponentCache ModuleCache
        {
            get => _ModuleCache;
            // Assigning a cache subscribes to its events and rebuilds the buttons at once.
            set
            {
                _ModuleCache = value;
                OnCacheChanged();
            }
        }
        public BindingSource CacheBindingSource
        {
            get => _CacheBindingSource;
            set => _CacheBindingSource = value;
        }
        public IModuleDashboardQuery Query
        {
            get => _Query;
            set => _Query = value;
        }

        /// <summary>
        /// Set up all the sub objects when the cache changes.
        /// </summary>
        private void OnCacheChanged()
        {
            // With a null cache this returns before subscribing, and any buttons already shown are
            // left in place.
            if (ModuleCache == null) return;
            ModuleCache.PropertyChanged += OnCacheObjectPropChanged;
            ModuleCache.UnibusModules.ListChanged += UnibusModules_ListChanged;
            // Passing null event args skips the property-name filter and forces a full rebuild.
            OnCacheObjectPropChanged(this, null);    // Could be a new panel
        }

        #endregion
        private void UnibusModules_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Moves and resets of the list are ignored and do not rebuild.
            if (e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemChanged ||
                e.ListChangedType == ListChangedType.ItemDeleted)
            {
                OnCacheObjectPropChanged(this, null);    // Could be a new panel
            }
        }

        private void OnCacheObjectPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null)
            {
                // Only a change to "Module" rebuilds. Other property changes keep the current
                // buttons.
                if (!e.PropertyName.Equals("Module")) return;
            }

            // The panel is cleared first, so a module that is not a door access module, or a
            // failed reader lookup, leaves it empty.
            scrollPanel.Controls.Clear();
            if (!(ModuleCache.Module is IDoorAccessModule module)) return;
            int readersCount=0;
            try
            {
                // The reader count only chooses the icon and label of the add buttons. If the
                // lookup throws, no buttons are built.
                readersCount = DoorReaderAssociation.GetAvailableReaders(module).Count;
            }
            catch
            {
                return;
            }
            // Positions are sorted high to low, so outputs {0, 2, 1} become [2, 1, 0] and the
            // button for position 2 is added first.
            List<int> lockPositions = ActionHelpers.GetDoorAccessOutputs(module,ModuleCache.UnibusModules).OrderBy(r=>r).Reverse().ToList();
            foreach (int lockPosition in lockPositions)
            {
                Control doorControl = null;
                // Lock positions index module.Doors directly. A position past the end of Doors is
                // skipped with continue, and lower positions are still shown. Lock positions at
                // or beyond Doors.Count always produce no buttons.
                if (lockPosition >= module.Doors.Count) continue;
                if (module.Doors[lockPosition] == null)
                {
                    // create a "Add New Door" Button
                    if (readersCount > 0)
                    {
                        // Label and tag use the 1-based number: position 0 shows "Lock 1" and is
                        // tagged 1.
                        doorControl = CreateAddNewDoorButton(ImageResources.Icon_Plus, TS.TranslateFS("New Door On 'Lock {0}'", lockPosition + 1), (lockPosition + 1));
                    }
                    else
                    {
                        // This button still carries the int tag, so clicking it still goes to
                        // ApplyDoorModuleEdit.
                        doorControl = CreateAddNewDoorButton(null, TS.Translate("No Readers Available"), (lockPosition + 1));
                    }
                }
                else
                {
                    // Create every Doors Button
                    doorControl = CreateAddNewDoorButton(ImageResources.DBEdit_Door, TS.TranslateFS("Edit Door '{0}'", module.Doors[lockPosition].Name), module.Doors[lockPosition]);
                }
                scrollPanel.Controls.Add(doorControl);
            }
        }
        /// <summary>
        /// Wraps the button in a borderless, top-docked panel 50 pixels high. The 10-pixel bottom
        /// padding leaves a gap between stacked buttons.
        /// </summary>
        private Control CreateAddNewDoorButton(DevExpress.Utils.Svg.SvgImage img,string text,object tag)
        {
            //  <Control> Panel->{ <Control> SimpleButton}
            var panel = new DevExpress.XtraEditors.PanelControl
            {
                BorderStyle = BorderStyles.NoBorder,
                Dock = DockStyle.Top,
                Padding = new Padding(0, 0, 0, 10),
                Size = new Size(50, 50),
            };

            var button = new DevExpress.XtraEditors.SimpleButton
            {
                ImageOptions={ SvgImage=img,SvgImageSize=new Size(16, 16) },
                Text = text,
                Appearance =
                {
                    Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) 0),
                    Options = { UseFont = true }
                },
                Dock = DockStyle.Fill,
                Tag= tag
            };

            button.Click += OnButtonClick;

            panel.Controls.Add(button);

            return panel;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only to buttons built by
            // CreateAddNewDoorButton.
            DevExpress.XtraEditors.SimpleButton button = (DevExpress.XtraEditors.SimpleButton)sender;
            if (button.Tag is Door door)
            {
                ClientMetadataHolder.Instance.EditEntityItem(typeof(Door), door.ID, true);
            }
            // An int tag is the 1-based lock number, passed with the current module to
            // ApplyDoorModuleEdit.
            if (button.Tag is int)
            {
                ActionHelpers.ApplyDoorModuleEdit(ModuleCache.Module, (int)button.Tag);
            }
        }

    }
}
