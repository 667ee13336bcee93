namespace IXLAVO.Integriti.Common.Communication
{
    public partial class ReviewReceiverServiceSettings
    {
        /// <summary>The review receiver that this receiver is the validation channel of.</summary>
        public IXLAVO.ORM.TypedIdentifier Validation { get; set; }

        /// <summary>The review receiver that validates this receiver's messages.</summary>
        public IXLAVO.ORM.TypedIdentifier ValidatedBy { get; set; }
    }
}
