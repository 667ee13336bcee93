/*
 * Int-backed field position: Before is 0, and After is implicitly 1.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SerialRulePosition : int
    {
        Before = 0,	//!< SERIALPOS_BEFORE
        After,		//!< SERIALPOS_AFTER
    }
}
