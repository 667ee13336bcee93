using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using Integriti.Aspects;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Util;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines a dynamic (runtime) property on <see cref="CustomItemInstance"/>, corresponding to a <see cref="CustomItemField"/> instance on the configured <see cref="CustomItemDefinition"/>.
    /// </summary>
    public class CustomItemFieldDescriptor : DBObjectPropertyDescriptor
    {
        /// <summary>
        /// The field for which this property operates.
        /// </summary>
        private CustomItemField mCustomItemField;


        /// <summary>
        /// Initialises a new instance of the <see cref="CustomItemFieldDescriptor"/> class.
        /// </summary>
        public CustomItemFieldDescriptor(CustomItemField property, Attribute[] attributes) : 
            base(property.QueryName, attributes, typeof(CustomItemInstance),  CustomFieldTypeInfo.ByFieldType[property.FieldType].ClrType)
        {
            // The descriptor is named by QueryName, but values are read and written through
            // KeyName.
            mCustomItemField = property;
        }

        /// <summary>
        /// Factory to create a <see cref="CustomItemFieldDescriptor"/> out of a <see cref="CustomItemField"/> definition.
        /// </summary>
        public static CustomItemFieldDescriptor Create(CustomItemField cf)
        {
            List<Attribute> attributes = new List<Attribute>();

            // A blank display name makes the field non-browsable and adds no DisplayNameAttribute.
            // The base constructor then leaves Visibility at default(VisLevel).
            bool hasDisplayName = !string.IsNullOrWhiteSpace(cf.DisplayName);

            attributes.Add(new BrowsableAttribute(hasDisplayName));

            // The CategoryAttribute is added only for a non-blank category, so grouping falls back
            // to the grid's default.
            if (!string.IsNullOrWhiteSpace(cf.Category))
                attributes.Add(new CategoryAttribute(cf.Category));

            if (hasDisplayName)
                attributes.Add(new DisplayNameAttribute(cf.DisplayName));

            if (cf.AutoExpandCategory)
                attributes.Add(new VisibilityAttribute(VisLevel.Default_WithAutoExpand));

            return new CustomItemFieldDescriptor(cf, attributes.ToArray());
        }

        #region Overrides of PropertyDescriptor

        /// <summary>
        /// When overridden in a derived class, returns whether resetting an object changes its value.
        /// </summary>
        /// <returns>
        /// We always return false.
        /// </returns>
        /// <param name="component">The component to test for reset capability. </param>
        public override bool CanResetValue(object component)
        {
            return false;
        }


        /// <summary>
        /// Gets the type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType
        {
            get { return typeof(CustomItemInstance); }
        }


        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <returns>
        /// The value of the property described by this instance, of the object, component.
        /// </returns>
        /// <param name="component">The component with the property for which to retrieve the value.</param>
        public override object GetValue(object component)
        {
            // The direct cast throws InvalidCastException for any component that is not a
            // CustomItemInstance.
            return ((CustomItemInstance)component)[mCustomItemField.KeyName];
        }


        /// <summary>
        /// Gets a value indicating whether this property is read-only.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }


        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        public override Type PropertyType
        {
            // The type is looked up on each call, so it reflects the field's current FieldType. A
            // FieldType missing from CustomFieldTypeInfo.All throws KeyNotFoundException here and
            // in the constructor.
            get { return CustomFieldTypeInfo.ByFieldType[mCustomItemField.FieldType].ClrType; }
        }


        /// <summary>
        /// Resets the value of a property in the <see cref="CustomItemInstance"/> to the default value.
        /// </summary>
        /// <param name="component"><see cref="CustomItemInstance"/> to be set to the default value.</param>
        public override void ResetValue(object component)
        {
            // The as-cast makes a reset on any other component type a no-op. GetValue and SetValue
            // cast directly and throw instead.
            CustomItemInstance cii = component as CustomItemInstance;
            if (cii == null)
                return;

            // Resetting writes the field definition's DefaultValue, even though CanResetValue
            // reports false.
            cii[mCustomItemField.KeyName] = mCustomItemField.DefaultValue;
        }

        
        /// <summary>
        /// Sets the value of the property on the specified instance of <see cref="CustomItemInstance"/>.
        /// </summary>
        /// <param name="component"><see cref="CustomItemInstance"/> for which the property is set.</param>
        /// <param name="value">Value to which the property is set.</param>
        public override void SetValue(object component, object value)
        {
            ((CustomItemInstance)component)[mCustomItemField.KeyName] = value;
        }


        /// <summary>
        /// Gets a value indicating whether the value stored in the property, for a given object, must be persisted.
        /// </summary>
        /// <returns>
        /// Always true.
        /// </returns>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        public override bool ShouldSerializeValue(object component)
        {
            // Always true, so every custom field value counts as needing persistence, unlike the
            // base descriptor.
            return true;
        }
        #endregion
    }
}

