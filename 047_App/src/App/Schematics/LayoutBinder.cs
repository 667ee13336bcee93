/*
 * Links a data layout control, a SearchablePropertyGrid and a BindingSource, so each property of
 * the bound object is edited either in a visible layout item or in the property grid. The
 * constructor hooks events, binds the source and records the items that already have a data
 * binding, keyed by binding member. It then wires up the Controller editor. On each data-source
 * change, binding infos are built for the object's properties. These include generic-list
 * properties and one level of nested DBObject properties, and custom fields get editors that match
 * them. Any displayable property with no layout item yet is added as a hidden item through
 * BindableLayoutCreator. boundItems is scanned again after a layout restore and after generation,
 * and the property grid hides rows whose field is already visible in the layout.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Util;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Markup.Localizer;
using System.Security.Claims;
using IXLAVO.Integriti;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel;
using DevExpress.Data;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI;

namespace App.Schematics
{
    public class LayoutBinder
    {
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl layoutControl;
        private SearchablePropertyGrid propertyGrid;
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Keys come from each control's first data binding only. Nested members look like
        /// "Parent.Child". The map is never cleared, so a later item with the same member replaces
        /// the earlier one.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DevExpress.XtraLayout.LayoutControlItem> boundItems = new System.Collections.Generic.Dictionary<string, DevExpress.XtraLayout.LayoutControlItem>();

        public LayoutBinder(IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl
control,
            SearchablePropertyGrid grid,
            System.Windows.Forms.BindingSource source)
        {
            layoutControl = control;
            propertyGrid = grid;
            if (propertyGrid != null)
            {
                // Lets OnRowVisible hide grid rows for fields the layout already shows.
                propertyGrid.RowVisible += OnRowVisible;
            }

            if (layoutControl != null)
            {
                ((DevExpress.XtraLayout.Utils.BaseItemCollection)((DevExpress.XtraLayout.LayoutControl)
                    layoutControl).HiddenItems).Changed += OnHiddenItemsChanged;
                // Restoring a saved layout replaces its items, so bound items are collected again
                // afterwards.
                layoutControl.AfterRestoreLayout += OnAfterRestoreLayout;
            }

            bindingSource = source;
            // Subscribed before the source is handed to the layout control, so every later
            // SetDataSource call creates any missing hidden items.
            bindingSource.DataSourceChanged += OnDataSourceChanged;
            layoutControl.DataSource = bindingSource;
            // Must run before HookControllerEditor, which looks up "Controller" in the map. The
            // hook is made only here, so a Controller item added later is not wired.
            CollectBoundItems(((DevExpress.XtraLayout.LayoutControl)layoutControl)
                .Items);
            HookControllerEditor();
        }

        private void OnAfterRestoreLayout(
            object
sender, System.EventArgs
e)
        {
            CollectBoundItems(((DevExpress.XtraLayout.LayoutControl)layoutControl)
                .Items);
        }

        private void OnHiddenItemsChanged(
            object sender, System.ComponentModel.CollectionChangeEventArgs
e)
        {
            // AddHiddenItems sets this flag while it creates items, so the grid is not refreshed
            // for each one.
            if (layoutControl.IsPerformingLayoutOperation)
            {
                return;
            }

            if (propertyGrid != null)
            {
                propertyGrid.RefreshRows();
            }
        }

        private void HookControllerEditor()
        {
            if (boundItems.TryGetValue("Controller", out DevExpress.XtraLayout.LayoutControlItem
                controllerItem))
            {
                // Only a HyperLinkEdit bound to "Controller" is hooked.
                if (controllerItem.Control is DevExpress.XtraEditors.HyperLinkEdit)
                {
                    ((DevExpress.XtraEditors.HyperLinkEdit)controllerItem.Control).EditValueChanged +=
                        OnControllerChanged;
                }
            }
        }

        public void SetDataSource(object dataSource)
        {
            try
            {
                // The object's Type is assigned first and then the object itself, and any
                // exception from the first step is ignored. Each assignment that changes the
                // source raises DataSourceChanged.
                bindingSource.DataSource = dataSource?.GetType();
            }
            catch (Exception)
            {
            }

            bindingSource.DataSource = dataSource;
            propertyGrid.SelectedObject = dataSource;
        }

        private void OnControllerChanged(
            object
sender, System.EventArgs
e)
        {
            try
            {
                // Acts only when the new value is a ControllerBase and the bound object is a new
                // ControllerEntity. Every exception in here is swallowed.
                ControllerBase controller =
                    (sender as DevExpress.XtraEditors.HyperLinkEdit).EditValue as
                        ControllerBase;
                ControllerEntity dataSource = bindingSource.DataSource as ControllerEntity;
                if (controller != null && dataSource != null && IXLAVO.ORM.ORMUtilities.IsNew(dataSource))
                {
                    dataSource.Controller = controller;
                    var type = dataSource.GetType();
                    // The returned value is used as a natural key. Its subkey gives the new
                    // Address, and the whole key gives the new default Name.
                    var nKey = (long)ClientContext.ClientSession.DataServices
                        .GetObjectByKey((ushort)controller.ID, type);

                    // Checked against the default for the current ID before anything changes, so a
                    // name the user typed is kept.
                    bool hasDefaultName =
                        dataSource.Name.Equals(IXLAVO.Integriti.DbObjects.EntityManager.GetDefaultName(dataSource.ID));
                    dataSource.Address = IXLAVO.Integriti.DbObjects.EntityManager.GetEntityAddress(
                        IXLAVO.Integriti.DbObjects.EntityManager.GetEntityType(type),
                        (int)IXLAVO.Integriti.DbObjects.NaturalKey.GetSubkey(nKey));
                    if (hasDefaultName)
                    {
                        dataSource.Name = IXLAVO.Integriti.DbObjects.EntityManager.GetDefaultName(nKey);
                    }

                    // Makes the bound editors read the new Address and Name again.
                    bindingSource.ResetCurrentItem();
                    NavigationState panel = NavigationState.Instance;
                    if (panel != null)
                    {
                        // Selects the controller in the navigation panel only when the panel's
                        // current one is missing or different.
                        if (panel.CurrentController == null || !controller.ID.Equals((int)panel.CurrentController._ID))
                        {
                            panel.SelectControllerById((int)controller.ID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void CollectBoundItems(
            System.Collections.Generic.IEnumerable<DevExpress.XtraLayout.BaseLayoutItem>
items)
        {
            foreach (DevExpress.XtraLayout.BaseLayoutItem layoutItem in items)
            {
                // Groups are walked recursively, and only items whose control has at least one
                // data binding are recorded.
                if (layoutItem is DevExpress.XtraLayout.LayoutControlGroup grp)
                {
                    CollectBoundItems(grp.Items);
                    continue;
                }

                if (layoutItem is DevExpress.XtraLayout.LayoutControlItem item)
                {
                    if (item.Control != null && item.Control.DataBindings.Count > 0)
                    {
                        var memberInfo = item.Control.DataBindings[0].BindingMemberInfo;
                        boundItems[memberInfo.BindingMember] = item;
                    }
                }
            }
        }

        private void OnDataSourceChanged(
            object
sender, System.EventArgs
e)
        {
            // Builds binding infos for the properties of the current source, which are then
            // extended below.
            DevExpress.XtraDataLayout.LayoutElementsBindingInfoHelper helper =
                new DevExpress.XtraDataLayout.LayoutElementsBindingInfoHelper(layoutControl);
            List<DevExpress.XtraDataLayout.LayoutElementBindingInfo> allDataBindings = helper
                .CreateDataLayoutElementsBindingInfo().GetAllBindings();

            foreach (PropertyDescriptor property in bindingSource.GetItemProperties(null))
            {
                // Generic-list properties get a binding info of their own. BindableLayoutCreator
                // later rebinds them from DataSource to EditValue.
                if (IXLAVO.Util.Misc.IsGenericList(property.PropertyType))
                {
                    allDataBindings.Add(new DevExpress.XtraDataLayout.LayoutElementBindingInfo(
                        new DevExpress.Data.DataColumnInfo(property, true)));
                }

                // Called for every property; AddNestedBindings keeps only DBObject properties
                // marked to show nested.
                AddNestedBindings(allDataBindings, property);
            }

            foreach (var item in allDataBindings)
            {
                // Custom fields pick their editor by descriptor kind: list gives ComboBoxEdit,
                // memo gives MemoEdit, time gives TimeEdit and image gives PictureEdit. All of
                // them bind through EditValue, and other custom fields are left to the helper.
                IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.CustomFieldPropertyDescriptor descriptor =
                    (item.DataInfo.PropertyDescriptor as
                        IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.CustomFieldPropertyDescriptor);
                if (descriptor != null)
                {
                    if (descriptor is IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.ListPropertyDescriptor)
                    {
                        item.EditorType = typeof(DevExpress.XtraEditors.ComboBoxEdit);
                        item.BoundPropertyName = "EditValue";
                    }
                    else if (descriptor is IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.MemoPropertyDescriptor)
                    {
                        item.EditorType = typeof(DevExpress.XtraEditors.MemoEdit);
                        item.BoundPropertyName = "EditValue";
                    }
                    else if (descriptor is IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.TimePropertyDescriptor)
                    {
                        item.EditorType = typeof(DevExpress.XtraEditors.TimeEdit);
                        item.BoundPropertyName = "EditValue";
                    }
                    else if (descriptor is IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors.ImagePropertyDescriptor)
                    {
                        item.EditorType = typeof(DevExpress.XtraEditors.PictureEdit);
                        item.BoundPropertyName = "EditValue";
                    }
                }
            }

            var bindingInfo = new DevExpress.XtraDataLayout.LayoutElementsBindingInfo(allDataBindings.ToList());
            // Lets the helper fill in suggested settings for the whole collected set before hidden
            // items are made.
            helper.FillWithSuggestedValues(bindingInfo);

            AddHiddenItems(bindingInfo);
        }

        private void AddNestedBindings(
            System.Collections.Generic.List<DevExpress.XtraDataLayout.LayoutElementBindingInfo>
bindings,
            System.ComponentModel.PropertyDescriptor
property)
        {
            try
            {
                // The property must be a DBObject, have a display name and have ShowNested set.
                if (!typeof(IXLAVO.ORM.DBObject).IsAssignableFrom(property.PropertyType) ||
                    !IsShownInCustomisation(property.Attributes, true))
                {
                    return;
                }

                //We have a valid property
                System.Type propTarget = null;
                // Prefers the runtime type of the current value so that subclass properties
                // appear. The declared type is used when there is no source or the value is null.
                if (bindingSource.DataSource != null)
                {
                    propTarget = property.GetValue(bindingSource.DataSource)
                        ?.GetType();
                }

                if (propTarget == null)
                {
                    propTarget = property.PropertyType;
                }

                // Both declared and derived properties are offered. For a parent property "Parent"
                // with child "Child", each shown child becomes a descriptor named "Parent.Child"
                // whose display name joins the two display names with "->".
                System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor> props = IXLAVO.Integriti
                    .DbObjects.DBObjectTypeInfo.Get(
                        propTarget).Properties.ToList();
                props.AddRange(
                    IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.Get(propTarget).GetDerivedProperties());
                foreach (IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor pd in props)
                {
                    if (IsShownInCustomisation(pd.Attributes, false))
                    {
                        var attribs = pd.Attributes.OfType<Attribute>().ToList();
                        // A read-only parent makes every nested child read-only too.
                        if (property.Attributes.OfType<System.ComponentModel.ReadOnlyAttribute>()
                            .Any(x => x.IsReadOnly))
                        {
                            attribs.Add(new System.ComponentModel.ReadOnlyAttribute(true));
                        }

                        IXLAVO.Util.DynamicPropertyDescriptor pb = new IXLAVO.Util.DynamicPropertyDescriptor(
                            property.Name + "." + pd.Name, pd.PropertyType,
                            attribs.ToArray(), false);
                        pb.UpdateDisplayName(property.DisplayName + "->" + pb.DisplayName);
                        bindings.Add(
                            new DevExpress.XtraDataLayout.LayoutElementBindingInfo(
                                new DevExpress.Data.DataColumnInfo(pb, true)));
                    }
                }
            }
            catch (Exception e)
            {
                // ignored
            }
        }

        private void
            AddHiddenItems(
            DevExpress.XtraDataLayout.LayoutElementsBindingInfo
bindingInfo)
        {
            // Bindings that already have a layout item, or are not shown in customisation, are
            // skipped. The rest are marked invisible and created as hidden items.
            var bindings = bindingInfo.GetAllBindings();
            var blacklistedProperties = new List<DevExpress.XtraDataLayout.LayoutElementBindingInfo>();
            foreach (var binding in bindings)
            {
                if (boundItems.ContainsKey(binding.DataInfo.Name) ||
                    !IsShownInCustomisation(binding.DataInfo.PropertyDescriptor.Attributes, false))
                {
                    continue;
                }

                binding.Visible = false;
                blacklistedProperties.Add(binding);
            }

            ((DevExpress.XtraLayout.LayoutControl)layoutControl).BeginUpdate();
            // The flag and the update batch are both reset in finally, even if item creation
            // throws.
            layoutControl.IsPerformingLayoutOperation = true;
            try
            {
                new BindableLayoutCreator(layoutControl).CreateLayout(
                    new DevExpress.XtraDataLayout.LayoutElementsBindingInfo(blacklistedProperties), false, null);
            }
            finally
            {
                ((DevExpress.XtraLayout.LayoutControl)layoutControl).EndUpdate();
                layoutControl.IsPerformingLayoutOperation = false;
            }

            // Scans again so the new hidden items enter boundItems and are seen by OnRowVisible
            // and later ContainsKey checks.
            CollectBoundItems(((DevExpress.XtraLayout.LayoutControl)layoutControl)
                .Items);
        }

        private bool IsShownInCustomisation(System.ComponentModel.AttributeCollection
                attributes,
            bool
nested)
        {
            // Without a DisplayNameAttribute nothing is shown. Without a ShowInCustomisationForm
            // attribute a default instance decides, returning Show for top-level properties and
            // ShowNested for nested ones.
            var nameAttrib = IXLAVO.Util.AttributeHelper.GetFirstCustomAttribute<System.ComponentModel.DisplayNameAttribute>(
                attributes);
            if (nameAttrib == null)
            {
                return false;
            }

            var attrib =
                IXLAVO.Util.AttributeHelper.GetFirstCustomAttribute<IXLAVO.Integriti.DbObjects.ShowInCustomisationFormAttribute>(
                    attributes) ??
                new IXLAVO.Integriti.DbObjects.ShowInCustomisationFormAttribute();

            if (!nested)
            {
                return attrib.Show;
            }

            return attrib.ShowNested;
        }

        private void OnRowVisible(
            object sender, IXLAVO.UI.RowVisibleEventArgs e)
        {
            // Hides a grid row only when its field has a layout item that is visible and not in
            // the hidden list, so each property is edited in one place. A decision already made by
            // another handler is left alone.
            if (!e.Handled &&
                boundItems.TryGetValue(e.Row.Properties.FieldName,
                    out var item) && !item.IsHidden && item.Visible)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }
    }
}
