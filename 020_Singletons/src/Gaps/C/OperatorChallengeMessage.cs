using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Broadcast when a door access raises an operator challenge (015's ChallengeHandler, 020's
    /// ChallengeNotifier); 037's AlertService records each one as a ChallengeResponse, whose fields
    /// these members carry.
    /// </summary>
    [Serializable]
    public class OperatorChallengeMessage : Message
    {
        public OperatorChallengeMessage()
        {
        }

        public OperatorChallengeMessage(Guid challengeDefinitionId, DateTimeOffset dateTime, int controllerId, long controllerEventId, long userId, long doorId)
        {
            ChallengeDefinitionID = challengeDefinitionId;
            DateTime = dateTime;
            ControllerID = controllerId;
            ControllerEventID = controllerEventId;
            UserID = userId;
            DoorID = doorId;
        }

        public Guid ChallengeDefinitionID { get; set; }
        public DateTimeOffset DateTime { get; set; }
        public int ControllerID { get; set; }
        public long ControllerEventID { get; set; }
        public long UserID { get; set; }
        public long DoorID { get; set; }
        public int SiteID { get; set; }
        public bool RequiresInteraction { get; set; }
        public bool WasAllowed { get; set; }
        public bool IsRandomSelection { get; set; }
        public string RandomSelectionMessage { get; set; }
        public ChallengeDefinition.DoorDirection Direction { get; set; }

        public void SetDoorDirection(ChallengeDefinition.DoorDirection direction)
        {
            Direction = direction;
        }
    }
}
