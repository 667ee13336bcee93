/*
 * Stores a time window as a database row: seven weekday flags, a holidays flag, and start and end
 * times kept as tick counts in columns. StartTime and EndTime read and write those tick columns as
 * TimeSpan values. ToString joins the set day names in fixed order and puts them into a sentence
 * with the two times.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;


namespace IXLAVO.Integriti.DbObjects {
    [Serializable]
    [Table]
    public class TimePeriodElement : DBObject {

        #region Class Factory

        public TimePeriodElement() {
        }

        #endregion //Class Factory



        #region Properties

        [IXLAVO.ORM.Mapping.PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Sunday")]
        [Column]
        public bool Sunday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Monday")]
        [Column]
        public bool Monday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Tuesday")]
        [Column]
        public bool Tuesday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Wednesday")]
        [Column]
        public bool Wednesday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Thursday")]
        [Column]
        public bool Thursday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Friday")]
        [Column]
        public bool Friday { get; set; }

        [IXLAVO.Util.Translation.IRDisplayName( "Saturday")]
        [Column]
        public bool Saturday { get; set; }

        /// <summary>
        /// Holidays is a separate flag from the seven weekdays, so a row can select holidays with
        /// or without any weekday.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Holidays")]
        [Column]
        public bool Holidays { get; set; }


        /// <summary>
        /// StartTime holds no value of its own; it goes through StartTicks, so setting 08:30 stores
        /// 306000000000 ticks and reading converts them back exactly.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName( "Start Time")]
        public TimeSpan StartTime {
            get {
                return TimeSpan.FromTicks(StartTicks);
            }
            set {
                StartTicks = value.Ticks;
            }
        }

        /// <summary>
        /// EndTime goes through EndTicks the same way; nothing here requires it to be later than
        /// StartTime.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName( "End Time")]
        public TimeSpan EndTime {
            get {
                return TimeSpan.FromTicks(EndTicks);
            }
            set {
                EndTicks = value.Ticks;
            }
        }

        /// <summary>
        /// StartTicks and EndTicks are the columns that hold the times, which is why the TimeSpan
        /// properties above carry no Column attribute.
        /// </summary>
        [Column]
        public long StartTicks { get; set; }

        [Column]
        public long EndTicks { get; set; }

        #endregion //Properties

        /// <summary>
        /// Returns a string representation of the current object
        /// </summary>
        /// <returns cref="string">string representation of the current object</returns>
        public override string ToString() {
            // The separator is added only once day already has text, so Monday plus Friday gives
            // "Monday, Friday"; with no flags set, day stays empty.
            string day = "";
            if ( Sunday ) {
                day += TS.Translate( "Sunday" );
            }
            if ( Monday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Monday" );
            }
            if ( Tuesday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Tuesday" );
            }
            if ( Wednesday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Wednesday" );
            }
            if ( Thursday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Thursday" );
            }
            if ( Friday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Friday" );
            }
            if ( Saturday ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate( "Saturday" );
            }
            if ( Holidays ) {
                day += ((day.Length > 0) ? ", " : "") + TS.Translate("Holidays");
            }

            // TimeSpan.ToString gives the form "08:30:00", and day fills the third placeholder
            // even when empty.
            return TS.TranslateFS( "Between {0} and {1} on {2}", StartTime.ToString(), EndTime.ToString(), day );
        }
    }
}
