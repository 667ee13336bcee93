/*
 * Wraps Google.Authenticator's TwoFactorAuthenticator to build authenticator-app enrolment data
 * and to check submitted one-time codes. Both methods take the same secret key, so a code is
 * checked against whatever key the caller stored at setup.
 */
namespace IXLAVO.Util.Cloud
{
    using Google.Authenticator;

    public class TotpSetup
    {
        public string UserIdentifier { get; set; }
        public string ManualEntryKey { get; set; }
        public string QrCodeSetupImageUrl { get; set; }
    }

    public class TotpUtilities : ITotpUtilities
    {
        public TotpUtilities()
        {
        }

        public TotpSetup GetTotpSetup(string irIdentifier, string userIdentifier, string authenticationKey)
        {
            var qrGenerator = new TwoFactorAuthenticator();

            // The false argument tells the library the secret is plain text, not Base32.
            SetupCode setupInfo = qrGenerator.GenerateSetupCode(
                        irIdentifier,
                        userIdentifier,
                        authenticationKey,
                        false,
                        3  //The number of pixels per module of the qr code to be generated
                        );
            // Copies only the account name, manual key and QR image URL from the library's result.
            return new TotpSetup
            {
                UserIdentifier = setupInfo.Account,
                ManualEntryKey = setupInfo.ManualEntryKey,
                QrCodeSetupImageUrl = setupInfo.QrCodeSetupImageUrl
            };
        }

        public bool ValidateTotpCode(string authenticationKey, string totpCode)
        {
            var tfa = new TwoFactorAuthenticator();
            // Passes false again so the key is read the same way as in setup.
            return tfa.ValidateTwoFactorPIN(authenticationKey, totpCode, false);
        }
    }
}
