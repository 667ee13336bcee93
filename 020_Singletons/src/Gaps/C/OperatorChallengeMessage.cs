using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    [Serializable]
    public class OperatorChallengeMessage : Message
    {
    }
}
