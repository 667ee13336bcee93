/*
 * Maps the configured two-factor mode to an IOperatorAccessGate and provides the TOTP
 * implementation. That implementation validates typed codes against the operator's stored key and
 * never approves push requests.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;

namespace Singletons
{
    public static class TwoFactorAuthFactory
    {
        public static IOperatorAccessGate CreateProvider(TwoFactorAuthMode Mode)
        {
            switch (Mode)
            {
                case TwoFactorAuthMode.GoogleTotp:
                    return new TotpTwoFactorAuthProvider();
                case TwoFactorAuthMode.Duo:
                    return new DuoTwoFactorAuthProvider();
                default:
                    // Any mode without a provider, including values added later, fails here at
                    // creation time.
                    throw new System.Exception($"TwoFactorAuthMode '{Mode}' Provider has not been created yet");
            }
        }
    }

    public class TotpTwoFactorAuthProvider : IOperatorAccessGate
    {
        public bool VerifyCode(Operator o, string TwoFAResponse, ISession session = null)
        {
            // Operators without TOTP data or with a null key throw instead of returning false.
            if (!(o.TwoFactorAuthData is TotpTwoFactorAuthData Data) || Data.Key == null)
            {
                throw new System.Exception("Totp could not be authorised");
            }
            return IR.TwoFactorAuth.TotpCodeHelper.ValidateCode(TwoFAResponse, Data.Key);
        }

        public bool IsPushApproved(Operator o, string TwoFAResponse, ISession session)
        {
            // TOTP has no push channel, so push approval is always refused.
            return false;
        }
    }

}
