/*
 * Broadcast message naming a changed user and the kind of change; PasswordChanged and
 * PermissionsChanged revoke that user's tokens older than User.RowVersion.
 */
using System;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    [Serializable]
    public class SkycommandUserChangedMessage : IXLAVO.ORM.Message
    {
        public SkycommandUserChangedMessage()
        {
        }

        public UserModelSlim User { get; set; }
        public ChangeType ChangeType { get; set; }
    }

    /// <summary>What changed about a synchronised user (SkycommandUserChangedMessage.ChangeType).</summary>
    public enum ChangeType { PasswordChanged, PermissionsChanged, update_type, delete_type }
}
