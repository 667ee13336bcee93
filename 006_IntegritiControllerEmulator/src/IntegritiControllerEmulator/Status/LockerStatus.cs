using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IntegritiControllerEmulator.Status
{
    /// <summary>
    /// The status of an LOCKER item
    /// </summary>
    internal sealed class LockerStatus : StatusParent
    {
        /// <summary>
        /// Create a new item
        /// </summary>
        /// <param name="e"></param>
        public LockerStatus(ENTITY_T e) : base(e)
        {
            // Throws for any non-LOCKER entity before the locker view of the status is used.
            if (e.TYPE != ENTITY_ENUM_T.ENTITY_LOCKER)
            {
                throw new Exception("Wrong entity");
            }
        }
        /// <summary>
        /// The locker element
        /// </summary>
        protected LOCKER_STATUS_T Locker
        {
            get { return m_status.m_status.m_locker; }
        }
        /// <summary>
        /// Mode the Locker is on
        /// </summary>
        public LOCKER_MODE_T Mode
        {
            get { return Locker.Mode; }
            // Mode, User_item and Unlicensed are independent fields, each written through the
            // m_status field path.
            set { m_status.m_status.m_locker.Mode = value; }
        }
        /// <summary>
        /// The User item to give the locker to
        /// </summary>
        public uint User
        {
            get { return Locker.User_item; }
            // The user item number is stored as given and is not checked against any user list.
            set { m_status.m_status.m_locker.User_item =  value; }
        }
        /// <summary>
        /// The Unlicensed flag is on for the locker
        /// </summary>
        public bool Unlicensed
        {
            get { return Locker.Unlicensed; }
            set { m_status.m_status.m_locker.Unlicensed = value; }
        }
    }
}
