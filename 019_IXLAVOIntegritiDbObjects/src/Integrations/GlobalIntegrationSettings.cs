/*
 * Maps one named plugin setting to a table row via ORM attributes, holding its name and value as
 * strings plus editable and encrypted flags.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Security.Principal;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    #region Global Integration Settings

    [EntityDisplayName("Global Integration Settings", "Global Integration Settings")]
    [Index("IX_EnsureUniquePluginIdPropertyName", true, new[] { "PluginID", "PropertyName" })]
    [Table]
    public class GlobalIntegrationSettings : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public Guid PluginID { get; set; }

        [Column, IRDisplayName("Name"), ReadOnly(true), IRCategory("Property Details")]
        public string PropertyName { get; set; }

        [Column, IRDisplayName("Value"), ReadOnly(true), IRCategory("Property Details")]
        public string PropertyValue { get; set; }

        [Column]
        public bool IsEditable { get; set; }

        [Column]
        public bool IsEncrypted { get; set; }

        public override string ToString()
        {
            // Displays the setting by its name, or null when no name is set.
            return PropertyName;
        }
    }

    #endregion
}
