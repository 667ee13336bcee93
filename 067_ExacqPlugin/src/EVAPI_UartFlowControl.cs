namespace ExacqPlugin
{
    /// <summary>
    /// The values are implicit: None 0, Software 1, Hardware 2, Max 3.
    /// </summary>
    public enum EVAPI_UartFlowControl : int
    {
        None = 0,	//!< SERIALPORT_FLOWCONTROL_NONE
        Software,		//!< SERIALPORT_FLOWCONTROL_SOFTWARE
        Hardware,		//!< SERIALPORT_FLOWCONTROL_HARDWARE
        Max		//!< Invalid, but contains max as a value
    }
}
