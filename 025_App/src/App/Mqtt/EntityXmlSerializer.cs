/*
 * Converts database objects to and from XML by extending the base DBObject serializer. When
 * writing, entities are emitted as elements named after their type. Each carries only a partition
 * attribute (controller or global) and an address attribute in place of the base layout. Custom
 * field values are then appended as child elements named by each definition's key identifier. When
 * reading, the same attributes are combined through EntityManager.GetNaturalKey into an identity
 * that the object getter resolves, so writing and reading must agree on these attribute names. A
 * static set of type names, built once from Actor, EntityState, their derived types and three
 * status types, stops properties of those types from being deserialized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.XML;
using IXLAVO.Util;

namespace App.Mqtt
{
    public class EntityXmlSerializer : DBObjectXMLSerializer
    {
        /// <summary>
        /// Names of property target types that IsPropertyDeserializable rejects. Matching is by
        /// simple type name, so a same-named type in another namespace is rejected as well.
        /// </summary>
        static readonly HashSet<string> m_doNotImportTypes;

        /// <summary>
        /// Runs once before first use. Derived types are gathered through ReflectionHelper, so
        /// every subclass of Actor or EntityState that it finds is added alongside the base type.
        /// </summary>
        static EntityXmlSerializer()
        {
            m_doNotImportTypes = new HashSet<string>();
            m_doNotImportTypes.Add(typeof (Actor).Name);
            foreach (var derivedType in ReflectionHelper.GetDerivedTypes(typeof(Actor))) { m_doNotImportTypes.Add(derivedType.Name); }
            m_doNotImportTypes.Add(typeof (EntityState).Name);
            foreach (var derivedType in ReflectionHelper.GetDerivedTypes(typeof(EntityState))) { m_doNotImportTypes.Add(derivedType.Name); }
            m_doNotImportTypes.Add(typeof (IntegratedDeviceState).Name);
            m_doNotImportTypes.Add(typeof (ScheduledTaskStatus).Name);
            m_doNotImportTypes.Add(typeof (CommunicationServiceStatus).Name);
        }


        public EntityXmlSerializer(IDBObjectGetter getter)
            : base(getter)
        { }

        /// <summary>
        /// Non-entities keep the base element and only gain custom field children. Entities get a
        /// new element holding only identity attributes: a controller partition for controller
        /// entities, otherwise a global partition for global entities, then the address. An entity
        /// that is neither gets only the address.
        /// </summary>
        protected override XElement CreateElementForObject(DBObject dbObject)
        {
            var entity = dbObject as Entity;
            if (entity == null)
            {
                var element = base.CreateElementForObject(dbObject);
                AppendCustomFieldValues(element, dbObject as ICustomFieldProvidor);
                return element;
            }
            var retVal = new XElement(entity.GetType().Name);
            if (entity is IControllerEntity)
            {
                retVal.Add(new XAttribute(ResourceStrings.GetString(11507), NaturalKey.GetPartition(entity.ID)));
            } else if (entity is GlobalEntity)
            {
                var globalEntity = (entity as GlobalEntity);   
                retVal.Add(new XAttribute(ResourceStrings.GetString(11532), NaturalKey.GetPartition(globalEntity.ID)));
            }
            retVal.Add(new XAttribute(ResourceStrings.GetString(10972), entity.Address));
            AppendCustomFieldValues(retVal, dbObject as ICustomFieldProvidor);
            return retVal;
        }

        /// <summary>
        /// Skips values that are null, whose definition is not in the cache, whose definition has
        /// no key identifier, or for which CreateCustomFieldElement returns null. An override can
        /// therefore drop a field by returning null.
        /// </summary>
        private void AppendCustomFieldValues(XElement objElement, ICustomFieldProvidor customFieldProvidor)
        {
            if (customFieldProvidor == null || customFieldProvidor.CustomFieldValues.Count == 0) { return; }
            foreach (var customFieldValue in customFieldProvidor.CustomFieldValues)
            {
                var definition = DBObjectTypeInfo.GetCachedCustomFieldDefinition(customFieldValue.FieldDefinitionID);
                if (customFieldValue.Value == null || definition == null) { continue; }
                if (string.IsNullOrWhiteSpace(definition.KeyIdentifier)) { continue; }
                var xCustomFieldValue = CreateCustomFieldElement(definition.KeyIdentifier, customFieldValue);
                if (xCustomFieldValue == null) { continue; }
                objElement.Add(xCustomFieldValue);
            }
        }

        /// <summary>
        /// The value text comes from the base ConvertToString. The key identifier is used directly
        /// as the element name, so it must be a valid XML name or XElement throws.
        /// </summary>
        protected virtual XElement CreateCustomFieldElement(string keyIdentifier, CustomFieldValue customFieldValue)
        {
            return new XElement(keyIdentifier) { Value = ConvertToString(customFieldValue.Value) };
        }

        /// <summary>
        /// For users, home access levels and characteristics are written in full rather than as
        /// references. CustomFieldValues is not written as a property for custom field providers,
        /// because AppendCustomFieldValues emits those values separately.
        /// </summary>
        protected override bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
        {
            if (dbObject is User)
            {
                if (property.Name == "HomeAccessLevels" || property.Name == "Characteristics")
                {
                    isReference = false;
                }
            }
            if (dbObject is ICustomFieldProvidor)
            {
                if (property.Name == "CustomFieldValues")
                {
                    return false;
                }
            }
            return base.ShouldSerializeProperty(dbObject, property, ref isReference);
        }

        /// <summary>
        /// The local checks run first, so the base rules can only narrow the result further and
        /// cannot re-enable a property rejected here.
        /// </summary>
        protected override bool ShouldDeserializeProperty(DBObject dbObject, ORMPropertyInfo propInfo)
        {
            if (!IsPropertyDeserializable(dbObject, propInfo))
                return false;
            return base.ShouldDeserializeProperty(dbObject, propInfo);
        }


        /// <summary>
        /// Rejects primary keys, an entity's natural key components, and properties whose target
        /// type is in the do-not-import set. It also rejects one named property for entities and
        /// one for AbstractIntegritiObject. Everything else passes.
        /// </summary>
        public static bool IsPropertyDeserializable(DBObject dbObject, ORMPropertyInfo orm)
        {
            if (orm.IsPrimaryKey || IsNaturalKeyPropertyForEntity(dbObject, orm))
                return false;

            if (m_doNotImportTypes.Contains(orm.TargetType.Name)) { return false; }
            
            if ((dbObject is Entity))
            {
                if (orm.PropertyName == ResourceStrings.GetString(11620)) { return false; }
            }

            if ((dbObject is AbstractIntegritiObject))
            {
                if (orm.PropertyName == ResourceStrings.GetString(11655)) { return false; }
            }

            return true;
        }

        /// <summary>
        /// A reference to an entity becomes a fixed-name element with the type name as an
        /// attribute, plus the same partition and address attributes as CreateElementForObject.
        /// DeserializeObjectReference and ReadObjectIdentity read these back.
        /// </summary>
        protected override XElement CreateElementForReference(DBObject dbObject)
        {
            var entity = dbObject as Entity;
            if (entity == null)
            {
                return base.CreateElementForReference(dbObject);
            }
            var retVal = new XElement(ResourceStrings.GetString(11680));
            retVal.Add(new XAttribute(ResourceStrings.GetString(11687), entity.GetType().Name));
            if (entity is IControllerEntity)
            {
                retVal.Add(new XAttribute(ResourceStrings.GetString(11507), NaturalKey.GetPartition(entity.ID)));
            } else if (entity is GlobalEntity)
            {
                var globalEntity = entity as GlobalEntity;
                retVal.Add(new XAttribute(ResourceStrings.GetString(11532), NaturalKey.GetPartition(globalEntity.ID)));
            }
            retVal.Add(new XAttribute(ResourceStrings.GetString(10972), entity.Address));
            return retVal;
        }

        /// <summary>
        /// The element name gives the type, mapped through NormalizeTypeName. The two ushort.Parse
        /// calls discard their results, so their only effect is to throw on a partition attribute
        /// that is not a valid ushort.
        /// </summary>
        protected override DBObject CreateDBObject(XmlReader xmlReader)
        {
            var strValue = xmlReader.Name;
            var strControllerPartition = xmlReader.GetAttribute(ResourceStrings.GetString(11507));
            var strPartition = xmlReader.GetAttribute(ResourceStrings.GetString(11532));
            if (strControllerPartition != null) { ushort.Parse(strControllerPartition); }
            if (strPartition != null) { ushort.Parse(strPartition); }
            var typeInfo = ORMTypeInfo.Get(NormalizeTypeName(strValue));
            var identity = ReadObjectIdentity(xmlReader, typeInfo);
            return (DBObject)m_objectGetter.GetObject(typeInfo.Type, identity);
        }

        /// <summary>
        /// Maps one specific type name to another and returns every other name unchanged.
        /// </summary>
        public static string NormalizeTypeName(string typeName)
        {
            return typeName == ResourceStrings.GetString(11696) ? ResourceStrings.GetString(11725) : typeName;
        }

        /// <summary>
        /// An unknown type name causes the whole element to be skipped and null to be returned.
        /// Otherwise the identity is read from attributes while the reader is still on the element.
        /// The reader then moves past the start tag and, for a non-empty element, consumes the end
        /// tag. A controller entity whose Controller is unset gets it filled from the partition of
        /// its identity.
        /// </summary>
        protected override DBObject DeserializeObjectReference(XmlReader xmlReader)
        {
            var strType = xmlReader.GetAttribute(ResourceStrings.GetString(11687));
            var typeInfo = ORMTypeInfo.Get(strType);
            if (typeInfo == null)
            {
                xmlReader.Skip();
                return null;
            }
            
            var identity = ReadObjectIdentity(xmlReader, typeInfo);
            var isEmpty = xmlReader.IsEmptyElement;
            var bRet = xmlReader.Read();
            if(!isEmpty)
                xmlReader.ReadEndElement();
            var retVal = (DBObject)m_objectGetter.GetObject(typeInfo.Type, identity);
            var controller = retVal as IControllerEntity;
            if (controller != null)
            {
                if (controller.Controller == null)
                {
                    // The identity is cast to long here, so this path requires controller entities
                    // to have a long identity.
                    var controllerID = NaturalKey.GetPartition((long)retVal.GetIdentity());
                    controller.Controller = (ControllerBase)m_objectGetter.GetObject(typeof(ControllerBase), controllerID);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true for every property error, whatever the exception.
        /// </summary>
        protected override bool HandlePropertyError(ORMPropertyInfo ormPropInfo, Exception ex)
        {
            return true;
        }

        /// <summary>
        /// For entities, the natural key is built from the global partition, the controller
        /// partition and the address, and a missing partition attribute counts as 0. For example,
        /// an element with only an address attribute yields GetNaturalKey(0, 0, address). Other
        /// types pass the address text to the base ReadIdentity. Non-numeric or out-of-range
        /// partitions throw from ushort.Parse.
        /// </summary>
        public static object ReadObjectIdentity(XmlReader xmlReader, ORMTypeInfo typeInfo)
        {
            var strAddress = xmlReader.GetAttribute(ResourceStrings.GetString(10972));
            if (typeof(Entity).IsAssignableFrom(typeInfo.Type))
            {
                var strControllerPartition = xmlReader.GetAttribute(ResourceStrings.GetString(11507));
                var strPartition = xmlReader.GetAttribute(ResourceStrings.GetString(11532));
                ushort controllerPartition = strControllerPartition == null ? (ushort)0 : ushort.Parse(strControllerPartition);
                return EntityManager.GetNaturalKey(strPartition == null ? (ushort)0 : ushort.Parse(strPartition), controllerPartition, strAddress);
            }
            return ReadIdentity(strAddress, typeInfo);
        }

        /// <summary>
        /// Handles child elements that match a property descriptor rather than an ORM property. It
        /// returns false for unknown names or read-only backing properties. An empty element is
        /// consumed without setting anything, so the current value stays unchanged.
        /// </summary>
        protected override bool HandlePropertyWithNoPropertyInfo(XmlReader xmlReader, DBObject retVal)
        {
            var descriptor = DBObjectTypeInfo.Get(retVal.GetType()).GetPropertyDescriptor(xmlReader.Name);
            if (descriptor == null) { return false; }
            if (descriptor.PropertyInfo != null)
            {
                if (!descriptor.PropertyInfo.CanWrite) { return false; }
            }
            
            object value = null;
            if (xmlReader.IsEmptyElement)
            {
                xmlReader.ReadStartElement();
                return true;
            }
            xmlReader.ReadStartElement();
            value = ReadPropertyValue(xmlReader, descriptor);

            // If reading the value left the reader before the end tag, step once so that
            // ReadEndElement below finds it.
            if (xmlReader.NodeType != XmlNodeType.EndElement)
                xmlReader.Read();

            descriptor.SetValue(retVal, value);
            xmlReader.ReadEndElement();
            return true;
        }

        /// <summary>
        /// Image descriptors are decoded as byte arrays. Simple types are converted from the
        /// current node's text, and anything else goes through the base Deserialize.
        /// </summary>
        protected virtual object ReadPropertyValue(XmlReader xmlReader, DBObjectPropertyDescriptor descriptor)
        {
            if (typeof(ImagePropertyDescriptor).IsAssignableFrom(descriptor.GetType()))
            {
                return ConvertFromString(xmlReader.Value, typeof(byte[]));
            }
            return Misc.IsSimpleType(descriptor.PropertyType) ? ConvertFromString(xmlReader.Value, descriptor.PropertyType) : base.Deserialize(xmlReader);
        }

        /// <summary>
        /// Returns true only for entities, and only for two specific property names, which
        /// IsPropertyDeserializable then rejects as natural key parts.
        /// </summary>
        static bool IsNaturalKeyPropertyForEntity(DBObject dbObject, ORMPropertyInfo ormPropInfo)
        {
            if (!(dbObject is Entity)) { return false; }
            return ormPropInfo.PropertyName == ResourceStrings.GetString(11750) || ormPropInfo.PropertyName == ResourceStrings.GetString(11765);
        }
    }
}
