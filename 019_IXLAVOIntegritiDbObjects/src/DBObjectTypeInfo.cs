/*
 * Caches per-type metadata for DBObject types: display names, audit flag, ORM and entity info, and
 * a name-keyed map of property descriptors built from public non-hidden properties. The static
 * constructor primes the cache for DBObject types in the domain assembly that carry the ORM
 * TableAttribute. UpdateCustomFields and UpdateCustomItemDefs rebuild the descriptor maps of
 * cached types by adding generated custom-field or custom-item descriptors. UpdateCustomFields
 * also refreshes static lookups between custom field keys and IDs. Shared dictionaries are
 * replaced whole rather than edited in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using ORMTypeInfo = IXLAVO.ORM.Engine.ORMTypeInfo;

namespace IXLAVO.Integriti.DbObjects
{
    public class DBObjectTypeInfo 
    {
        /// <summary>
        /// Read without locking; only Get writes it, inside _typesLock, by swapping in a copy.
        /// </summary>
        static Dictionary<Type, DBObjectTypeInfo> _types = new Dictionary<Type, DBObjectTypeInfo>();
        static object _typesLock = new object();
        /// <summary>
        /// These three lookups are rebuilt together by UpdateCustomFields and start empty.
        /// </summary>
        static Dictionary<string, int> _customFieldIdMap = new Dictionary<string, int>();
        static Dictionary<int, string> _customFieldNameMap = new Dictionary<int, string>();
        static Dictionary<int, CustomFieldDefinition> _customFieldDefs = new Dictionary<int, CustomFieldDefinition>();

        /// <summary>
        ///     Maps CustomField Keys (Strings) to their corresponding IDs
        /// </summary>
        public static Dictionary<string, int> CustomFieldKeyMap => _customFieldIdMap;

        /// <summary>
        ///     Maps CustomField IDS to their corresponding Key (string)s
        /// </summary>
        public static Dictionary<int, string> CustomFieldIdMap => _customFieldNameMap;

        static DBObjectTypeInfo()
        {
            var typesToCache = typeof(DomainAssemblyIdentifier).Assembly.GetTypes()
                .Where(t => typeof(DBObject).IsAssignableFrom(t) && Attribute.IsDefined(t, typeof(IXLAVO.ORM.Mapping.TableAttribute)));

            foreach (var t in typesToCache)
            {
                try
                {
                    // The empty list resets the type to its reflected properties only; any
                    // exception while caching one type is swallowed so the remaining types are
                    // still cached.
                    DBObjectTypeInfo.Get(t).UpdateCustomFieldDescriptors(new List<CustomFieldDefinition>());
                }
                catch
                {
                }
            }
        }

        public static DBObjectTypeInfo Get(Type type)
        {
            DBObjectTypeInfo result;

            if (_types.TryGetValue(type, out result)) return result;

            lock (_typesLock)
            {
                // The type is checked again under the lock because another thread may have added
                // it after the unlocked check.
                if (_types.TryGetValue(type, out result)) return result;
                result = new DBObjectTypeInfo(type);
                // A copy is built and then swapped in, so a dictionary already obtained by an
                // unlocked reader is never modified.
                var types = new Dictionary<Type, DBObjectTypeInfo>(_types);
                types.Add(type, result);
                _types = types;
                return result;
            }
        }

        public static void UpdateCustomItemDefs(List<CustomItemDefinition> defs)
        {
            DBObjectPropertyDescriptorProvider.UpdateCustomItemDefinitions(defs);

            // Uses the indexer, so CustomItemInstance must already be cached by Get or the static
            // constructor, or KeyNotFoundException is thrown.
            _types[typeof(CustomItemInstance)].UpdateCustomItemDefinitions(defs);
        }

        public static void UpdateCustomFields(List<CustomFieldDefinition> customFields)
        {
            // Only types cached so far are updated; a type first cached later starts with its
            // reflected properties only.
            foreach (var dboTypeInfo in _types.Values)
            {
                dboTypeInfo.UpdateCustomFieldDescriptors(customFields);
            }

            var map = new Dictionary<string, int>();
            var reverseMap = new Dictionary<int, string>();

            foreach (var c in customFields)
            {
                // For a repeated key the first definition's ID wins, while a repeated ID makes the
                // reverse map's Add, and later ToDictionary, throw.
                if (!map.ContainsKey(c.KeyIdentifier))
                {
                    map.Add(c.KeyIdentifier, c.ID); //IDs are the best way to uniquely identify a custom field/assoc assoc specific field and differentiate them.
                }
                reverseMap.Add(c.ID, c.KeyIdentifier);
            }

            _customFieldIdMap = map;
            _customFieldNameMap = reverseMap;
            _customFieldDefs = customFields.ToDictionary(c=>c.ID);
        }

        public static bool TryGetCustomFieldId(string propertyName, out int definitionId)
        {
            //convert propertyName into an id if it uses the key syntax
            if (!int.TryParse(propertyName, out definitionId))
            {
                // A numeric name such as "42" returns true with ID 42 without checking that the ID
                // exists; other names, including null as "", are looked up in the key map.
                return CustomFieldKeyMap.TryGetValue(propertyName ?? "", out definitionId);
            }
            return true;
        }
        /// <summary>
        ///     Tries to get the field definition by either the key or id
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static CustomFieldDefinition GetCachedCustomFieldDefinition(string propertyName)
        {
            var inputName = propertyName;
            //convert propertyName into an id if it uses the key syntax
            if (!int.TryParse(propertyName, out int definitionId))
            {
                // An unknown key leaves definitionId at 0, so the lookup below falls back to ID 0.
                CustomFieldKeyMap.TryGetValue(inputName ?? "", out definitionId);
            }

            if (_customFieldDefs.TryGetValue(definitionId, out var cid))
            {
                return cid;
            }

            return null;
        }

        /// <summary>
        ///     Tries to get the field definition by its id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static CustomFieldDefinition GetCachedCustomFieldDefinition(int id)
        {
            if (_customFieldDefs.TryGetValue(id, out var cid))
            {
                return cid;
            }

            return null;
        }


        public static DBObjectTypeInfo Get(string typeName)
        {
            var ormInfo = ORMTypeInfo.Get(typeName);
            // Returns null when the ORM has no type registered under that name.
            return ormInfo != null ? Get(ormInfo.Type) : null;
        }

        public Type Type { get; private set; }

        public VisLevel Visibility { get; private set; }

        public bool IsAudited { get; private set; }

        public string DisplayName { get; private set; }

        public string PluralDisplayName { get; private set; }

        public ORMTypeInfo ORMTypeInfo { get; private set; }

        public EntityManager.Entry EntityInfo { get; private set; }

        /// <summary>
        /// Current descriptors, including generated custom ones; the second map holds only the
        /// reflected properties and is the base every custom field rebuild starts from.
        /// </summary>
        Dictionary<string, DBObjectPropertyDescriptor> _propertyDescriptors = new Dictionary<string, DBObjectPropertyDescriptor>();
        Dictionary<string, DBObjectPropertyDescriptor> _orignialPropertyDescriptors = new Dictionary<string, DBObjectPropertyDescriptor>();

        public IEnumerable<DBObjectPropertyDescriptor> Properties => _propertyDescriptors.Values;

        public DBObjectPropertyDescriptor GetPropertyDescriptor(string propertyName)
        {
            var inputName = propertyName;
            //convert propertyName into an id if it uses the key syntax
            if (Int32.TryParse(propertyName, out int definitionId))
            {
                // A numeric name is translated to its key; an unknown ID sets inputName to null,
                // which makes the method return null.
                CustomFieldIdMap.TryGetValue(definitionId, out inputName);
            }

            if (inputName != null && _propertyDescriptors.TryGetValue(inputName, out var pd))
            {
                return pd;
            }

            return null;
        }

        public DBObjectTypeInfo(Type type)
        {
            Type = type;

            GetAuditVisibility();

            GetTypeDisplayNames();

            ORMTypeInfo = ORMTypeInfo.Get(Type);

            EntityInfo = EntityManager.GetEntityInfo(Type);

            CachePropertyDescriptors();
        }

        void GetAuditVisibility()
        {
            var auditAttr = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(Type, true);

            IsAudited = auditAttr?.Enabled ?? false;
        }

        void GetTypeDisplayNames()
        {
            var displayAttr = AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(Type, false);

            var displayName = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(Type, false);

            // Precedence is EntityDisplayNameAttribute, then DisplayNameAttribute for both
            // singular and plural, then the bare type name.
            if (displayAttr != null)
            {
                DisplayName = displayAttr.DisplayName;
                PluralDisplayName = displayAttr.PluralName;
                return;
            }

            if (displayName != null)
            {
                DisplayName = displayName.DisplayName;
                PluralDisplayName = displayName.DisplayName;
                return;
            }

            DisplayName = Type.Name;
            PluralDisplayName = Type.Name;
        }

        void CachePropertyDescriptors()
        {
            foreach (var propInfo in ReflectionHelper.GetNonHiddenPropertyInfos(Type, BindingFlags.Instance | BindingFlags.Public))
            {
                // Indexers are skipped because a property descriptor cannot supply index
                // arguments.
                if (propInfo.GetIndexParameters().Length != 0)
                {
                    continue;
                }

                var descriptor = new DBObjectPropertyDescriptor(ORMTypeInfo, propInfo);

                // Dictionary.Add throws if two reflected properties share a name.
                _propertyDescriptors.Add(propInfo.Name, descriptor);
                _orignialPropertyDescriptors.Add(propInfo.Name, descriptor);
            }
        }

        /// <summary>
        /// Filled lazily on the first GetDerivedProperties call and reused afterwards.
        /// </summary>
        List<Type> _derivedTypes = null;
        public IEnumerable<DBObjectPropertyDescriptor> GetDerivedProperties()
        {
            // Concrete types yield an empty list.
            if (!this.Type.IsAbstract)
            {
                return new List<DBObjectPropertyDescriptor>();
            }

            if (_derivedTypes == null)
            {
                _derivedTypes = ReflectionHelper.GetDerivedTypes(this.Type);
            }

            HashSet<DBObjectPropertyDescriptor> pds = new HashSet<DBObjectPropertyDescriptor>();

            foreach (var type in _derivedTypes)
            {
                foreach (var pd in DBObjectTypeInfo.Get(type).Properties)
                {
                    // Properties declared on this abstract type itself are excluded, and the
                    // HashSet drops repeats of equal descriptors across derived types.
                    if (!pd.ComponentType.Equals(this.Type))
                    {
                        pds.Add(pd);
                    }
                }
            }
            return pds;
        }

        public void UpdateCustomItemDefinitions(List<CustomItemDefinition> defs)
        {

            // Custom item descriptors from the previous call are dropped, while reflected and
            // custom field descriptors are kept.
            var propertyDescriptors = _propertyDescriptors.Where(ls => !(ls.Value is CustomItemFieldDescriptor)).ToDictionary(ls => ls.Key, ls => ls.Value);

            // Create a new dictionary with our descriptors
            var newDescriptors = new Dictionary<string, DBObjectPropertyDescriptor>();
            foreach (var field in defs.SelectMany(s => s.Fields))
            {
                // A field whose name clashes with an existing property or an earlier field is
                // logged and skipped, so the first one wins.
                if (propertyDescriptors.ContainsKey(field.QueryName) || newDescriptors.ContainsKey(field.QueryName))
                {
                    Log.Write(LogLevel.WARNING, "Non unique Custom Item field key! - {0} ({1}) is the field keyNanme.  You must rename one of the fields", field.QueryName, field.DisplayName);
                    continue;
                }

                newDescriptors.Add(field.QueryName, CustomItemFieldDescriptor.Create(field));
            }

            // Now convert all of the remaining descriptors.
            foreach (var descriptor in propertyDescriptors)
            {
                // Cannot collide, because every custom item key added above was checked against
                // these keys.
                newDescriptors.Add(descriptor.Key, descriptor.Value);
            }

            _propertyDescriptors = newDescriptors;
        }

        public void UpdateCustomFieldDescriptors(List<CustomFieldDefinition> customFields)
        {
            // Create a new dictionary with our descriptors
            var newDescriptors = new Dictionary<string, DBObjectPropertyDescriptor>(_orignialPropertyDescriptors);

            //the DBObject has a custom field accessor property.
            if (_orignialPropertyDescriptors.TryGetValue(nameof(ICustomFieldProvidor.CustomFieldAccessor), out var customFieldAccessorDescriptor))
            {
               
                // Only types exposing a CustomFieldAccessor property get custom fields. Only
                // definitions whose entity type is assignable from this type and whose key is not
                // blank are used.
                foreach (var propDescriptor in CustomFieldDescriptorFactory.MakePropertyDescriptors(Type, customFieldAccessorDescriptor,
                    customFields.Where(cf => cf.EntityType != null && cf.EntityType.IsAssignableFrom(Type) && !string.IsNullOrWhiteSpace(cf.KeyIdentifier))))
                {
                    // Add throws if a generated descriptor's name matches an existing property
                    // name.
                    newDescriptors.Add(propDescriptor.Name, propDescriptor);
                }
            }

            _propertyDescriptors = newDescriptors;
        }




    }
}
