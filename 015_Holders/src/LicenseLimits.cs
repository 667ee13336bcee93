/*
 * Works out a controller's licensed capacity from its license keys. Defaults depend on whether the
 * controller type is Ip. Each key is then decoded into a license detail structure, and its type
 * byte picks which fields raise the limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace Holders
{
    internal sealed class LicenseLimits
    {
        public LicenseLimits(Controller controller, IEnumerable<ControllerLicenseKeyData> controllerLicenseKeyData)
        {
            this.Level = 0;
            this.Users = controller.ControllerType == Controller.ConnectionTypes.Ip ? 10000 : 200; //For ip controllers we want have a very high user number to start with.
            this.Review = controller.ControllerType == Controller.ConnectionTypes.Ip ? 60000 : 10000; //For ip controllers we want have a very high review number to start with.
            this.Zones = controller.ControllerType == Controller.ConnectionTypes.Ip ? -1 : 100; //Disabled
            this.Doors = controller.ControllerType == Controller.ConnectionTypes.Ip ? 255 : 16;
            // Limits only ever rise: each key can lift a value through Math.Max but never lower
            // it, so the order of the keys does not matter.
            foreach (var licenseKey in controllerLicenseKeyData)
            {
                var licenseStruct = StructConverter.FromBytes<LICENSE_DETAIL_T>((Byte[])licenseKey, 0);
                switch ((LICENSE_TYPE_T)(Byte)licenseKey)
                {
                    case LICENSE_TYPE_T.LICENSE_TYPE_CONTROLLER:
                        this.Level = Math.Max(licenseStruct.m_numbers.m_number_level, this.Level);
                        // License counts are in units: review in 10,000s, users in 1,000s, zones
                        // in 100s. Example: a user count of 5 gives 5,000, which replaces a
                        // default of 200 but not the Ip default of 10,000.
                        this.Review = Math.Max(licenseStruct.m_numbers.m_num_review_OBSOLETE_V_19_1_2 * 10000, this.Review);
                        this.Users = Math.Max(licenseStruct.m_numbers.m_num_users_OBSOLETE_V_19_1_2 * 1000, this.Users);
                        this.Doors = Math.Max(licenseStruct.m_numbers.m_num_doors_OBSOLETE_V_19_1_2, this.Doors);
                        this.Zones = Math.Max(licenseStruct.m_numbers.m_num_zones_OBSOLETE_V_19_1_2 * 100, this.Zones);
                        break;
                    // IAC keys affect only level, review and users, so doors and zones keep their
                    // defaults or controller-key values.
                    case LICENSE_TYPE_T.LICENSE_TYPE_IAC:
                        this.Level = Math.Max(licenseStruct.m_numbers_iac.m_number_level, this.Level);
                        this.Review = Math.Max(licenseStruct.m_numbers_iac.m_num_review_OBSOLETE_V_19_1_2 * 10000, this.Review);
                        this.Users = Math.Max(licenseStruct.m_numbers_iac.m_num_users_OBSOLETE_V_19_1_2 * 1000, this.Users);
                        break;

                    case LICENSE_TYPE_T.LICENSE_TYPE_SYSTEM_OPT:
                        // The flag is ORed across keys, so one key with the bit set is enough. It
                        // starts false, and key types not handled here leave every value
                        // unchanged.
                        this.HasProInstallerLicense |= licenseStruct.m_option.m_flags1.m_bits.m_pro_installer >0 ;
                        break;
                }
            }
        }

        public Byte Level { get; private set; }

        public Int32 Review { get; private set; }

        public Int32 Users { get; private set; }

        public Int32 Zones { get; private set; }

        public Int32 Doors { get; private set; }

        public Boolean HasProInstallerLicense { get; private set; }
    }
}
