/*
 * Holds one controller's progress on an action, namely its description and async state. Completion
 * and failure are read from that state on each access rather than stored.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Messages;

namespace App.Schematics
{
    public class ControllerActionDetail 
    {
        public ControllerActionDetail() 
        {
        }

        public ControllerBase Controller { get; set; }
        public string Description { get; set; }
        public AsyncOperationState State { get; set; }

        public bool IsCompleted { get { return State.IsCompleted(); } }
        public bool IsFailed { get { return State.IsFailed(); } }

    }
}
