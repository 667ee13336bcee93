namespace IXLAVO.Integriti.SharedTypes
{
    /// <summary>
    /// The kind of door controller a licence covers (ControllerLicenseInfo.DoorControllerType, null
    /// when not given). No caller names a member.
    /// </summary>
    public enum DoorControllerType
    {
    }
}
