namespace ExacqPlugin
{
    /// <summary>
    /// Max follows Even and equals 3, so valid parities are below it.
    /// </summary>
    public enum EVAPI_SerialPortParity : int
    {
        None = 0,	//!< SERIALPORT_PARITY_NONE
        Odd,		//!< SERIALPORT_PARITY_ODD
        Even,		//!< SERIALPORT_PARITY_EVEN
        Max		//!< Invalid, but contains max as a value
    }
}
