namespace SaltoPlugin
{
    /// <summary>
    /// The lock system's own id (serial) that a cached entity id holds for one entity type: the event
    /// manager matches audit-trail records (door id, user id) against it.
    /// </summary>
    public static class SaltoSerialEncryptionSupport
    {
        public static string DecryptSerial(SaltoEntityID entityID, SaltoEntityType type)
        {
            return entityID?.GetID(type);
        }
    }
}
