namespace Duo2FA
{
    /// <summary>
    /// A user's status at the 2FA service; DuoUser.StatusRaw gives its wire names.
    /// </summary>
    public enum UserStatus
    {
        Active,
        Bypass,
        LockedOut,
        PendingDeletion,
        Disabled
    }
}
