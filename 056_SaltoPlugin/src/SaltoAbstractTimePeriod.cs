/*
 * Holds one time window as start and end strings plus eight integer day flags (Monday to Sunday
 * and Holiday), which are the members written to XML. Each string or integer has an XmlIgnore
 * companion that converts it to a TimeSpan or bool on every access. The companions read and write
 * the same backing properties, so the typed view and the serialized form cannot drift apart.
 */
using System;
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoAbstractTimePeriod
    {
        public SaltoAbstractTimePeriod()
        {
        }

        /// <summary>
        /// StartTimeSpan parses this on each read, so it must be in a form TimeSpan.Parse accepts,
        /// such as "08:30:00"; null throws ArgumentNullException.
        /// </summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        /// <summary>
        /// A flag counts as set only when it equals 1, so a stored 2 or -1 reads as false through
        /// MondayBool. Setting through the bool writes only 0 or 1.
        /// </summary>
        public int Monday { get; set; }
        public int Tuesday { get; set; }
        public int Wednesday { get; set; }
        public int Thursday { get; set; }
        public int Friday { get; set; }
        public int Saturday { get; set; }
        public int Sunday { get; set; }
        public int Holiday { get; set; }


        /// <summary>
        /// XmlIgnore keeps these computed views out of the XML, so only the string and integer
        /// members are serialized.
        /// </summary>
        [XmlIgnore]
        public TimeSpan StartTimeSpan
        {
            get
            {
                // The value is parsed fresh on each get, so a malformed StartTime throws
                // FormatException here and not when it is assigned.
                return TimeSpan.Parse(StartTime);
            }
            set
            {
                // TimeSpan.ToString gives the constant format, for example "08:30:00", or
                // "1.02:00:00" past a day, which TimeSpan.Parse reads back unchanged.
                StartTime = value.ToString();
            }
        }

        [XmlIgnore]
        public TimeSpan EndTimeSpan
        {
            get
            {
                return TimeSpan.Parse(EndTime);
            }
            set
            {
                EndTime = value.ToString();
            }
        }

        [XmlIgnore]
        public bool MondayBool
        {
            get
            {
                return Monday == 1;
            }
            set
            {
                Monday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool TuesdayBool
        {
            get
            {
                return Tuesday == 1;
            }
            set
            {
                Tuesday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool WednesdayBool
        {
            get
            {
                return Wednesday == 1;
            }
            set
            {
                Wednesday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool ThursdayBool
        {
            get
            {
                return Thursday == 1;
            }
            set
            {
                Thursday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool FridayBool
        {
            get
            {
                return Friday == 1;
            }
            set
            {
                Friday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool SaturdayBool
        {
            get
            {
                return Saturday == 1;
            }
            set
            {
                Saturday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool SundayBool
        {
            get
            {
                return Sunday == 1;
            }
            set
            {
                Sunday = value ? 1 : 0;
            }
        }

        [XmlIgnore]
        public bool HolidayBool
        {
            get
            {
                return Holiday == 1;
            }
            set
            {
                Holiday = value ? 1 : 0;
            }
        }
    }
}
