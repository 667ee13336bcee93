using System.Collections.Generic;

namespace ActionCommands
{
    /// <summary>The licensed product type the server runs as (the application server's licence reports it).</summary>
    public enum ProductType
    {
        None,
        ProfessionalEvaluation,
        Professional,
        ProfessionalPlus,
        Enterprise,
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
