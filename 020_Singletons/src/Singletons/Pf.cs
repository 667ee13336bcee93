using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;

namespace Singletons
{
    /// <summary>
    /// The directory sign-in's (DomainLoginService) results and logged texts, written from its callers:
    /// a result with or without its operator, and a hidden string of this assembly's table
    /// (U names its offset, as ResourceStrings does; E carries the text it stands for).
    /// </summary>
    internal static class Pf
    {
        internal static LoginResult GetLoginResult(LoginResult.AuthenticationResult result, Operator op) => new LoginResult(result, op);

        internal static LoginResult GetLoginResult(Operator op) => new LoginResult(op);

        internal static HiddenText L() => new HiddenText();

        internal sealed class HiddenText
        {
            private int offset;

            internal HiddenText U(int n)
            {
                offset = n;
                return this;
            }

            internal string E(string text) => ResourceStrings.FromMilliseconds(offset);
        }
    }
}
