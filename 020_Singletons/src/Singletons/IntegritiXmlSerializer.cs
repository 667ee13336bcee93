/*
 * Customises the ORM's XML reader for Integriti objects. It decides which properties of a DBObject
 * are written, adds extra attributes to object and reference elements, writes photograph bytes as
 * Base64 text, and flags photograph byte properties when reading. ShouldSerializeProperty chooses
 * properties by applying, in order, the base class's veto, an XML-column filter, an optional
 * exclusive whitelist, a set of default names and the IncludedProperties array. The public flags
 * and name sets are instance state, so configure them before serializing; they last as long as the
 * instance.
 */
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;

    public class IntegritiXmlSerializer : DbObjectXmlReader
    {
        /// <summary>
        /// When true, every property the earlier filters let through is written, unless a whitelist
        /// exists. Object elements also take the controller-mode shape instead of keyword and
        /// controller attributes.
        /// </summary>
        public bool ControllerMode;
        public bool SkipXmlColumns;
        /// <summary>
        /// Names of extra properties to write, checked only after the default names. Null means
        /// none.
        /// </summary>
        public string[] IncludedProperties;
        // Request settings the REST controllers set (GetEntity, BuildEntityXml, AddOrUpdate); nothing here reads them yet.
        public bool IncludeDefaults;
        public bool ResolveType;
        public bool ReadOnly;

        /// <summary>
        /// Stays null until AddAdditionalProperty is first called. Once created, it replaces every
        /// later inclusion rule as an exclusive whitelist.
        /// </summary>
        private HashSet<string> additionalProperties;
        private HashSet<string> defaultProperties;

        /// <summary>
        /// Seeds four default property names that are written in every mode. XML columns start out
        /// skipped and controller mode starts off.
        /// </summary>
        public IntegritiXmlSerializer(ISession session)
            : base(session)
        {
            var names = new HashSet<string>();
            names.Add(ResourceStrings.FromMilliseconds(3385));
            names.Add(ResourceStrings.FromMilliseconds(12441));
            names.Add(ResourceStrings.FromMilliseconds(11052));
            names.Add(ResourceStrings.FromMilliseconds(220821));
            this.defaultProperties = names;
            this.ControllerMode = false;
            this.IncludedProperties = null;
            this.SkipXmlColumns = true;
        }

        /// <summary>
        /// Adds names to the default set permanently for this instance, so they are written on
        /// every later call.
        /// </summary>
        public void IncludeProperties(List<string> propertyNames)
        {
            foreach (var name in propertyNames)
            {
                if (!this.defaultProperties.Contains(name))
                {
                    this.defaultProperties.Add(name);
                }
            }
        }

        /// <summary>
        /// Only a byte[] value whose declaring type is Photograph becomes Base64. Every other type
        /// or value uses the base conversion.
        /// </summary>
        protected override string ConvertToString(Type type, object value)
        {
            if (type == typeof(Photograph))
            {
                if (value is byte[])
                {
                    return Convert.ToBase64String(value as byte[]);
                }
            }

            return base.ConvertToString(type, value);
        }

        protected override object ConvertFromString(string strValue, PropertyInfo propertyInfo)
        {
            // Both conditions must hold. A byte[] property on another type, or a non-byte[]
            // property on Photograph, passes false.
            var isPhotoData = propertyInfo.DeclaringType == typeof(Photograph) && propertyInfo.PropertyType == typeof(byte[]);
            return ConvertFromString(strValue, propertyInfo.PropertyType, isPhotoData);
        }

        private void AddKeywordAttributes(XElement element, SiteKeyword keyword)
        {
            element.Add(new XAttribute(ResourceStrings.FromMilliseconds(220752), keyword.Parent));
            element.Add(new XAttribute(ResourceStrings.FromMilliseconds(220769), keyword.Name));
        }

        private void AddControllerAttributes(XElement element, IControllerEntity controllerEntity)
        {
            element.Add(new XAttribute(ResourceStrings.FromMilliseconds(147201), controllerEntity.ControllerID));
            element.Add(new XAttribute(ResourceStrings.FromMilliseconds(147226), controllerEntity.Controller.CreationDate));
        }

        /// <summary>
        /// Controller mode returns early with its own attributes, so the keyword and controller
        /// attributes below are never added in that mode.
        /// </summary>
        protected override XElement CreateElementForObject(DBObject dbObject)
        {
            var element = base.CreateElementForObject(dbObject);

            if (ControllerMode)
            {
                var card = dbObject as Card;
                if (card != null)
                {
                    // FacilityCode falls back to an empty string because XAttribute rejects a null
                    // value.
                    element.Add(new XAttribute(ResourceStrings.FromMilliseconds(26458), card?.FacilityCode ?? ""));
                }

                var entity = dbObject as Entity;
                if (entity != null && dbObject is IControllerEntity)
                {
                    // The wrapper element holds a reference element for the entity's Site, built
                    // through the override below.
                    var controllerElement = new XElement(ResourceStrings.FromMilliseconds(11955));
                    controllerElement.Add(CreateElementForReference(entity.Site));
                    element.Add(controllerElement);
                }

                return element;
            }

            var integritiObject = dbObject as AbstractIntegritiObject;
            if (integritiObject != null)
            {
                AddKeywordAttributes(element, integritiObject.Site);
            }

            var controllerEntity = dbObject as IControllerEntity;
            if (controllerEntity != null)
            {
                AddControllerAttributes(element, controllerEntity);
            }

            return element;
        }

        /// <summary>
        /// The first call turns on whitelist mode. After that, any property not added here is
        /// excluded, even a default name.
        /// </summary>
        public void AddAdditionalProperty(string propertyName)
        {
            if (this.additionalProperties == null)
            {
                this.additionalProperties = new HashSet<string>();
            }

            this.additionalProperties.Add(propertyName);
        }

        protected override bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
        {
            if (!base.ShouldSerializeProperty(dbObject, property, ref isReference))
            {
                return false;
            }

            // isReference is set through the ref parameter before any later check, so the caller
            // sees the flag even when this method then returns false.
            if (dbObject is Card)
            {
                if (property.Name == ResourceStrings.FromMilliseconds(220782))
                {
                    isReference = true;
                }
            }

            // This runs before the whitelist, so an XML-typed column is dropped even if it was
            // added with AddAdditionalProperty.
            if (this.SkipXmlColumns)
            {
                var column = property.GetCustomAttribute<ColumnAttribute>();
                if (column != null && column.FieldType == DbType.Xml)
                {
                    return false;
                }
            }

            // Example: with a whitelist of {"A"}, a default name such as any of the constructor's
            // four still returns false here.
            if (this.additionalProperties != null)
            {
                return this.additionalProperties.Contains(property.Name);
            }

            if (this.ControllerMode || this.defaultProperties.Contains(property.Name))
            {
                return true;
            }

            if (this.IsIncludedSimpleProperty(property, isReference))
            {
                return true;
            }

            return false;
        }

        protected override XElement CreateElementForReference(DBObject dbObject)
        {
            var element = base.CreateElementForReference(dbObject);

            // XAttribute rejects null values, which is why Parent and Supervisor are checked
            // first. Both use the same attribute name, which is also one of the default property
            // names.
            if (dbObject is SiteKeyword || dbObject is Actor || dbObject is CustomFieldDefinition)
            {
                var siteKeyword = dbObject as SiteKeyword;
                if (siteKeyword != null)
                {
                    if (siteKeyword.Parent != null)
                    {
                        element.Add(new XAttribute(ResourceStrings.FromMilliseconds(11052), siteKeyword.Parent));
                    }
                }

                var actor = dbObject as Actor;
                if (actor != null)
                {
                    if (actor.Supervisor != null)
                    {
                        element.Add(new XAttribute(ResourceStrings.FromMilliseconds(11052), actor.Supervisor));
                    }
                }

                var customFieldDefinition = dbObject as CustomFieldDefinition;
                if (customFieldDefinition != null)
                {
                    element.Add(new XAttribute(ResourceStrings.FromMilliseconds(187320), customFieldDefinition.KeyIdentifier));
                }
            }

            return element;
        }

        /// <summary>
        /// A property passes only if its name is in IncludedProperties, matched exactly and
        /// case-sensitively. A reference then passes whatever its type.
        /// </summary>
        private bool IsIncludedSimpleProperty(PropertyInfo property, bool isReference)
        {
            if (this.IncludedProperties == null || !this.IncludedProperties.Contains(property.Name))
            {
                return false;
            }
            if (isReference)
            {
                return true;
            }

            Type propertyType = property.PropertyType;
            // Only these types count as simple. int, bool and Nullable<T> fail this test because
            // Nullable<T> is generic but is not List<>.
            if (propertyType.IsEnum || propertyType == typeof(string) || propertyType == typeof(decimal) || propertyType == typeof(DateTime) || propertyType == typeof(DateTimeOffset) || propertyType == typeof(TimeSpan) || propertyType == typeof(Guid) || propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(List<>))
            {
                return true;
            }

            return false;
        }
    }
}
