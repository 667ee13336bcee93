namespace ExacqPlugin
{
    /// <summary>
    /// Delete is -1, below Unused. Pos through Internal run from 1 to 5, and Max is 6.
    /// </summary>
    public enum EVAPI_SerialPortUse : int
    {
        Delete = -1, //!< SERIALPORT_PORTUSE_DELETE

        Unused = 0,           //!< SERIALPORT_PORTUSE_NONE
        Pos,              //!< SERIALPORT_PORTUSE_POS
        Ptz,              //!< SERIALPORT_PORTUSE_PTZ
        Atm,              //!< SERIALPORT_PORTUSE_ATM
        AccessControl,   //!< SERIALPORT_PORTUSE_ACCESSCONTROL
        Internal,         //!< SERIALPORT_PORTUSE_INTERNAL
        Max              //!< Invalid, but contains max as a value
    }
}
