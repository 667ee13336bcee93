/*
 * Turns an email message profile into a ready-to-send message for one destination. CanBuild
 * decides whether a message should be built at all, and Build fills in a copy of the profile from
 * the context. Both methods accept only EmailCommunicationMessage and throw ArgumentException for
 * any other message type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;

namespace App.Mqtt
{
    public class EmailMessageBuilder : FormatStringMessageBuilder
    {
        public override Boolean CanBuild(CommunicationMessage baseMessage, ContextBase context)
        {
            EmailCommunicationMessage emailMessage = baseMessage as EmailCommunicationMessage;
            if (emailMessage == null)
                throw new ArgumentException("Unexpected message type");

            if(emailMessage.SendOnlyIfAttachments)
            {
                // All is true on an empty sequence, so a context with no attachments, or with only
                // null entries, also returns false.
                if (context.Attachments.All(x => x == null))
                    return false;
            }
            return base.CanBuild(baseMessage, context);
        }
        public override CommunicationMessage Build(MessageDestinationDetails destinationInfo, CommunicationMessage messageProfile, ContextBase context)
        {
            // Destination, Content and Subject are then assigned on the object that Clone
            // returned, not on messageProfile.
            EmailCommunicationMessage emailMessage = messageProfile.Clone() as EmailCommunicationMessage;
            if (emailMessage == null)
                throw new ArgumentException("Unexpected message type");
            emailMessage.Destination = destinationInfo.Destination;

            var formatString = new FormatStringConverter(context, emailMessage.Content);
            emailMessage.Content = formatString.GetValue();
            
            formatString = new FormatStringConverter(context, emailMessage.Subject);
            emailMessage.Subject = formatString.GetValue();

            emailMessage.Attachments.AddRange(context.Attachments.Where(x => x != null).Select(x => x.Clone() as EmailAttachment));

            return emailMessage;
        }
    }
}
