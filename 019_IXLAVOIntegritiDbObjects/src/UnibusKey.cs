/*
 * Packs the parts of a Unibus address into one long and reads each part back: controller ID in
 * bits 32–63, module type in 24–31, module number in 16–23, unibus type in 8–15 and unibus number
 * in 0–7.
 */
namespace IXLAVO.Integriti.DbObjects
{
    public static class UnibusKey
    {
        public static long Create(int controllerId, ModuleType moduleType, byte moduleNumber, UnibusType unibusType, byte unibusNumber)
        {
            var cID = (long)controllerId << 32;
            var mType = (long)moduleType << 24;
            var idMergeA = cID | mType;

            // This can stay an int because a byte shifted by 16 stays below bit 24. For example,
            // module number 2 gives 0x20000.
            var mNum = moduleNumber << 16;
            var idMergeB = idMergeA | mNum;

            var uType = (long)unibusType << 8;
            var idMergeC = idMergeB | uType;
            return idMergeC | unibusNumber;
        }

        public static int GetControllerID(long id)
        {
            var result = id >> 32 & 0xFFFFFFFF;
            return (int)result;
        }
        public static ModuleType GetModuleType(long id) => (ModuleType)(id >> 24 & 0xFF);
        public static byte GetModuleNumber(long id) => (byte)(id >> 16 & 0xFF);
        public static UnibusType GetUnibusType(long id) => (UnibusType)(id >> 8 & 0xFF);
        public static byte GetUnibusNumber(long id) => (byte)(id & 0xFF);

    }
}