namespace Integriti.Aspects
{
    /// <summary>
    /// Mapping for CustomItemField custom field types.
    /// </summary>
    internal class CustomFieldTypeInfo
    {
        /// <summary>
        /// CustomItemFieldType stored in <see cref="CustomItemField.FieldType"/>.
        /// </summary>
        public CustomItemFieldType FieldType;

        /// <summary>
        /// The SQL type used to store <see cref="CustomItemInstanceField"/> values.
        /// </summary>
        public string SqlType;

        /// <summary>
        /// The System type used to store <see cref="CustomItemInstanceField"/> values.
        /// </summary>
        public Type ClrType;

        /// <summary>
        /// The place-holders used to construct StoredProcedure SQL.
        /// </summary>
        public string Prefix, ColumnType;


        /// <summary>
        /// Initialises a new instance of the <see cref="CustomFieldTypeInfo"/> class.
        /// </summary>
        public CustomFieldTypeInfo(CustomItemFieldType cI_Type, string jstp, Type systemType, string dbType, string csfix)
        {
            // The argument order differs from the field names: jstp becomes Prefix, dbType becomes
            // SqlType and csfix becomes ColumnType. For example, the Integer entry has Prefix "i",
            // SqlType "integer" and ColumnType "integer".
            FieldType = cI_Type;
            Prefix = jstp;
            ClrType = systemType;
            SqlType = dbType;
            ColumnType = csfix;
        }


        /// <summary>
        /// The CustomItemField type mapping.
        /// </summary>
        public static List<CustomFieldTypeInfo>  All = new List<CustomFieldTypeInfo>
        {
            new CustomFieldTypeInfo(CustomItemFieldType.Text, "s", typeof(String), "nvarchar(2000)", "text"),
            new CustomFieldTypeInfo(CustomItemFieldType.Integer, "i", typeof(int), "integer", "integer"),
            new CustomFieldTypeInfo(CustomItemFieldType.Decimal, "f", typeof(Double), "float", "decimal"),
            new CustomFieldTypeInfo(CustomItemFieldType.DateTime, "d", typeof(DateTime), "DateTime2", "timestamp"),
            new CustomFieldTypeInfo(CustomItemFieldType.Boolean, "b", typeof(Boolean), "bit", "boolean"),
        };

        
        /// <summary>
        /// ToDictionary throws on a duplicate key when the type initialises. Every entry in All
        /// must therefore have a unique FieldType and a unique Prefix. For example, ByPrefix["d"]
        /// gives the DateTime entry, whose ClrType is DateTime and whose SqlType is DateTime2.
        /// </summary>
        public static Dictionary<CustomItemFieldType, CustomFieldTypeInfo> ByFieldType = All.ToDictionary(x => x.FieldType);
        public static Dictionary<string, CustomFieldTypeInfo> ByPrefix = All.ToDictionary(x => x.Prefix);
    }
}
