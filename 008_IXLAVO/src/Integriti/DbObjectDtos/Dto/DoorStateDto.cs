using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Door state object
    /// </summary>
    public class DoorStateDto : EntityStateDto
    {
        #region public types

        /// <summary>
        /// Explicit integer values; renumbering changes how existing data is read.
        /// </summary>
        public enum DState : int
        {
            Unlocked = 0,
            Locked = 1,
            Timed_Lock = 2,
            Timed_Unlock = 3
        }

        /// <summary>
        /// Zero means not a roller door, so an unset value reads as NotARollerDoor.
        /// </summary>
        public enum RollerStates : int
        {
            NotARollerDoor = 0,
            Fault = 1,
            Down = 2,
            StartGoingUp = 3,
            GoingUp = 4,
            Up = 5,
            DownWarning = 6,
            StartGoingDown = 7,
            GoingDown = 8,
            InitiateUp = 9,
            InitiateDown = 10,
            Inhibited = 11
        }

        #endregion
        
        /// <summary>
        /// An unset State is 0, which reads as Unlocked, not Locked.
        /// </summary>
        private DState state;
        private bool licensed;
        private bool isOpen;
        private bool dOTL;
        private bool forced;
        /// <summary>
        /// Meaningful only when the door is a roller door; otherwise it stays NotARollerDoor.
        /// </summary>
        private RollerStates rollerState;
        private bool isOverrideOn;
   
        /// <summary>
        /// Door State
        /// </summary>
        public DState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Is door Locked (or does reader have access)
        /// </summary>
        public bool Licensed
        {
            get { return licensed; }
            set { licensed = value; }
        }

        /// <summary>
        /// Is door open
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; }
        }

        /// <summary>
        /// Is Door Open Too Long
        /// </summary>
        public bool DOTL
        {
            get { return dOTL; }
            set { dOTL = value; }
        }

        /// <summary>
        /// Door Forced
        /// </summary>
        public bool Forced
        {
            get { return forced; }
            set { forced = value; }
        }

        /// <summary>
        /// Roller door state
        /// </summary>
        public RollerStates RollerState
        {
            get { return rollerState; }
            set { rollerState = value; }
        }

        /// <summary>
        /// Is door override on
        /// </summary>
        public bool IsOverrideOn
        {
            get { return isOverrideOn; }
            set { isOverrideOn = value; }
        }
    }
}
