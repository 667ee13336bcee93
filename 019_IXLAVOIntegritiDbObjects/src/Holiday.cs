/*
 * Defines a saved holiday with a start and end date-time, a repeat-annually flag and a UTC flag,
 * each mapped to a column and given display metadata. A new holiday defaults to the span from
 * today's midnight to the next midnight. ValidateBeforeSave throws unless the start is strictly
 * before the end.
 */
using System;
using Newtonsoft.Json;
using static IXLAVO.Integriti.DbObjects.Holiday;
using System.Drawing.Imaging;
using System.ComponentModel.Design;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Holiday", "Holidays")]
    [Table]
    [TypeId(EntityType.Holiday)]
    public partial class Holiday : GlobalEntity
    {


        [IRCategory("Holiday")]
        [IRDisplayName("Start Date")]
        [IRDescription("The Start Date and Time for this Holiday.")]
        [Column]
        public DateTime StartDateTime
        {
            // The initializer runs on each construction, so the start is midnight at the beginning
            // of the day the object is created.
            get; set;
        } = DateTime.Today;

        [IRDisplayName("End Date Time")]
        [IRDescription("The End Date and Time for this Holiday.")]
        [Column]
        [IRCategory("Holiday")]
        public DateTime EndDateTime
        {
            // Defaults to the following midnight, so a new holiday covers one whole day and passes
            // ValidateBeforeSave without edits.
            get; set;
        } = DateTime.Today.AddDays(1);



        [IRDisplayName("Repeat Annually")]
        [IRDescription("Repeat this Holiday Annually.  This option is used for holidays that recur on the same date every year.  If this option is enabled, the Year value in the Start and Stop settings is ignored.")]
        [IRCategory("Holiday")]
        [Column]
        public bool RepeatAnnually
        {
            get; set;
        } = false;

        [IRDisplayName("Use UTC Time")]
        [IRDescription("If checked, indicates this holiday should be processed as in Coordinated Universal Time (UTC) instad of the local time of the controller.")]
        [Column]
        public bool UseGMT
        {
            get; set;
        } = false;

        protected override EntityType EntityType => EntityType.Holiday;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public Holiday() { }





        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public Holiday(int number) : this()
        {
            // The chained parameterless constructor runs first, so the default dates are already
            // set when Number is assigned.
            Number = number;
        }

        public override int MaxAddressSize
        {
            get
            {
                return 255;
            }
        }



        protected override void ValidateBeforeSave()
        {
            // Equal values also fail: a start and end both at 09:00 on one day throw, so a saved
            // holiday spans a positive length of time.
            if (StartDateTime >= EndDateTime) { throw new Exception("Start Date must occur before the End Date."); }
        }

 
    }
}
