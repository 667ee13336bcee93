using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.Web;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Skytunnel.Common.Licensing;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// The client's licensing calls, answered from LicenseManager2. Keys are only taken in after
    /// they decode (LicenseCodec), and whatever would make or decode a key in a format given nowhere
    /// (product key, activation request, smart card keys) is refused with a LicensingException.
    /// </summary>
    public sealed class LicensingService : ILicensingServices
    {
        public LicensingService()
        {
            LicenseManager2.Instance.LicenseChanged += (sender, e) => LicenseKeysChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler LicenseKeysChanged;

        private static LicensingException Refused(string what)
        {
            return new LicensingException(string.Format("{0}: the key format is not available on this server.", what));
        }

        public void ApplyProductKey(string productKey)
        {
            throw Refused("Apply product key");
        }

        public string GenerateActivationRequestCode()
        {
            throw Refused("Activation request");
        }

        public void EnsureActivated()
        {
            LicenseManager2.Instance.ValidateActivation();
        }

        public bool DisableOrEnableLicenseKey(string licenseKey, bool disable)
        {
            byte[] key = KeyFormatter.GetKeyData(licenseKey);
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var keyData = session.CreateQuery<LicenseKeyData>().Where(Filter.Equal("KeyData", key)).FirstResult();
                if (keyData == null)
                    return false;
                keyData.Disabled = disable;
                session.Save(keyData);
            }
            LicenseManager2.Instance.RefreshLicenses();
            return true;
        }

        public void ApplySoftwareLicenseKeys(List<string> licenseKeys)
        {
            foreach (var licenseKey in licenseKeys)
                ApplySoftwareLicenseKey(licenseKey);
        }

        public void ApplySoftwareLicenseKey(string licenseKey)
        {
            byte[] key = KeyFormatter.GetKeyData(licenseKey);
            // The key must decode for this system before it is stored.
            LicenseCodec.Decode(key, LicenseCodec.ToUInt64(LicenseManager2.Instance.GetSystemInfoBlob()));
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                if (session.CreateQuery<LicenseKeyData>().Where(Filter.Equal("KeyData", key)).FirstResult() == null)
                    session.Save(new LicenseKeyData { KeyData = key });
            }
            LicenseManager2.Instance.ActivateLicense(licenseKey);
            LicenseManager2.Instance.RefreshLicenses();
        }

        public void RevokeSoftwareLicenseKeys(List<string> licenseKeys)
        {
            foreach (var licenseKey in licenseKeys)
                RevokeSoftwareLicenseKey(licenseKey);
        }

        public void RevokeSoftwareLicenseKey(string licenseKey)
        {
            DisableOrEnableLicenseKey(licenseKey, true);
        }

        public bool RemoveLicenseKey(int id, bool recycle)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var keyData = session.GetObject<LicenseKeyData>(id);
                if (keyData == null)
                    return false;
                session.Delete(keyData);
            }
            LicenseManager2.Instance.RefreshLicenses();
            return true;
        }

        public List<string> GetAllSmartCardSerialNumbers()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.CreateQuery<Controller>().List()
                    .Select(c => c.SmartCardSerialNumber).Where(s => !string.IsNullOrEmpty(s)).Distinct().ToList();
            }
        }

        public void ApplySmartCardLicenseKey(string serialNumber, string licenseKey)
        {
            throw Refused("Apply smart card licence key");
        }

        public ClientSeatStatus GetCurrentClientSeatStatus()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return LicenseManager2.Instance.GetClientSeatStatus(session);
            }
        }

        public SoftwareLicenseInfo GetSoftwareLicenseInfo()
        {
            var manager = LicenseManager2.Instance;
            var info = new SoftwareLicenseInfo
            {
                ProductTypeData = (byte)manager.ProductType,
                ProductKey = manager.GetSystemInfoHash(),
                LicensedVersion = manager.Dimensions.LicensedVersion,
                State = manager.GetActivationState() == LicenseManager2.ActivationState.NotActivated
                    ? SoftwareLicenseInfo.ActivationState.RequiresActivation
                    : SoftwareLicenseInfo.ActivationState.RequiresRegistration,
                LicensedFeatures = new HashSet<int>(manager.Dimensions.EnabledFeatures.Select(f => (int)f))
            };
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                info.LicenseKeys = session.CreateQuery<LicenseKeyData>().List()
                    .Select(k => new LicenseKeyInfo { Id = k.ID, LicenseKey = KeyFormatter.FormatSoftwareKeyData(k.KeyData), Disabled = k.Disabled })
                    .ToList();
            }
            return info;
        }

        public SiteSummaryInfo GetSiteSummaryInfo()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return new SiteSummaryInfo
                {
                    ActivationKey = LicenseManager2.Instance.GetSystemInfoHash(),
                    NumControllers = session.CreateQuery<Controller>().Count(),
                    NumUsers = session.CreateQuery<User>().Count(),
                    NumDoors = session.CreateQuery<Door>().Count(),
                    NumAreas = session.CreateQuery<Area>().Count(),
                    NumInputs = session.CreateQuery<Input>().Count()
                };
            }
        }

        public ControllerLicenseInfo GetControllerLicenses(int controllerId)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var controller = session.GetObject<Controller>(controllerId);
                return new ControllerLicenseInfo
                {
                    ControllerSerialNumber = controller.SerialNumber,
                    SmartCardSerialNumber = controller.SmartCardSerialNumber,
                    LicenseKeys = session.CreateQuery<ControllerLicenseKeyData>().Where(Filter.Equal("Controller", controller)).List()
                        .Select(k => new LicenseKeyInfo { Id = k.ID, LicenseKey = KeyFormatter.FormatSoftwareKeyData(k.KeyData), FeatureType = k.KeyType })
                        .ToList()
                };
            }
        }

        public bool IsCameraLicensed(Guid cameraId)
        {
            return LicenseManager2.Instance.IsWithinControllerLimit(cameraId);
        }

        public bool IsControllerLicensed(int controllerId)
        {
            return LicenseManager2.Instance.TryReserveController(controllerId, out _);
        }

        public LicenseUsageSummary GetLicenseUsageSummary()
        {
            var summary = new LicenseUsageSummary();
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                summary.LicenseUsage[(int)IXLAVO.Integriti.Common.Licensing.FeatureType.Users] = session.CreateQuery<User>().Count();
                summary.LicenseUsage[(int)IXLAVO.Integriti.Common.Licensing.FeatureType.Controller_Connection] = session.CreateQuery<Controller>().Count();
            }
            return summary;
        }
    }
}
