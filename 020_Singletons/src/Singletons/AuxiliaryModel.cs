using System;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// Flat model of one auxiliary output built from a snapshot; the parameterless constructor
    /// leaves every field at its default.
    /// </summary>
    public class AuxiliaryModel : SnapshotBase, ISnapshot
    {
        string _name;
        long _number;
        int _state;

        public AuxiliaryModel() { }

        public AuxiliaryModel(Auxiliary auxiliary)
        {
            name = auxiliary.Name;
            // A missing or differently typed state falls back to a fresh AuxState, so the lines
            // below never read through null.
            AuxState state = auxiliary.State as AuxState;
            if (state == null)
            {
                state = new AuxState();
            }
            number = auxiliary.ID;
            designator = auxiliary.Address;
            // state and bool_state hold the same converted value; neither is reduced to 0 or 1
            // here.
            this.state = Convert.ToInt32(state.IsOn);
            bool_state = Convert.ToInt32(state.IsOn);
        }

        /// <summary>
        /// Auxiliary name.
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Auxiliary number.
        /// </summary>
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Auxiliary state.
        /// </summary>
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Auxiliary "time".
        /// </summary>
        public int? time { get; set; }

        /// <summary>
        /// Auxiliary "timeRemaining".
        /// </summary>
        public int? timeRemaining { get; set; }

        /// <summary>
        /// Auxiliary designator.
        /// </summary>
        public string designator { get; set; }

        /// <summary>
        /// Boolean version of state.
        /// </summary>
        public int bool_state { get; set; }

        /// <summary>
        /// Returns true if "time" has a value.
        /// </summary>
        /// <returns></returns>
        public bool HasTime()
        {
            // time and timeRemaining are never set by the constructor, so these checks stay false
            // until a caller assigns them.
            int? number = time;
            return number.HasValue;
        }

        /// <summary>
        /// Returns true if "timeRemaining" has a value.
        /// </summary>
        /// <returns></returns>
        public bool HasTimeRemaining()
        {
            int? number = timeRemaining;
            return number.HasValue;
        }
    }
}
