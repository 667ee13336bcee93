namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Area state object
    /// </summary>
    public class AreaStateDto : EntityStateDto
    {
        #region public types

        /// <summary>
        /// Explicit integer values; the serialized number depends on them, so values must not be
        /// renumbered.
        /// </summary>
        public enum AState : int
        {
            Disarmed = 0,
            Armed = 1,
            ArmedNo24H = 2,
            DisarmedNo24H = 3
        }

        #endregion
        
        /// <summary>
        /// An unset state is 0, which reads as Disarmed.
        /// </summary>
        private AState state;
        /// <summary>
        /// These flags are independent booleans and are never derived from State.
        /// </summary>
        private bool holdup;
        private bool entryState;
        private bool exitState;
        private bool warn;

        /// <summary>
        /// Arm State of Area
        /// </summary>
        public AState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Holdup State of Area
        /// </summary>
        public bool Holdup
        {
            get { return holdup; }
            set { holdup = value; }
        }

        /// <summary>
        /// Entry Time State of Area
        /// </summary>
        public bool EntryState
        {
            get { return entryState; }
            set { entryState = value; }
        }

        /// <summary>
        /// Exit Time State of Area
        /// </summary>
        public bool ExitState
        {
            get { return exitState; }
            set { exitState = value; }
        }

        /// <summary>
        /// Warn State of Area
        /// </summary>
        public bool Warn
        {
            get { return warn; }
            set { warn = value; }
        }
    }
}
