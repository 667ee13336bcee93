/*
 * Wraps a status entry for a user entity and exposes the user's location number, which is read
 * from and written into the stored entry.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    sealed class UserStatus : StatusParent
    {
        public UserStatus(ENTITY_T e )
            : base(e)
        {
            // Any entity other than a user throws, after the base has already stored it.
            if( e.TYPE != ENTITY_ENUM_T.ENTITY_USER)
            {
                throw new Exception("Wrong entity");
            }
        }

        protected WELLEVIO_USER_STATUS_T User { get { return m_status.m_status.m_user; } }


        public ushort Location
        {
            get { return User.m_user_location; }
            set { m_status.m_status.m_user.m_user_location = value; }
        }
    }
}
