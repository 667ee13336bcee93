/*
 * Edits a map that ties imported strings to database entities, shown as a two-column grid of
 * source string and target entity. Setting DataSource resolves stored target IDs into loaded
 * objects and then binds the map's entries to the grid. Setting BoundProperty decides which entity
 * types are allowed: it shows the name-match panel only when there are any, and fills its type
 * filter. The row editor's buttons pick or clear the target entity. The name-match button queries
 * the chosen type for objects whose Name equals a still-unmatched string and assigns them to those
 * rows.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class TransformStringToEntityControl : XtraUserControl, IDataSourceEditor
    {
        /// <summary>
        /// Expected to hold a CSVTransformMapStringToEntity; any other value leaves the grid
        /// unbound.
        /// </summary>
        private object m_dataSource;
        private PropertyDescriptor m_propertyDescriptor;

        public TransformStringToEntityControl()
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_dataSource; }
            // Assigning the value triggers a database lookup for unresolved entries before they
            // are bound to the grid.
            set
            {
                m_dataSource = value;
                SetupGrid();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertyDescriptor BoundProperty
        {
            get { return m_propertyDescriptor; }
            set
            {
                m_propertyDescriptor = value;
                panelControlAutoFill.Visible = show_UI();

                if (panelControlAutoFill.Visible)
                {
                    // The combo lists only registry entities whose type appears in the allowed
                    // types, sorted by display name, each with its 16x16 icon.
                    Type[] targetTypes = ActionHelpers.GetAllowedTypes(BoundProperty, true);

                    foreach (EntityInfo e in EntityInfo.Registry.Entities.OrderBy(e => e.DisplayName))
                    {
                        if (targetTypes.FirstOrDefault(t => t == e.EntityType) != null)
                        {
                            comboBoxEditEntityFilter.Properties.Items.Add(new ImageComboBoxItem(e.DisplayName, e.EntityType, e.ImageIndex));
                        }
                    }
                    comboBoxEditEntityFilter.Properties.SmallImages = EntityInfo.Registry.Images16x16;
                    if (comboBoxEditEntityFilter.Properties.Items.Count > 0)
                    {
                        // Preselects the registry entity whose type name equals the first allowed
                        // type's name.
                        comboBoxEditEntityFilter.EditValue = EntityInfo.Registry.Entities.First(e => e.EntityType.Name.Equals(targetTypes[0].Name)).EntityType;
                    }
                }


            }
        }

        private void SetupGrid()
        {
            var map = DataSource as CSVTransformMapStringToEntity;

            if (map == null) return;

            // Only entries with a stored ID but no loaded object are resolved. They are grouped by
            // target type so each type costs one query. For example, three entries of one type
            // need one query with three IDs.
            foreach (var group in map.Entries.Where(e => e.EntityTo == null && e.ToId != null).GroupBy(e => ORMTypeInfo.Get(e.ToType).Type))
            {
                // The dictionary is keyed by identity so each entry's ToId can be looked up. An ID
                // with no matching object leaves that entry's EntityTo null.
                var resultDict = ClientContext.ClientSession.DataServices.CreateQuery(group.Key).Where(Filter.AnyOf("ID", group.Select(e => (object)e.ToId))).List().OfType<DBObject>().ToDictionary(c => (object)c.GetIdentity());

                foreach (var entry in group)
                {
                    if (resultDict.TryGetValue(entry.ToId, out DBObject c))
                    {
                        entry.EntityTo = c;
                    }
                }
            }

            m_stringToEntityBindingSource.DataSource = map.Entries;
        }

        private void OnEditEntityButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            var editor = (ButtonEdit)sender;

            // Ellipsis opens an entity picker. It is unrestricted when no property is bound, and
            // limited to what BoundProperty allows otherwise.
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (BoundProperty == null)
                {
                    var entity = FindEntityForm.SelectObject<Entity>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);

                    if (entity != null)
                    {
                        editor.EditValue = entity;

                        // Closing the editor commits the picked value into the grid row.
                        m_gridView.CloseEditor();
                    }
                }
                else
                {
                    if (FindEntityForm.SelectObject(BoundProperty, out object result, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                    {
                        editor.EditValue = result;
                        m_gridView.CloseEditor();
                    }
                }
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                // Delete clears the cell without closing the editor.
                editor.EditValue = null;
            }
        }

        private bool show_UI()
        {
            var list = ActionHelpers.GetAllowedTypes(BoundProperty, true);

            // A null or empty allowed-type list hides the name-match panel.
            if (list == null || list.Length == 0) return false;

            return true;
        }

        private void OnAutoFillClick(object sender, EventArgs e)
        {
            using (WaitFormScope spinner = new WaitFormScope(TS.Translate("Name Match"), TS.Translate("Loading Matching Entities")))
            {
                // Without a selected type there is nothing to query, so the click does nothing.
                if (!(comboBoxEditEntityFilter.SelectedItem is ImageComboBoxItem item)) return;

                var type = (Type)item.Value;

                var strings = GetUnMatchedStrings().ToList();

                // Only exact Name matches to unmatched strings are fetched, so rows that already
                // have an entity are not queried for.
                var resultList = ClientContext.ClientSession.DataServices.CreateQuery(type).Where(Filter.AnyOf("Name", strings)).OrderBy("Name", IXLAVO.ORM.SortOrder.Ascending);

                var originalList = resultList.List();

                MatchByName(originalList);

                // Entries are changed directly rather than through the binding source, so the grid
                // layout is refreshed to show the new values.
                m_gridView.LayoutChanged();
            }
        }

        private List<string> GetUnMatchedStrings()
        {
            var list = new List<string>();

            var entityMap = DataSource as CSVTransformMapStringToEntity;

            foreach (var mapping in entityMap.Entries)
            {
                if (mapping.EntityTo == null)
                {
                    list.Add(mapping.From);
                }
            }

            return list;
        }

        private void MatchByName(System.Collections.IList results)
        {
            var entityMap = DataSource as CSVTransformMapStringToEntity;

            // Each entry takes the first returned object whose Name equals its From text exactly.
            // If two "Door 1" objects come back, the first in the list wins. Objects without a
            // Name property are skipped.
            foreach (var mapping in entityMap.Entries)
            {
                foreach (DBObject entity in results)
                {
                    if (ReflectionHelper.TryGetPropertyValue(entity, "Name", out object val))
                    {
                        if (mapping.From == val as string)
                        {
                            mapping.EntityTo = entity;
                            break;
                        }
                    }
                }
            }
        }
    }
}
