using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;

namespace TorreNo
{
    /// <summary>
    /// Serialized as "TimeProfile"; ControllerID and ControllerName are not serialized and must be
    /// set again after loading.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "TimeProfile")]
    public class DormakabaTimeProfile : DormakabaDataClass
    {
        public DormakabaTimeProfile()
        {
        }

        /// <summary>
        /// Builds a profile from a host time period: Id comes from its identifier, one window per
        /// element.
        /// </summary>
        public DormakabaTimeProfile(IXLAVO.Integriti.DbObjects.TimePeriod timePeriod)
        {
            Id = timePeriod.Address;

            List<DormakabaTimeWindow> windows = new List<DormakabaTimeWindow>();
            foreach (TimePeriodElement timePeriodElement in timePeriod.Periods)
            {
                windows.Add(new DormakabaTimeWindow(timePeriodElement));
            }

            // With no elements, TimeWindows is left null rather than an empty array, so no
            // TimeWindow elements are written.
            if (windows.Any())
            {
                TimeWindows = windows.ToArray();
            }

        }

        [System.Xml.Serialization.XmlIgnore]
        public int ControllerID { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public string ControllerName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int Index { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string Id { get; set; }
        [System.Xml.Serialization.XmlElement("TimeWindow")]
        public DormakabaTimeWindow[] TimeWindows { get; set; }

        /// <summary>
        /// Builds a new host time period named after Id.
        /// </summary>
        public virtual TimePeriod GenerateTimePeriod()
        {
            //create the time period
            var newObjectIntegritiTimePeriod = new TimePeriod();

            //what are we naming this TimePeriod?
            newObjectIntegritiTimePeriod.Name = Id;

            var times = new List<TimePeriodElement>();

            // TimeWindows is null when a profile was read or built with no windows; it is then
            // treated as empty.
            foreach (var tw in TimeWindows ?? Enumerable.Empty<DormakabaTimeWindow>())
            {
                times.Add(tw.ToTimePeriodElement());
            }

            // Times are applied only when at least one window exists; otherwise the period keeps
            // its defaults.
            if (times.Any())
            {
                newObjectIntegritiTimePeriod.Periods = times;
            }
            return newObjectIntegritiTimePeriod;
        }

        /// <summary>
        /// Replaces the times on an existing period and leaves its other settings alone; a null
        /// TimeWindows is treated as empty.
        /// </summary>
        public virtual void SetTimePeriodSettings(TimePeriod timePeriod)
        {
            var times = new List<TimePeriodElement>();

            foreach (var tw in TimeWindows ?? Enumerable.Empty<DormakabaTimeWindow>())
            {
                times.Add(tw.ToTimePeriodElement());
            }

            if (times.Any())
            {
                timePeriod.Periods = times;
            }

        }

    }
}
