/*
 * Defines a license key contract that checks a key against a system ID and its expiry date.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    public interface IIRLicenseKey
    {
        bool IsValid(ulong systemId);
        bool IsExpired(DateTime dateTime);

        DateTime GetExpiryDate();
    }
}
