/*
 * Sets out the builder contract that turns an outgoing message plus one destination into a
 * per-recipient message. The default builder accepts every message, sets the destination on a
 * clone, and expands format strings in the content against the system context.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Util.FormatString;

namespace App.Mqtt
{
    public abstract class MessageContentBuilder
    {
        public abstract bool CanBuild(CommunicationMessage message, ContextBase systemContext);

        public abstract CommunicationMessage Build(MessageDestinationDetails destinationDetails,
            CommunicationMessage outgoingInputMessage, ContextBase systemContext);
    }

    public class FormatStringMessageBuilder : MessageContentBuilder
    {
        public override bool CanBuild(CommunicationMessage message, ContextBase systemContext)
        {
            return true;
        }

        public override CommunicationMessage Build(MessageDestinationDetails destinationDetails, CommunicationMessage outgoingInputMessage, ContextBase systemContext)
        {
            // Changes are made on the clone so the input message keeps its original destination
            // and unexpanded content for the next recipient.
            var output = (CommunicationMessage) outgoingInputMessage.Clone();
            output.Destination = destinationDetails.Destination;

            // Expansion reads the content after the clone, so placeholders are resolved against
            // systemContext, not against the destination.
            var formatString = new FormatStringConverter(systemContext, output.Content);
            output.Content = formatString.GetValue();

            return output;
        }
    }
}
