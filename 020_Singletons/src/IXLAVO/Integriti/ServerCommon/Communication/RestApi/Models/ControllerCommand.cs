/*
 * Tracks one command sent to several controllers. A ControllerCommand holds a description and a
 * growing list of CommandProgress entries, each pairing a controller ID with an asynchronous
 * operation state and a message.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using IXLAVO.Integriti.DbObjects.Messages;
    using System.Collections.Generic;

    public class CommandProgress
    {
        public CommandProgress()
        {
        }

        public CommandProgress(int controllerId, AsyncOperationState state, string message)
        {
            ControllerId = controllerId;
            State = state;
            Message = message;
        }

        public int ControllerId { get; set; }
        public AsyncOperationState State { get; set; }
        public string Message { get; set; }
    }

    public class ControllerCommand
    {
        /// <summary>
        /// The initializer runs before either constructor body, so both constructors leave a
        /// non-null, empty list.
        /// </summary>
        public List<CommandProgress> CommandProgresses { get; set; } = new List<CommandProgress>();

        public ControllerCommand()
        {
        }

        public ControllerCommand(string commandDescription)
        {
            CommandDescription = commandDescription;
            CommandProgresses = new List<CommandProgress>();
        }

        public string CommandDescription { get; set; }

        /// <summary>
        /// Entries are appended in call order with no check for duplicates, so the same controller
        /// can have several progress entries.
        /// </summary>
        public void AddCommandProgress(CommandProgress commandProgress)
        {
            this.CommandProgresses.Add(commandProgress);
        }
    }
}
