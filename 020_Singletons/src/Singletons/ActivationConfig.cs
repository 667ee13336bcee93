/*
 * Holds four string settings behind plain get and set properties that store and return values as
 * given, with no validation or defaults.
 */
namespace Singletons {
    internal partial class ActivationConfig {
        private string companyName;
        private string clientId;
        private string activationCode;
        private string certificateThumbprint;
        /// <summary>
        /// The constructor sets nothing, so every property reads null until it is assigned.
        /// </summary>
        public ActivationConfig() {
        }
        public string CompanyName {
            get {
                return companyName;
            }
            set {
                companyName = value;
            }
        }
        public string ClientID {
            get {
                return clientId;
            }
            set {
                clientId = value;
            }
        }
        public string ActivationCode {
            get {
                return activationCode;
            }
            set {
                activationCode = value;
            }
        }
        public string CertificateThumbprint {
            get {
                return certificateThumbprint;
            }
            set {
                certificateThumbprint = value;
            }
        }
    }
}
