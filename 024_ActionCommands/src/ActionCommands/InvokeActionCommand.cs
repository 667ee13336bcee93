namespace ActionCommands
{
    using System;
    using IXLAVO.Integriti.DbObjects;

    /// <summary>
    /// class that represents invoking an Action - The type of invocation is set via the ActionEdgeType enum
    /// </summary>
    /// <seealso cref="SessionCommand" />
    public class InvokeActionCommand : SessionCommand
    {
        private readonly IXLAVO.Integriti.DbObjects.Action action;

        /// <summary>
        /// Initializes a new instance of the <see cref="InvokeActionCommand"/> class.
        /// </summary>
        /// <param name="actionToInvoke">The action to invoke.</param>
        public InvokeActionCommand(IXLAVO.Integriti.DbObjects.Action actionToInvoke)
        {
            this.action = actionToInvoke;
        }

        /// <summary>
        /// Invokes an action for the specified user.
        /// </summary>
        /// <param name="webSession">The web session.</param>
        /// <param name="environment">The web interface environment.</param>
        public override void Execute(WebSession webSession, IWebInterfaceEnvironment environment)
        {
            // The session only supplies the XML serializer. Nothing is saved through it, and it is
            // disposed after the broadcast.
            using (var session = environment.OpenSession(webSession))
            {
                var currentOperator = webSession.Operator;
                var serializer = session.CreateXMLSerializer();
                // This runs before serialization so the XML carries the prepared state. It changes
                // the action instance held by this command.
                this.action.PrepareActionForUse();
                var guid = Guid.NewGuid();
                var actionXML = serializer.Serialize(this.action);
                // When the operator has no user, the message carries a null operator reference.
                string operatorXML = currentOperator.User != null ? serializer.SerializeRef(currentOperator.User) : null;
                // This command always sends Activated and has no deactivate path.
                var message = new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(guid, actionXML, operatorXML, ActionEdgeType.Assert);

                environment.GetMessagingServices().BroadcastMessage(message);
            }
        }
    }
}
