/*
 * Holds a service's persisted runtime data: user-link progress markers, the tunnel service path
 * and token, and a client agent secret. It implements three interfaces so each part can be reached
 * through its own contract.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.Common.Communication
{
    [Serializable]
    public class SkycommandshipServiceData : IUserLinkAudit, ISkyConnectionSettings, IClientCredentials
    {
        /// <summary>
        /// DateTime.MinValue means a fresh instance reports the earliest possible timestamp, and
        /// UserLinkAuditID starts at zero.
        /// </summary>
        [IRDisplayName("UserLink TimeStamp (UTC)")]
        [IRDescription("The UTC timestamp of where the user linking program is up to")]
        [IRCategory(category: "Service Data")]
        public DateTime UserLinkAuditTimeStamp { get; set; } = DateTime.MinValue;

        public SkycommandshipServiceData() { }

        [IRDisplayName("UserLink Audit ID")]
        [IRDescription("The sequential ID of where the user linking program is up to")]
        [IRCategory(category: "Service Data")]
        public long UserLinkAuditID { get; set; }

        [IRCategory(category: "Service Data")]
        [IRDescription("The Web Api's url path exposed by skytunnel.")]
        [IRDisplayName("Skytunnel Service URL")]
        [ReadOnly(true)]
        public string SkyConnectionServicePath { get; set; }

        /// <summary>
        /// The Visibility levels restrict display to advanced or escalated views, and ReadOnly
        /// blocks editing there.
        /// </summary>
        [IRDisplayName(".Skytunnel Connection Security Token")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        [IRCategory(category: "Service Data")]
        [ReadOnly(true)]
        public string SkyConnectionSecurityToken { get; set; }

        /// <summary>
        /// The description names the x-client-agent-key header as where this secret is checked.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName(".Client Agent Secret Key")]
        [IRCategory(category: "Service Data")]
        [IRDescription("The web service will use this to identify the agent. (x-client-agent-key)")]
        [Visibility(Level = VisLevel.Advanced | VisLevel.Escalated)]
        public string ClientAgentSecret { get; set; }
    }
}
