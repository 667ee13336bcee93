/*
 * Describes one role that a business can grant: its id, name, ranking, owning business, optional
 * default role type and the permission types it includes.
 */
namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    public class DtoBusinessAvailableRole {
        
        public DtoBusinessAvailableRole() {
        }
        
        /// <summary>
        /// Starts as an empty list, so it is not null after construction unless reassigned.
        /// </summary>
        public System.Collections.Generic.List<DtoUserPermissionType> PermissionTypes { get; set; } = new System.Collections.Generic.List<DtoUserPermissionType>();

        public System.Guid RoleId { get; set; }

        public string RoleName { get; set; }

        public int PermissionRanking { get; set; }

        /// <summary>
        /// Nullable, so a role with no default role type carries null.
        /// </summary>
        public System.Nullable<System.Guid> DefaultRoleTypeId { get; set; }

        public System.Guid BusinessID { get; set; }
    }
}
