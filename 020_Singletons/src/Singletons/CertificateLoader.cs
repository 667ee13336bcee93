/*
 * Loads certificate files from disk and reports the outcome as a result object instead of
 * throwing. LoadCertificate reads one password-protected PKCS#12 client certificate, and
 * LoadCertificatePair also reads a public CA certificate. Both pass the work to private validators
 * that check the path, load the file and throw on any problem. The public methods catch every
 * exception, log it and return it with Success false, so callers must check Success before using
 * either certificate.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace Singletons
{
    public static class CertificateLoader
    {
        /// <summary>
        /// On success the certificate properties are set. On failure ErrorMessage and Exception
        /// hold the caught exception and the certificates stay null.
        /// </summary>
        public class CertificateLoadResult
        {
            public X509Certificate2 ClientCertificate { get; set; }
            public X509Certificate2 CACertificate { get; set; }
            public bool Success { get; set; }
            public string ErrorMessage { get; set; }
            public Exception Exception { get; set; }
        }
        public static CertificateLoadResult LoadCertificate(string p12FilePath, string password)
        {
            // Starts as a failure so that any exception path returns Success false.
            var result = new CertificateLoadResult { Success = false };
            try
            {
                X509Certificate2 certificate;
                // Any exception thrown here, including IOException from reading the file, ends up
                // in the catch below.
                ValidateP12CertificateInternal(p12FilePath, password, out certificate);
                result.ClientCertificate = certificate;
                result.Success = true;
                Orion.Logger.Info($"P12 certificate validation successful: {certificate.Subject}");
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = ex.Message;
                result.Exception = ex;
                Orion.Logger.LogException(ex);
                return result;
            }
        }
        public static CertificateLoadResult LoadCertificatePair(string p12FilePath, string caCertificatePath, string p12Password)
        {
            var result = new CertificateLoadResult { Success = false };
            try
            {
                X509Certificate2 clientCertificate;
                // The client certificate is validated first, so if it fails the CA file is never
                // read.
                ValidateP12CertificateInternal(p12FilePath, p12Password, out clientCertificate);
                X509Certificate2 caCertificate;
                ValidatePublicCertificateInternal(caCertificatePath, out caCertificate);
                // Both properties are assigned only after both validations succeed, so a failure
                // leaves both null.
                result.ClientCertificate = clientCertificate;
                result.CACertificate = caCertificate;
                result.Success = true;
                Orion.Logger.Info($"Client and CA certificate validation successful - Client cert: {clientCertificate.Subject}, CA cert: {caCertificate.Subject}");
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = ex.Message;
                result.Exception = ex;
                Orion.Logger.LogException(ex);
                return result;
            }
        }
        private static void ValidateP12CertificateInternal(string p12FilePath, string password, out X509Certificate2 certificate)
        {
            // The out parameter is assigned before any throw, so callers still see null when
            // validation fails.
            certificate = null;
            if (string.IsNullOrWhiteSpace(p12FilePath))
            {
                Orion.Logger.Error($"P12 file path is null or empty");
                throw new ArgumentException("P12 file path cannot be null or empty", nameof(p12FilePath));
            }
            // Rejects characters listed by Path.GetInvalidPathChars before the file system is
            // touched.
            if (p12FilePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                Orion.Logger.Error($"P12 file path contains invalid characters: {p12FilePath}");
                throw new ArgumentException("P12 file path contains invalid characters", nameof(p12FilePath));
            }
            if (!File.Exists(p12FilePath))
            {
                Orion.Logger.Error($"P12 certificate file not found: {p12FilePath}");
                throw new FileNotFoundException("P12 certificate file not found", p12FilePath);
            }
            try
            {
                // A null password is treated as empty. MachineKeySet stores the private key in the
                // machine key store, and PersistKeySet keeps the imported key after the
                // certificate object goes away.
                certificate = new X509Certificate2(p12FilePath, password ?? string.Empty, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
            }
            catch (CryptographicException ex)
            {
                Orion.Logger.LogException(ex);
                throw new CryptographicException("Failed to load P12 certificate (check password)", ex);
            }
            // A client certificate without a private key cannot prove its identity, so it is
            // rejected even though it loaded.
            if (!certificate.HasPrivateKey)
            {
                Orion.Logger.Error($"Certificate does not contain private key: {certificate.Subject}");
                throw new InvalidOperationException("Certificate does not contain private key");
            }
            // Flattens every enhanced key usage extension and looks for the Client Authentication
            // OID. A certificate with no such extension at all also triggers the warning. This
            // only logs and never fails the load.
            if (!certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().SelectMany(eku => eku.EnhancedKeyUsages.Cast<Oid>()).Any(oid => oid.Value == "1.3.6.1.5.5.7.3.2"))
            {
                Orion.Logger.Warning($"Certificate does not have Client Authentication extended key usage");
            }
        }
        private static void ValidatePublicCertificateInternal(string publicCertPath, out X509Certificate2 certificate)
        {
            certificate = null;
            if (string.IsNullOrWhiteSpace(publicCertPath))
            {
                Orion.Logger.Error($"Public certificate path is null or empty");
                throw new ArgumentException("Public certificate path cannot be null or empty", nameof(publicCertPath));
            }
            if (publicCertPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                Orion.Logger.Error($"Public certificate path contains invalid characters: {publicCertPath}");
                throw new ArgumentException("Public certificate path contains invalid characters", nameof(publicCertPath));
            }
            if (!File.Exists(publicCertPath))
            {
                Orion.Logger.Error($"Public certificate file not found: {publicCertPath}");
                throw new FileNotFoundException("Public certificate file not found", publicCertPath);
            }
            try
            {
                // Loaded without a password or key storage flags, since only the public
                // certificate is expected here.
                certificate = new X509Certificate2(publicCertPath);
            }
            catch (CryptographicException ex)
            {
                Orion.Logger.LogException(ex);
                throw new CryptographicException("Failed to load public certificate", ex);
            }
        }
    }
}
