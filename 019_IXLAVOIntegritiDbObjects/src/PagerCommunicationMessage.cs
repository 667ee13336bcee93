using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    ///     Workflow Action for sending a pager message
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Pager Message", "Pager Messages")]
    [TypeId(CommunicationMessageType.Pager)]
    public class PagerCommunicationMessage: CommunicationMessage
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of a <see cref="DbObjects.PagerCommunicationMessage"/>.
        /// </summary>
        public PagerCommunicationMessage()
        {
            
        }
        #endregion
        #region Properties
        /// <summary>
        ///     The <see cref="CommunicationMessageType"/>
        /// </summary>
        public override CommunicationMessageType MessageType
        {
            // Must stay equal to the TypeId attribute value, because filters on MessageType are
            // redirected to the stored type identifier and would otherwise miss pager rows.
            get { return CommunicationMessageType.Pager; }
        }
        #endregion
    }
}
