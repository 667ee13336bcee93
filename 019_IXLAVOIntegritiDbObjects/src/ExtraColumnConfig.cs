/*
 * Holds a persisted setting that adds a property of a chosen list type as an extra column, with an
 * optional header caption and a default-visibility flag. TargetType is stored through
 * TargetTypeName: the setter saves the type's full name, and the getter turns that name back into
 * a Type via ReflectionHelper.GetType, caching the result in _targetType. The constructor gives
 * each new instance its own Guid key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class ExtraColumnConfig:IXLAVO.ORM.DBObject
    {
        /// <summary>
        /// Acts only as a cache and is not persisted; it is rebuilt from TargetTypeName on first
        /// read.
        /// </summary>
        [NonSerialized]
        private Type _targetType;

        public ExtraColumnConfig()
        {
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public string TargetTypeName { get; set; }
        /// <summary>
        /// The type that this column should be present for
        /// </summary>
        [XmlIgnore]
        [IRDescription("Select the list type this column should show for.")]
        [IRDisplayName("Target Type")]
        [PersistedProperty("TargetTypeName")]
        [EntityType]
        [IRCategory("Options")]
        public Type TargetType 
        {
            get 
            { 
                // Lookup runs only while the cache is empty and a name is stored, so a name that
                // resolves to null is looked up again on every read.
                if(_targetType == null && !String.IsNullOrEmpty(TargetTypeName) )
                    _targetType = ReflectionHelper.GetType(TargetTypeName);
                return _targetType;
            }
            set
            {
                // Only the full name is persisted, so the getter also searches the loaded assemblies
                // when Type.GetType cannot resolve it.
                _targetType = value;
                // Assigning null clears both the cache and the stored name, so later reads return
                // null without a lookup.
                if(value != null)
                    TargetTypeName = value.FullName;
                else
                    TargetTypeName = null;
            }
        }

        [Column]
        [IRDescription("Select the property to add as an extra column for the selected list type.")]
        [IRDisplayName("Property")]
        [PropertySelectorEditor("TargetType")]
        [IRCategory("Options")]
        /// <summary>
        /// The name of the property that we want to provide for each target type
        /// </summary>
        public string PropertyName { get; set; }

        [Column]
        [IRDescription("Optionally set the caption to show in the header for this column. Leave blank to use the default value")]
        [IRDisplayName("Custom Column Caption")]
        [IRCategory("Options")]
        public string CustomColumnCaption { get; set; }

        /// <summary>
        /// based on object PropertyName
        /// </summary>
        public override string ToString()
        {
            // With no resolvable type and PropertyName "Status", this yields ".Status".
            return $"{TargetType?.Name}.{PropertyName}";
        }

        [Column]
        [IRDescription("Select whether this column should be visible by default for this list. When set to false, or for lists that have already been opened without this column present, the column can be added via the column chooser.")]
        [IRDisplayName("Visible By Default")]
        [IRCategory("Options")]
        public bool VisibleByDefault { get; set; } = true;
    }
}
