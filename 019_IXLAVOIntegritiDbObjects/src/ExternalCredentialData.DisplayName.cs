namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class ExternalCredentialData
    {
        /// <summary>The text a generated credential is shown by (056: the e-mail address, the encoded card).</summary>
        public string DisplayName { get; set; }
    }
}
