/*
 * Validates, obtains and unpacks lift integration service certificates. GenerateCertificate and
 * RetrieveCertificate deserialize settings and ask a Veldadex1KCertificateClient for a
 * certificate, either from activation keys or from existing service data. On success they pass it
 * to the service looked up by the settings name. ValidateServiceData and IsRecentlyIssued check
 * the expiry against local time. ExtractPfxCertificate rebuilds a certificate with its private
 * key, using ComputeDigestOf to decrypt that key.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace Singletons
{
    public class Veldadex1KCertificateService
    {
        private const string Veldadex1KCACertificateThumbprint = "81EA1315-F29E-4B00-8EB9-02C8E8E679E4";
        public Veldadex1KCertificateService()
        {
        }

        /// <summary>
        /// Throws instead of returning a flag. A blank certificate field fails first, then an
        /// expiry date earlier than the current local time fails; an expiry exactly equal to now
        /// passes.
        /// </summary>
        public static void ValidateServiceData(Veldadex1KServiceData serviceData)
        {
            if (String.IsNullOrWhiteSpace(serviceData.SerialisedCertificate))
            {
                throw new InvalidOperationException("Service data is missing certificate field.");
            }


            if (DateTime.Now > serviceData.CertificateExpiryDate)
            {
                throw new InvalidOperationException($"The service data expired on {serviceData.CertificateExpiryDate}.");
            }
        }

        /// <summary>
        /// Returns true only when the expiry is in the future and less than 14 days away. With an
        /// expiry 10 days ahead it returns true; with 20 days ahead, or a date already passed, it
        /// returns false.
        /// </summary>
        public static bool IsRecentlyIssued(Veldadex1KServiceData serviceData)
        {
            var expired = (serviceData.CertificateExpiryDate > DateTime.Now)
                && ((serviceData.CertificateExpiryDate - DateTime.Now).TotalDays < 14);

            Log.Write(LogLevel.DEBUG, $"IsValidServiceData::ExpirationDate={serviceData.CertificateExpiryDate} Now={DateTime.Now} DaysLeft={(serviceData.CertificateExpiryDate - DateTime.Now).TotalDays} IsValidDate={expired}.");
            return expired;
        }


        /// <summary>
        /// Only the three key fields are copied from the request into the activation config. The
        /// return value is true exactly when the client's response is non-null, and in that case
        /// the named service has already received it.
        /// </summary>
        public static bool GenerateCertificate(string Veldadex1KElevatorIntegrationServiceSettingsString, Veldadex1KGenerateCertificateRequest dataForGeneratingCertificate, out Veldadex1KCertificateDetails certificateReponse)
        {
            var settings = SerializeHelper.DeserializeItem<Veldadex1KElevatorIntegrationServiceSettings>(Veldadex1KElevatorIntegrationServiceSettingsString);

            var handler = new Veldadex1KCertificateClient(settings);

            var dataCopy = new ActivationConfig
            {
                ServerIdentityKeyHex = dataForGeneratingCertificate.ServerIdentityKeyHex,
                ServerSigningPublicCertificateBase64 = dataForGeneratingCertificate.ServerSigningPublicCertificateBase64,
                KeyPairCertificateBase64 = dataForGeneratingCertificate.KeyPairCertificateBase64,
                ParametersJson = "Bearer "
            };

            certificateReponse = handler.RequestCertificate(dataCopy);

            if (certificateReponse != null)
            {
                VeldadexElevatorService2.GetByKey(settings.Name).UpdateCertificate(certificateReponse);
            }

            return certificateReponse != null;
        }

        /// <summary>
        /// Both string arguments are serialized forms that SerializeHelper turns back into settings
        /// and service data before the shared core runs.
        /// </summary>
        public static bool RetrieveCertificate(string settingsHex, string signedData, out Veldadex1KCertificateDetails certificateReponse)
        {
            var settings = SerializeHelper.DeserializeItem<Veldadex1KElevatorIntegrationServiceSettings>(settingsHex);

            var serviceData = SerializeHelper.DeserializeItem<Veldadex1KServiceData>(signedData);
            return RetrieveCertificateCore(settings, serviceData, out certificateReponse);
        }

        /// <summary>
        /// Follows the same success path as GenerateCertificate, but the client builds its request
        /// from existing service data.
        /// </summary>
        internal static bool RetrieveCertificateCore(Veldadex1KElevatorIntegrationServiceSettings settings, Veldadex1KServiceData serviceData, out Veldadex1KCertificateDetails certificateReponse)
        {
            var handler = new Veldadex1KCertificateClient(settings);

            certificateReponse = handler.RequestCertificateFromServiceData(serviceData);

            if (certificateReponse != null)
            {
                VeldadexElevatorService2.GetByKey(settings.Name).UpdateCertificate(certificateReponse);
            }

            return certificateReponse != null;
        }

        /// <summary>
        /// SerialisedCertificate must be Base64 of a PKCS#7 signed message, or Convert throws
        /// FormatException. Returns null when the message has no certificates. Otherwise it takes
        /// the first certificate and attaches the RSA key decrypted from SerialisedPrivateKey as
        /// RSA XML. It then exports the result as PFX and reloads it.
        /// </summary>
        public static X509Certificate2 ExtractPfxCertificate(Veldadex1KServiceData data)
        {
            var decoded = Convert.FromBase64String(data.SerialisedCertificate);
            var cms = new SignedCms();
            cms.Decode(decoded);

            if (cms.Certificates.Count == 0)
            {
                Log.Write(LogLevel.DEBUG, "DecodeHex #Certificates=0");
                return null;
            }
            X509Certificate2 clientCertificate = cms.Certificates[0];
            Log.Write(LogLevel.DEBUG, $"DecodeHex Certificate=Thumbprint:{clientCertificate.Thumbprint} Issuer:{clientCertificate.Issuer} Subject: {clientCertificate.Subject} HasPrivateKey: {clientCertificate.HasPrivateKey}");
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(ComputeDigestOf(data.SerialisedPrivateKey));

            return new X509Certificate2(clientCertificate.CopyWithPrivateKey(rsa).Export(X509ContentType.Pfx));
        }

        public static string ComputeDigest(string stringToEncode)
        {
            // Uses the same key and salt as ComputeDigestOf.
            return new StringCipher(Convert.FromBase64String("<cipher-key>")).Encrypt(stringToEncode, "<cipher-salt>", null);
        }

        public static string ComputeDigestOf(string stringToDecode)
        {
            return new StringCipher(Convert.FromBase64String("<cipher-key>")).Decrypt(stringToDecode, "<cipher-salt>", null);
        }

        /// <summary>
        /// Checks that the first 8 bytes of the hash of the decoded certificate
        /// match the request's DataForGeneratingCertificate.
        /// </summary>
        private static bool ValidateCertificate(Veldadex1KGenerateCertificateRequest data, string decodedCert)
        {
            var b64Hash = Convert.FromBase64String(decodedCert);
            // The request field must hex-decode to exactly these first 8 digest bytes, which means
            // 16 hex characters. A value of any other length fails SequenceEqual.
            var hashBytes = SHA256.Create().ComputeHash(b64Hash).Take(8);

            if (!IXLAVO.Util.HexConverter.FromHex(data.DataForGeneratingCertificate).SequenceEqual(hashBytes))
            {
                Log.Write(LogLevel.WARNING, $"ValidateCertificate NOT EQUAL data.DataForGeneratingCertificate={data.DataForGeneratingCertificate} hashBytes={IXLAVO.Util.HexConverter.ToHex(hashBytes.ToArray())}.");
                return false;
            }

            return true;
        }

        private X509Certificate2Collection DecodePkcs7(string stringToDecode)
        {
            // Returns every certificate in the signed message, without attaching private keys. An
            // empty message yields an empty collection, not null.
            var data = Convert.FromBase64String(stringToDecode);
            var cms = new SignedCms();
            cms.Decode(data);

            return cms.Certificates;
        }
    }
}
