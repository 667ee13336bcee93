namespace ExacqPlugin
{
    /// <summary>
    /// Negative values are failures. Values 0 to 4 are no-update or in-progress states, and 13 is
    /// success, so check the sign before treating a value as progress.
    /// </summary>
    public enum EVAPI_UpdateStatus : int
    {
        InstallTimeout = -21, //!< error installing update (timeout)
        InstallError = -20, //!< error installing update
        WgetParseError = -17, //!< error downloading update -- parse error
        WgetFileIoError = -16, //!< error downloading update -- file I/O error
        WgetNetworkError = -15, //!< error downloading update -- network failure
        WgetSslError = -14, //!< error downloading update -- ssl error
        WgetAuthError = -13, //!< error downloading update -- authentication error
        WgetProtocolError = -12, //!< error downloading update -- protocol error
        WgetHostError = -11, //!< error downloading update -- host error
        /// <summary>
        /// WgetError (-10) is the general download failure. -11 to -17 narrow down its cause.
        /// </summary>
        WgetError = -10, //!< error downloading update
        /// <summary>
        /// -9 to -7 and -19 to -18 have no members.
        /// </summary>
        InvalidPathUri = -6, //!< hostname and path not in update URI
        InvalidHostName = -5, //!< update URI has invalid hostname
        ChecksumFailed = -4, //!< error validating update
        InvalidUriLocation = -3, //!< reject update due to content location
        NoBundleName = -2, //!< no update available in the URI location
        UpdateFailed = -1, //!< error getting update
        NoUpdate = 0,  //!< no update available
        BundleDownload = 1,  //!< downloading update
        BundleInstall = 2,  //!< running update installation
        PendingUpdate = 3,  //!< pending update found, but not yet installed (blocked)
        BundleFile = 4,  //!< running stage file installation
        /// <summary>
        /// 5 to 12 have no members, so success is 13 rather than 5.
        /// </summary>
        UpdateSuccess = 13  //!< update was successful
    }
}
