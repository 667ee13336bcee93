/*
 * Turns ORM objects into XML elements and back, and does the same for change tokens that record
 * edits to entities. On output, each property the type info lists becomes a child element: plain
 * values become text, and associations become nested object elements or Ref elements. On input,
 * the reader is walked element by element, each property is converted and set, and references are
 * resolved through the object getter. The public Deserialize(string) clears the two property sets
 * before it reads, so after a call they describe that call only. The Convert region is shared by
 * both directions, so its string formats must match.
 */
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace IXLAVO.ORM.XML
{
    /// <summary>
    /// Most steps are protected virtual hooks, so subclasses can filter objects or properties,
    /// rename elements and handle errors without changing the traversal.
    /// </summary>
    public class DBObjectXMLSerializer
    {
        /// <summary>
        /// Resolves a type and identity to an existing object. DeserializeObjectReference uses it
        /// to find referenced objects, and SerializeChangeToken uses it to get a display name for a
        /// ReferenceChange.
        /// </summary>
        protected IDBObjectGetter m_objectGetter;

        public DBObjectXMLSerializer(IDBObjectGetter objectGetter)
        {
            this.m_objectGetter = objectGetter;
            // CheckCharacters is off on both settings, so the writer and reader don't reject
            // characters outside the XML range; ConvertToString removes such characters from
            // values on output instead.
            this.XmlWriterSettings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                Indent = true,
                Encoding = System.Text.Encoding.UTF8,
                CheckCharacters = false
            };

            // IgnoreWhitespace keeps indentation out of the node stream, so the read loops see
            // elements and text only.
            this.XmlReaderSettings = new XmlReaderSettings()
            {
                IgnoreWhitespace = true,
                CheckCharacters = false
            };
        }

        public XmlWriterSettings XmlWriterSettings { get; private set; }
        public XmlReaderSettings XmlReaderSettings { get; private set; }

        /// <summary>
        /// Chooses whether a failed property rethrows. In the object loop only ThrowException
        /// rethrows; in DeserializeList any value except IgnoreAllErrors rethrows. This applies
        /// only when HandlePropertyError returns false.
        /// </summary>
        public FailedPropertiesBehaviour FailedPropertyDeserializeBehaviour { get; set; }


        /// <summary>
        /// Only Deserialize(string) clears these sets. Nested objects read in the same call add
        /// their properties to the same sets, so a property can appear in both if it succeeded on
        /// one object and failed on another.
        /// </summary>
        public HashSet<PropertyInfo> LastSucccessfullyDeserializedProperties { get; private set; } = new HashSet<PropertyInfo>();
        public HashSet<PropertyInfo> LastErrorDeserializedProperties { get; private set; } = new HashSet<PropertyInfo>();

        /// <summary>
        /// Raised once per string-typed property while objects are read. A handler may replace
        /// args.Value before line breaks are converted.
        /// </summary>
        public event EventHandler<StringManipulationEventArgs> PerformStringManipulationOnDeserialization;

        #region Serialize

        /// <summary>
        /// Returns an empty string, not null, when there is no object or ShouldSerializeObject
        /// rejects it. SerializeRef does the same but writes only a Ref element.
        /// </summary>
        public string Serialize(DBObject dbObject)
        {
            var element = this.Serialize(dbObject, false);
            if (element != null)
                return element.ToString();
            return string.Empty;
        }

        public string SerializeRef(DBObject dbObject)
        {
            var element = this.Serialize(dbObject, true);
            if (element != null)
                return element.ToString();
            return string.Empty;
        }

        /// <summary>
        /// A reference is a Ref element with Type and ID attributes and no content. A full object
        /// gets an element named after its type with an ID attribute, plus one child element per
        /// non-null property, for example &lt;Order ID="7"&gt;&lt;Lines&gt;&lt;Ref Type="Line"
        /// ID="3" /&gt;&lt;/Lines&gt;&lt;/Order&gt;.
        /// </summary>
        public XElement Serialize(DBObject dbObject, bool isReference)
        {
            if (dbObject == null || !this.ShouldSerializeObject(dbObject, isReference))
                return null;

            if (isReference)
                return this.CreateElementForReference(dbObject);


            XElement retVal = this.CreateElementForObject(dbObject);

            //serialize all properties
            foreach (var ormPropInfo in ORMTypeInfo.Get(dbObject.GetType()).Properties)
            {
                // Composition properties are written in full and other associations as references.
                // ShouldSerializeProperty receives this flag by ref, so an override can change it.
                bool isReferenceSerialize = !ormPropInfo.IsComposition;
                if (!this.ShouldSerializeProperty(dbObject, ormPropInfo.PropertyInfo, ref isReferenceSerialize))
                    continue;

                var propertyValue = ormPropInfo.GetValue(dbObject);

                // Null values produce no element at all. On reading, such a property keeps
                // whatever value CreateInstance gave it.
                if (propertyValue != null)
                {
                    var element = new XElement(ormPropInfo.PropertyName);

                    // Scalars become text. Associations become child elements inside the property
                    // element, so the reader finds the nested object one level deeper.
                    if (!ormPropInfo.IsAssociation)
                        element.Value = this.ConvertToString(dbObject.GetType(), propertyValue);
                    else
                        element.Add(this.SerializeProperty(ormPropInfo, propertyValue, isReferenceSerialize));


                    retVal.Add(element);
                }
            }
            return retVal;
        }

        /// <summary>
        /// A single association yields one element, or null when it is filtered out. A list yields
        /// a sequence. Any other collection type throws NotImplementedException.
        /// </summary>
        private object SerializeProperty(ORMPropertyInfo ormPropInfo, object propertyValue, bool isReferenceSerialize)
        {
            switch (ormPropInfo.CollectionType)
            {
                case Mapping.CollectionType.None:
                    return this.Serialize(propertyValue as DBObject, isReferenceSerialize);
                case Mapping.CollectionType.List:
                    return this.SerializeList(propertyValue as IList, isReferenceSerialize);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Every item is cast to DBObject. Items that Serialize returns null for, such as null
        /// entries or objects rejected by ShouldSerializeObject, are left out of the output.
        /// </summary>
        private IEnumerable<XElement> SerializeList(IList list, bool isReferenceSerialize)
        {
            List<XElement> retVal = new List<XElement>();
            foreach (DBObject dbObject in list)
            {
                var element = this.Serialize(dbObject, isReferenceSerialize);
                if (element != null)
                    retVal.Add(element);
            }
            return retVal;
        }

        /// <summary>
        /// The element name is the short type name without namespace, and CreateDBObject looks the
        /// type up again by that name.
        /// </summary>
        protected virtual XElement CreateElementForObject(DBObject dbObject)
        {
            var retVal = new XElement(dbObject.GetType().Name);
            retVal.Add(new XAttribute("ID", this.ConvertToString(dbObject.GetIdentity())));
            return retVal;
        }

        /// <summary>
        /// The fixed name Ref, together with a Type attribute, is how Deserialize tells a reference
        /// apart from a full object.
        /// </summary>
        protected virtual XElement CreateElementForReference(DBObject dbObject)
        {
            var retVal = new XElement("Ref");
            retVal.Add(new XAttribute("Type", dbObject.GetType().Name));
            retVal.Add(new XAttribute("ID", this.ConvertToString(dbObject.GetIdentity())));
            return retVal;
        }

        /// <summary>
        /// Skips properties marked XmlIgnore, then follows the ShouldSerializeX convention. A
        /// public instance method ShouldSerialize plus the property name that returns false
        /// excludes the property.
        /// </summary>
        protected virtual bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
        {
            if (AttributeHelper.HasCustomAttribute<XmlIgnoreAttribute>(property, false))
                return false;

            try
            {
                // Any exception from finding or calling the method is swallowed, for example an
                // ambiguous overload or a non-bool result. The property is then serialized as if
                // no method existed.
                var method = dbObject.GetType().GetMethod("ShouldSerialize" + property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (method != null)
                {
                    bool shouldSerializeProperty = (bool)method.Invoke(dbObject, null);
                    if (!shouldSerializeProperty)
                        return false;
                }
            }
            catch (Exception)
            { }

            return true;
        }

        /// <summary>
        /// Hook that can reject whole objects, both references and full ones. A rejected object
        /// disappears from its parent property or list.
        /// </summary>
        protected virtual bool ShouldSerializeObject(DBObject dbObject, bool isReference)
        {
            return true;
        }
        #endregion

        #region Deserialize

        /// <summary>
        /// Clears both result sets before anything is read, so they describe this call only.
        /// </summary>
        public DBObject Deserialize(string toDeserialize)
        {
            this.LastSucccessfullyDeserializedProperties.Clear();
            this.LastErrorDeserializedProperties.Clear();

            using (StringReader stringReader = new StringReader(toDeserialize))
            using (XmlReader xmlReader = XmlReader.Create(stringReader, this.XmlReaderSettings))
            {
                // Moves the reader onto the first node, so the reader overload starts positioned
                // on the root element.
                xmlReader.Read();
                return this.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Expects the reader on an object's start element. It returns with the reader past that
        /// element's end tag, which lets DeserializeList and property reading continue with the
        /// next sibling.
        /// </summary>
        public DBObject Deserialize(XmlReader xmlReader)
        {
            // An element named Ref without a Type attribute falls through and is treated as a full
            // object of a type named Ref.
            if (xmlReader.Name.Equals("Ref") && xmlReader.GetAttribute("Type") != null)
            {
                return this.DeserializeObjectReference(xmlReader);
            }
            else
            {
                DBObject retVal = this.CreateDBObject(xmlReader);

                // A self-closing object element has no properties. Reading past it still returns
                // the new instance, and OnDeserialization is not called for it.
                if (xmlReader.IsEmptyElement)
                {
                    xmlReader.ReadStartElement();
                    return retVal;
                }

                var ormTypeInfo = ORMTypeInfo.Get(retVal.GetType());

                // After ReadStartElement the reader sits on the first child, and its depth marks
                // the property level. The loop stops at the parent's end tag or when the reader
                // leaves that depth.
                xmlReader.ReadStartElement();
                var startingDepth = xmlReader.Depth;

                // Each iteration handles one property element and finishes with the reader past
                // that element.
                while (xmlReader.Depth == startingDepth && xmlReader.NodeType != XmlNodeType.EndElement)
                {
                    // A node that is not an element is stepped over. If the stream ends there, the
                    // partly filled object is returned.
                    if (xmlReader.NodeType != XmlNodeType.Element && !xmlReader.Read())
                        return retVal;

                    var ormPropInfo = ormTypeInfo.GetPropertyInfo(xmlReader.Name);

                    // Elements with no matching property go to HandlePropertyWithNoPropertyInfo.
                    // If the hook returns false, the whole element, including its subtree, is
                    // skipped.
                    if (ormPropInfo == null)
                    {
                        if (!this.HandlePropertyWithNoPropertyInfo(xmlReader, retVal))
                            xmlReader.Skip();
                        continue;
                    }

                    // Skipped properties, such as the primary key or read-only ones, are stepped
                    // over with their subtree so the loop stays at the property level.
                    if (!this.ShouldDeserializeProperty(retVal, ormPropInfo))
                    {
                        xmlReader.Skip();
                        continue;
                    }

                    // An empty property element like <Name/> leaves the property untouched and is
                    // not counted as succeeded or failed.
                    if (xmlReader.IsEmptyElement)
                    {
                        xmlReader.ReadStartElement();
                        continue;
                    }

                    object value = null;
                    xmlReader.ReadStartElement();
                    try
                    {
                        if (!ormPropInfo.IsAssociation)
                        {
                            // For <Name>text</Name>, the reader is on the text node. Reading once
                            // more moves it to the property's end tag, which the finally block
                            // then consumes.
                            if (xmlReader.NodeType != XmlNodeType.EndElement)
                            {
                                value = this.ConvertFromString(xmlReader.Value, ormPropInfo.PropertyInfo);
                                if(ormPropInfo.PropertyInfo.PropertyType == typeof(string))
                                    value = this.ApplyStringManipulation((string)value);
                                xmlReader.Read();
                            }
                            else
                            {
                                // <Name></Name> is converted from an empty string. For a string
                                // property this gives "", while numeric or Guid types throw, and
                                // the error handling below applies.
                                value = ConvertFromString("", ormPropInfo.PropertyInfo.PropertyType);
                            }
                            
                        }
                        else
                        {
                            value = this.DeserializeProperty(xmlReader, ormPropInfo);
                        }
                        // The marker comes from an association element with no content and clears
                        // the property to null. A plain null, such as from an unresolvable
                        // reference type, leaves the property as it was.
                        if (value is EmptyValueMarker)
                            ormPropInfo.SetValue(retVal, null);
                        else if (value != null)
                            ormPropInfo.SetValue(retVal, value);

                        this.LastSucccessfullyDeserializedProperties.Add(ormPropInfo.PropertyInfo);

                    }
                    catch (Exception ex)
                    {
                        // When the hook handles the error or the behaviour says not to throw, the
                        // property is only recorded as failed and reading goes on with the next
                        // property.
                        if (!this.HandlePropertyError(ormPropInfo, ex))
                        {
                            if (this.FailedPropertyDeserializeBehaviour == FailedPropertiesBehaviour.ThrowException)
                                throw;
                        }
                        this.LastErrorDeserializedProperties.Add(ormPropInfo.PropertyInfo);
                    }
                    finally
                    {
                        // Runs on both success and handled failure, consuming the property's end
                        // tag so the loop sees the next sibling.
                        xmlReader.ReadEndElement();
                    }
                }

                xmlReader.ReadEndElement();
                // Called only after all properties are set, so the object can rely on a complete
                // state. Self-closing elements and references skip it.
                retVal.OnDeserialization(null);
                return retVal;
            }
        }

        /// <summary>
        /// Handlers run first. Then every "\n" becomes "\r\n", for example "a\nb" becomes "a\r\nb".
        /// XML end-of-line handling delivers line breaks as "\n".
        /// </summary>
        internal string ApplyStringManipulation(string str)
        {
            StringManipulationEventArgs args = new StringManipulationEventArgs(str);
            this.PerformStringManipulationOnDeserialization?.Invoke(this, args);
            return args.Value.Replace("\n", "\r\n");
        }

        /// <summary>
        /// Attributes are read while the reader is still on the Ref element, before Read moves it
        /// away. The reader is then moved past the element, whether it is self-closing or has an
        /// end tag.
        /// </summary>
        protected virtual DBObject DeserializeObjectReference(XmlReader xmlReader)
        {
            var idString = xmlReader.GetAttribute("ID");
            var typeString = xmlReader.GetAttribute("Type");


            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.Read();
            if (!isEmptyElement)
                xmlReader.ReadEndElement();

            // An unknown type name gives null, and the caller leaves the property unchanged.
            var typeInfo = ORMTypeInfo.Get(typeString);
            if (typeInfo == null)
                return null;
            object id = ReadIdentity(idString, typeInfo);

            // An object the getter already knows is reused. Otherwise a new instance is created
            // that carries only the identity, and none of its other properties are loaded.
            var retVal = (DBObject)this.m_objectGetter.GetObject(typeInfo.Type, id);
            if (retVal == null)
            {
                retVal = (DBObject)typeInfo.CreateInstance();
                retVal.SetIdentity(id);
            }

            return retVal;
        }

        /// <summary>
        /// Turns an ID attribute into a key of the primary key's target type. A Guid key may also
        /// be written as a short unsigned number, which is widened into a Guid.
        /// </summary>
        public static object ReadIdentity(string strId, ORMTypeInfo typeInfo)
        {
            ulong id = 0;
            // The length must be 1 to 19 characters, so the text can parse as a ulong, whose
            // largest value has 20 digits. Anything else, such as a normal Guid string, goes
            // through ConvertFromString.
            if (typeInfo.PrimaryKey.TargetType == typeof(Guid) && strId.Length < 20 && strId.Length > 0 && ulong.TryParse(strId, out id))
            {
                Byte[] buffer = new Byte[16];
                // Bytes 8 to 15 take the number and bytes 0 to 3 the type's hash code, and bytes 4
                // to 7 stay zero. For example, ID "42" puts 42 in byte 8 and zeros in bytes 9 to
                // 15, so the same number gives different Guids for different types.
                BitConverter.GetBytes(id).CopyTo(buffer, 8);
                BitConverter.GetBytes(typeInfo.Type.GetHashCode()).CopyTo(buffer, 0);

                return new Guid(buffer);
            }
            else
                return DBObjectXMLSerializer.ConvertFromString(strId, typeInfo.PrimaryKey.TargetType);
        }

        /// <summary>
        /// Returned by DeserializeProperty for an association element with no content. It lets the
        /// caller tell "set to null" apart from "nothing read", which stays a plain null.
        /// </summary>
        internal sealed class EmptyValueMarker { }
        
        private object DeserializeProperty(XmlReader xmlReader, ORMPropertyInfo ormPropInfo)
        {
            switch (ormPropInfo.CollectionType)
            {
                case Mapping.CollectionType.None:
                    // The reader is already on the property's end tag, meaning
                    // <Customer></Customer>, so there is no nested object to read.
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                        return new EmptyValueMarker();

                    return this.Deserialize(xmlReader); 
                case Mapping.CollectionType.List:
                    return this.DeserializeList(xmlReader, ormPropInfo);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Fills the property's default list with each child object. Nodes that are not elements
        /// are stepped over, and the loop ends at the list property's end tag.
        /// </summary>
        protected virtual object DeserializeList(XmlReader xmlReader, ORMPropertyInfo ormPropInfo)
        {
            var retVal = (IList)ormPropInfo.CreateDefaultValue();
            var depth = xmlReader.Depth;
            // Null until an element is tried. Any success sets it to false, and a failure sets it
            // to true only while it is still null.
            bool? fail = null;
            while (xmlReader.Depth == depth && xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (XmlNodeType.Element == xmlReader.NodeType)
                {
                    try
                    {
                        var dbObject = this.Deserialize(xmlReader);
                        if (dbObject != null)
                            retVal.Add(dbObject);
                        fail = false;
                    }
                    catch (Exception ex)
                    {
                        if (!this.HandlePropertyError(ormPropInfo, ex))
                        {
                            if (this.FailedPropertyDeserializeBehaviour != FailedPropertiesBehaviour.IgnoreAllErrors)
                                throw;
                        }
                        // With this rule, the flag ends true only when at least one element failed
                        // and none succeeded. For example, fail then success gives false, and fail
                        // then fail gives true.
                        fail = fail ?? true;
                        xmlReader.Skip();
                    }
                }
                else
                    xmlReader.Read();
            }

            // An exception here is caught by the object loop, which marks the list property as
            // failed. Objects that were read are lost, because the list was never assigned.
            if(fail == true)
                throw new Exception("Failed to deserialize list");
            return retVal;
        }

        /// <summary>
        /// The element name selects the type by short name, and the ID attribute gives the
        /// identity. An unknown type name fails when typeInfo is used.
        /// </summary>
        protected virtual DBObject CreateDBObject(XmlReader xmlReader)
        {
            var typeName = xmlReader.Name;
            var strId = xmlReader.GetAttribute("ID");

            var typeInfo = ORMTypeInfo.Get(typeName);
            object id = ReadIdentity(strId, typeInfo);

            var retVal = typeInfo.CreateInstance();
            retVal.SetIdentity(id);
            return retVal;
        }

        /// <summary>
        /// Return true only after consuming the element. On false, the caller skips it.
        /// </summary>
        protected virtual bool HandlePropertyWithNoPropertyInfo(XmlReader xmlReader, DBObject retVal)
        {
            return false;
        }

        /// <summary>
        /// The primary key is skipped because its identity was already set from the ID attribute.
        /// Properties without a setter are skipped too, as are XmlIgnore ones, matching the
        /// serialize side.
        /// </summary>
        protected virtual bool ShouldDeserializeProperty(DBObject dbObject, ORMPropertyInfo propInfo)
        {
            if (propInfo.IsPrimaryKey || !propInfo.PropertyInfo.CanWrite)
                return false;

            if (AttributeHelper.HasCustomAttribute<XmlIgnoreAttribute>(propInfo.PropertyInfo, false))
                return false;

            return true;
        }

        /// <summary>
        /// Return true to mark the error handled. The property is still recorded as failed, but
        /// nothing is rethrown.
        /// </summary>
        protected virtual bool HandlePropertyError(ORMPropertyInfo ormPropInfo, Exception ex)
        {
            return false;
        }
        #endregion

        #region ChangeToken

        /// <summary>
        /// Writes a change token as an element named after the change's class, with Type and ID
        /// attributes. Any class name other than EntityChange, ReferenceChange or EntityDelete
        /// cannot be read back by DeserializeChangeToken.
        /// </summary>
        public XElement SerializeChangeToken(Entity.Changes.EntityChangeBase change)
        {
            if (change == null)
                return null;

            XElement retVal = new XElement(change.GetType().Name);
            retVal.Add(new XAttribute("Type", change.EntityTypeName));
            retVal.Add(new XAttribute("ID", this.ConvertToString(change.Identity)));


            if (change is Entity.Changes.EntityChange)
            {
                var entityChange = change as Entity.Changes.EntityChange;

                retVal.Add(new XAttribute("Create", entityChange.Create.ToString()));

                // The attribute is written only when true, and reading leaves the default when it
                // is absent.
                if (entityChange.CreatedByReference)
                    retVal.Add(new XAttribute("CreatedByRef", entityChange.CreatedByReference.ToString()));

                retVal.Add(this.SerializeEntityChangeInside(entityChange));
            }
            else if (change is Entity.Changes.ReferenceChange)
            {
                // The entity type is found by name, and the getter supplies the object's ToString
                // as a display name. An empty string is written when the object is not found.
                Type type = ORMTypeInfo.Get(change.EntityTypeName).Type;
                DBObject reference = this.m_objectGetter.GetObject(type, change.Identity) as DBObject;
                retVal.Add(new XAttribute("Name", reference != null ? reference.ToString() : ""));
            }
            return retVal;
        }

        /// <summary>
        /// Each recorded property change becomes a child element. Changes to names the type info
        /// doesn't know, or that ShouldSerializePropertyChange rejects, are dropped.
        /// </summary>
        private IEnumerable<XElement> SerializeEntityChangeInside(Entity.Changes.EntityChange entityChange)
        {
            var typeInfo = ORMTypeInfo.Get(entityChange.EntityTypeName);

            List<XElement> retVal = new List<XElement>();
            foreach (var item in entityChange.Changes)
            {
                var propInfo = typeInfo.GetPropertyInfo(item.PropertyName);
                // Unlike object serialization, a null scalar value is still written, as an empty
                // element.
                if (propInfo != null && this.ShouldSerializePropertyChange(entityChange, item))
                {
                    XElement propertyElement = new XElement(propInfo.PropertyName);

                    if (!propInfo.IsAssociation)
                        propertyElement.Value = this.ConvertToString(item.Value);
                    else
                    {
                        switch (propInfo.CollectionType)
                        {
                            case Mapping.CollectionType.None:
                                // Associations hold nested change tokens, not objects. A single
                                // association's value must be an EntityChangeBase and a list's
                                // must be a CollectionChange, or the cast throws.
                                propertyElement.Add(this.SerializeChangeToken((Entity.Changes.EntityChangeBase)item.Value));
                                break;
                            case Mapping.CollectionType.List:
                                propertyElement.Add(this.SerializeCollectionChange((Entity.Changes.CollectionChange)item.Value));
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }


                    retVal.Add(propertyElement);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Each item becomes an Add, Remove, Change or Reorder element, and
        /// DeserializeEntityCollectionChange maps those names back.
        /// </summary>
        private IEnumerable<XElement> SerializeCollectionChange(Entity.Changes.CollectionChange collectionChange)
        {
            List<XElement> retVal = new List<XElement>();
            foreach (var item in collectionChange.Changes)
            {
                XElement change;

                switch (item.ChangeType)
                {
                    case Entity.Changes.CollectionChangeType.Add:
                        change = new XElement("Add");
                        break;
                    case Entity.Changes.CollectionChangeType.Removed:
                        change = new XElement("Remove");
                        break;
                    case Entity.Changes.CollectionChangeType.Changed:
                        change = new XElement("Change");
                        break;
                    case Entity.Changes.CollectionChangeType.Reordered:
                        change = new XElement("Reorder");
                        break;
                    default:
                        throw new NotImplementedException();
                }

                // The key is optional and is read back using the property's KeyType.
                if (item.Key != null)
                    change.Add(new XAttribute("Key", this.ConvertToString(item.Key)));


                // A nested change token becomes a child element, and any other value becomes text.
                if (item.Value is Entity.Changes.EntityChangeBase)
                    change.Add(this.SerializeChangeToken(item.Value as Entity.Changes.EntityChangeBase));
                else
                    change.Value = this.ConvertToString(item.Value);

                retVal.Add(change);
            }
            return retVal;
        }

        /// <summary>
        /// Hook for filtering single property changes from the output, for example by value. The
        /// base keeps all.
        /// </summary>
        protected virtual bool ShouldSerializePropertyChange(Entity.Changes.EntityChange entityChange, Entity.PropertyValue propertyValue)
        {
            return true;
        }

        /// <summary>
        /// Type and ID attributes are required, and a missing one makes Attribute return null,
        /// which throws. The element name picks the change class, and EntityDelete carries nothing
        /// beyond type and identity.
        /// </summary>
        public Entity.Changes.EntityChangeBase DeserializeChangeToken(XElement element)
        {
            var typeInfo = ORMTypeInfo.Get(element.Attribute("Type").Value);
            var type = typeInfo.Type;
            object id = ReadIdentity(element.Attribute("ID").Value, typeInfo);


            Entity.Changes.EntityChangeBase retVal;

            // Matching is on the local name, so these names must equal the class names
            // SerializeChangeToken writes.
            switch (element.Name.LocalName)
            {
                case "EntityChange":
                    retVal = new Entity.Changes.EntityChange(type, id);
                    break;
                case "ReferenceChange":
                    retVal = new Entity.Changes.ReferenceChange(type, id);
                    break;
                case "EntityDelete":
                    retVal = new Entity.Changes.EntityDelete(type, id);
                    break;
                default:
                    throw new NotImplementedException();
            }


            if (retVal is Entity.Changes.EntityChange)
            {
                var entityChange = (Entity.Changes.EntityChange)retVal;

                var attCreate = element.Attribute("Create");
                // "True" and "False", as written by bool.ToString, convert back through
                // Convert.ChangeType. A missing attribute keeps the constructor's value.
                if (attCreate != null)
                    entityChange.Create = (bool)ConvertFromString(attCreate.Value, typeof(bool));

                var attCreatedByRef = element.Attribute("CreatedByRef");
                if (attCreatedByRef != null)
                    entityChange.CreatedByReference = (bool)ConvertFromString(attCreatedByRef.Value, typeof(bool));

                this.DeserializeEntityChangeInside(typeInfo, entityChange, element);
            }

            return retVal;
        }

        /// <summary>
        /// Element names map to properties by name, and unknown names are ignored. Scalar text uses
        /// the static converter, so the string-manipulation event and ConvertFromString overrides
        /// do not apply here.
        /// </summary>
        private void DeserializeEntityChangeInside(ORMTypeInfo ormTypeInfo, Entity.Changes.EntityChange entityChange, XElement element)
        {
            foreach (var propElement in element.Elements())
            {
                var propInfo = ormTypeInfo.GetPropertyInfo(propElement.Name.LocalName);
                if (propInfo != null)
                {
                    object value;
                    if(!propInfo.IsAssociation)
                        value = IXLAVO.ORM.XML.DBObjectXMLSerializer.ConvertFromString(propElement.Value, propInfo.PropertyInfo.PropertyType);
                    else
                    {
                        switch (propInfo.CollectionType)
                        {
                            case Mapping.CollectionType.None:
                                // The single association's first child element is read as a nested
                                // change token, and an element with no children throws.
                                value = this.DeserializeChangeToken(propElement.Elements().First());
                                break;
                            case Mapping.CollectionType.List:
                                value = this.DeserializeEntityCollectionChange(propInfo, propElement);
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                    entityChange.AddPropertyChange(propInfo.PropertyName, value);
                }
            }
        }

        /// <summary>
        /// Each entry's element name gives the change type. The optional Key attribute is converted
        /// to the property's KeyType.
        /// </summary>
        private Entity.Changes.CollectionChange DeserializeEntityCollectionChange(ORMPropertyInfo ormPropInfo, XElement element)
        {
            Entity.Changes.CollectionChange collectionChange = new Entity.Changes.CollectionChange();
            foreach (var collChangeElemen in element.Elements())
            {
                Entity.Changes.CollectionChangeType changeType;

                switch (collChangeElemen.Name.LocalName)
                {
                    case "Add":
                        changeType = Entity.Changes.CollectionChangeType.Add;
                        break;
                    case "Remove":
                        changeType = Entity.Changes.CollectionChangeType.Removed;
                        break;
                    case "Change":
                        changeType = Entity.Changes.CollectionChangeType.Changed;
                        break;
                    case "Reorder":
                        changeType = Entity.Changes.CollectionChangeType.Reordered;
                        break;
                    default:
                        throw new NotImplementedException();
                }

                object key = null;
                var attrKey = collChangeElemen.Attribute("Key");
                if (attrKey != null)
                    key = DBObjectXMLSerializer.ConvertFromString(attrKey.Value, ormPropInfo.KeyType);


                // Each entry must contain a change-token child element, because First throws when
                // there is none.
                var value = this.DeserializeChangeToken(collChangeElemen.Elements().First());

                collectionChange.AddChange(new Entity.Changes.CollectionItemChange(changeType, key, value));
            }
            return collectionChange;
        }
        #endregion

        #region Convert

        /// <summary>
        /// The base ignores the type and formats by value alone. Overrides can format per owning
        /// type, which the object serializer passes in.
        /// </summary>
        protected virtual string ConvertToString(Type type, object value)
        {
            return this.ConvertToString(value);
        }

        /// <summary>
        /// Null gives an empty string and byte arrays become hex. Dates use the round-trip "o"
        /// format, and enums use their numeric value, for example a member with value 2 becomes
        /// "2". ConvertFromString parses each of these forms back.
        /// </summary>
        protected virtual string ConvertToString(object value)
        {
            if (value == null)
                return "";

            if (value is byte[])
                return HexConverter.ToHex((byte[])value);

            if (value is DateTime)
                return ((DateTime)value).ToString("o");

            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).ToString("o");

            // The numeric form round-trips, because Enum.Parse accepts numeric strings as well as
            // names.
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())).ToString();

            return XmlEscape(value.ToString());
        }

        static string XmlEscape(string unescaped)
        {
            return new string(unescaped.Where(x => XmlConvert.IsXmlChar(x)).ToArray());
        }

        protected virtual object ConvertFromString(string strValue, PropertyInfo propertyInfo)
        {
            return DBObjectXMLSerializer.ConvertFromString(strValue, propertyInfo.PropertyType);
        }

        /// <summary>
        /// Used for IDs, change values and keys, and as the default for object properties. Byte
        /// arrays are read as hex, matching ConvertToString.
        /// </summary>
        public static object ConvertFromString(string strValue, Type type)
        {
            return DBObjectXMLSerializer.ConvertFromString(strValue, type, false);
        }
        /// <summary>
        /// Null stays null. The special types are checked before the nullable unwrap, so both the
        /// plain and nullable forms of DateTime, DateTimeOffset and TimeSpan are listed.
        /// </summary>
        public static object ConvertFromString(string strValue, Type type, bool useBase64ForByteArray)
        {
            if (strValue == null)
                return null;

            if (type == typeof(Guid))
                return new Guid(strValue);

            // RoundtripKind keeps the Kind from an "o" string, so "...Z" yields a Utc DateTime and
            // a string without an offset yields Unspecified.
            if (type == typeof(DateTime) || type == typeof(DateTime?))
                return DateTime.Parse(strValue, null, System.Globalization.DateTimeStyles.RoundtripKind);

            if (type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?))
                return DateTimeOffset.Parse(strValue, null, System.Globalization.DateTimeStyles.RoundtripKind);

            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
                return TimeSpan.Parse(strValue);

            // Hex is the default and matches ConvertToString. Base64 is used only when a caller
            // asks for it.
            if (type == typeof(byte[]))
            {
                if (!useBase64ForByteArray)
                    return HexConverter.FromHex(strValue);
                else
                    return Convert.FromBase64String(strValue);
            }


            // A nullable target converts as its underlying type, as Misc.ConvertFromString does.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Accepts member names or numeric strings. Anything else falls to Convert.ChangeType,
            // so an empty string for a numeric type throws.
            if (type.IsEnum)
                return Enum.Parse(type, strValue);

            return Convert.ChangeType(strValue, type);
        }

        #endregion

        /// <summary>
        /// Handlers receive the raw deserialized string in Value and may overwrite it. The final
        /// Value is what gets stored, after line-break conversion.
        /// </summary>
        public class StringManipulationEventArgs : EventArgs
        {
            public StringManipulationEventArgs(string value)
            {
                this.Value = value;
            }

            public string Value { get; set; }
        }
    }
}
