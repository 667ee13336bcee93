#region Using Directives
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Util;
using IXLAVO.Util.Translation;
#endregion

namespace IXLAVO.Integriti.DbObjects
{    
    /// <summary>
    ///     Workflow Action for a Push Notification 
    ///     (Exists for backwards compatibility - No UI this is converts into a workflow User Notification after an upgrade)
    /// </summary> 
    [Serializable]
    [UnionAttribute]
    [TypeId(CommunicationMessageType.PushNotification)]
    [EntityDisplayName("Push Notification Message", "Push Notification Messages")]
    public class PushNotificationMessage: CommunicationMessage
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of a <see cref="DbObjects.PushNotificationMessage"/>
        /// </summary>
        public PushNotificationMessage()
        {

        }
        #endregion
        #region Properties

        /// <summary>
        ///     The <see cref="CommunicationMessageType"/>
        /// </summary>
        public override CommunicationMessageType MessageType
        {
            // Returns the same value as the TypeId attribute on this class, so the instance's
            // MessageType agrees with the type identifier stored for its row. Changing one without
            // the other would let a filter on MessageType stop matching these rows.
            get { return CommunicationMessageType.PushNotification; }
        }

        #endregion
    }
}
