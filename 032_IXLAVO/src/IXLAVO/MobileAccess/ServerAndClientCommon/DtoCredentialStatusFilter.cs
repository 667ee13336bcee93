/*
 * Bit-flag filter over credential states whose members combine with bitwise OR. For example,
 * Active | Revoked is 0x18 (24), and All sets all five bits, giving 31.
 */
using IXLAVO.MobileAccess.ServerAndClientCommon.DTOs;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public enum DtoCredentialStatusFilter
    {
        // Inclusive OR all to get value 31 (Values are powers of 2 starting with 1.
        All = NeedInvitation | Invited| FailedToSendInvitation | Active | Revoked,

        /// <summary>
        /// User is ready to click "SEND INVITATION"
        /// </summary>
        NeedInvitation = 0x01,
        /// <summary>
        /// Bit 0x02; a filter value tests for it with (value &amp; Invited) != 0.
        /// </summary>
        Invited = 0x02,
        /// <summary>
        /// Invitation failed to go out into the world
        /// </summary>
        FailedToSendInvitation = 0x04,
        /// <summary>
        /// The credential can be used
        /// </summary>
        Active = 0x08,
        /// <summary>
        /// The credential is no longer allowed to be used
        /// </summary>
        Revoked = 0x10,
    }
}
