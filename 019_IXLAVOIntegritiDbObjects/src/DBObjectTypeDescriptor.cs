/*
 * Plugs a custom TypeDescriptionProvider into the System.ComponentModel type descriptor system so
 * that property lookups for DBObject types return the cached DBObjectTypeInfo descriptors. The
 * provider wraps the default DBObject provider and builds a DBObjectTypeDescriptor for the
 * instance's runtime type. For CustomItemInstance it wraps that descriptor again in a
 * CustomItemTypeDescriptor, using the static custom item definitions last passed to
 * UpdateCustomItemDefinitions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public class DBObjectTypeDescriptor : CustomTypeDescriptor
    {
        public DBObjectTypeDescriptor(Type type, ICustomTypeDescriptor defaultTypeDescriptor)
            : base(defaultTypeDescriptor)
        {
            Type = type;
        }

        public Type Type { get; private set; }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attributes filter is ignored, so every cached property descriptor of the type is
            // returned.
            var props = DBObjectTypeInfo.Get(Type).Properties.ToArray();

            return new PropertyDescriptorCollection(props);
        }
        public override PropertyDescriptorCollection GetProperties()
        {
            return this.GetProperties(null);
        }
    }

    public class DBObjectPropertyDescriptorProvider : TypeDescriptionProvider
    {
        public DBObjectPropertyDescriptorProvider()
        {
           _defaultProvider = TypeDescriptor.GetProvider(typeof(DBObject));
        }

        private TypeDescriptionProvider _defaultProvider;

        static Dictionary<Guid, CustomItemDefinition> _customItemDefs = new Dictionary<Guid, CustomItemDefinition>();
        static List<CustomItemField> _customItemFields = new List<CustomItemField>();
        internal static IEnumerable<CustomItemField> CustomItemFields => _customItemFields;

        public static void UpdateCustomItemDefinitions(IEnumerable<CustomItemDefinition> defs)
        {
            // Both statics are replaced with new collections rather than edited in place;
            // ToDictionary throws if two definitions share an ID.
            _customItemDefs = defs.ToDictionary(c => c.ID);
            _customItemFields = defs.SelectMany(c => c.Fields).ToList();

        }
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The instance's runtime type takes precedence over objectType, so a subclass instance
            // gets its own property set.
            var inner = new DBObjectTypeDescriptor(instance != null ? instance.GetType() : objectType, _defaultProvider.GetTypeDescriptor(objectType, instance));

            if (objectType == typeof(CustomItemInstance))
            {
                var custInst = instance as CustomItemInstance;
                if (custInst?.CustomType != null)
                {
                    // The indexer throws KeyNotFoundException if the instance's custom type ID is
                    // not among the last definitions supplied.
                    return new CustomItemTypeDescriptor(_customItemDefs[custInst.CustomType.ID].Fields, inner);
                }
                else
                {
                    // With no instance or no custom type, the fields of every known definition are
                    // exposed.
                    return new CustomItemTypeDescriptor(_customItemFields, inner);
                }

            }
            return inner;
        }
    }
}
