/*
 * Maps software editions to license tiers, ranks those tiers as integers, and uses the ranks for
 * threshold checks and upgrades. GetEdition puts each plain edition and its Enterprise or Infiniti
 * counterpart under one tier. GetEditionRank turns that tier into a number, so every comparison
 * runs edition, then tier, then rank. ApplyEditionUpgrade also uses the edition lists: membership
 * picks whether the replacement comes from GetPrimaryFeature or from GetSecondaryFeature.
 */
using System.Linq;

namespace App.Mqtt
{
    /// <summary>
    /// EditionRules map software editions to license tiers
    /// </summary>
    public static class EditionRules
    {
        public static readonly SoftwareEdition[] LowTierFeatures = new SoftwareEdition[]
        {
            SoftwareEdition.CommissioningSoftware,
            SoftwareEdition.InfinitiCommissioningSoftware,
        };
        /// <summary>
        /// Holds plain editions; every result of GetPrimaryFeature is in this list, so an upgraded
        /// member stays among plain editions.
        /// </summary>
        public static readonly SoftwareEdition[] MidTierFeatures = new SoftwareEdition[]
        {
            SoftwareEdition.ProfessionalEdition,
            SoftwareEdition.ExpressEdition,
            SoftwareEdition.CommissioningSoftware,
            SoftwareEdition.BusinessEdition,
            SoftwareEdition.CorporateEdition,
            SoftwareEdition.MimicViewerEdition,
        };
        /// <summary>
        /// Holds the Enterprise and Infiniti variants and shares no entry with MidTierFeatures;
        /// every GetSecondaryFeature result is also in this list.
        /// </summary>
        public static readonly SoftwareEdition[] HighTierFeatures = new SoftwareEdition[]
        {
            SoftwareEdition.EnterpriseEdition,
            SoftwareEdition.InfinitiCommissioningSoftware,
            SoftwareEdition.InfinitiExpressEdition,
            SoftwareEdition.EnterpriseBusinessEdition,
            SoftwareEdition.EnterpriseCorporateEdition,
            SoftwareEdition.EnterpriseMimicViewerEdition,
        };
        public static readonly SoftwareEdition[] TopTierFeatures = new SoftwareEdition[]
        {
            SoftwareEdition.MimicViewerEdition,
            SoftwareEdition.EnterpriseMimicViewerEdition,
        };

        /// <summary>
        /// IsAtLeastMidTier
        /// </summary>
        public static bool IsAtLeastMidTier(SoftwareEdition value)
        {
            // The threshold is the Professional rank, 30, so Professional, Business and Corporate
            // editions pass, while Express (20) and commissioning (10) editions fail.
            return GetEditionRank(GetEdition(value)) >= GetEditionRank(LicenseTier.Professional);
        }

        /// <summary>
        /// IsAtLeastHighTier
        /// </summary>
        public static bool IsAtLeastHighTier(SoftwareEdition value) 
        {
            // The threshold is the Express rank, 20, so Express editions pass along with all that
            // pass IsAtLeastMidTier; commissioning (10) and mimic viewer (5) editions fail.
            return GetEditionRank(GetEdition(value)) >= GetEditionRank(LicenseTier.Express); 
        }
       
        /// <summary>
        /// GetEdition
        /// </summary>
        public static LicenseTier GetEdition(SoftwareEdition edition)
        {
            // Editions not listed here, SoftwareEdition.None included, map to LicenseTier.None,
            // which ranks -1 and fails both threshold checks.
            switch (edition)
            {
                case SoftwareEdition.ProfessionalEdition:
                case SoftwareEdition.EnterpriseEdition:
                    return LicenseTier.Professional;
                case SoftwareEdition.CommissioningSoftware:
                case SoftwareEdition.InfinitiCommissioningSoftware:
                    return LicenseTier.CommissioningSoftware;
                case SoftwareEdition.BusinessEdition:
                case SoftwareEdition.EnterpriseBusinessEdition:
                    return LicenseTier.Business;
                case SoftwareEdition.ExpressEdition:
                case SoftwareEdition.InfinitiExpressEdition:
                    return LicenseTier.Express;
                case SoftwareEdition.CorporateEdition:
                case SoftwareEdition.EnterpriseCorporateEdition:
                    return LicenseTier.Corporate;
                case SoftwareEdition.MimicViewerEdition:
                case SoftwareEdition.EnterpriseMimicViewerEdition:
                    return LicenseTier.MimicViewer;
                default:
                    return LicenseTier.None;
            }
        }

