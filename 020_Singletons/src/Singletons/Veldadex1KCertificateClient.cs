/*
 * Requests a client certificate from a remote HTTPS service. It sends a PKCS#10 signing request
 * built from an RSA key, a company name and a client ID, then turns the base64 PKCS#7 reply into a
 * certificate-details DTO. There are two flows. RequestCertificate makes a new 2048-bit key and
 * uses the handler's basic authentication. RequestCertificateFromServiceData reloads a stored key
 * and presents a stored client certificate. Both first fetch and trace-log the CA certificates.
 * Every call goes through the single veldadex1kHandler, whose request settings must be written
 * before each RequestMessage is built from it.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Singletons
{
    internal partial class Veldadex1KCertificateClient
    {
        /// <summary>
        /// Carries a signing result and its key into ConvertSuccessSignResultToDTO so both flows
        /// can share one conversion.
        /// </summary>
        private class CertificateRequest
        {
            /// <summary>
            /// Holds the base64 PKCS#7 reply from the signing POST, not the output of
            /// GetCACertificates; ConvertSuccessSignResultToDTO decodes this value.
            /// </summary>
            public string CACertificates { get; set; }
            public string SignedCertificate_p7 { get; set; }
            /// <summary>
            /// The callers dispose this provider in their using blocks, so the DTO must be built,
            /// and the key exported, before those blocks end.
            /// </summary>
            public RSACryptoServiceProvider PrivateKeyProvider { get; set; }
            public string CompanyName { get; set; }
            public string ClientID { get; set; }
            public bool bCaCertIsFresh { get; set; }
        }

        private SecureServiceClient veldadex1kHandler;

        /// <summary>
        /// Fixes the connection-wide settings: host from the settings, port 443 over HTTPS, basic
        /// authentication and a resource path of API root plus a fixed suffix. The per-request
        /// fields are left for each call to set.
        /// </summary>
        public Veldadex1KCertificateClient(IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings properties)
        {
            var h = new SecureServiceClient();

            h.DNSserver = properties.Host;
            h.IPport = 443;
            h.ResourceName = properties.Veldadex1KApiRoot + ResourceStrings.FromMilliseconds(246987);
            h.ResourceRoot = "";
            h.Username = ResourceStrings.FromMilliseconds(247014);
            h.UseHTTPS = true;
            // TimeSpan(hours, minutes, seconds), so (0, 30, 0) is a 30-minute wait.
            h.AuthenticationWaitTimeout = new TimeSpan(0, 30, 0);
            h.AuthenticationType = RequestMessage.AuthenticationType.BasicAuthentication;

            veldadex1kHandler = h;
        }

        public IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails RequestCertificate(ActivationConfig config)
        {
            // An empty CA reply is only logged and does not stop the request, but a reply that
            // fails base64 or PKCS#7 decoding throws out of this method.
            ExportCertificateIdForDebug();
            // Each call makes a new key pair. Its public half goes into the CSR, and its private
            // half is exported into the returned DTO.
            using (var rsaProvider = new RSACryptoServiceProvider(2048))
            {
                var signResult = DigitalySign(config, rsaProvider);

                if (string.IsNullOrEmpty(signResult))
                {
                    Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(244459));
                    return null;
                }

                // A reply under 50 characters is treated as error text rather than a certificate,
                // so it is appended to the log entry and null is returned.
                if (signResult.Length < 50)
                {
                    Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(244683) + signResult);
                    return null;
                }

                Log.Write(LogLevel.Information, ResourceStrings.FromMilliseconds(244889));

                var args = new CertificateRequest();
                args.bCaCertIsFresh = true;
                args.SignedCertificate_p7 = ResourceStrings.FromMilliseconds(245051);
                args.CACertificates = signResult;
                args.PrivateKeyProvider = rsaProvider;
                args.CompanyName = config.CompanyName;
                args.ClientID = config.ClientID;
                return ConvertSuccessSignResultToDTO(args, true);
            }
        }

        /// <summary>
        /// Renewal signs a new CSR with the previously stored key rather than a fresh one,
        /// authenticating with the stored client certificate.
        /// </summary>
        public IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails RequestCertificateFromServiceData(IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData settings)
        {
            ExportCertificateIdForDebug();
            using (var rsaProvider = new RSACryptoServiceProvider(2048))
            {
                // The stored key is passed through ComputeDigestOf to recover the XML form that
                // FromXmlString needs; an unparsable result throws here, outside any catch.
                rsaProvider.FromXmlString(Veldadex1KCertificateService.ComputeDigestOf(settings.SerialisedPrivateKey));

                var signResult = DigitalySignRenew(settings, rsaProvider);
                // Both failure cases return null without logging here; DigitalySignRenew has
                // already logged any transport failure.
                if (string.IsNullOrEmpty(signResult) || signResult.Length < 50)
                {
                    return null;
                }

                var args = new CertificateRequest();
                args.bCaCertIsFresh = false;
                args.SignedCertificate_p7 = settings.SerialisedCACertificate;
                args.CACertificates = signResult;
                args.PrivateKeyProvider = rsaProvider;
                args.CompanyName = settings.CertificateCompanyName;
                args.ClientID = settings.CertificateClientID;
                return ConvertSuccessSignResultToDTO(args, false);
            }
        }

        /// <summary>
        /// Returns the raw body of a GET, or null when TryGet reports failure or any exception is
        /// thrown, so callers only have to check for null or empty.
        /// </summary>
        private string GetCACertificates()
        {
            // veldadex1kHandler is shared by every request from this instance, and each call mutates
            // it. All five settings are reset here so values from an earlier call do not carry
            // over.
            ResetHTTPInterface(RequestMessage.RequestType.Get, RequestMessage.DataFormat.x_www_form_urlencoded, RequestMessage.MediaType.server_status_json, ResourceStrings.FromMilliseconds(241658), ResourceStrings.FromMilliseconds(245068));
            using (var request = new RequestMessage(veldadex1kHandler))
            {
                try
                {
                    if (!request.TryGet<string>(ResourceStrings.FromMilliseconds(245105), new Dictionary<string, string>(), out var response, out var error, null))
                    {
                        Log.Write(LogLevel.Warning, string.Concat(ResourceStrings.FromMilliseconds(245120), veldadex1kHandler.ResourceName, ResourceStrings.FromMilliseconds(245203), response, ResourceStrings.FromMilliseconds(10862)));
                        return null;
                    }
                    return response;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(245120) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(245306));
                    return null;
                }
            }
        }

        /// <summary>
        /// The subject is fixed text around the company name and client ID, and the CSR is
        /// self-signed with SHA-256 and PKCS#1 v1.5 padding. The DER bytes are base64-encoded with
        /// a line break every 76 characters and wrapped in fixed header and footer strings.
        /// </summary>
        private string GenerateCsr(string companyName, string clientId, RSACryptoServiceProvider rsaProvider)
        {
            string subject = ResourceStrings.FromMilliseconds(245450) + companyName + ResourceStrings.FromMilliseconds(245455) + clientId;
            byte[] csr = new System.Security.Cryptography.X509Certificates.CertificateRequest(subject, rsaProvider, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSigningRequest();
            return ResourceStrings.FromMilliseconds(245464) + Convert.ToBase64String(csr, Base64FormattingOptions.InsertLineBreaks) + ResourceStrings.FromMilliseconds(245539);
        }

        /// <summary>
        /// Only logs: each certificate in the CA reply has its subject, issuer and validity dates
        /// written at trace level. Nothing decoded here reaches the request flow.
        /// </summary>
        private void ExportCertificateIdForDebug()
        {
            string caCertificates = GetCACertificates();
            if (string.IsNullOrEmpty(caCertificates))
            {
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(245612));
                return;
            }

            var p7Bytes = Convert.FromBase64String(caCertificates);
            SignedCms signedCms = new SignedCms();
            signedCms.Decode(p7Bytes);

            var certs = signedCms.Certificates.GetEnumerator();
            while (certs.MoveNext())
            {
                var cert = certs.Current;
                Log.Write(LogLevel.Trace, string.Format(ResourceStrings.FromMilliseconds(245762), cert.Subject, cert.Issuer, cert.NotBefore, cert.NotAfter));
            }
        }

        /// <summary>
        /// Decodes the signing reply and takes issuer and expiry from the first certificate in it.
        /// It throws if the reply holds no certificates. CreateCa only appears in the debug log.
        /// </summary>
        private static IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails ConvertSuccessSignResultToDTO(CertificateRequest signResult, bool CreateCa)
        {
            byte[] binCert = Convert.FromBase64String(signResult.CACertificates);
            SignedCms cms = new SignedCms();
            cms.Decode(binCert);
            if (cms.Certificates.Count == 0)
            {
                throw new Exception(ResourceStrings.FromMilliseconds(245990));
            }

            var cert = cms.Certificates[0];
            Log.Write(LogLevel.Debug, string.Format(ResourceStrings.FromMilliseconds(246097), CreateCa, cert.Subject, cert.Issuer, cert.NotBefore, cert.NotAfter));

            var result = new IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails();
            result.CertificateName = ResourceStrings.FromMilliseconds(245051);
            // The whole PKCS#7 reply is stored as the certificate, not just the first certificate.
            result.SerialisedCertificate = signResult.CACertificates;
            result.CACertificateIssuer = cert.Issuer;
            result.CertificateExpiryDate = cert.NotAfter;
            // ToXmlString(true) includes the private parameters, and the renewal flow reverses
            // this step through ComputeDigestOf before loading the key.
            result.SerialisedPrivateKey = Veldadex1KCertificateService.ComputeDigest(signResult.PrivateKeyProvider.ToXmlString(true));
            result.CompanyName = signResult.CompanyName;
            result.ClientID = signResult.ClientID;

            return result;
        }

        /// <summary>
        /// Sets the handler fields directly rather than through ResetHTTPInterface, with
        /// ContentType built from the config's prefix and a fixed suffix. Authentication comes from
        /// the handler's basic-auth settings. Returns the reply body, or null on failure or
        /// exception.
        /// </summary>
        private string DigitalySign(ActivationConfig service, RSACryptoServiceProvider rsaProvider)
        {
            string csr = GenerateCsr(service.CompanyName, service.ClientID, rsaProvider);
            veldadex1kHandler.RequestType = RequestMessage.RequestType.Post;
            veldadex1kHandler.DataFormat = RequestMessage.DataFormat.x_www_form_urlencoded;
            veldadex1kHandler.MediaType = RequestMessage.MediaType.server_status_json;
            veldadex1kHandler.Accept = ResourceStrings.FromMilliseconds(246321);
            veldadex1kHandler.ContentType = service.ContentTypePrefix + ResourceStrings.FromMilliseconds(246376);

            using (var request = new RequestMessage(veldadex1kHandler))
            {
                try
                {
                    // The CSR text is the request body, sent with an explicit media type header
                    // value.
                    if (!request.TryPost<string>(ResourceStrings.FromMilliseconds(246415), new Dictionary<string, string>(), out var response, out var error, new MediaTypeHeaderValue(ResourceStrings.FromMilliseconds(245068)), csr))
                    {
                        Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(246440) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(246590) + response);
                        return null;
                    }
                    return response;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(246440) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(246659));
                    return null;
                }
            }
        }

        /// <summary>
        /// Like DigitalySign, but it proves identity with a client certificate from the stored
        /// service data, attached only to this request.
        /// </summary>
        private string DigitalySignRenew(IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData service, RSACryptoServiceProvider rsaProvider)
        {
            // Extraction happens before any logging or try block, so its exceptions reach the
            // caller.
            X509Certificate2 clientCertificate = Veldadex1KCertificateService.ExtractPfxCertificate(service);
            string csr = GenerateCsr(service.CertificateCompanyName, service.CertificateClientID, rsaProvider);
            ResetHTTPInterface(RequestMessage.RequestType.Post, RequestMessage.DataFormat.x_www_form_urlencoded, RequestMessage.MediaType.server_status_json, ResourceStrings.FromMilliseconds(241658), ResourceStrings.FromMilliseconds(245068));

            using (var request = new RequestMessage(veldadex1kHandler))
            {
                var clientCertificates = new X509Certificate2Collection();
                clientCertificates.Add(clientCertificate);
                request.SetClientCertificates(clientCertificates);
                try
                {
                    if (!request.TryPost<string>(ResourceStrings.FromMilliseconds(246702), new Dictionary<string, string>(), out var response, out var error, new MediaTypeHeaderValue(ResourceStrings.FromMilliseconds(245068)), csr))
                    {
                        Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(246731) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(246877));
                        return null;
                    }
                    // A successful renewal logs the full reply at Information level, unlike the
                    // first-time flow.
                    Log.Write(LogLevel.Information, ResourceStrings.FromMilliseconds(246731) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(246934) + response);
                    return response;
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(246731) + veldadex1kHandler.ResourceName + ResourceStrings.FromMilliseconds(246659));
                    return null;
                }
            }
        }

        /// <summary>
        /// Overwrites all five per-request fields so the next RequestMessage does not inherit
        /// settings left by an earlier call.
        /// </summary>
        private void ResetHTTPInterface(RequestMessage.RequestType requestType, RequestMessage.DataFormat dataFormat, RequestMessage.MediaType mediaType, string accept, string contentType)
        {
            veldadex1kHandler.RequestType = requestType;
            veldadex1kHandler.DataFormat = dataFormat;
            veldadex1kHandler.MediaType = mediaType;
            veldadex1kHandler.Accept = accept;
            veldadex1kHandler.ContentType = contentType;
        }
    }
}
