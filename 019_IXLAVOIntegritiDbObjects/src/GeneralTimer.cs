/*
 * Maps a controller-owned timer whose unsigned Value is stored in its own column, alongside the
 * ControllerEntity data.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    [Table]
    [EntityDisplayName("General Timer", "General Timers")]
    [TypeId(EntityType.GeneralTimer)]
    public class GeneralTimer : ControllerEntity
    {
        public GeneralTimer()
        {
        }

        /// <summary>
        /// Both arguments are forwarded unchanged to the ControllerEntity constructor.
        /// </summary>
        public GeneralTimer(Controller controller, int number)
            : base(controller, number)
        {
        }

        protected override EntityType EntityType => EntityType.GeneralTimer;

        public override int MaxAddressSize => 65535;

        /// <summary>
        /// Value is a uint, so it cannot go below zero.
        /// </summary>
        [Column]
        public uint Value { get; set; }
    }
}
