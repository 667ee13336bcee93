/*
 * Eight home aux bits, one per bit of a byte from 0x01 to 0x80, combinable with OR.
 */
namespace InsightInterfaceW
{
    public enum UserTypeHomeAuxW
    {
        UserTypeHomeAux1    = 0x01,
        UserTypeHomeAux2    = 0x02,
        UserTypeHomeAux3    = 0x04,
        UserTypeHomeAux4    = 0x08,
        UserTypeHomeAux5    = 0x10,
        UserTypeHomeAux6    = 0x20,
        UserTypeHomeAux7    = 0x40,
        UserTypeHomeAux8    = 0x80
    };
}
