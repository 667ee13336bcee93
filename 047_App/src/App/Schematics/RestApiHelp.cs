using System;
using System.ComponentModel;
using App.Mqtt;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    /// <summary>
    /// The REST API's endpoint groups as the filter and action editors describe them in their
    /// sample requests; whether an endpoint can query a type is the REST API's own category
    /// registry (PermissionRegistry, which the server's controllers check).
    /// </summary>
    public static class RestApiHelp
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RestEndpointKind
        {
            [IRDescription("Rest API - User Management")]
            User,
            [IRDescription("Rest API - Review IO")]
            Review,
            [IRDescription("Rest API - Basic Status And Control")]
            BasicStatus,
            [IRDescription("Rest API - Virtual Card Badge")]
            VirtualCardBadge,
            [IRDescription("Enable Status and Control")]
            EnableRestApiStatusAndControl,
        }

        public enum RestQueryKind
        {
            /// <summary>Reading entities by a stored or posted filter.</summary>
            Filter,
        }

        public static bool IsQuerySupported(Type type, RestEndpointKind endpoint, RestQueryKind query)
        {
            PermissionRegistry.ApiCategory category;
            switch (endpoint)
            {
                case RestEndpointKind.User:
                    category = PermissionRegistry.ApiCategory.UserManagement;
                    break;
                case RestEndpointKind.Review:
                    category = PermissionRegistry.ApiCategory.ReviewIO;
                    break;
                case RestEndpointKind.VirtualCardBadge:
                    category = PermissionRegistry.ApiCategory.VirtualCardBadge;
                    break;
                default:
                    category = PermissionRegistry.ApiCategory.BasicStatusAndControl;
                    break;
            }
            // A filter query only reads.
            return PermissionRegistry.HasAccess(type, category, PermissionRegistry.AccessOperation.Get);
        }
    }
}
