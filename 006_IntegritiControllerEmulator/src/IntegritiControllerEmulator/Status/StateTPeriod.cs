/*
 * Holds a time period's status record and copies its Valid flag into the inherited IsOn each time
 * State is set, which includes once from the constructor.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
/*************************************************
 * 
 * Time Period Status
 * 
 * ***********************************************/
namespace IntegritiControllerEmulator.Status
{
    public class StateTPeriod : StateParent
    {
        WELLEVIO_TPERIOD_STATUS_T m_state;
        public StateTPeriod(WELLEVIO_TPERIOD_STATUS_T s )
        {
            State = s;
        }
        public WELLEVIO_TPERIOD_STATUS_T State
        {
            get {  return m_state; }
            set
            {
                m_state = value;
                IsOn = m_state.m_flags.Valid;
            }
        }
    }
}
