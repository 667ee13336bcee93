/*
 * Maps a numbered global entity that refers to one other entity through the Entity_ID column.
 * Unlike the timer and variable types, it is built from a number alone, with no controller. The
 * Target property's type filter names Input, Auxiliary and ControllerEntity as the allowed kinds
 * of target.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;

    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    [Serializable]
    [Table]
    [EntityDisplayName("Foreign Entity", "Foreign Entities")]
    [TypeId(EntityType.ForeignEntity)]
    public class ForeignEntity : GlobalEntity
    {
        /// <summary>
        /// The number is forwarded unchanged to the GlobalEntity constructor.
        /// </summary>
        public ForeignEntity(int number)
            : base(number)
        {
        }

        public ForeignEntity()
        {
        }

        protected override EntityType EntityType => EntityType.ForeignEntity;

        public override int MaxAddressSize => 65535;

        /// <summary>
        /// The entity that this Foreign Entity Reference refers to.
        /// </summary>
        [TypeFilter(new[] { typeof(Input), typeof(Auxiliary), typeof(ControllerEntity) })]
        [IRDisplayName("Target")]
        [IRDescription("The entity that this Foreign Entity Reference refers to.")]
        [ManyToOne(ColumnName = "Entity_ID")]
        public Entity Target { get; set; }
    }
}
