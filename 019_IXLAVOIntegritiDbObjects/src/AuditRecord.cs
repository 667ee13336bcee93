/*
 * Maps read-only audit rows from the VAudit table and turns each row into a readable Description.
 * Create, Delete and None rows are described from their own columns. Any other change type parses
 * the XmlChange document and walks it recursively with ParseChangeXml. Each leaf element becomes
 * one "path = value" or "path - Modified" entry, and the entries are joined with commas. The
 * result is cached per instance.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Reflection;

    using IXLAVO.ORM;
    using IXLAVO.ORM.Engine;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    [EntityDisplayName("Audit Record", "Audit Records")]
    [Table(Name = "VAudit", NoDDLChecking = true)]
    [Serializable]
    public class AuditRecord : DBObject
    {
        [IRDisplayName("Sequence")]
        [PrimaryKey]
        [ReadOnly(true)]
        public long ID { get; set; }

        [Column]
        [ReadOnly(true)]
        [IRDisplayName("SiteID")]
        public long SiteID { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Site")]
        public string Site { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("ControllerID")]
        public string ControllerID { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Controller")]
        public string Controller { get; set; }
        
        /// <summary>
        /// Not a column: it is computed from DateTime with the time of day removed, so it can group
        /// records by day.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Date")]
        public DateTime Date => this.DateTime.Date;

        [Column]
        [ReadOnly(true)]
        [IRDisplayName("DateTime")]
        public DateTime DateTime { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Author")]
        public string Author { get; set; }

        [Column]
        [ReadOnly(true)]
        [IRDisplayName("ChangeType")]
        public AuditChangeType ChangeType { get; set; }

        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Object Type")]
        public string ObjectType { get; set; }
        
        [Column(FieldType = DbType.Object)]
        [ReadOnly(true)]
        [IRDisplayName("Object ID")]
        public object ObjectID { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Name")]
        public string ObjectName { get; set; }
        
        [Column]
        [ReadOnly(true)]
        [IRDisplayName("Address")]
        public string ObjectAddress { get; set; }
        
        [Column(FieldType = DbType.Xml)]
        [ReadOnly(true)]
        [IRDisplayName("XmlChange")]
        public string XmlChange { get; set; }
        
        /// <summary>
        /// Wrapper element names that are cut out of the dotted path used as a label; the elements
        /// themselves are still walked.
        /// </summary>
        static string[] IgnoredXml = { "EntityChange", "CollectionChange", "ReferenceChange", "Change" };
        /// <summary>
        /// Elements with these names are skipped entirely, children included, so bookkeeping fields
        /// never show up in a description.
        /// </summary>
        static string[] IgnoredProperties = { "ID", "ModifiedDate", "ModifiedBy" };
        /// <summary>
        /// For these elements the Name attribute replaces the element text as the shown value, so a
        /// referenced object is named rather than shown by its ID.
        /// </summary>
        static string[] IgnoreIdInNameNodes = { "ReferenceChange" };

        /// <summary>
        /// Not serialized, so a deserialized record rebuilds its description on first access.
        /// </summary>
        [NonSerialized]
        string cachedDescription;
        [IRDisplayName("Description")]
        [ReadOnly(true)]
        public string Description
        {
            get
            {
                // A whitespace check rather than a null check means an empty result, such as XML
                // with no reportable leaves, is rebuilt on every get.
                if (string.IsNullOrWhiteSpace(this.cachedDescription))
                {
                    this.cachedDescription = this.GetDescription();
                }

                return this.cachedDescription;
            }
        }

        private string GetDescription()
        {
            if (this.ChangeType == AuditChangeType.None)
            {
                return TS.Translate("No change");
            }

            if (this.ChangeType == AuditChangeType.Delete)
            {
                return TS.TranslateFS("Deleted {0}{1}", this.ObjectName, !string.IsNullOrWhiteSpace(this.ObjectAddress) ? " ("+this.ObjectAddress+")" : "");
            }
            if (this.ChangeType == AuditChangeType.Create)
            {
                return TS.TranslateFS("Created {0}{1}", this.ObjectName, !string.IsNullOrWhiteSpace(this.ObjectAddress) ? " (" + this.ObjectAddress + ")" : "");
            }

            // Only reached for change types other than None, Create and Delete; Parse throws if
            // XmlChange is not well-formed XML.
            var xml = XElement.Parse(this.XmlChange);

            var changes = new List<string>();

            this.ParseChangeXml(xml, changes);

            return string.Join(", ", changes);
        }

        /// <summary>
        /// typeInfo describes the parent element's type, taken from the parent's Type attribute.
        /// The root call passes none, so top-level children get no property metadata.
        /// </summary>
        private void ParseChangeXml(XElement element, List<string> changes, string propertyPrefix = "", ORMTypeInfo typeInfo = null)
        {
            if (IgnoredProperties.Contains(element.Name.ToString()))
            {
                return;
            }

            var propInfo = typeInfo?.GetPropertyInfo(element.Name.ToString());
            var displayName = GetDisplayName(propInfo);
            var hasDisplayName = !string.IsNullOrEmpty(displayName);
            if (!hasDisplayName)
            {
                displayName = element.Name.ToString();
            }

            ORMTypeInfo newTypeInfo = null;
            // The Type attribute sets the type info for this element's children, not for the
            // element itself.
            var typeNameAttr = element.Attribute("Type");
            if (typeNameAttr != null)
            {
                newTypeInfo = ORMTypeInfo.Get(typeNameAttr.Value);
            }

            // An empty element without attributes shows a placeholder; otherwise the value is the
            // concatenated text of all descendants.
            var value = element.IsEmpty && !element.HasAttributes ? "--< None >--" : element.Value;

            if (IgnoreIdInNameNodes.Contains(element.Name.ToString()) && element.Attribute("Name") != null)
            {
                value = element.Attribute("Name").Value;
            }

            // For example, prefix "Change" and display name "Name" give "Change.Name".
            var newPropertyPrefix = string.IsNullOrWhiteSpace(propertyPrefix) ? displayName : propertyPrefix + "." + displayName;

            // Children are collected separately so the count below shows whether this element is a
            // leaf.
            var childChanges = new List<string>();
            foreach (var child in element.Elements())
            {
                ParseChangeXml(child, childChanges, newPropertyPrefix, newTypeInfo);
            }

            changes.AddRange(childChanges);

            // Only leaves add an entry. A parent whose children were all ignored is treated as a
            // leaf and reports its own text.
            if (childChanges.Count == 0)
            {
                var childPropName = newPropertyPrefix;
                // Trace: "Change.EntityChange.Name" loses ".EntityChange" to become "Change.Name",
                // and then loses "Change." to become "Name".
                foreach (var currentIgnored in IgnoredXml)
                {
                    childPropName = childPropName.Replace("." + currentIgnored, "");
                    childPropName = childPropName.Replace(currentIgnored + ".", "");
                }

                // Chooses between showing the value itself and showing only Modified or Cleared.
                if (CanAddValueString(hasDisplayName, newPropertyPrefix, propInfo))
                {
                    changes.Add(string.Format("{0} = {1}", childPropName, value));
                }
                else
                {
                    changes.Add(string.Format("{0} - {1}", childPropName, value == null ? TS.Translate("Cleared") : TS.Translate("Modified") ));
                }
            }
        }

        /// <summary>
        /// The rules are checked in order. A display name always allows the value, and so does a
        /// path ending in ReferenceChange, where the value is the Name attribute. Otherwise the
        /// property must be known and of a simple type.
        /// </summary>
        private static bool CanAddValueString(bool hasDisplayName, string propertyPrefix, ORMPropertyInfo propInfo)
        {
            if (hasDisplayName)
            {
                return true;
            }
            if (propertyPrefix.EndsWith(".ReferenceChange"))
            {
                return true;
            }
            if (propInfo == null || !Misc.IsSimpleType(propInfo.TargetType))
            {
                return false;
            }

            // The check ignores case, so a property such as "ConfigXml" or "SerializedData" is
            // reported only as modified, never with its raw content.
            if (propInfo.PropertyName.ToLower().Contains("xml") || propInfo.PropertyName.ToLower().Contains("serialised") || propInfo.PropertyName.ToLower().Contains("serialized"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null without property metadata, and the caller then falls back to the raw
        /// element name.
        /// </summary>
        private static string GetDisplayName(ORMPropertyInfo currentPropertyInfo)
        {
            if (currentPropertyInfo == null)
            {
                return null;
            }
            return AttributeHelper.GetFirstCustomAttribute<System.ComponentModel.DisplayNameAttribute>(currentPropertyInfo.PropertyInfo, true)?.DisplayName;
        }
    }
}
