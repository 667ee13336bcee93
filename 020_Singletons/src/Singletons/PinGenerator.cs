using System.Linq;
using System.Security.Cryptography;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The PINs the REST API's generate-PIN requests (UserManagementController) hand out: random
    /// digits that no other user holds as the same kind of PIN (security or qualify PIN).
    /// </summary>
    public static class PinGenerator
    {
        /// <summary>Digits of a generated PIN; a user PIN holds at most 8 (User.EncodePin).</summary>
        public const int PinDigits = 6;

        public static string GeneratePin(ISession session, long userId, bool isQualify)
        {
            using (var random = new RNGCryptoServiceProvider())
            {
                var bytes = new byte[PinDigits];
                while (true)
                {
                    random.GetBytes(bytes);
                    string pin = new string(bytes.Select(b => (char)('0' + b % 10)).ToArray());
                    uint data = User.EncodePin(pin);
                    bool taken = isQualify
                        ? session.CreateLinqQuery<User>().Where(u => u.QualifyPinData == data && u.ID != userId).ToList().Any()
                        : session.CreateLinqQuery<User>().Where(u => u.SecurityPinData == data && u.ID != userId).ToList().Any();
                    if (!taken)
                    {
                        return pin;
                    }
                }
            }
        }
    }
}