        /// <summary>
        /// GetEditionRank
        /// </summary>
        public static int GetEditionRank(LicenseTier tier)
        {
            // The resulting order is MimicViewer < CommissioningSoftware < Express < Professional
            // < Business < Corporate; None and any unlisted tier share -1.
            switch (tier)
            {
                case LicenseTier.MimicViewer: return 5;
                case LicenseTier.CommissioningSoftware: return 10;
                case LicenseTier.Express: return 20;
                case LicenseTier.Professional: return 30;
                case LicenseTier.Business: return 40;
                case LicenseTier.Corporate: return 50;
                case LicenseTier.None: return -1;
                default: return -1;
            }
        }

        /// <summary>
        /// ApplyEditionUpgrade
        /// </summary>
        public static SoftwareEdition ApplyEditionUpgrade(LicenseTier tier, SoftwareEdition edition)
        {
            // Only raises: an edition whose tier already ranks at or above the requested tier
            // comes back unchanged. For example, BusinessEdition (40) with Corporate (50) gives
            // CorporateEdition, and InfinitiExpressEdition (20) with Professional (30) gives
            // EnterpriseEdition.
            if (GetEditionRank(GetEdition(edition)) < GetEditionRank(tier))
            {
                // A lower-ranked edition in neither list is also returned unchanged. Every listed
                // edition ranks 5 or more, so tiers MimicViewer and None never reach these
                // branches.
                if (MidTierFeatures.Contains(edition))
                {
                    return GetPrimaryFeature(tier);
                }

                if (HighTierFeatures.Contains(edition))
                {
                    return GetSecondaryFeature(tier);
                }
            }

            return edition;
        }

        /// <summary>
        /// GetPrimaryFeature
        /// </summary>
        public static SoftwareEdition GetPrimaryFeature(LicenseTier tier)
        {
            // MimicViewer, None and unlisted tiers give SoftwareEdition.None.
            switch (tier)
            {
                case LicenseTier.CommissioningSoftware: return SoftwareEdition.CommissioningSoftware;
                case LicenseTier.Express: return SoftwareEdition.ExpressEdition;
                case LicenseTier.Professional: return SoftwareEdition.ProfessionalEdition;
                case LicenseTier.Business: return SoftwareEdition.BusinessEdition;
                case LicenseTier.Corporate: return SoftwareEdition.CorporateEdition;
                default: return SoftwareEdition.None;
            }
        }

        /// <summary>
        /// GetSecondaryFeature
        /// </summary>
        public static SoftwareEdition GetSecondaryFeature(LicenseTier tier)
        {
            // Same tiers as GetPrimaryFeature, returning the Enterprise or Infiniti variant
            // instead, with the same None fallback.
            switch (tier)
            {
                case LicenseTier.CommissioningSoftware: return SoftwareEdition.InfinitiCommissioningSoftware;
                case LicenseTier.Express: return SoftwareEdition.InfinitiExpressEdition;
                case LicenseTier.Professional: return SoftwareEdition.EnterpriseEdition;
                case LicenseTier.Business: return SoftwareEdition.EnterpriseBusinessEdition;
                case LicenseTier.Corporate: return SoftwareEdition.EnterpriseCorporateEdition;
                default: return SoftwareEdition.None;
            }
        }
    }
}
