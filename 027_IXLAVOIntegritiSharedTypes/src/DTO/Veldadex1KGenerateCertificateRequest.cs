using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System.Linq;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// This class wraps all the online Veldadex activation paramaters.
    /// </summary>
    public partial class Veldadex1KGenerateCertificateRequest
    {
        /// <summary>
		/// Company Name.
		/// </summary>
        [IXLAVO.Util.Translation.IRDescription("The 'Company Name' provided with VELDADEX Activation Codes.")]
        [IXLAVO.Util.Translation.IRDisplayName("Company Name")]
        public string CompanyName { get; set; }

        /// <summary>
		/// Client ID.
		/// </summary>
        [IXLAVO.Util.Translation.IRDescription("The 'Client ID' provided with VELDADEX Activation Codes identifying the installing client.")]
        [IXLAVO.Util.Translation.IRDisplayName("Client ID")]
        public string ClientID { get; set; }

        /// <summary>
		/// Activation Code.
		/// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Activation Code")]
        [IXLAVO.Util.Translation.IRDescription("The 'Activation Code' provided by VELDADEX.\n\rNOTE: These codes are only valid for 24 hours, ensure the Activation Code you are entering is still valid.")]
        public string ActivationCode { get; set; }

        /// <summary>
		/// Certificate Thumbprint
		/// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Certificate Thumbprint")]
        [IXLAVO.Util.Translation.IRDescription("The expected Thumbprint of the Certificate that will be received from VELDADEX. The Thumbprint should be associated with the 'Activation Code' provided by VELDADEX.")]
        public string CertificateThumbprint { get; set; }
    }
}
