using System;
using System.Collections.Generic;
using System.Linq;
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;
using static IXLAVO.Integriti.WebInterface.Controllers.WICredentialController;

namespace IXLAVO.Integriti.WebInterface
{
    /// <summary>
    /// One web request's work with a biometric reader: finds the reader and the user, and scans,
    /// verifies, removes and saves credentials through the integration services in an update
    /// session. The services come from the web environment, when it serves IIntegrationServices.
    /// </summary>
    public class ExternalCredentialScanner
    {
        private readonly ISession session;
        private readonly IWebInterfaceEnvironment environment;

        public ExternalCredentialScanner(ISession session, IWebInterfaceEnvironment environment)
        {
            this.session = session;
            this.environment = environment;
        }

        public BiometricReaderDevice Reader { get; private set; }
        public User AssociatedUser { get; private set; }
        public Card CredentialCard { get; set; }
        public string DesiredCardNumber { get; set; }
        public Guid ExternalCredentialSessionId { get; private set; }
        public IEnumerable<ExternalCredentialSummary> FingerprintCredentials { get; private set; } = Enumerable.Empty<ExternalCredentialSummary>();
        public IEnumerable<ExternalCredentialSummary> FaceCredentials { get; private set; } = Enumerable.Empty<ExternalCredentialSummary>();
        public IEnumerable<ExternalCredentialSummary> HandCredentials { get; private set; } = Enumerable.Empty<ExternalCredentialSummary>();

        private IIntegrationServices Services
        {
            get
            {
                var services = (environment as IServiceProvider)?.GetService(typeof(IIntegrationServices)) as IIntegrationServices;
                if (services == null)
                    throw new InvalidOperationException(TS.Translate("The integration services are not available"));
                return services;
            }
        }

        public void ResolveDeviceAndUser(DeviceConfigRequest request)
        {
            Reader = WebHelpers.GetTypedObject(session, request?.DeviceTypedId) as BiometricReaderDevice;
            AssociatedUser = WebHelpers.GetTypedObject(session, request?.AssociatedUserTypedId) as User;
        }

        /// <summary>
        /// Opens an update session for the user's card (or the desired number) and sorts the
        /// credentials it already holds by kind.
        /// </summary>
        public void RefreshCredentialSummaries()
        {
            var (sessionId, _, existing) = Services.StartUpdateExternalCredential(Reader, AssociatedUser.ID, CredentialCard?.ID ?? Guid.Empty, DesiredCardNumber, true);
            ExternalCredentialSessionId = sessionId;
            existing = existing ?? new List<ExternalCredentialSummary>();
            FingerprintCredentials = existing.Where(c => c.CredentialType == ExternalCredentialType.Fingerprint).ToList();
            FaceCredentials = existing.Where(c => c.CredentialType == ExternalCredentialType.Face).ToList();
            HandCredentials = existing.Where(c => c.CredentialType == ExternalCredentialType.Hand).ToList();
        }

        public ScanResult GenerateCredential(ScanRequest request)
        {
            var parameters = new GenerateExternalCredentialParams
            {
                ExternalCredentialType = request.CredentialType,
                CardNumber = request.DesiredCardNumber,
                SiteCode = Reader.GenerationCardTemplate?.SiteCodeNumber.ToString(),
            };
            var summary = Services.GenerateExternalCredential(request.ExternalCredentialSessionId, parameters, Reader, AssociatedUser.ID, request.AssociatedCardId, true);
            return summary == null
                ? new ScanResult { ErrorMessage = TS.Translate("Failed to scan the credential") }
                : new ScanResult { CredentialSummary = summary };
        }

        public ScanResult VerifyCredential(VerifyScanRequest request)
        {
            var quality = request.CredentialType == ExternalCredentialType.Face ? Reader.ActualMinimumScanQuality_Face
                        : request.CredentialType == ExternalCredentialType.Hand ? Reader.ActualMinimumScanQuality_Hand
                        : Reader.ActualMinimumScanQuality_Fingerprint;
            var verified = Services.VerifyExternalCredential(Reader, request.Credential.ExternalCredentialDataId, request.ExternalCredentialSessionId, quality, true);
            return verified
                ? new ScanResult { CredentialSummary = request.Credential }
                : new ScanResult { ErrorMessage = TS.Translate("The credential could not be verified") };
        }

        public RemoveCredentialsResult RemoveCredentials(RemoveCredentialsRequest request)
        {
            foreach (var credential in request.Credentials ?? new List<ExternalCredentialSummary>())
                Services.RemoveExternalCredential(request.ExternalCredentialSessionId, Reader, request.AssociatedCardId, credential.ExternalCredentialDataId);
            return new RemoveCredentialsResult();
        }

        /// <summary>Keeps the session's changes; returns the card they were saved against.</summary>
        public Guid CloseUpdateSession(Guid sessionId, BiometricReaderDevice device)
        {
            return Services.PersistUpdateExternalCredentialSession(sessionId, device);
        }
    }
}
