/*
 * Holds report results as a list that takes its columns from a fixed result type rather than from
 * the items, so binding sees the same fields even when the list is empty. Like
 * IRReportsBindingSource, it adds UTC and Local DateTime columns after each DateTimeOffset
 * property. As a designer component it names its site and supplies display names.
 * GetFieldDisplayName resolves dotted field paths through GetPropertyDescriptor, which understands
 * the UTC and Local suffixes, and it blanks fields marked hidden.
 */
using DevExpress.Data;
using DevExpress.XtraReports.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Reports
{
    public class ReportsTypedList : ArrayList, ITypedList, IComponent, IDisposable, IDisplayNameProvider
    {
        Type reportResultDataType;
        /// <summary>
        /// Copies the items one by one into a list sized to the collection's count; a null
        /// collection throws when Count is read.
        /// </summary>
        public ReportsTypedList(Type type, ICollection collection) : base(collection.Count)
        {
            foreach (var item in collection)
                Add(item);
            reportResultDataType = type;
        }


        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {

            // Columns come from reportResultDataType with the list accessors applied, never from
            // the stored items.
            var origCollection = ListBindingHelper.GetListItemProperties(reportResultDataType, listAccessors);

            var output = new List<PropertyDescriptor>();

            foreach (var item in origCollection.Cast<PropertyDescriptor>())
            {
                output.Add(item);

                // Plain and nullable DateTimeOffset both get a UTC and a Local column right after
                // the original.
                if (typeof(DateTimeOffset?).IsAssignableFrom(item.PropertyType))
                {
                    output.Add(new UtcPropertyDescriptor(item));
                    output.Add(new LocalPropertyDescriptor(item));
                }
            }

            return new PropertyDescriptorCollection(output.ToArray());

        }

        /// <summary>
        /// Read-only wrapper that takes its attributes from the wrapped descriptor and forwards
        /// component type, reset and serialization checks to it.
        /// </summary>
        private abstract class TypedPropertyDescriptorWrapper : PropertyDescriptor
        {
            protected PropertyDescriptor InnerDescriptor;
            public TypedPropertyDescriptorWrapper(PropertyDescriptor origProp) : base(origProp)
            {
                InnerDescriptor = origProp;
            }

            public override Type ComponentType => InnerDescriptor.ComponentType;

            public override bool CanResetValue(object component)
            {
                return InnerDescriptor.CanResetValue(component);
            }

            public override bool IsReadOnly => true;

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return InnerDescriptor.ShouldSerializeValue(component);
            }
        }

        private class UtcPropertyDescriptor : TypedPropertyDescriptorWrapper
        {
            public UtcPropertyDescriptor(PropertyDescriptor origProp) : base(origProp)
            {
            }

            public override string Name => base.Name + "UTC";
            public override string DisplayName => string.IsNullOrWhiteSpace(base.DisplayName) ? base.DisplayName : (base.DisplayName + " UTC");
            /// <summary>
            /// Reads through the wrapped descriptor each time; null or non-DateTimeOffset values
            /// become DateTime.MinValue.
            /// </summary>
            public override object GetValue(object component)
            {
                var obj = InnerDescriptor.GetValue(component);
                if (obj is DateTimeOffset x)
                    return x.UtcDateTime;
                return DateTime.MinValue;
            }
            public override Type PropertyType => typeof(DateTime);
        }
        private class LocalPropertyDescriptor : TypedPropertyDescriptorWrapper
        {

            public LocalPropertyDescriptor(PropertyDescriptor origProp) : base(origProp)
            {
            }

            public override string Name => base.Name + "Local";
            public override string DisplayName => string.IsNullOrWhiteSpace(base.DisplayName) ? base.DisplayName : (base.DisplayName + " Local");

            public override object GetValue(object component)
            {
                var obj = InnerDescriptor.GetValue(component);
                // Converted to the time zone of the running machine.
                if (obj is DateTimeOffset x)
                    return x.LocalDateTime;
                return DateTime.MinValue;
            }
            public override Type PropertyType => typeof(DateTime);
        }
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return ListBindingHelper.GetListName(reportResultDataType, listAccessors);
        }

        public event EventHandler Disposed;

        ISite site;

        /// <summary>
        /// Each new site is renamed to Report_Results, replacing whatever name the container gave
        /// it; assigning null only clears the field.
        /// </summary>
        public ISite Site { get => site; set { site = value; SetSiteName(); } }

        void SetSiteName()
        {
            if (site != null)
                site.Name = "Report_Results";
        }

        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            // Returns TS.Translate applied to the fixed text Report Results.
            return TS.Translate("Report Results");
        }

        /// <summary>
        /// An empty path yields an empty string and an unresolved path yields its last segment, so
        /// unknown fields still show something; an empty result marks the field as hidden.
        /// </summary>
        string IDisplayNameProvider.GetFieldDisplayName(string[] path)
        {
            if (!path.Any())
                return string.Empty;

            var pathStr = string.Join(".", path);

            // The joined path, such as Parent.TimeUTC, is resolved one segment at a time starting
            // from the result type.
            var prop = GetPropertyDescriptor(reportResultDataType, pathStr);

            if (prop == null)
                return path.Last();

            if (AttributeHelper.GetFirstCustomAttribute<VisibilityAttribute>(prop.Attributes) is VisibilityAttribute visAttr && visAttr.Level == VisLevel.Hidden)
                return "";

            if (typeof(DBObject).IsAssignableFrom(prop.ComponentType))
            {
                //disable showing all the internal properties of a DBObject like RowVersionId... only show the display name of the object
                if (string.IsNullOrWhiteSpace(AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(prop.Attributes)?.DisplayName))
                    return "";
            }



            return prop.DisplayName;
        }
        /// <summary>
        /// Walks a dotted path from type and returns the descriptor of the last segment, or null if
        /// any segment cannot be found. A segment that fails direct lookup but ends in UTC or Local
        /// is looked up without the suffix. It comes back as a DynamicPropertyDescriptor with the
        /// original's name, type and attributes, plus " (UTC)" or " (Local)" on its display name;
        /// its PropertyType stays the original type.
        /// </summary>
        public static PropertyDescriptor GetPropertyDescriptor(Type type, string property)
        {
            var pathComponents = property.Split('.');

            PropertyDescriptor dpd = null;


            foreach (var pathComponent in pathComponents)
            {

                dpd = TypeDescriptor.GetProperties(type)[pathComponent];

                if (dpd == null)
                {
                    // Direct lookup runs first, so a real property whose name ends in UTC wins
                    // over suffix stripping; for TimeUTC the lookup retries with Time.
                    if (pathComponent.EndsWith("UTC"))
                    {
                        dpd = TypeDescriptor.GetProperties(type)[pathComponent.Substring(0, pathComponent.Length - "UTC".Length)];
                        if (dpd == null)
                            return null;
                        else
                        {
                            dpd = new DynamicPropertyDescriptor(dpd.Name, dpd.PropertyType, dpd.Attributes.OfType<Attribute>().ToArray());

                            ((DynamicPropertyDescriptor)dpd).UpdateDisplayName(dpd.DisplayName + " (UTC)");
                        }
                    }
                    else if (pathComponent.EndsWith("Local"))
                    {
                        dpd = TypeDescriptor.GetProperties(type)[pathComponent.Substring(0, pathComponent.Length - "Local".Length)];
                        if (dpd == null)
                            return null;
                        else
                        {
                            dpd = new DynamicPropertyDescriptor(dpd.Name, dpd.PropertyType, dpd.Attributes.OfType<Attribute>().ToArray());

                            ((DynamicPropertyDescriptor)dpd).UpdateDisplayName(dpd.DisplayName + " (Local)");
                        }
                    }
                    else
                        return null;
                }

                // The next segment is searched on this property's type. When IsGenericList reports
                // a generic list, its first generic argument is used instead, so Orders.Total
                // resolves Total on the item type.
                type = dpd.PropertyType;

                if (type.IsGenericList())
                    type = type.GetGenericArguments()[0];
            }

            return dpd;
        }

        /// <summary>
        /// Only raises Disposed; the items stay in the list.
        /// </summary>
        public void Dispose()
        {
            Disposed?.Invoke(this, new EventArgs());
        }
    }
}
