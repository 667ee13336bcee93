/*
 * Reads DBObjects from XML and adjusts how they are written, on top of EntityXmlSerializer.
 * CreateDBObject first turns an empty element's attributes into equality filters and asks the
 * backing session for a single match. If nothing matches, it creates a new instance and copies the
 * same attributes into it; for entities it also sets the site and fills in an ID whose subkey is
 * zero. On the writing side, enums are written by name and Operator objects omit two properties.
 * Photographs can be forced to references, image custom fields are written as nested photographs,
 * and image properties are read back from a reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;

namespace Singletons
{
    /// <summary>
    /// A class to write out aggregates
    /// </summary>
    public class DbObjectXmlReader : App.Mqtt.EntityXmlSerializer
    {
        /// <summary>
        /// Used for the lookup query and for ID allocation; the same object is handed to the base
        /// constructor cast to IDBObjectGetter, so it must implement both.
        /// </summary>
        private ISession backingSession;

        /// <summary>
        /// Defaults to false, which leaves photograph handling to the base rules.
        /// </summary>
        private bool forcePhotographsToBeReferences;

        /// <inheritdoc />
        public DbObjectXmlReader(ISession backingSession) : base((IDBObjectGetter)backingSession)
        {
            this.backingSession = backingSession;
        }

        /// <inheritdoc />
        protected override DBObject CreateDBObject(XmlReader xmlReader)
        {
            // The element's local name selects the DBObject type.
            DBObjectTypeInfo dbObjectTypeInfo = DBObjectTypeInfo.Get(xmlReader.LocalName);
            DBObject dBObject = null;

            List<PropertyExpression> list = new List<PropertyExpression>();
            FilterExpression filterExpression = null;

            // Attributes are only read for empty elements, so an element with children produces no
            // filters and falls through to a new instance.
            if (xmlReader.IsEmptyElement)
            {
                do
                {
                    DBObjectPropertyDescriptor dBObjectPropertyDescriptor =
                        dbObjectTypeInfo.GetPropertyDescriptor(xmlReader.LocalName);

                    if (dBObjectPropertyDescriptor != null)
                    {
                        // Each attribute that names a property becomes an equality test on its
                        // value, converted to the property's type.
                        list.Add(
                            IXLAVO.ORM.Filter.Equal(dBObjectPropertyDescriptor.Name,
                                ConvertFromString(xmlReader.Value,
                                    dBObjectPropertyDescriptor.PropertyType)));
                    }
                    else if (typeof(Entity).IsAssignableFrom(dbObjectTypeInfo.Type))
                    {
                        // For entity types, this one attribute becomes a filter on another field
                        // using the raw attribute string, not a converted value.
                        if (string.Equals(xmlReader.LocalName, ResourceStrings.FromMilliseconds(157095),
                                StringComparison.OrdinalIgnoreCase))
                        {
                            filterExpression = IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(157118),
                                xmlReader.Value);
                        }
                    }
                } while (xmlReader.MoveToNextAttribute());
            }
            // Back on the element, as the checks below and the caller's IsEmptyElement expect.
            xmlReader.MoveToElement();

            // The query only runs when at least one property attribute matched. SingleOrDefault
            // gives null for no rows and throws if several rows match.
            if (list.Count > 0)
            {
                // The property filters are ANDed together, then ANDed with the entity filter.
                dBObject = (DBObject) backingSession.CreateQuery(dbObjectTypeInfo.Type,
                    IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.And(list.ToArray()), filterExpression), null).List().Cast<object>().SingleOrDefault();
            }

            if (dBObject != null)
            {
                return dBObject;
            }

            // No stored match was found, so a fresh instance is built from the type's ORM info.
            dBObject = dbObjectTypeInfo.ORMTypeInfo.CreateInstance();

            if (dBObject is Entity entity)
            {
                // This repeats the attribute walk from the lookup, but now writes the values into
                // the new entity instead of filtering on them.
                if (xmlReader.IsEmptyElement)
                {
                    do
                    {
                        DBObjectPropertyDescriptor dBObjectPropertyDescriptor =
                            dbObjectTypeInfo.GetPropertyDescriptor(xmlReader.LocalName);

                        if (dBObjectPropertyDescriptor != null)
                        {
                            dBObjectPropertyDescriptor.SetValue(entity,
                                ConvertFromString(xmlReader.Value,
                                    dBObjectPropertyDescriptor.PropertyType));
                        }
                        else if (string.Equals(xmlReader.LocalName, ResourceStrings.FromMilliseconds(157095),
                                     StringComparison.OrdinalIgnoreCase))
                        {
                            // ushort.Parse throws on non-numeric text or on values outside
                            // 0–65535. The same number is passed as both arguments of the dummy
                            // site.
                            ushort siteId = ushort.Parse(xmlReader.Value);
                            entity.Site = SiteKeyword.DummySite<SiteKeyword>(siteId, siteId);
                        }
                    } while (xmlReader.MoveToNextAttribute());
                    xmlReader.MoveToElement();
                }

                // A zero subkey means the ID only carries its controller or partition part. For
                // example, an ID with subkey 0 and controller 5 is replaced by
                // FindAllocatedId(session, 5, type).
                if (NaturalKey.GetSubkey(entity.ID) == 0U)
                {
                    ushort controllerId = NaturalKey.GetPartitionOrControllerID(entity.ID);
                    entity.ID = (ControllerIdAllocator.FindAllocatedId(backingSession, controllerId, dbObjectTypeInfo.Type));
                }
            }

            return dBObject;
        }

        /// <inheritdoc />
        protected override string ConvertToString(object value)
        {
            // Enums are written as their names rather than through the base conversion.
            if (value is Enum)
            {
                return value.ToString();
            }

            return base.ConvertToString(value);
        }

        /// <summary>
        /// If a member should be forced to be a reference.
        /// </summary>
        public bool ForcePhotographsToBeReferences
        {
            get => forcePhotographsToBeReferences;
            set => forcePhotographsToBeReferences = value;
        }

        /// <inheritdoc />
        protected override bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
        {
            // The flag only marks Photograph-typed properties as references; the base call below
            // still decides whether they are written.
            if (ForcePhotographsToBeReferences)
            {
                if (typeof(Photograph) == property.PropertyType)
                {
                    isReference = true;
                }
            }

            // For Operator objects, two properties whose names come from resource strings are
            // always skipped, whatever the base rule says.
            if (dbObject is Operator)
            {
                if (string.Equals(property.Name, ResourceStrings.FromMilliseconds(139082)) || string.Equals(property.Name, ResourceStrings.FromMilliseconds(139107)))
                {
                    return false;
                }
            }

            return base.ShouldSerializeProperty(dbObject, property, ref isReference);
        }

        /// <inheritdoc />
        protected override XElement CreateCustomFieldElement(string name, CustomFieldValue customFieldValue)
        {
            if (customFieldValue is ImageCustomFieldValue imageCustomFieldValue)
            {
                // EncodeLocalName keeps field names with characters that are invalid in XML usable
                // as element names. The flag decides whether the photograph is written as a
                // reference.
                XElement xElement = new XElement(XmlConvert.EncodeLocalName(name));
                xElement.Add(Serialize(imageCustomFieldValue.Image, ForcePhotographsToBeReferences));
                return xElement;
            }

            return base.CreateCustomFieldElement(name, customFieldValue);
        }

        /// <inheritdoc />
        protected override object ReadPropertyValue(XmlReader xmlReader, DBObjectPropertyDescriptor dBObjectPropertyDescriptor)
        {
            // For image descriptors, an end element means there is no content, so the result is
            // null. A reference that doesn't resolve to a Photograph falls back to the base
            // reader.
            if (typeof(ImagePropertyDescriptor).IsAssignableFrom(dBObjectPropertyDescriptor.GetType()))
            {
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    return null;
                }

                var photographStub = DeserializeObjectReference(xmlReader) as Photograph;
                if (photographStub != null)
                {
                    return new ImageCustomFieldValue { Image = photographStub };
                }
            }

            return base.ReadPropertyValue(xmlReader, dBObjectPropertyDescriptor);
        }
    }
}
