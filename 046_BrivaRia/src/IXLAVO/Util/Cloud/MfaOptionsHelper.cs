/*
 * Translates both ways between the four MFA option enum values and fixed Guid ids. The two methods
 * must list the same pairs so that every id round-trips.
 */
namespace IXLAVO.Util.Cloud
{
    using System;

    public static class MfaOptionsHelper
    {
        private static Guid GuidNone = Guid.Parse("A53B78C2-B8B0-41AA-B2F5-18405CF645AA");
        private static Guid GuidEmail = Guid.Parse("1ED3763F-A2D4-47E1-98AC-945DCDD68D7A");
        private static Guid GuidTOTP = Guid.Parse("C07CB926-235F-4F2B-ABC6-0B5F53601960");
        private static Guid GuidPush = Guid.Parse("1BA6B77C-1A87-431B-BA38-EA8C09E244B5");

        public static MfaOptionEnums GetMfaOptionEnum(Guid mfaOptionId)
        {
            // Checks each known id in turn. Any other Guid throws ArgumentException rather than
            // falling back to None.
            if (mfaOptionId == GuidNone) return MfaOptionEnums.None;
            if (mfaOptionId == GuidEmail) return MfaOptionEnums.Email;
            if (mfaOptionId == GuidTOTP) return MfaOptionEnums.TOTP;
            if (mfaOptionId == GuidPush) return MfaOptionEnums.Push;
            throw new ArgumentException($"Invalid mfaOptionId '{mfaOptionId}'");
        }

        public static Guid GetMfaOptionId(MfaOptionEnums mfaOption)
        {
            // An enum value outside the four named cases, such as a cast integer, reaches the
            // default branch and throws.
            switch (mfaOption)
            {
                case MfaOptionEnums.None: return GuidNone;
                case MfaOptionEnums.Email: return GuidEmail;
                case MfaOptionEnums.TOTP: return GuidTOTP;
                case MfaOptionEnums.Push: return GuidPush;
                default: throw new ArgumentException($"Invalid MfaOptionEnums '{mfaOption}'");
            }
        }
    }
}
