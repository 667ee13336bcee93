namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    /// <summary>
    /// This is the phase I way of getting access to a CS.  Later, a priority-based matrix of
    /// CS#E, CS#D, CS#K will allow uniqueness, but every installation, regardless of status, needs
    /// to be accessible in MA.
    /// </summary>
    public enum CustomerSystemAccessType
    {
        // Inclusive OR all to get value 31 (Values are powers of 2 starting with 1.
        All = DealerAccess | CustomerSystemEmployee | DirectAccessContractor | Techsupport | BackendSupport,

        /// <summary>
        /// If Dealer Access, then people at a dealer are to have
        /// access to some set of diagnostic operations in MA, no domain related
        /// credential download business.  This will be called "Chevron" in MA and the web portal.
        /// </summary>
        DealerAccess = 0x01,
        /// <summary>
        /// If LinkedCustomerSite, then just the normal fully functional MA access
        /// with absolute control over everything in the portal and MA.
        /// </summary>
        CustomerSystemEmployee = 0x02,
        /// <summary>
        /// Direct Access means someone has been assigned a specific amount of access to
        /// a particular CS, but not all people at an installation will have access.  Used for single tenants.
        /// </summary>
        DirectAccessContractor = 0x04,
        /// <summary>
        /// This access is for the technical support group.
        /// </summary>
        Techsupport = 0x08,
        /// <summary>
        /// Like technical support, but for everything, like editing MA users and systems.
        /// </summary>
        BackendSupport = 0x10,
    }
}
