namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    using System.ComponentModel;

    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// Finished and ForcedStop are the two end states and are told apart. ForcedStop marks a tour
    /// that was stopped.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum GuardTourState
    {
        [IRDescription("Not Started")]
        NotStarted,
        [IRDescription("Ongoing")]
        Ongoing,
        [IRDescription("Finished")]
        Finished,
        [IRDescription("Forced To Stop")]
        ForcedStop,

        // Names the guard tour screens use; Overdue is a tour past its end date.
        [IRDescription("Ongoing")]
        Active = Ongoing,
        [IRDescription("Finished")]
        Complete = Finished,
        [IRDescription("Overdue")]
        Overdue = 4
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum GuardTourStepState
    {
        [IRDescription("Not Started")]
        NotStarted,
        [IRDescription("Started")]
        Started,
        [IRDescription("Completed")]
        Completed,
        [IRDescription("Forced To Stop")]
        ForcedStop,
        [IRDescription("Skipped")]
        Skipped,
        [IRDescription("Waiting")]
        Waiting,
        /// <summary>
        /// This is a state of its own, separate from Completed and ForcedStop, so a check for a
        /// finished step has to include it too.
        /// </summary>
        [IRDescription("Completed (Forced)")]
        CompletedForced,

        // Names the guard tour summary colours a step by: a started step is on time until it is overdue.
        [IRDescription("Started")]
        OnTime = Started,
        [IRDescription("Overdue")]
        Overdue = 7
    }
}
