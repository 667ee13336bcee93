using IXLAVO.Integriti.DbObjects;
using ProductKind = ActionCommands.ProductType;

namespace Singletons
{
    /// <summary>The running server's product facts that the REST API reports (SystemInfo).</summary>
    internal static class IRIntegrationCommon
    {
        internal static class Common
        {
            /// <summary>The edition of the product the server is licensed as.</summary>
            internal static ProductEdition EditionType => ProductEditions.GetEdition(LicenseManager2.Instance?.ProductType ?? ProductKind.Undefined);
        }
    }

    /// <summary>A new user model for the documentation's sample bodies (SampleRequestDoc, TemplateRequestDoc).</summary>
    internal static class dcUserModelManager
    {
        internal static User CreateNewInstance() => new User();
    }

    /// <summary>The permission row a new user starts with, for the documentation's sample bodies.</summary>
    internal static class dcUserPermissionsManager
    {
        internal static UserPermission GetDefaultUser(User user, Entity when)
        {
            var permission = new UserPermission(null, when);
            permission.User = user;
            return permission;
        }
    }
}

namespace IXLAVO.Integriti.SharedTypes.DataTypes
{
    /// <summary>Display texts of system-wide values (SystemInfo.ProductEdition).</summary>
    internal static class System
    {
        internal static string GetEditionAsString(global::Singletons.ProductEdition edition) => edition.ToString();
    }
}
