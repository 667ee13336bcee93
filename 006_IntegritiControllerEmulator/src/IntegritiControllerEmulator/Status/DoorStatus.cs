using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an DOOR item
    /// </summary>
    public class DoorStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public DoorStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-DOOR entity before the door view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_DOOR)
            {
                throw new Exception("Wrong entity");
            }  
        }
        /// <summary>
        /// The door element
        /// </summary>
        protected WELLEVIO_DOOR_STATUS_T Door
        {
            // Getters read through this property; every setter writes via the m_status field path
            // into the held status.
            get { return m_status.m_status.m_door; }
        }
        /// <summary>
        /// The state of the door
        /// </summary>
        public DOOR_STATE_T State
        {
            get
            {
                return Door.m_state;
            }
            set
            {
                // State, RollerState and OverlayState are separate fields, and the flag bits below
                // are not synchronised with them.
                m_status.m_status.m_door.m_state = value;
            }
        }
        /// <summary>
        /// The state of the Rollerdoor state
        /// </summary>
        public ROLLER_DOOR_STATE_T RollerState
        {
            get
            {
                return Door.m_roller_state;
            }
            set
            {
                m_status.m_status.m_door.m_roller_state = value;
            }
        }
        /// <summary>
        /// The state of the overlay
        /// </summary>
        public DOOR_OVERLAY_STATE_T OverlayState
        {
            get
            {
                return Door.m_overlay_state;
            }
            set
            {
                m_status.m_status.m_door.m_overlay_state = value;
            }
        }

        /// <summary>
        /// The Dotl flag is on for the Door
        /// </summary>
        public bool Dotl
        {
            get
            {
                return Door.m_flags.Door_dotl;
            }
            set
            {
                m_status.m_status.m_door.m_flags.Door_dotl = value;
            }
        }
        /// <summary>
        /// The SilentDotl flag is on for the door
        /// </summary>
        public bool SilentDotl
        {
            get
            {
                return Door.m_flags.Door_dotl_silent;
            }
            set
            {
                m_status.m_status.m_door.m_flags.Door_dotl_silent = value;
            }
        }
        /// <summary>
        /// The Forced flag is on for the door
        /// </summary>
        public bool Forced
        {
            get
            {
                return Door.m_flags.Door_forced;
            }
            set
            {
                // The Forced flag is independent of State being DS_FORCED; keep them consistent by
                // hand.
                m_status.m_status.m_door.m_flags.Door_forced = value;
            }
        }
        /// <summary>
        /// The Open flag is on for the door
        /// </summary>
        public bool Open
        {
            get
            {
                return Door.m_flags.Door_open;
            }
            set
            {
                // The Open flag is not derived from State; setting one leaves the other unchanged.
                m_status.m_status.m_door.m_flags.Door_open = value;
            }
        }
        /// <summary>
        /// The Overriden flag is on for the Door
        /// </summary>
        public bool Overridden
        {
            get
            {
                return Door.m_flags.Door_overridden;
            }
            set
            {
                m_status.m_status.m_door.m_flags.Door_overridden = value;
            }
        }
        /// <summary>
        /// The Missing flag is on for the door
        /// </summary>
        public bool Missing
        {
            get
            {
                return Door.m_flags.Module_missing;
            }
            set
            {
                // Maps to the Module_missing flag in the door status.
                m_status.m_status.m_door.m_flags.Module_missing = value;
            }
        }
        /// <summary>
        /// The Unlicensed flag is on for the door
        /// </summary>
        public bool Unlicensed
        {
            get
            {
                return Door.m_flags.Unlicensed;
            }
            set
            {
                m_status.m_status.m_door.m_flags.Unlicensed = value;
            }
        }
    }
}
