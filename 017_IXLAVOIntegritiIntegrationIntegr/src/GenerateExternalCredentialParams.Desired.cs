namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>
    /// The names the client's enrol forms use when asking for a credential: the card number and
    /// site code wanted for it (the same values as CardNumber and SiteCode, which the plugins
    /// read) and the card data made from the generation template.
    /// </summary>
    public partial class GenerateExternalCredentialParams
    {
        public string DesiredCardNumber { get => CardNumber; set => CardNumber = value; }
        public string DesiredSiteCode { get => SiteCode; set => SiteCode = value; }
        public string DesiredCardData { get; set; }
    }
}
