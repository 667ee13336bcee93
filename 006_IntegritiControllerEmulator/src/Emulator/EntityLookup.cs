namespace Emulator
{
    /// <summary>
    /// What the host's entity lookups return (FindEntityDescriptor, FindUserEntity, ...): the
    /// entity's key and the record bytes it was built from.
    /// </summary>
    public static class EntityLookup
    {
        public sealed class EntityDescriptor
        {
            /// <summary>A descriptor not found keeps the empty key, so its type reads as none.</summary>
            public IXLAVO.Integriti.WELLEVIO.EntityKey Info = new IXLAVO.Integriti.WELLEVIO.EntityKey();
            public byte[] RecordData;
        }
    }
}
