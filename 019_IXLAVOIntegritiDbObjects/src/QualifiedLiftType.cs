/*
 * Defines a global entity that holds an ordered composition of pairs, each linking a lift type
 * with a qualifier entity. QPairs is set up in Preconstructor rather than in either constructor.
 * Equality and hashing rely only on ID, so two instances with the same ID are equal whatever their
 * pairs hold. The pair class redeclares What to attach a LiftType filter and display text, while
 * keeping the value in the base property.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(EntityType.QualifiedLiftType)]
    [Translation::EntityDisplayName("Qualified Lift Type", "Qualified Lift Types")]
    public class QualifiedLiftType : GlobalEntity
    {
        public QualifiedLiftType() : base()
        {
        }

        public QualifiedLiftType(int number)
            : this()
        {
            // Number is assigned only after this() has run, and this() in turn runs the base
            // constructor.
            this.Number = number;
        }

        protected override EntityType EntityType
        {
            get { return EntityType.QualifiedLiftType; }
        }

        [OneToMany(PreserveOrder = true)]
        [Composition]
        [Translation::IRDescription("Program or Edit the Lift Types for this Qualified Lift Type.")]
        [Translation::IRDisplayName("Lift Types")]
        public List<QualifiedLiftTypeQpair> QPairs { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Neither constructor sets QPairs; this is the one place it gets its empty list.
            this.QPairs = new List<QualifiedLiftTypeQpair>();
        }

        /// <summary>
        /// This function has been overwritten to allow comparisons without loading entity.
        /// </summary>
        /// <returns>Equality flag</returns>
        public override bool Equals(object obj)
        {
            QualifiedLiftType other = obj as QualifiedLiftType;

            // The as cast yields null for both a null argument and an object of another type, so
            // both return false.
            if (other == null)
            {
                return false;
            }

            return ID.Equals(other.ID);
        }

        /// <summary>
        /// Returns unique hashcode per this entity.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same ID that Equals compares, so equal objects always get equal hash
            // codes.
            return ID.GetHashCode();
        }
    }

    [Serializable]
    [Translation::EntityDisplayName("Qualified Lift Type", "Qualified Lift Type")]
    [Table]
    public class QualifiedLiftTypeQpair : QPair
    {

        [Translation::IRDescription("Program or Edit the Lift Types for this Qualified Lift Type.")]
        [TypeFilter(typeof(LiftType))]
        [Translation::IRDisplayName("Lift Type")]
        public new Entity What
        {
            get { return base.What; }
            set { base.What = value; }
        }

        [Translation::IRDescription("Select a qualifier to determine when this Lift Type is active.")]
        [Translation::IRDisplayName("Qualifier")]
        public override Entity When { get; set; }

        public QualifiedLiftTypeQpair()
            : base()
        {
        }
    }
}
