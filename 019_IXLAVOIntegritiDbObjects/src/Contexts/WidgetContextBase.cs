/*
 * Base for contexts raised from widgets, adding the host name and client identifier, which
 * ExtractClientId returns. Its update and matching methods are hooks whose defaults do nothing and
 * match nothing.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    public class WidgetContextBase : ContextBase
    {
        public Guid ClientId { get; set; }
        public string HostName { get; set; }

        public WidgetContextBase(string hostName, Guid clientId, User user) : base(user)
        {
            HostName = hostName;
            ClientId = clientId;
        }

        /// <summary>
        /// Empty by default, as is PartialUpdate below; a subclass must override either one for it
        /// to have any effect.
        /// </summary>
        public virtual void UpdateFromContext(WidgetContextBase baseItem)
        {
        }

        public virtual void PartialUpdate(WidgetContextBase context)
        {
        }

        /// <summary>
        /// Returns false unless a subclass overrides it, so a plain widget context never matches a
        /// challenge response.
        /// </summary>
        public virtual bool IsPartialMatch(ChallengeResponse response)
        {
            return false;
        }

        public override Guid ExtractClientId()
        {
            return ClientId;
        }
    }
}
