/*
 * Two dock layout scopes, Personal = 0 and System = 1, labelled through IRDescription.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DockLayoutType
    {
        [IRDescription("Personal Layout")] Personal,
        [IRDescription("System Layout")] System,
    }
}
