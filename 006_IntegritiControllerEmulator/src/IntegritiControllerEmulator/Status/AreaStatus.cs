using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an AREA item
    /// </summary>
    public class AreaStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public AreaStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-AREA entity, since the area view of the status is only meaningful
            // for areas.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_AREA)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The area element
        /// </summary>
        protected WELLEVIO_AREA_STATUS_T Area
        {
            // Getters read through this property; every setter writes via the m_status field path,
            // so changes land in the held status.
            get { return m_status.m_status.m_area;}
        }
        /// <summary>
        /// The entry timer has been initiated on the area
        /// </summary>
        public bool Entry
        {
            get
            {
                return Area.m_flags.Entry;
            }
            set
            {
                // Entry, Exit, Defer and the other flags are independent bits; setting one never
                // clears another.
                m_status.m_status.m_area.m_flags.Entry = value;
            }
        }

        /// <summary>
        /// The area is on
        /// </summary>
        public bool On
        {
            get
            {
                return Area.m_flags.Area_on;
            }
            set
            {
                // Writes only Area_on; the 24-hour state is a separate flag set through
                // TwentyFour.
                m_status.m_status.m_area.m_flags.Area_on = value;
            }
        }
        /// <summary>
        /// The confirm flag is on for the area
        /// </summary>
        public bool Confirm
        {
            get
            {
                return Area.m_flags.Confirm;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Confirm = value;
            }
        }

        /// <summary>
        /// The Defer flag is on for the area
        /// </summary>
        public bool Defer
        {
            get
            {
                return Area.m_flags.Defer;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Defer = value;
            }
        }
        /// <summary>
        /// The exit timer = has been started for the area
        /// </summary>
        public bool Exit
        {
            get
            {
                return Area.m_flags.Exit;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Exit = value;
            }
        }
        /// <summary>
        /// The Holdup flag is on for the area
        /// </summary>
        public bool Holdup
        {
            get
            {
                return Area.m_flags.Holdup;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Holdup = value;
            }
        }
        /// <summary>
        /// The Pulse flag is on for the area
        /// </summary>
        public bool Pulse
        {
            get
            {
                return Area.m_flags.Pulse;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Pulse = value;
            }
        }
        /// <summary>
        /// The Siren flag is on for the area
        /// </summary>
        public bool Siren
        {
            get
            {
                return Area.m_flags.Siren;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Siren = value;
            }
        }
        /// <summary>
        /// The Siren-Holdoff flag is on for the area
        /// </summary>
        public bool SirenHoldOff
        {
            get
            {
                return Area.m_flags.Siren_holdoff;
            }
            set
            {
                // Siren_holdoff is independent of Siren; both can be set at once.
                m_status.m_status.m_area.m_flags.Siren_holdoff = value;
            }
        }
        /// <summary>
        /// The Warning flag is on for the area
        /// </summary>
        public bool Warning
        {
            get
            {
                return Area.m_flags.Warn;
            }
            set
            {
                m_status.m_status.m_area.m_flags.Warn = value;
            }
        }
        /// <summary>
        /// The 24Hour flag is on for the area
        /// </summary>
        public bool TwentyFour
        {
            get
            {
                return Area.m_flags._24h_on;
            }
            set
            {
                // Maps to the _24h_on flag, separate from Area_on.
                m_status.m_status.m_area.m_flags._24h_on = value;
            }
        }
    }
}
