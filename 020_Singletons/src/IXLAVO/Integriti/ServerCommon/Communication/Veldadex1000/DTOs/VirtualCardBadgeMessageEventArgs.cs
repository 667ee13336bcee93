/*
 * Carries one InvokeVirtualCardReadMessage, stored as given (null included) by the constructor and
 * afterwards exposed only through a read-only property.
 */
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    public class VirtualCardBadgeMessageEventArgs
    {
        private readonly InvokeVirtualCardReadMessage _message;

        public VirtualCardBadgeMessageEventArgs(InvokeVirtualCardReadMessage message)
        {
            _message = message;
        }

        public InvokeVirtualCardReadMessage Message => _message;
    }
}
