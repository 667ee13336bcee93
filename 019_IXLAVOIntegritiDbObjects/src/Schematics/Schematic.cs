/*
 * Gives each schematic object a fresh Guid as its database key when it is created, and uses the
 * inherited Name as its text form.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Schematics
{
    public abstract class Schematic : IntegritiObject
    {
        public Schematic()
        {
            // A new key per instance, so two unsaved objects don't share an ID.
            ID = Guid.NewGuid();
        }

        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [IRDisplayName("Database ID")]
        [IRDescription("The ID of this object in the database.")]
        [PrimaryKey]
        public Guid ID { get; set; }

        public override string ToString() => Name;
    }
}
