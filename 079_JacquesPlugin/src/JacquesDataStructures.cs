namespace IXLAVO.Integration.Jacques
{
    /// <summary>
    /// Names of the call properties that JacquesHelpers reads from the intercom library, which are
    /// not in the source: each is its member's name.
    /// </summary>
    public static class JacquesConstants
    {
        public const string CallType = nameof(CallType);
        public const string OriginatingSourceID = nameof(OriginatingSourceID);
        public const string HoldStatus = nameof(HoldStatus);
        public const string EstablishmentStatus = nameof(EstablishmentStatus);
        public const string TargetDestinationStatus = nameof(TargetDestinationStatus);
        public const string CallDuration = nameof(CallDuration);
    }
}

namespace IXLAVO.Integration.Jacques.DataStructures
{
    /// <summary>Result codes of the Jccpdll_* calls (numbers as JacquesHelpers.GetErrorMessage gives them).</summary>
    public enum JccpErrors
    {
        JPE_SUCCESS = 0,
    }

    /// <summary>Property results the property-result callback reports (number not in the source).</summary>
    public enum JccpPropertyResult
    {
        JPR_PROPERTY_SET,
    }

    /// <summary>Field selectors of an array property's path (number not in the source).</summary>
    public enum JccpPropertyField
    {
        JPF_ARRAY_LENGTH,
    }

    /// <summary>Validity of a row read from a call queue (number not in the source).</summary>
    public enum JccpInstanceState
    {
        JPI_VALID,
    }
}
