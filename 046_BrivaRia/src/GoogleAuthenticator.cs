/*
 * Decrypts the incoming encrypted code and checks it as a time-based two-factor PIN against the
 * secret passed as guid.
 */
using Google.Authenticator;
using IR.SecurityToolkits;

public class GoogleAuthenticator
{
    internal bool ValidateTwoFactorAuthentication(string password, string guid)
    {
        string clearText = (new EncryptionHelper()).DecryptRJ256String(password);
        TwoFactorAuthenticator authenticator = new TwoFactorAuthenticator();

        return authenticator.ValidateTwoFactorPIN(guid, clearText, true);
    }
}
