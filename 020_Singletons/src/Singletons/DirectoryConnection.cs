/*
 * Describes a directory connection and lazily builds a PrincipalContext for it. The constructor
 * fills Path, falling back to the resolved domain name, and stores the password through
 * DecryptSecret, which takes encrypted or plain secrets. GetContext caches one context for thirty
 * days, and Dispose releases it once.
 */
using System;
using System.Linq;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;

namespace Singletons
{
    public class DirectoryConnection : IDisposable
        {
        string path;
        string userName;
        string password;
        string ou;
        bool useLdaps;
        // Held as IDisposable: Mono has no AccountManagement, and a field of its type fails the
        // type's load (and Web API's controller discovery over the server assembly).
        IDisposable context;
        bool disposed;
        DateTime contextExpiry = DateTime.Now;

        public DirectoryConnection(string path, string password)
        {
        // An empty or null path is replaced by the domain name DomainLoginService resolves, so
        // Path is set before any context is created.
        Path = string.IsNullOrEmpty(path) ? DomainLoginService.ResolveDomainName() : path;
            SetPassword(string.IsNullOrEmpty(password) ? null : password);
        }

        public string Path { get { return path; } set { path = value; } }
        public string UserName { get { return userName; } set { userName = value; } }
        public string Password { get { return password; } private set { password = value; } }
        public string OU { get { return ou; } set { ou = value; } }
        public bool UseLDAPs { get { return useLdaps; } set { useLdaps = value; } }
        public string DomainPath { get { return ComposeDistinguishedName(Path); } }
        /// <summary>
        /// The OU follows a comma only when one is set; with OU "OU=Staff" the result is DomainPath
        /// then ",OU=Staff".
        /// </summary>
        public string ConnectionUri { get { var conStr = DomainPath; return string.Concat(conStr, string.IsNullOrEmpty(OU) ? "" : ",", OU); } }
        public string ComposeDistinguishedName(string domain)
        {
            // The LDAP prefix is added only when the domain lacks it, so it is never doubled.
            var ldapPrefix = !domain.StartsWith(IXLAVO.Integriti.CommsManager.LdapPrefix) ? IXLAVO.Integriti.CommsManager.LdapPrefix : "";
            var prot = UseLDAPs ? IXLAVO.Integriti.CommsManager.LdapsPrefix : "";
            return string.Concat(ldapPrefix, domain, prot);
        }
        public void SetPassword(string secret) { Password = DecryptSecret(secret); }
        
        public static string DecryptSecret(string secret)
        {
        var easyCrypto = new IXLAVO.Util.EasyCrypto(new Guid("A8B12F74-21BD-41C7-AE44-A16810742E18"));
            if (string.IsNullOrEmpty(secret))
                return null;
            string decrypted;
            // A secret that fails to decrypt is returned unchanged as plaintext; a decryption
            // yielding an empty string becomes null.
            if (easyCrypto.TryDecrypt(secret, out decrypted))
                return String.IsNullOrEmpty(decrypted) ? null : decrypted;

            return String.IsNullOrEmpty(secret) ? null : secret;
        }

        public PrincipalContext GetContext()
        {
        // Rebuilds when no context exists or it has expired, disposing the old one first so it is
        // not left open.
        if (context == null || contextExpiry < DateTime.Now)
            {
                context?.Dispose();
                context = CreateContext();
                contextExpiry = DateTime.Now.AddDays(30);
            }
            return (PrincipalContext)context;
        }

        public PrincipalContext CreateContext()
        {
        // With a UserName the context binds with those credentials, a null Password sent as "";
        // otherwise it uses current credentials. A set OU becomes the container either way.
        return !string.IsNullOrEmpty(UserName) ? (string.IsNullOrEmpty(OU) ? new PrincipalContext(ContextType.Domain, Path, UserName, Password ?? "") : new PrincipalContext(ContextType.Domain, Path, OU, UserName, Password ?? "")) :
                   (string.IsNullOrEmpty(OU) ? new PrincipalContext(ContextType.Domain, Path) : new PrincipalContext(ContextType.Domain, Path, OU));
        }

        protected virtual void ReleaseResources(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing; with disposing false only the
            // flag is set.
            if (!disposed)
            {
                if (disposing && context != null)
                {
                    context.Dispose();
                    context = null;
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            ReleaseResources(true);
        }
    }
}
