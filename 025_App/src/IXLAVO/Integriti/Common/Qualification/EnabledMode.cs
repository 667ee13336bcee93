/*
 * Lists the three switch states a qualification feature can take, each with a display text.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Qualification
{
    /// <summary>
    /// Serializable lets the enum travel in serialized objects, which carry its numeric values 0 to
    /// 2.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EnabledMode
    {
        [IRDescription("Disabled")]
        Disabled = 0,
        [IRDescription("Enabled")]
        Enabled = 1,
        [IRDescription("Enabled with Audit")]
        EnabledWithAudit = 2,
    }
}
