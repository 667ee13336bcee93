namespace IXLAVO.Integration.Util
{
    /// <summary>Reads values out of an entity's cached custom field info.</summary>
    public static class CustomFieldHelper
    {
        /// <summary>The cached value of the custom field keyname; null when it is not cached.</summary>
        public static object GetCustomFieldByKeyname(CachedCustomFieldInfo info, string keyname)
        {
            return info?.GetValue(keyname);
        }
    }
}
