/*
 * Extends the DevExpress property grid so that the rows built for the selected object are
 * reordered, filtered and shown or hidden. RetrieveFields and UpdateDataCore let the base grid
 * generate rows, then RetrieveFieldsCore reorders category and property rows by DisplayAttribute
 * order. It also merges the "general" category into a translated "miscellaneous" one and drops
 * rows named by IdentifyColumnsToHide. Nested editor rows use LazyExpandRows, which run the same
 * reordering on their children when first expanded. RefreshRows then recomputes row visibility,
 * and the CustomRowVisbility and CustomRepositoryEditor events let callers override visibility and
 * editors.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util;

namespace IXLAVO.UI
{
    public class IRPropertyGridControl : PropertyGridControl
    {
        /// <summary>
        /// Child row collection that builds and reorders its rows when it is expanded from a
        /// collapsed state. It reads the base class's non-public IsExpanded property and ownerRow
        /// field through the accessors below.
        /// </summary>
        private class LazyExpandRows : PGridVirtualRows
        {
            internal LazyExpandRows(IRPropertyGridControl grid) : base(grid) { }

            /// <summary>
            /// Built once per type through reflection, because IsExpanded is not public on
            /// PGridVirtualRows.
            /// </summary>
            private static IXLAVO.Util.FastAccessors.IPropertyAccessor isExpandedAccessor =
                Util.FastAccessors.PropertyAccessorFactory.Instance.Create(
                    typeof(PGridVirtualRows)
                    .GetProperty("IsExpanded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                );
            private static IXLAVO.Util.FastAccessors.IFieldAccessor ownerRowAccessor =
                Util.FastAccessors.FieldAccessorFactory.Instance.Create(
                    typeof(PGridVirtualRows)
                    .GetField("ownerRow", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                );

            protected override void OnExpandedChanging(bool value)
            {
                var ownerRow = ownerRowAccessor.GetValue(this) as BaseRow;
                var wasExpanded = isExpandedAccessor.GetValue(this) as bool?;

                // Runs only on a real collapsed-to-expanded transition; if the accessor yields no
                // bool, nothing is retrieved.
                if (value && wasExpanded != null && !wasExpanded.Value)  // expanding (and before expansion it was not)
                {
                    // Skips retrieval when no grid or owner row is available, such as for rows
                    // created without a grid.
                    if (Grid != null && ownerRow != null)
                    {
                        var grid = ((IRPropertyGridControl)Grid);
                        // The base retrieval fills this collection with the owner row's child
                        // fields, and then the property value of the owner row is used to reorder
                        // and filter them.
                        grid.RetrieveFieldsCore(this, true, ownerRow.Properties.FieldName, false, false);
                        var prop = grid.GetPropertyDescriptor(ownerRow, out var owner);
                        grid.RetrieveFieldsCore(this, prop.GetValue(owner));
                    }
                }

                // After the base expansion, visibility of all grid rows is recomputed, because
                // newly added children can change whether categories and parent rows have visible
                // content.
                base.OnExpandedChanging(value);
                if (value)
                {
                    ((IRPropertyGridControl)Grid).RefreshRowsCore(Grid.Rows);
                }
            }
        }

        /// <summary>
        /// Editor row whose child collection is a LazyExpandRows, so its nested properties get the
        /// same ordering when expanded.
        /// </summary>
        private class LazyEditorRow : PGridEditorRow
        {
            public LazyEditorRow() { }
            protected override VGridRows CreateChildRows()
            {
                return new LazyExpandRows(null);
            }
        }

        /// <summary>
        /// Set by SelectedObject when a different object is assigned, and consumed once by
        /// GenerateRowsOnDataManagerReset.
        /// </summary>
        private bool selectedObjectChanged = false;
        private bool _bHideNamelessColumns = false;
        private bool autorefreshOnChange = false;
        public event EventHandler<CustomRepositoryEditorEventArgs> CustomRepositoryEditor;

        public IRPropertyGridControl()
            : base()
        {
            OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            AutoRefreshOnChange = true;
        }

        public bool HideNamelessColumns
        {
            get { return _bHideNamelessColumns; }
            set { _bHideNamelessColumns = value; }
        }

        public bool AutoRefreshOnChange
        {
            get { return autorefreshOnChange; }
            set { autorefreshOnChange = value; }
        }

        /// <summary>
        /// Incremented by BeginUpdate and decremented by CancelUpdate, clamped at zero.
        /// IsUpdateLocked is true while it is above zero and suppresses refreshes in OnRowChanged.
        /// </summary>
        private int _updatesLocked = 0; // BeginUpdate is not thread safe so having our own counter
        public bool IsUpdateLocked { get { return _updatesLocked > 0; } }

        public override void BeginUpdate()
        {
            ++_updatesLocked;
            base.BeginUpdate();
        }
        public override void CancelUpdate()
        {
            --_updatesLocked;
            if (_updatesLocked < 0)
            {
                _updatesLocked = 0;
            }
            base.CancelUpdate();
        }

        /// <summary>
        /// Hides the base property, so only assignments made through this type set the change flag.
        /// NullSafeEquals decides whether the object counts as changed.
        /// </summary>
        public new object SelectedObject
        {
            get { return base.SelectedObject; }

            set
            {
                if (!(IXLAVO.Util.Misc.NullSafeEquals(base.SelectedObject, value)))
                {
                    selectedObjectChanged = true;
                }

                base.SelectedObject = value;
            }
        }

        protected override void ActivateDataSource()
        {
            base.ActivateDataSource();
        }

        /// <summary>
        /// Forces row regeneration exactly once after the selected object changes, and otherwise
        /// defers to the base decision.
        /// </summary>
        protected override bool GenerateRowsOnDataManagerReset()
        {
            if (selectedObjectChanged)
            {
                selectedObjectChanged = false;

                return true;
            }

            return base.GenerateRowsOnDataManagerReset();
        }

        /// <summary>
        /// Base rows are generated first and then reordered, all inside one update lock, so
        /// intermediate states do not trigger RefreshRows through OnRowChanged.
        /// </summary>
        public override void RetrieveFields()
        {
            this.BeginUpdate();

            try
            {
                base.RetrieveFields();
                RetrieveFieldsCore(base.Rows, SelectedObject);
            }
            finally
            {
                this.EndUpdate();
            }
        }


        protected override void UpdateDataCore()
        {
            this.BeginUpdate();

            try
            {
                base.UpdateDataCore();
                RetrieveFieldsCore(base.Rows, SelectedObject);
            }
            finally
            {
                this.EndUpdate();
            }
            // Visibility is recomputed only after the lock is released, so it sees the final row
            // layout.
            this.RefreshRows();
        }

        /// <summary>
        /// Any value change refreshes visibility, because visibility handlers may depend on values.
        /// Expansion changes refresh only when AutoRefreshOnChange is set, which the constructor
        /// enables by default.
        /// </summary>
        protected override void OnRowChanged(BaseRow row, VGridRows rows, RowProperties rowProperties, RowChangeTypeEnum changeType)
        {
            base.OnRowChanged(row, rows, rowProperties, changeType);
            if (!IsUpdateLocked)
            {
                if (changeType == RowChangeTypeEnum.Value || (autorefreshOnChange && changeType == RowChangeTypeEnum.Expanded))
                {
                    this.RefreshRows();
                }
            }
        }

        /// <summary>
        /// A zero header width is treated as not yet fitted, so column widths are fitted on the
        /// next paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.RowHeaderWidth == 0)
            {
                this.BestFit();
            }
        }

        /// <summary>
        /// Raised for each non-category row that has a property descriptor and owner. A handler
        /// that sets Handled decides that row's visibility outright.
        /// </summary>
        public event EventHandler<RowVisibleEventArgs> CustomRowVisbility;

        /// <summary>
        /// Forces category rows visibility to be recalculated based on current rows' visibility
        /// </summary>
        public void RefreshRows()
        {
            BeginUpdate();
            RefreshRowsCore(Rows);
            this.BestFit();
            this.EndUpdate();
        }

        /// <summary>
        /// Walks depth first, updating children before their parent, so a category or parent editor
        /// row sees its children's final visibility.
        /// </summary>
        private void RefreshRowsCore(VGridRows rows)
        {
            foreach (var row in rows)
            {
                RefreshRowsCore(row.ChildRows);

                if (row is CategoryRow)  // category rows are setting visibility only on data refresh and on expansion status changes, so need to update visibility
                {
                    row.Visible = row.ChildRows.VisibleRowsCount > 0;
                }
                else
                {
                    // The owner is the object holding the property, which may be a nested value
                    // rather than SelectedObject.
                    var propDescriptor = GetPropertyDescriptor(row, out var owner);
                    if (propDescriptor != null && owner != null && CustomRowVisbility != null)
                    {
                        var args = new RowVisibleEventArgs(row, owner, propDescriptor);
                        CustomRowVisbility(this, args);
                        if (args.Handled)
                        {
                            row.Visible = args.Visible;
                            // Skips the editor-row rule below, so a handled row keeps exactly the
                            // visibility the handler chose.
                            continue;
                        }
                    }

                    if (row is PGridEditorRow) // only one level of child property viewing is supported at the moment
                    {
                        // Editor rows without children keep their current visibility. A row with
                        // children is shown only when at least one child is visible.
                        if (row.HasChildren)
                        {
                            row.Visible = row.ChildRows.VisibleRowsCount > 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reorders the category rows in rows0, and the property rows inside them, using the
        /// properties of parent. A null parent leaves the rows untouched.
        /// </summary>
        private void RetrieveFieldsCore(VGridRows rows0, object parent)
        {
            if (parent == null)
            {
                // if parent is null we have nothing to analyze
                return;
            }

            var orderedProperties = ReflectionHelper.GetPropertiesInOrder(parent.GetType(), prop => true, true, true);
            var hiddenColumns = this.IdentifyColumnsToHide(parent, orderedProperties);

            var orderByCategory = new Dictionary<string, int>();
            var orderByName = new Dictionary<string, int>();

            // Properties without a DisplayAttribute order get 1000 plus the dictionary's current
            // size. With P1 (category X, no order), P2 (Y, Order 5) and P3 (X, no order), category
            // X maps to 1000 and Y to 5, so Y sorts first. Names map P1 to 1000, P2 to 5 and P3 to
            // 1002.
            foreach (var prop in orderedProperties)
            {
                var attr = prop.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
                var order = attr?.GetOrder();
                if (order == null)
                {
                    if (!orderByCategory.ContainsKey(prop.Category))
                    {
                        orderByCategory.Add(prop.Category, orderByCategory.Count + 1000);
                    }
                    if (!orderByName.ContainsKey(prop.Name))
                    {
                        orderByName.Add(prop.Name, orderByName.Count + 1000);
                    }
                    continue;
                }
                // An explicit order overwrites any earlier entry, so the last ordered property
                // seen in a category sets that category's position.
                orderByCategory[prop.Category] = order.Value;
                orderByName[prop.Name] = order.Value;
            }

            // Only category rows are copied, and rows0 is cleared later. Top-level rows that are
            // not categories therefore do not survive this method.
            var rows = new List<BaseRow>(rows0.OfType<CategoryRow>().Cast<BaseRow>());

            foreach (var categoryRow in rows)
            {
                var category = categoryRow;
                var categoryProperties = category.Properties;

                // The "general" category's rows are moved into an existing translated
                // "miscellaneous" category. If none exists, the category itself is renamed to it.
                if (categoryProperties.Caption == "general")
                {
                    var el = rows.FirstOrDefault(cat => cat.Properties.Caption == IXLAVO.Util.TS.Translate("miscellaneous"));
                    if (el != null)
                    {
                        // Moved rows are removed from "general", leaving it empty so it is
                        // filtered out below. "miscellaneous" is sorted again here with the merged
                        // rows.
                        el.ChildRows.AddRange(category.ChildRows.ToArray());
                        (category.ChildRows as CollectionBase).Clear();
                        category = el;
                    }
                    else
                    {
                        category.Properties.Caption = IXLAVO.Util.TS.Translate("miscellaneous");
                    }
                }

                sortPropertyRows(orderByName, hiddenColumns, category);
            }

            // ordering of rows based on precedence
            (rows0 as CollectionBase).Clear();
            // Captions missing from the order map get int.MinValue and sort before all mapped
            // categories. List.Sort is not stable, so rows with equal order may change relative
            // position.
            rows.Sort((x, y) =>
            {
                var orderX = orderByCategory.TryGetValue(x.Properties.Caption, out var o1) ? o1 : int.MinValue;
                var orderY = orderByCategory.TryGetValue(y.Properties.Caption, out var o2) ? o2 : int.MinValue;

                return orderX.CompareTo(orderY);
            });
            // Empty categories, including a merged "general" and categories whose rows were all
            // hidden, are not re-added.
            rows = rows.FindAll(r => r.ChildRows.Count > 0);
            rows0.AddRange(rows.ToArray());
        }

        /// <summary>
        /// Returns the properties of the supplied type that shuld be identified as columns to hide 
        /// </summary>
        /// <param name="parent">the object being examined</param>
        /// <param name="orderedProperties">the collection of ordered ordered properties belonging to the onject</param>
        /// <returns></returns>
        protected virtual HashSet<string> IdentifyColumnsToHide(object parent, List<PropertyDescriptor> orderedProperties)
        {
            // The result is empty unless HideNamelessColumns is set. Otherwise it holds the
            // unqualified names of the properties that carry no DisplayNameAttribute.
            var columnsToHide = new HashSet<string>();
            if (!HideNamelessColumns)
            {
                return columnsToHide;
            }

            var propNames = orderedProperties.Where(p => !p.Attributes.OfType<DisplayNameAttribute>().Any());
            var propDisplayedNames = orderedProperties.Where(p => p.Attributes.OfType<DisplayNameAttribute>().Any());

            foreach (var prop in propNames.Except(propDisplayedNames)) // filter out any named properties that have duplicates
            {
                // Names are stripped to their last segment to match the comparison in
                // sortPropertyRows, so equal short names in different nested paths are treated as
                // one.
                var added = columnsToHide.Add(StripPropertyQualifiers(prop.Name));
            }

            return columnsToHide;
        }

        /// <summary>
        /// Rebuilds the category's child rows without the hidden fields, sorted by the name order
        /// map, which is keyed by unqualified names.
        /// </summary>
        private void sortPropertyRows(Dictionary<string, int> orderByName, HashSet<string> hiddenColumns, BaseRow category)
        {
            var childRows = new List<BaseRow>(category.ChildRows.OfType<BaseRow>());

            ((CollectionBase)category.ChildRows).Clear();  // unfortunately, need to kill current rows and insert new ones in the right order.
            childRows = childRows.FindAll(r => !hiddenColumns.Contains(StripPropertyQualifiers(r.Properties.FieldName)));
            childRows.Sort((x, y) =>
            {
                // Fields absent from the map get int.MinValue and come first. A field
                // "Address.City" is looked up as "City".
                var orderX = orderByName.TryGetValue(StripPropertyQualifiers(x.Properties.FieldName),
                    out var o1) ? o1 : int.MinValue;
                var orderY = orderByName.TryGetValue(StripPropertyQualifiers(y.Properties.FieldName),
                    out var o2) ? o2 : int.MinValue;

                return orderX.CompareTo(orderY);
            });
            category.ChildRows.AddRange(childRows.ToArray());
        }

        /// <summary>
        /// Parses a property name/path and returns just the property's name
        /// </summary>
        /// <param name="value">the complete path of the property</param>
        /// <returns>the last name in the specified path of a chain of properties</returns>
        protected static string StripPropertyQualifiers(string value)
        {
            // Example: "Owner.Address.City" gives "City", "Name" has no dot and is returned
            // unchanged, and "A." gives an empty string. The value must not be null.
            var iLastIndexOf = value.LastIndexOf('.');
            if (iLastIndexOf < 0 || iLastIndexOf == value.Length)
            {
                return value;
            }
            return value.Substring(iLastIndexOf + 1);
        }


        /// <summary>
        /// Asks CustomRepositoryEditor for an editor first and falls back to the base editor when
        /// there is no handler, the handler leaves Handled unset, or it supplies no item.
        /// </summary>
        protected override RepositoryItem CreateDefaultRowEdit(RowProperties p)
        {
            var handler = CustomRepositoryEditor;
            if (handler != null)
            {
                var args = new CustomRepositoryEditorEventArgs(p);
                handler(this, args);

                if (args.Handled)
                {
                    if (args.RepositoryItem != null)
                    {
                        // A clone is returned so each row gets its own editor instance rather than
                        // sharing the handler's item.
                        return (RepositoryItem)args.RepositoryItem.Clone();
                    }
                }
            }

            return base.CreateDefaultRowEdit(p);
        }


        /// <summary>
        /// Swaps a MarshalByValuePropertyDescriptor for the descriptor TypeDescriptor reports for
        /// the same component type and name. If no such descriptor exists, the original is kept.
        /// </summary>
        public PropertyDescriptor GetPropertyDescriptor(BaseRow row)
        {
            var prop = base.GetPropertyDescriptor(row);
            if (prop != null)
            {
                // Matched by type name.
                if (prop.GetType().Name.Equals("MarshalByValuePropertyDescriptor"))
                {
                    var propTyped = TypeDescriptor.GetProperties(prop.ComponentType)[prop.Name];
                    if (propTyped != null)
                    {
                        prop = propTyped;
                    }
                }
            }

            return prop;
        }

        /// <summary>
        /// Same descriptor swap as the overload above, also returning the object that owns the
        /// property for that row.
        /// </summary>
        public PropertyDescriptor GetPropertyDescriptor(BaseRow row, out object owner)
        {
            var propDesc = base.GetPropertyDescriptor(row, out owner);
            if (propDesc != null)
            {
                if (propDesc.GetType().Name.Equals("MarshalByValuePropertyDescriptor"))
                {
                    var propTyped = TypeDescriptor.GetProperties(propDesc.ComponentType)[propDesc.Name];
                    if (propTyped != null)
                    {
                        propDesc = propTyped;
                    }
                }
            }
            return propDesc;
        }
    }
}
