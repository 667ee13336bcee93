namespace ActionCommands
{
    using System;
    using IXLAVO.Integriti.DbObjects;

    /// <summary>
    /// class that represents invoking an Action - The type of invocation is set via the ActionEdgeType enum
    /// </summary>
    /// <seealso cref="SessionCommand" />
    public class InvokeNamedActionCommand : SessionCommand
    {
        private readonly long namedActionId;
        private readonly bool activate;

        /// <summary>
        /// Initializes a new instance of the <see cref="InvokeNamedActionCommand"/> class.
        /// </summary>
        /// <param name="namedActionId">The named action identifier.</param>
        /// <param name="activate">if set to <c>true</c> [activate].</param>
        public InvokeNamedActionCommand(long namedActionId, bool activate)
        {
            this.namedActionId = namedActionId;
            this.activate = activate;
        }

        /// <summary>
        /// Invokes the action for a specified user.
        /// </summary>
        /// <param name="webSession">The web session.</param>
        /// <param name="environment">The web interface environment.</param>
        public override void Execute(WebSession webSession, IWebInterfaceEnvironment environment)
        {
            using (var session = environment.OpenSession(webSession))
            {
                // The action is reloaded by ID on every call, so edits to the named action apply
                // to the next invocation.
                var namedAction = session.GetObject<IXLAVO.Integriti.DbObjects.NamedAction>(this.namedActionId);

                // An unknown ID is ignored silently. No message is broadcast and no error reaches
                // the caller.
                if (namedAction == null)
                {
                    return;
                }

                var currentOperator = webSession.Operator;
                var serializer = session.CreateXMLSerializer();
                var guid = Guid.NewGuid();
                // PrepareActionForUse is not called here before serializing, unlike
                // InvokeActionCommand.
                var actionXML = serializer.Serialize(namedAction.Action);
                string operatorXML = currentOperator.User != null ? serializer.SerializeRef(currentOperator.User) : null;
                // With activate false, the message sends Deactivated for the same action.
                var message = new IXLAVO.Integriti.DbObjects.Messages.InvokeActionMessage(guid, actionXML, operatorXML, this.activate ? ActionEdgeType.Assert : ActionEdgeType.DeAssert);

                environment.GetMessagingServices().BroadcastMessage(message);
            }
        }
    }
}
