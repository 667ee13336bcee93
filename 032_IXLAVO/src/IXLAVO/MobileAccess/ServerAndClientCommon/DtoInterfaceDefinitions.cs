/*
 * Link records that tie a web user either to a business with an available role, or to a customer
 * system with a role type and an optional access window.
 */
using System;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public class DtoUserRoleInBusiness
    {
        public DtoUserRoleInBusiness()
        {
        }

        public Guid ID { get; set; }

        public DtoWebUser User { get; set; }

        public DtoLeanBusiness Business { get; set; }

        public DtoBusinessAvailableRole BusinessAvailableRole { get; set; }
    }

    public class DtoUserRoleInCustomerSystem
    {
        public DtoUserRoleInCustomerSystem()
        {
        }

        public DtoCustomerSystem CustomerSystem { get; set; }

        public DtoWebUser User { get; set; }

        public DtoCustomerSystemRoleType RoleType { get; set; }

        /// <summary>
        /// Both bounds are nullable and independent, and this class does not check that the first
        /// day comes before the last.
        /// </summary>
        public Nullable<DateTimeOffset> FirstDayOfAccess { get; set; }

        public Nullable<DateTimeOffset> LastDayOfAccess { get; set; }
    }
}
