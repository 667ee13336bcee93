/*
 * Carries three string values (product key, activation request code and version) that are set
 * either through the three-argument constructor or through property setters after the empty
 * constructor.
 */
using System;

namespace IXLAVO.Integriti.Web
{
    public class ActivationRequest
    {
        public ActivationRequest() { }

        public ActivationRequest(string productKey, string activationRequestCode, string version)
        {
            this.ProductKey = productKey;
            this.ActivationRequestCode = activationRequestCode;
            this.Version = version;
        }

        public string ProductKey
        { get; set; }



        public string ActivationRequestCode
        { get; set; }

        public string Version
        { get; set; }
    }
}
