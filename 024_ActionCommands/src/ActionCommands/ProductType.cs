using System.Collections.Generic;

namespace ActionCommands
{
    /// <summary>
    /// The licensed product type the server runs as (the application server's licence reports it).
    /// The server common layer names the same type ProductKind (LicenseManager2.ProductType, read from the
    /// top byte of the system code); the callers do not pin the byte values.
    /// </summary>
    public enum ProductType : byte
    {
        None,
        Undefined = None,
        Unlicensed,
        Demo,
        Lite,
        LitePlus,
        Small,
        Residential,
        Education,
        Business,
        Standard,
        StandardPlus,
        Professional,
        ProfessionalPlus,
        Enterprise,
        EnterprisePlus,
        ProfessionalEvaluation,
        EnterpriseSite,
        EnterpriseUnlimited,
        ProfessionalStandardEvaluation,
        ProfessionalStandard,
        ProfessionalStandardPlus,
        ProfessionalStandardLite,
        ProfessionalStandardSite,
        ProfessionalStandardUnlimited
    }

    public static class ProductTypeLists
    {
        /// <summary>The Enterprise (Infiniti) editions.</summary>
        public static readonly ICollection<ProductType> InfinitiProductTypes = new HashSet<ProductType>
        {
            ProductType.Enterprise, ProductType.EnterpriseSite, ProductType.EnterpriseUnlimited
        };
    }
}
