/*
 * Extension methods that answer licensing questions about a SoftwareLicenseInfo: whether a feature
 * is granted, when its keys expire, and how the product edition is classified. RequireFeature
 * builds on HasFeature and turns a missing feature into a LicensingException. The edition checks
 * all read the same raw ProductTypeData, cast to SoftwareEdition.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.SharedTypes.Exceptions;

namespace App.Mqtt
{
    public static class LicenseExtensions
    {
        public static void RequireFeature(this SoftwareLicenseInfo license, FeatureType feature)
        {
            if (!license.HasFeature(feature))
            {
                // The message names the feature by its enum description, translated through TS.
                throw new LicensingException(TS.TranslateFS("Your License does not allow this feature: '{0}'", EnumDescriptionTypeConverter.GetEnumDescription(feature)));
            }
        }

        public static bool HasFeature(this SoftwareLicenseInfo license, FeatureType feature)
        {
            // A dimension counts only when its Quantity is above zero. A dimension that lists the
            // feature with Quantity 0 is passed over, and the check falls through to
            // LicensedFeatures.
            if (license.FeatureDimensions.Find(dimension => { return (dimension.Quantity > 0 && dimension.FeatureTypes.Contains((ushort)feature)); }) != null)
            {
                return true;
            }

            if (license.LicensedFeatures.Contains((ushort)feature))
            {
                return true;
            }

            return false;
        }

        public static DateTime GetLatestExpiry(this SoftwareLicenseInfo license, FeatureType feature)
        {
            // Keys match when the enum, cast to ushort, equals their FeatureType. The query is
            // deferred, so both Any and Max enumerate it.
            var keys = license.LicenseKeys.Where(key => { return key.FeatureType == (ushort)feature; });
            
            if (!keys.Any())
            {
                // MinValue stands for "no keys" and keeps Max from running on an empty sequence,
                // where it would throw.
                return DateTime.MinValue;
            }

            return keys.Max(key => key.ExpiryDate);
        }

        public static bool AllFeatureKeysEnabled(this SoftwareLicenseInfo license, FeatureType feature)
        {
            var keys = license.LicenseKeys.Where(key => { return key.FeatureType == (ushort)feature; });

            if (keys.Any() && keys.All(key => key.Disabled))
            {
                return true;
            }

            return false;
        }
        
        public static SoftwareEdition GetProductType(this SoftwareLicenseInfo license)
        {
            // The cast does not validate, so a ProductTypeData value with no matching member
            // yields an unnamed SoftwareEdition.
            return (SoftwareEdition)license.ProductTypeData;
        }

        public static bool IsMultiSiteProduct(this SoftwareLicenseInfo license)
        {
            return IsMultiSiteProduct((SoftwareEdition)license.ProductTypeData);
        }

        public static bool IsTrialProduct(this SoftwareLicenseInfo license)
        {
            return IsTrialProduct((SoftwareEdition)license.ProductTypeData);
        }

        public static bool IsTrialProduct(SoftwareEdition edition)
        {
            if (edition == SoftwareEdition.MimicViewerEdition || edition == SoftwareEdition.EnterpriseMimicViewerEdition)
            {
                return true;
            }

            return false;
        }

        public static bool IsMultiSiteProduct(SoftwareEdition edition)
        {
            // Six editions count as multi-site; any other value, including unnamed ones, returns
            // false.
            switch (edition)
            {
                case SoftwareEdition.ProfessionalEdition:
                case SoftwareEdition.EnterpriseEdition:
                case SoftwareEdition.BusinessEdition:
                case SoftwareEdition.CorporateEdition:
                case SoftwareEdition.EnterpriseBusinessEdition:
                case SoftwareEdition.EnterpriseCorporateEdition:
                    return true;
                default:
                    return false;
            }
        }
    }
}
