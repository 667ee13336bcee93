/*
 * Int-backed marker formats: Standard 0, Xml 1, Max 2.
 */
namespace ExacqPlugin
{
    public enum EVAPI_SerialTransmissionMarkerType : int
    {
        Standard = 0,	//!< SERIALSOTMARKER_STANDARD
        Xml,			//!< SERIALSOTMARKER_XML
        Max
    }
}
