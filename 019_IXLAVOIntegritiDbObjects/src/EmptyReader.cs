/*
 * A serializable placeholder reader typed None that matches any other empty reader and has an
 * empty UI identifier.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.Util.Translation.EntityDisplayName("Available Reader", "Available Readers")]
    [IXLAVO.ORM.Mapping.TypeId(ReaderHardwareType.None)]
    [IXLAVO.ORM.Mapping.Union]
    [System.Serializable]
    public class EmptyReader : Reader
    {
        public EmptyReader() { }

        public override ReaderHardwareType ReaderType => ReaderHardwareType.None;

        public override bool IsSamePhysicalReader(Reader lhs)
        {
            // Only the runtime type is compared, so every EmptyReader matches; a null argument
            // fails the is test and yields false.
            if (lhs is EmptyReader == false)
                return false;
            return true;
        }
        public override string UIIdentifier()
        {
            return "";
        }
    }
}
