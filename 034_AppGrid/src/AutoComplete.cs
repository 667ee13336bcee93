/*
 * Adapts a DevExpress grid view to an asynchronous server-mode data controller with its own
 * helpers for filtering and property lookup. The view creates ServerModeDataController, which uses
 * a relation-aware list helper when a list source is set and a filter helper that builds criteria
 * for DateTimeOffset columns as DateTime. Text columns with the default auto-filter condition
 * match by substring. Layout updates are skipped while an AsyncListWrapper data source is not in a
 * valid state. The filter editor gets columns that offer date clauses for DateTimeOffset columns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Access;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Helpers;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Grid
{
    public class FilterableGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        // Constructors.
        public FilterableGridView() { }

        public FilterableGridView(DevExpress.XtraGrid.GridControl gridControl) : base(gridControl) { }

        // Methods.
        public override void CopyToClipboard()
        {
            try
            {
                // Selected rows are loaded first so the base copy has their data; an
                // OperationCanceledException from loading or copying ends the copy with nothing
                // reported.
                GridRowLoader rowLoader = new GridRowLoader(this);
                rowLoader.LoadRows(GetSelectedRows());
                base.CopyToClipboard();
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override DevExpress.Data.BaseGridController CreateDataController()
        {
            return new ServerModeDataController();
        }

        /// <summary>
        /// Only string columns whose condition is left at Default are changed, so typing "ab" then
        /// matches "cab" as well as "abc"; explicitly set conditions pass through unchanged.
        /// </summary>
        protected override DevExpress.Data.Filtering.CriteriaOperator CreateAutoFilterCriterion(DevExpress.XtraGrid.Columns.GridColumn column, DevExpress.XtraGrid.Columns.AutoFilterCondition condition, object _value, string strVal)
        {
            if (column.ColumnType == typeof(string) && column.OptionsFilter.AutoFilterCondition == AutoFilterCondition.Default)
            {
                condition = AutoFilterCondition.Contains;
            }

            return base.CreateAutoFilterCriterion(column, condition, _value, strVal);
        }

        public void RefreshAllRows()
        {
            // Both flags are passed as false to the base RefreshRows overload.
            RefreshRows(false, false);
        }

        protected override void VisualClientUpdateLayout()
        {
            if (DataSource is AsyncListWrapper asyncListWrapper && asyncListWrapper.IsValidState)
            {
                // Perform default behavior ONLY when our data isn't being refreshed.  This prevents 
                // the grid view from updating when we are swapping out our data source.
                base.VisualClientUpdateLayout();
            }
        }

        /// <summary>
        /// The filter editor is given columns built by GridFilterColumnCollection, so
        /// DateTimeOffset columns offer date clauses there.
        /// </summary>
        protected override FilterColumnCollection CreateFilterColumnCollection()
        {
            return new GridFilterColumnCollection(this);
        }

        // Nested Types
        private class ServerModeDataController : AsyncServerModeDataController
        {
            // Constructors.
            public ServerModeDataController() { }

            protected override BaseDataControllerHelper CreateHelper()
            {
                // Without a list source the base helper is kept; with one, ListRelationHelper
                // resolves complex column paths through its own descriptor lookup.
                if (ListSource == null)
                {
                    return base.CreateHelper();
                }
                else
                {
                    return new ListRelationHelper(this);
                }
            }

            protected override FilterHelper CreateFilterHelper()
            {
                return new ServerModeFilterHelper(this);
            }

        }

        private class ServerModeFilterHelper : AsyncServerModeDataControllerFilterHelper
        {
            // Constructors.
            public ServerModeFilterHelper(DevExpress.Data.AsyncServerModeDataController controller) : base(controller) { }

            public override CriteriaOperator CalcColumnFilterCriteriaByValue(DataColumnInfo columnInfo, object columnValue, bool equal, bool roundDateTime, IFormatProvider provider)
            {
                // An invalid column index yields no criterion at all.
                if (!Controller.IsColumnValid(columnInfo.Index))
                {
                    return null;
                }

                DataColumnInfo columnInfo2 = Controller.Columns[columnInfo.Index];
                // Columns whose filtering needs display text are matched as strings rather than by
                // their data type.
                Type type = IsRequiredDisplayText(columnInfo.Index) ? typeof(string) : columnInfo2.Type;
                string text = columnInfo2.Name;
                CriteriaOperator val;
                // DateTimeOffset columns are filtered as DateTime, and rounding is forced on
                // whatever roundDateTime says.
                if (IXLAVO.Util.Misc.IsDateTimeOffsetType(columnInfo2.Type))
                {
                    val = FilterHelperBase.CalcColumnFilterCriteriaByValue(columnInfo2.Name, typeof(DateTime), columnValue, true, provider);
                }
                else
                {
                    val = FilterHelperBase.CalcColumnFilterCriteriaByValue(text, type, columnValue, roundDateTime, provider);
                }

                // A not-equal request negates the built criterion, which yields a Not operator
                // around it.
                if (!equal)
                {
                    val = !val;
                }

                return val;
            }
        }


        private class ListRelationHelper : AsyncListDataControllerHelper, IRelationList
        {
	        
            public ListRelationHelper (DevExpress.Data.AsyncServerModeDataController controller) : base (controller)
            {
            }

            protected override PropertyDescriptor CreateComplexDescriptor(ComplexColumnInfo complexColumn)
            {
                return new ComplexPropertyDescriptor(Controller, complexColumn.Name);
            }
            // Nested Types
            private class ComplexPropertyDescriptor : ComplexPropertyDescriptorReflection
            {
                // Constructors.
                public ComplexPropertyDescriptor(DevExpress.Data.DataControllerBase controller, string name) : base(controller, name) { }

                // Methods.
                protected override PropertyDescriptor GetDescriptor(string name, object obj, Type type)
                {
                    // Lookup order is the base reflection result, then the live object's
                    // properties, then derived properties of a DBObject type, then a dynamic
                    // object-typed descriptor, so the method never returns null.
                    var descriptor = base.GetDescriptor(name, obj, type);
                    if (descriptor != null)
                    {
                        return descriptor;
                    }

                    if (obj != null)
                    {
                        descriptor = TypeDescriptor.GetProperties(obj)[name];
                    }
                    else if (typeof(DBObject).IsAssignableFrom(type))
                    {
                        // NOTE this propertydescriptor is used to create the field for doing filtering
						// deliberately does not use DBObjTypeInfo.GetColumns() so that filterabile properties that don't decalre
						// the FilterColumn attrib are included as well
						var descriptors = DBObjectTypeInfo.Get(type).GetDerivedProperties().ToArray();
                        // When several descriptors share a name, the PropertyDescriptorCollection
                        // indexer returns one of them by name.
                        descriptor = new PropertyDescriptorCollection(descriptors)[name];
                    }

                    // Try default.
                    return descriptor ?? new DynamicPropertyDescriptor(name, typeof(object), Array.Empty<Attribute>(), false);
                }
            }
        }
    }



    public class GridFilterColumnCollection : DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection
    {
        // Constructors.
        public GridFilterColumnCollection(DevExpress.XtraGrid.Views.Base.ColumnView view) : base(view) { }

        // Methods.
        protected override DevExpress.XtraEditors.Filtering.FilterColumn CreateFilterColumn(DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // Every grid column gets this class; it differs from the base only for DateTimeOffset
            // columns.
            return new DateTimeOffsetFilterColumn(gridColumn);
        }
    }



    public class DateTimeOffsetFilterColumn : DevExpress.XtraGrid.FilterEditor.GridFilterColumn
    {
        // Constructors.
        public DateTimeOffsetFilterColumn(DevExpress.XtraGrid.Columns.GridColumn column) : base(column) { }
	   public override FilterColumnClauseClass ClauseClass 
	   {
		   get
		   {
			   // Both DateTimeOffset and nullable DateTimeOffset get the DateTime clause set; all
			   // other types keep the base classification.
			   if (this.GridColumn.ColumnType == typeof(DateTimeOffset) || this.GridColumn.ColumnType == typeof(DateTimeOffset?))
			   {			   
				   return FilterColumnClauseClass.DateTime;
			   }
			   return base.ClauseClass;
		   }
	   }
    }
}
