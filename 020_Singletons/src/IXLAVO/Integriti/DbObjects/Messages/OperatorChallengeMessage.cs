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
        public bool ChallengeResponseReceived { get; set; }
        public string MessageProfile { get; set; }
        public string KeywordName { get; set; }
        public bool RequireOperatorIntervention { get; set; }
        public string ClearanceCondition { get; set; }
        public bool AbortWithNoResponse { get; set; }
        public string FailureMessage { get; set; }

        public void SetDoorDirection(ChallengeDefinition.DoorDirection direction)
        {
            Direction = direction;
        }
    }

    /// <summary>
    /// The answer to an operator challenge, sent back to the controller that raised it (037's
    /// AlertService after an operator's response, 015's ChallengeHandler when no input is needed).
    /// </summary>
    [Serializable]
    public class OperatorChallengeResponseMessage : Message
    {
        public OperatorChallengeResponseMessage()
        {
        }

        public OperatorChallengeResponseMessage(int controllerId, long controllerChallengeId, long userId, bool allow)
        {
            ControllerId = controllerId;
            ControllerChallengeId = controllerChallengeId;
            UserId = userId;
            Allow = allow;
        }

        public static OperatorChallengeResponseMessage Create(int controllerId, long controllerChallengeId, long userId, bool allow)
        {
            return new OperatorChallengeResponseMessage(controllerId, controllerChallengeId, userId, allow);
        }

        public int ControllerId { get; set; }
        public long ControllerChallengeId { get; set; }
        public long UserId { get; set; }
        public bool Allow { get; set; }
    }
}
