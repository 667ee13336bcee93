using System;
using System.Collections.Generic;
using System.Linq;
using ProductKind = ActionCommands.ProductType;

namespace Singletons
{
    public static class ProductKindInfo
    {
        /// <summary>A product bought outright: every kind but the undefined, unlicensed and trial ones.</summary>
        public static bool IsLicensedProduct(ProductKind kind)
        {
            return kind != ProductKind.Undefined && kind != ProductKind.Unlicensed && !IsTrialProduct(kind);
        }

        public static bool IsTrialProduct(ProductKind kind)
        {
            return kind == ProductKind.Demo || kind == ProductKind.ProfessionalEvaluation || kind == ProductKind.ProfessionalStandardEvaluation;
        }
    }

    /// <summary>The sets of product kinds the licence checks test against.</summary>
    public static class ProductKinds
    {
        private static readonly ProductKind[] All = (ProductKind[])Enum.GetValues(typeof(ProductKind));

        /// <summary>Products that are never trial-limited.</summary>
        public static readonly ICollection<ProductKind> FullLicenseProducts = new HashSet<ProductKind>(All.Where(ProductKindInfo.IsLicensedProduct));

        /// <summary>Products of the Integriti family (registry base and controller types).</summary>
        public static readonly ICollection<ProductKind> IntegritiProducts = new HashSet<ProductKind>(All.Where(k => k != ProductKind.Undefined && k != ProductKind.Unlicensed));

        /// <summary>Products of the Skycommand family; none of the kinds above is one.</summary>
        public static readonly ICollection<ProductKind> SkycommandProducts = new HashSet<ProductKind>();

        /// <summary>Products whose database carries the activation key (DatabaseUtilities.EnsureLicenseKey).</summary>
        public static readonly ICollection<ProductKind> WithLicenseKey = IntegritiProducts;

        public static bool SupportsDatabaseClient(ProductKind kind)
        {
            return ProductEditions.GetEdition(kind) >= ProductEdition.Professional;
        }

        public static bool SupportsWebClient(ProductKind kind)
        {
            return ProductEditions.GetEdition(kind) >= ProductEdition.Professional;
        }
    }

    /// <summary>The edition a product kind belongs to, in rising order.</summary>
    public enum ProductEdition
    {
        None,
        Lite,
        Compact,
        Standard,
        Professional,
        Enterprise,
    }

    public static class ProductEditions
    {
        public static ProductEdition GetEdition(ProductKind kind)
        {
            switch (kind)
            {
                case ProductKind.Lite:
                case ProductKind.LitePlus:
                    return ProductEdition.Lite;
                case ProductKind.Small:
                case ProductKind.Residential:
                    return ProductEdition.Compact;
                case ProductKind.Standard:
                case ProductKind.StandardPlus:
                case ProductKind.Business:
                case ProductKind.Education:
                    return ProductEdition.Standard;
                case ProductKind.Professional:
                case ProductKind.ProfessionalPlus:
                    return ProductEdition.Professional;
                case ProductKind.Enterprise:
                case ProductKind.EnterprisePlus:
                    return ProductEdition.Enterprise;
                default:
                    return ProductEdition.None;
            }
        }

        /// <summary>
        /// The product kind after an edition key: an edition above the current one moves the
        /// product up to that edition; a lower or equal one leaves it as it is.
        /// </summary>
        public static ProductKind WithEdition(ProductEdition edition, ProductKind current)
        {
            if (GetEdition(current) >= edition)
                return current;
            switch (edition)
            {
                case ProductEdition.Standard:
                    return ProductKind.Standard;
                case ProductEdition.Professional:
                    return ProductKind.Professional;
                case ProductEdition.Enterprise:
                    return ProductKind.Enterprise;
                default:
                    return current;
            }
        }
    }

    /// <summary>
    /// On a FeatureType value: the count of that feature an edition includes without a key
    /// (LicenseManager.FinalizeProductType).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class FeatureCountFormula : Attribute
    {
        public FeatureCountFormula(ProductEdition edition, int count)
        {
            Edition = edition;
            Count = count;
        }

        public ProductEdition Edition { get; private set; }

        public int Count { get; private set; }
    }
}
