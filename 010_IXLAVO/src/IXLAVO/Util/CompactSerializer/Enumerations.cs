/*
 * Byte-sized type tags for a compact serializer, plus the direction a serialization pass runs.
 */
namespace IXLAVO.Util.CompactSerializer
{
    public enum PayloadType : byte
    {
        /// <summary>
        /// NULL is 0x00, so a zeroed tag byte reads as a null value.
        /// </summary>
        NULL = 0x00,

        OBJECT_SUBCLASS = 0x01,
        OBJECT_STATIC = 0x02,

        BOOLEAN = 0x03,
        SBYTE = 0x04,
        INT16 = 0x05,
        INT32 = 0x06,
        INT64 = 0x07,

        BYTE = 0x08,
        UINT16 = 0x09,  //09 10
        UINT32 = 0x0A,  //11 12 13 14
        UINT64 = 0x0B,  //15 16 17 18 19 20 21 22

        DECIMAL = 0x0C,
        SINGLE = 0x0D,
        DOUBLE = 0x0E,

        CHAR = 0x0F,

        DATETIME = 0x10,
        STRING = 0x11,

        GUID = 0x12,

        //Arrays
        ARRAY_OBJECTS = 0x13,
        /// <summary>
        /// The array tags from ARRAY_BOOLEAN (0x14) to ARRAY_GUID (0x23) follow the same order as
        /// the scalar tags from BOOLEAN (0x03) to GUID (0x12). Each array tag is its scalar tag
        /// plus 0x11, for example STRING 0x11 becomes ARRAY_STRING 0x22.
        /// </summary>
        ARRAY_BOOLEAN = 0x14,
        ARRAY_SBYTE = 0x15,
        ARRAY_INT16 = 0x16,
        ARRAY_INT32 = 0x17,
        ARRAY_INT64 = 0x18,

        ARRAY_BYTE = 0x19,
        ARRAY_UINT16 = 0x1A,
        ARRAY_UINT32 = 0x1B,
        ARRAY_UINT64 = 0x1C,

        ARRAY_DECIMAL = 0x1D,
        ARRAY_SINGLE = 0x1E,
        ARRAY_DOUBLE = 0x1F,

        ARRAY_CHAR = 0x20,

        ARRAY_DATETIME = 0x21,
        ARRAY_STRING = 0x22,

        ARRAY_GUID = 0x23,

        ASSEMBLY = 0x24,
        ASSEMBLY_BACKREFERENCE = 0x25,

        TYPE = 0x26,
        TYPE_BACKREFERENCE = 0x27,
        BACKREFERENCE = 0x28
    }

    public enum SerializationMode
    {
        Serialize,
        Deserialize
    }
}
