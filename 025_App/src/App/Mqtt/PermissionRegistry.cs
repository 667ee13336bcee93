namespace App.Mqtt
{
    public static partial class PermissionRegistry
    {
        /// <summary>
        /// Represents a permission level that users can assign to ApiCatagory and Types within REST API
        /// </summary>
        public enum AccessOperation
        {
            /// <summary>
            /// Verbs double as permission levels. Each verb has its own lookup table in the
            /// registry, so adding a member here also needs a table, a case in AddPermission and a
            /// branch in HasAccess.
            /// </summary>
            Get,
            Post,
            Put,
            Delete,
            Basic, Column, ContainsSelect, DeleteEntity, Detail, Full, Modify, Patch, Query, ReadSummary, Select, String, Summary, Write, WriteEntity
        }


        /// <summary>
        /// Indicates the category of API from the REST API. A single ApiCatagory may indicate one of more endpoints on the REST API
        /// </summary>
        [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum ApiCategory
        {
            [IXLAVO.Util.Translation.IRDescriptionAttribute("(None)")]
            None,
            [IXLAVO.Util.Translation.IRDescriptionAttribute("Rest API - User Management")]
            UserManagement,
            [IXLAVO.Util.Translation.IRDescriptionAttribute("Rest API - Review IO")]
            ReviewIO,
            [IXLAVO.Util.Translation.IRDescriptionAttribute("Rest API - Basic Status And Control")]
            BasicStatusAndControl,
            [IXLAVO.Util.Translation.IRDescriptionAttribute("Rest API - Virtual Card Badge")]
            VirtualCardBadge,
            [IXLAVO.Util.Translation.IRDescriptionAttribute("Rest API - Alert Management")]
            AlertManagement,
            ActiveControl, Alert, Alerts, BaseParticipant, Control, Core, Database, DeviceDriver, Integration, Music, Read, Review, Standard, Status, StatusAndControl, Unassigned
        }

        /// <summary>
        /// Describes a permission level and type that a user can be granted.
        /// </summary>
        public class PermissionEntry : System.IEquatable<PermissionRegistry.PermissionEntry>
        {
            /// <summary>
            /// Gets or sets the API category of the endpoint
            /// </summary>                       
            private PermissionRegistry.ApiCategory apiCategory;

            /// <summary>
            /// The property keeps the spelling ApiCatagory while the field and constructor
            /// parameter use apiCategory. Callers and the equality check bind to this spelelling.
            /// </summary>
            public PermissionRegistry.ApiCategory ApiCatagory
            {
                get { return this.apiCategory; }
                set { this.apiCategory = value; }
            }

            /// <summary>
            /// Gets or sets the protocol version that the endpoint must reside in.
            /// </summary>
            private int protocolVersion;

            /// <summary>
            /// This is the lowest protocol version the entry belongs to. In the registry it runs
            /// from 1 to 5, and the checks here never compare it with anything.
            /// </summary>
            public int ProtocolVersion
            {
                get { return this.protocolVersion; }
                set { this.protocolVersion = value; }
            }

            /// <summary>
            /// Gets or sets the permission group on this endpoint
            /// </summary>     
            private PermissionRegistry.AccessOperation permissionType;

            /// <summary>
            /// Which of the four verb tables the entry is filed under, and so which check finds it.
            /// </summary>
            public PermissionRegistry.AccessOperation PermissionType
            {
                get { return this.permissionType; }
                set { this.permissionType = value; }
            }

            /// <summary>
            /// Gets or sets the backing Type
            /// </summary>            
            private System.Type type;

            /// <summary>
            /// The record type the permission covers. It is the outer key of the verb tables,
            /// matched by exact type identity, so a derived type does not inherit its base's
            /// entries.
            /// </summary>
            public System.Type Type
            {
                get { return this.type; }
                set { this.type = value; }
            }

            /// <summary>
            /// Only assigns values. It accepts a null type and any protocol number without
            /// checking.
            /// </summary>
            public PermissionEntry(System.Type type, PermissionRegistry.ApiCategory apiCategory, PermissionRegistry.AccessOperation permissionType, int protocolVersion)
            {
                this.Type = type;
                this.ApiCatagory = apiCategory;
                this.PermissionType = permissionType;
                this.ProtocolVersion = protocolVersion;
            }

            /// <summary>
            /// Indicates whether the current object is equal to another object of the same type.
            /// </summary>
            /// <returns>
            /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
            /// </returns>
            /// <param name="other">An object to compare with this object.</param>
            public bool Equals(PermissionRegistry.PermissionEntry other)
            {
                // A null argument gives false. Type is compared by reference, which for
                // System.Type values means the same runtime type.
                return other != null
                    && this.ApiCatagory == other.ApiCatagory
                    && this.ProtocolVersion == other.ProtocolVersion
                    && this.PermissionType == other.PermissionType
                    && this.Type == other.Type;
            }
        }
    }
}
