using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a field that is kept with the backup of a NemTek programming.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BackupFieldAttribute : Attribute
    {
    }
}
