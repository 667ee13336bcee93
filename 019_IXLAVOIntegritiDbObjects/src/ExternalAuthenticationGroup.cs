using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a mapping between an external user group
    /// and an Integriti operator type.
    /// </summary>
    [Table, EntityDisplayName("External Authentication Group", "External Authentication Groups")]
    public class ExternalAuthenticationGroup : DBObject
    {
        /// <summary>
        /// The primary key, assigned in the constructor.
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// The group ID from the external authentication provider.
        /// </summary>
        [Column, IRDisplayName("External Group")]
        public string GroupId { get; set; }

        /// <summary>
        /// The Integriti operator type that users in this group will be assigned.
        /// </summary>
        [ManyToOne, IRDisplayName("Operator Type")]
        public OperatorType OperatorType { get; set; }

        /// <summary>
        /// Priority order for this group mapping.
        /// </summary>
        [Column, IRDisplayName("Priority")]
        public int Priority { get; set; }

        public ExternalAuthenticationGroup()
        {
            // A new key is made on every construction, so each instance gets a distinct ID before
            // it is first saved.
            this.ID = Guid.NewGuid();
        }

        public override string ToString()
        {
            // When OperatorType is null the null-conditional yields null and interpolation renders
            // it empty, so the text ends with "-> ".
            return $"{GroupId} -> {OperatorType?.Name}";
        }
    }
}
