/*
 * Groups a response type from the nested enum with four string fields, and the constructor sets
 * nothing.
 */
using System;

namespace IXLAVO.Integriti.Web
{
    public class ActivationResult 
    {
        public ActivationResult()
        {
        }


        public enum ResponseType
        {
            DisableOnlineRegistration,
            RequiresRegistration,
            ActivatedOk,
            ManualKeyEntry,
            DisableActivationKey,
        }

        /// <summary>
        /// Starts as DisableOnlineRegistration, the enum's zero value, until it is assigned.
        /// </summary>
        public ResponseType Type { get; set; }

        public string DisplayMessage { get; set; }

        public string RedirectURI { get; set; }

        public string ActivationKey { get; set; }

        public string VersionLicense { get; set; }
    }
}
