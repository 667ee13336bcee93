namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    /// <summary>Kind of person in a VELDADEX access log entry (AccessLogEntry.PersType); the callers name no value.</summary>
    public enum PersonType
    {
    }

    /// <summary>Role of the card in a VELDADEX access log entry (AccessLogEntry.CardRole); the callers name no value.</summary>
    public enum MediaRoleTypeEnum
    {
    }
}
