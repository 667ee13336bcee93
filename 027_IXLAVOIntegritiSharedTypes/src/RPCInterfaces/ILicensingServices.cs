/*
 * Remote licensing service: applying product, software and smart card keys, revoking or removing
 * keys, producing an activation request code, and reading seat, software, site, controller and
 * usage summaries. LicenseKeysChanged tells clients of key changes, and two checks answer whether
 * a given camera or controller is licensed.
 */
using IXLAVO.RPC;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.Web;
using System.Collections.Generic;
using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface ILicensingServices : IRPCInterface
    {
        void ApplyProductKey(string productKey);
        string GenerateActivationRequestCode();
        void EnsureActivated();

        /// <summary>
        /// One call both disables and enables a key, chosen by the disable flag, and returns a
        /// bool.
        /// </summary>
        bool DisableOrEnableLicenseKey(string licenseKey, bool disable);

        void ApplySoftwareLicenseKeys(List<string> licenseKeys);
        void ApplySoftwareLicenseKey(string licenseKey);

        void RevokeSoftwareLicenseKeys(List<string> licenseKeys);
        void RevokeSoftwareLicenseKey(string licenseKey);

        /// <summary>
        /// Removes the stored key with this ID; recycle false destroys it. Returns whether a key was removed.
        /// </summary>
        bool RemoveLicenseKey(int id, bool recycle);
        
        List<string> GetAllSmartCardSerialNumbers();
        void ApplySmartCardLicenseKey(string serialNumber, string licenseKey);

        ClientSeatStatus GetCurrentClientSeatStatus();
        SoftwareLicenseInfo GetSoftwareLicenseInfo();
        SiteSummaryInfo GetSiteSummaryInfo();
        ControllerLicenseInfo GetControllerLicenses(int controllerId);

        event EventHandler LicenseKeysChanged;

        bool IsCameraLicensed(System.Guid cameraId);
        bool IsControllerLicensed(int controllerId);
        LicenseUsageSummary GetLicenseUsageSummary();
    }
}
