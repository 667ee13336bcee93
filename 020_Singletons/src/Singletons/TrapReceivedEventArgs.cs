/*
 * Carries one decoded trap message from TrapListener to its subscribers. Message can be set only
 * through the constructor, and nothing here rejects a null message.
 */
namespace Singletons
{
    using IXLAVO.Integriti.Common.Communication;
    using System;

    public class TrapReceivedEventArgs : EventArgs
    {
        #region Fields

        private SNMPTrapMessage message;
        #endregion

        #region Properties

        public SNMPTrapMessage Message
        {
            get
            {
                return this.message;
            }

            private set
            {
                this.message = value;
            }
        }
        #endregion

        #region Methods

        public TrapReceivedEventArgs(SNMPTrapMessage trapMessage)
        {
            this.Message = trapMessage;
        }
        #endregion
    }
}
