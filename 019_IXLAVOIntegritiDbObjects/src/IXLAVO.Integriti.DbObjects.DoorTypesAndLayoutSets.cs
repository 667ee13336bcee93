/*
 * Defines ORM-mapped entities for door-type configuration and editor layouts. A QualifiedDoorType
 * keeps an ordered list of QualifiedDoorTypeQpair rows, each pairing a door type with a qualifier
 * that decides when it is active. EditorLayoutSet groups editor layouts as a composition and flags
 * whether it is the default set. Both classes create their child lists in Preconstructor rather
 * than in their constructors.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [ORM.Mapping.Table]
    [EntityDisplayName("Qualified Door Type", "Qualified Door Types")]
    [ORM.Mapping.TypeId(EntityType.QualifiedDoorType)]
    public class QualifiedDoorType : GlobalEntity
    {
        protected override EntityType EntityType
        {
            get
            {
                return EntityType.QualifiedDoorType;
            }
        }

        [ORM.Entity.Changes.Composition()]
        [IRDescription("Program or Edit the Door Types for this Qualified Door Type.")]
        [IRDisplayName("Door Types")]
        [ORM.Mapping.OneToMany(PreserveOrder = true)]
        public List<QualifiedDoorTypeQpair> QPairs { get; set; }

        public QualifiedDoorType() { }

        public QualifiedDoorType(int number)
            : this()
        {
            Number = number;
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Starts each instance with an empty list, so callers can add pairs without a null
            // check.
            QPairs = new List<QualifiedDoorTypeQpair>();
        }

        public override bool Equals(object obj)
        {
            var o = obj as QualifiedDoorType;
            // Casting to object makes this a plain reference null test, bypassing any == overload
            // on the entity types.
            if ((object)o == null)
                return false;

            // Equality rests on ID alone, so two instances with the same ID compare equal even if
            // their pairs differ; GetHashCode uses the same ID to stay consistent.
            return this.ID.Equals(o.ID);
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        } 
    }

    [Serializable]
    [EntityDisplayName("Qualified Door Type", "Qualified Door Type")]
    [ORM.Mapping.Table()]
    public class QualifiedDoorTypeQpair : QPair
    {
        [IRDisplayName("Door Type")]
        [TypeFilter(typeof(DoorType))]
        [IRDescription("Program or Edit the Door Types for this Qualified Door Type.")]
        public new Entity What
        {
            get { return base.What; }
            set { base.What = value; }
        }

        [IRDescription("Select a qualifier to determine when this Door Type is active.")]
        [IRDisplayName("Qualifier")]
        public override Entity When { get; set; }
    }

    [ORM.Mapping.Table]
    [EntityDisplayName("Editor Layout Set", "Editor Layout Sets")]
    public class EditorLayoutSet : IntegritiObject
    {
        [ORM.Mapping.PrimaryKey(GeneratorType = ORM.Mapping.IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [ORM.Entity.Changes.Composition()]
        [ORM.Mapping.OneToMany()]
        public List<EntityEditorLayout> Layouts { get; set; }

        [ORM.Mapping.Column()]
        public bool IsDefault { get; set; }

        public EditorLayoutSet() { }
        
        protected override void Preconstructor()
        {
            base.Preconstructor();
            Layouts = new List<EntityEditorLayout>();
        }
        
        public override string ToString()
        {
            // Lists and pickers show the set's Name.
            return this.Name;
        }
    }
}
