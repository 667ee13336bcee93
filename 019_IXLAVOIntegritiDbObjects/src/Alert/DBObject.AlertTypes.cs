/*
 * Declares the alert priority scale and the restore-mode choice, both described for the
 * description type converter, plus a contract for checking an alert at finalization. Priorities
 * are stored in a byte: Priority1 is 0 and Priority16 is 15. The named levels reuse the first nine
 * values, so High equals Priority1 and FailedPriority equals Priority9.
 */
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    /// <summary>
    /// The sort attribute lists the sixteen numbered members in declaration order and names none of
    /// the aliases.
    /// </summary>
    [CustomEnumSort(new object[]
    {
        AlertPriority.Priority1,
        AlertPriority.Priority2,
        AlertPriority.Priority3,
        AlertPriority.Priority4,
        AlertPriority.Priority5,
        AlertPriority.Priority6,
        AlertPriority.Priority7,
        AlertPriority.Priority8,
        AlertPriority.Priority9,
        AlertPriority.Priority10,
        AlertPriority.Priority11,
        AlertPriority.Priority12,
        AlertPriority.Priority13,
        AlertPriority.Priority14,
        AlertPriority.Priority15,
        AlertPriority.Priority16
    })]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AlertPriority : byte
    {
        [IRDescription("Priority 1")]
        Priority1,
        [IRDescription("Priority 2")]
        Priority2,
        [IRDescription("Priority 3")]
        Priority3,
        [IRDescription("Priority 4")]
        Priority4,
        [IRDescription("Priority 5")]
        Priority5,
        [IRDescription("Priority 6")]
        Priority6,
        [IRDescription("Priority 7")]
        Priority7,
        [IRDescription("Priority 8")]
        Priority8,
        [IRDescription("Priority 9")]
        Priority9,
        [IRDescription("Priority 10")]
        Priority10,
        [IRDescription("Priority 11")]
        Priority11,
        [IRDescription("Priority 12")]
        Priority12,
        [IRDescription("Priority 13")]
        Priority13,
        [IRDescription("Priority 14")]
        Priority14,
        [IRDescription("Priority 15")]
        Priority15,
        [IRDescription("Priority 16")]
        Priority16,

        // Names the server's map state monitor counts as priorities 1 to 9.
        High = Priority1,
        SlightlyHigh = Priority2,
        Normal = Priority3,
        SlightlyLow = Priority4,
        Low = Priority5,
        VeryLow = Priority6,
        Acknowledge = Priority7,
        Silent = Priority8,
        FailedPriority = Priority9
    }

    /// <summary>
    /// Counted is 0 and RestoreAll is 1.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AlertRestoreMode
    {
        [IRDescription("Counted")]
        Counted,
        [IRDescription("Restore All")]
        RestoreAll
    }

    /// <summary>
    /// Implementers expose a settable RequireFinalizeValidation flag and a ValidateFinalization
    /// method that takes the Alert; the interface itself does not link the flag to the call.
    /// </summary>
    public interface IValidatesFinalization
    {
        bool RequireFinalizeValidation { get; set; }
        void ValidateFinalization(Alert alert);
    }
}
