using System;

namespace SaltoPlugin
{
    /// <summary>The 32-character item name a door or group is sent under, made from its database id.</summary>
    internal static class Uuid
    {
        internal static string RetreiveStoredUUID(long entityId, int length)
        {
            var bytes = new byte[16];
            BitConverter.GetBytes(entityId).CopyTo(bytes, 0);
            var text = new Guid(bytes).ToString("N");
            return text.Length > length ? text.Substring(0, length) : text;
        }
    }

    /// <summary>Ids sent in place of a lock-side id the plug-in does not hold.</summary>
    internal static class ThirdPartyCache
    {
        internal const string UnknownId = "-1";
    }
}
