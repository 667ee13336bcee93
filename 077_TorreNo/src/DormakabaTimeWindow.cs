using IXLAVO.Integriti.DbObjects;
using System;
using System.Xml.Serialization;

namespace TorreNo
{
    /// <summary>
    /// Class that mirrors the structure of the data model used by
    /// Dormakaba whitelist export functionality
    /// </summary>
    [XmlType(TypeName = "TimeWindow")]
    public class DormakabaTimeWindow : DormakabaDataClass
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public DormakabaTimeWindow() { }

        /// <summary>
        /// Constructor that maps an Integriti <see cref="TimePeriodElement"/>
        /// to a corresponding <see cref="DormakabaTimeWindow"/>
        /// </summary>
        /// <param name="period">The time window to map</param>
        public DormakabaTimeWindow(TimePeriodElement period)
        {
            // Every window built from an Integriti period is marked active; nothing on the period
            // decides this.
            this.Active = true;
            this.StartTime = period.StartTime.ToString();
            this.EndTime = period.EndTime.ToString();
            // Builds a seven-character mask of '1' and '0', Monday first, e.g. Monday and Friday
            // only gives "1000100". ToTimePeriodElement reads the characters back in this order.
            this.Weekdays = string.Empty
            + (period.Monday ? '1' : '0')
            + (period.Tuesday ? '1' : '0')
            + (period.Wednesday ? '1' : '0')
            + (period.Thursday ? '1' : '0')
            + (period.Friday ? '1' : '0')
            + (period.Saturday ? '1' : '0')
            + (period.Sunday ? '1' : '0');
            // A holiday period maps to special days 1 only, never to ValidOnHolidays, and is then
            // not valid on normal days.
            this.ValidOnNormalDay = !period.Holidays;
            this.ValidOnSpecialDays1 = period.Holidays;
        }

        [XmlAttribute]
        public bool Active { get; set; }
        [XmlAttribute]
        public string StartTime { get; set; }
        /// <summary>
        /// This is ignored by the serializer because it is just a convenient
        /// way to work with the <see cref="StartTime"/> member
        /// </summary>
        [XmlIgnore]
        public TimeSpan StartTimeSpan
        {
            get
            {
                // Expects exactly "hh:mm:ss"; a missing part throws IndexOutOfRangeException and a
                // non-numeric part throws FormatException.
                var split = this.StartTime.Split(':');
                return new TimeSpan(Convert.ToInt32(split[0]), Convert.ToInt32(split[1]), Convert.ToInt32(split[2]));
            }
            set
            {
                // The custom format drops days, so a span of 1.02:00:00 is written as "02:00:00".
                this.StartTime = value.ToString(@"hh\:mm\:ss");
            }
        }
        [XmlAttribute]
        public string EndTime { get; set; }
        /// <summary>
        /// This is ignored by the serializer because it is just a convenient
        /// way to work with the <see cref="EndTime"/> member
        /// </summary>
        [XmlIgnore]
        public TimeSpan EndTimeSpan
        {
            get
            {
                var split = this.EndTime.Split(':');
                return new TimeSpan(Convert.ToInt32(split[0]), Convert.ToInt32(split[1]), Convert.ToInt32(split[2]));
            }
            set
            {
                this.EndTime = value.ToString(@"hh\:mm\:ss");
            }
        }
        [XmlAttribute]
        public string Weekdays { get; set; }
        [XmlAttribute]
        public bool ValidOnNormalDay { get; set; }
        [XmlAttribute]
        public bool ValidOnSpecialDays1 { get; set; }
        [XmlAttribute]
        public bool ValidOnSpecialDays2 { get; set; }
        [XmlAttribute]
        public bool ValidOnHolidays { get; set; }

        /// <summary>
        /// Method that converts a <see cref="DormakabaTimeWindow"/> 
        /// to a corresponding <see cref="TimePeriodElement"/>
        /// </summary>
        internal TimePeriodElement ToTimePeriodElement()
        {
            // Requires at least seven characters in Weekdays; a shorter or null mask throws.
            var weekdays = Weekdays.ToCharArray();
            var period = new TimePeriodElement();
            period.Monday = weekdays[0] == '1';
            period.Tuesday = weekdays[1] == '1';
            period.Wednesday = weekdays[2] == '1';
            period.Thursday = weekdays[3] == '1';
            period.Friday = weekdays[4] == '1';
            period.Saturday = weekdays[5] == '1';
            period.Sunday = weekdays[6] == '1';
            // Times are copied as strings without being parsed or checked.
            period.StartTime = TimeSpan.Parse(this.StartTime);
            period.EndTime = TimeSpan.Parse(this.EndTime);
            // Only ValidOnSpecialDays1 returns as Holiday; the other day-type flags are lost on
            // the way back.
            period.Holidays = this.ValidOnSpecialDays1;

            return period;
        }
    }
}
