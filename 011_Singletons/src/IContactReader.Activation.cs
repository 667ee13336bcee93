// Stand-in for the vendor's online licensing server: no connection is ever made, and every online
// activation or key update is refused, so licences can only be applied from keys the user enters.
using IXLAVO.Integriti.Web;
using IXLAVO.Util;
using System;

namespace Singletons
{
    public partial class IContactReader
    {
        /// <summary>
        /// Always refuses: the result sends the wizard back to offline activation.
        /// </summary>
        public ActivationResult Activate(string productKey, string activationRequestCode)
        {
            return Refused();
        }

        /// <summary>
        /// Always refuses, whatever contact details are given.
        /// </summary>
        public ActivationResult ActivateWithContact(string productKey, string activationRequestCode, ContactDetails contact)
        {
            return Refused();
        }

        // Nothing was opened, so there is nothing to close.
        public void Disconnect()
        {
        }

        public void UpdateLicenseKeys()
        {
            throw new InvalidOperationException(TS.Translate("The online licensing server is not available. Enter the license keys by hand."));
        }

        static ActivationResult Refused()
        {
            return new ActivationResult
            {
                Type = ActivationResult.ResponseType.DisableOnlineRegistration,
                DisplayMessage = TS.Translate("Online activation is not available. Use offline activation or enter the license keys by hand.")
            };
        }
    }
}
