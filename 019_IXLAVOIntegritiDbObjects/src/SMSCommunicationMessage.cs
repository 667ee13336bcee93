using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A workflow action for sending a SMS message
    /// </summary>
    [Serializable]
    [TypeId(CommunicationMessageType.SMS)]
    [Union]
    [EntityDisplayName("SMS Message", "SMS Messages")]
    public class SMSCommunicationMessage:CommunicationMessage
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of <see cref="DbObjects.SMSCommunicationMessage"/>
        /// </summary>
        public SMSCommunicationMessage()
        {
        }
        #endregion
        #region Properties
        /// <summary>
        ///     The <see cref="CommunicationMessageType"/>
        /// </summary>
        public override CommunicationMessageType MessageType
        {
            // Kept equal to the TypeId attribute so that a query filtering on MessageType,
            // rewritten to the type identifier column, still selects SMS messages.
            get { return CommunicationMessageType.SMS; }
        }
        #endregion
    }


}
