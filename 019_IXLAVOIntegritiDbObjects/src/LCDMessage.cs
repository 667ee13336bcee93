/*
 * Defines a controller-owned LCD message entity holding message text, a qualifying entity and a
 * flag that inverts the qualifier, with attributes supplying display text and storage mapping.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(EntityType.LcdMsg)]
    [EntityDisplayName("LCD Message", "LCD Message")]
    [Table]
    public class LCDMessage : ControllerEntity
    {
        public LCDMessage() { }
        /// <summary>
        /// Hands the owning controller and the message number straight to the ControllerEntity base
        /// constructor.
        /// </summary>
        public LCDMessage(Controller controller, int number) : base(controller, number) { }
        protected override EntityType EntityType { get { return EntityType.LcdMsg; } }
        /// <summary>
        /// Caps the address at 65535, the largest unsigned 16-bit value.
        /// </summary>
        public override int MaxAddressSize { get { return 65535; } }

        /// <summary>
        /// The 160-character limit appears only in the description; the setter itself accepts text
        /// of any length.
        /// </summary>
        [IRDescription("Program the message text.  \r\nUp to 160 characters may be entered for the message text.")]
        [Column][IRCategory("LCD Message")][IRDisplayName("Message Text")]
        public string LcdMsgText { get; set; }

        /// <summary>
        /// Linked through the Entity_ID column, and its type filter lists eight allowed entity
        /// types.
        /// </summary>
        [IRDisplayName("Qualifier")]
        [IRDescription("Defines which entity will be used to cause the LCD Message to be Valid.")]
        [ManyToOne(ColumnName = "Entity_ID")][IRCategory("LCD Message")]
        [TypeFilter(new[] { typeof(Area), typeof(Input), typeof(TimePeriod), typeof(Schedule), typeof(Holiday), typeof(Auxiliary), typeof(Door), typeof(CompoundEntity) })]
        public Entity Qualifier { get; set; }

        [IRCategory("LCD Message")]
        [IRDescription("If checked, the message text will be displayed when the qualifier is invalid.")]
        [Column][IRDisplayName("Invert Qualifier")]
        public bool InvertQualifier { get; set; }
    }
}
