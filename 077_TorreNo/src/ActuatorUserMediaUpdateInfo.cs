/*
 * Mutable property bag pairing a DormakabaActuator with a Joined flag and keyplan and time-profile
 * indexes, with no validation or logic of its own.
 */
namespace TorreNo
{
    public class ActuatorUserMediaUpdateInfo
    {
        private DormakabaActuator dormakabaActuatorValue;
        private bool joinedValue;
        private string keyplanIndexValue;
        private string timeProfileIndexValue;

        /// <summary>
        /// Leaves every field at its default (Actuator and both indexes null, Joined false) until
        /// the setters are called.
        /// </summary>
        public ActuatorUserMediaUpdateInfo()
        {
        }

        public DormakabaActuator Actuator
        {
            get => dormakabaActuatorValue;
            set => dormakabaActuatorValue = value;
        }

        public bool Joined
        {
            get => joinedValue;
            set => joinedValue = value;
        }

        /// <summary>
        /// Both indexes are kept as strings and never parsed or checked here, so null, empty or
        /// non-numeric values pass through unchanged.
        /// </summary>
        public string KeyplanIndex
        {
            get => keyplanIndexValue;
            set => keyplanIndexValue = value;
        }

        public string TimeProfileIndex
        {
            get => timeProfileIndexValue;
            set => timeProfileIndexValue = value;
        }
    }
}
