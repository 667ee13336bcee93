/*
 * Maps a controller-owned variable that has two Options settings: a signed test threshold, and a
 * many-to-one link to a Calibration that sets how its value is formatted.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    [Table]
    [EntityDisplayName("General Variable", "General Variables")]
    [TypeId(EntityType.GeneralVariable)]
    public class GeneralVariable : ControllerEntity
    {
        public GeneralVariable()
        {
        }

        public GeneralVariable(Controller controller, int number)
            : base(controller, number)
        {
        }

        protected override EntityType EntityType => EntityType.GeneralVariable;

        public override int MaxAddressSize => 65535;

        /// <summary>
        /// This is a signed int, so negative thresholds are allowed. Under the stated rule, a Test
        /// Value of 5 makes a variable that holds 6 test true, and one that holds 5 test false.
        /// </summary>
        [IRCategory("Options")]
        [IRDisplayName("Test Value")]
        [IRDescription("The test value is used to determine whether the general variable evaluates to true or false when tested in a logic statement.  \r\nThe variable will be true if the value is greater than this number")]
        [Column]
        public int TestValue { get; set; }

        /// <summary>
        /// Many variables may share one Calibration. No ColumnName is given here, unlike
        /// ForeignEntity.Target, so the attribute's default column naming applies.
        /// </summary>
        [IRDisplayName("Calibration")]
        [IRDescription("Select a Calibration for this General Variable to define the formatting of the General Variable. \r\nCalibrations are programmed separately.")]
        [IRCategory("Options")]
        [ManyToOne]
        public Calibration Calibration { get; set; }
    }
}
