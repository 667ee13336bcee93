/*
 * Declares the top-level COM entry point and a permission summary. IInsightW covers sign-in by
 * password, token or dialog, operator switching and logout. It also gives access to panel, virtual
 * panel, site, photo ID, qualification and custom-field collections, live review and
 * review-message queries, lookups by data ID, and five log methods. ISpecialPermissionW is
 * read-only: six flags and three byte levels.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsDual exposes members both through the vtable and through IDispatch by these IDs;
    /// the other public interfaces here carry no InterfaceType attribute and take the same interop
    /// default.
    /// </summary>
    [Guid("F421A948-0825-4278-AAEC-66510D3C9ECD"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IInsightW
    {
        [DispId(1)]
        void Login(string sOperator, string sPassword, string sURL, int nPort);

        [DispId(2)]
        void Logout();

        [DispId(3)]
        InsightPanelsW Panels { get; }

        [DispId(4)]
        void StartLiveReview();

        [DispId(5)]
        void EndLiveReview();

        [DispId(6)]
        bool LiveReviewEnabled { get; }

        [DispId(7)]
        InsightReviewMessagesW GetReviewMessages(DateTime dtstart, DateTime dtEnd);

        [DispId(8)]
        bool IsLoggedOn { get; }

        [DispId(9)]
        InsightImageLibraryW ImageLibrary { get; }

        /// <summary>
        /// LoginWithToken and SwitchOperator take an Array, the same type the Token property
        /// returns, whereas Login takes a password string.
        /// </summary>
        [DispId(10)]
        void LoginWithToken(string sOperator, Array token, string sURL, int nPort);

        [DispId(11)]
        InsightForeignKeysW ForeignKeys();

        [DispId(12)]
        InsightVPanelsW VirtualPanels { get; }

        /// <summary>
        /// appID is a ushort, so it ranges from 0 to 65535.
        /// </summary>
        [DispId(13)]
        void LoginDialog(ushort appID);

        [DispId(14)]
        void HelpAbout(string sTitle);
        [DispId(0x10)]
        InsightPhotoIDTemplatesW PhotoIDTemplates { get; }

        [DispId(0x11)]
        InsightPhotoIDCardsW PhotoIDCards { get; }

        [DispId(0x12)]
        InsightPhotoIDFieldsW PhotoIDFields { get; }

        [DispId(20)]
        InsightUserCustomFieldsW UserCustomFields { get; }

        [DispId(0x15)]
        InsightPhotoIDCardsUsersW PhotoIDCardsUsers { get; }

        /// <summary>
        /// The data ID is a 64-bit long, while OperatorID and DBServerPort are 32-bit ints; the V
        /// lookup returns an InsightVUserW instead of an InsightUserW.
        /// </summary>
        [DispId(0x16)]
        InsightUserW FindUserByDataId(long nDataID);
        [DispId(0x17)]
        InsightVUserW FindVUserByDataId(long nDataID);
        [DispId(0x18)]
        ICustomReviewLoggerW ReviewLogger();
        [DispId(0x19)]
        InsightQualificationsW Qualifications { get; }

        [DispId(0x1a)]
        void RegisterNotifications();
        [DispId(0x1b)]
        InsightSitesW Sites { get; }

        [DispId(0x1c)]
        Array Token { get; }

        [DispId(0x1d)]
        string OperatorName { get; }

        [DispId(30)]
        string DBServer { get; }

        [DispId(0x1f)]
        int DBServerPort { get; }

        [DispId(0x20)]
        ISpecialPermissionW specialPermissions();
        [DispId(0x21)]
        bool SwitchOperator(Array Token);
        [DispId(0x22)]
        void ConnectDB(string sServerAddress, int nPort);

        [DispId(0x23)]
        bool OperatorInstaller { get; }

        [DispId(0x24)]
        bool OperatorAdministrator { get; }

        [DispId(0x25)]
        bool IsTennancyOn { get; }

        [DispId(0x26)]
        bool WorkStationLockedDown { get; }

        [DispId(0x27)]
        int OperatorID { get; }

        [DispId(40)]
        int WorkStationOpGrp { get; }
        /// <summary>
        /// The five log methods share one signature, a category string and a value string, and
        /// differ only in level, from LogCritical at 0x29 down to LogTrace at 0x2d.
        /// </summary>
        [DispId(0x29)]
        void LogCritical(string sCat, string sVal);
        [DispId(0x2a)]
        void LogError(string sCat, string sVal);
        [DispId(0x2b)]
        void LogWarning(string sCat, string sVal);
        [DispId(0x2c)]
        void LogMessage(string sCat, string sVal);
        [DispId(0x2d)]
        void LogTrace(string sCat, string sVal);
        [DispId(0x2e)]
        bool hiLevelLiftLicenced();
    }

    /// <summary>
    /// The three PE_ levels are bytes, 0 to 255, alongside six boolean flags.
    /// </summary>
    [Guid("6E440B16-DA69-47F9-933A-2040C99CCFF3")]
    public interface ISpecialPermissionW
    {
        [DispId(1)]
        bool CanAdd { get; }

        [DispId(2)]
        bool CanEdit { get; }

        [DispId(3)]
        bool CanDelete { get; }

        [DispId(4)]
        bool InstallerMode { get; }

        [DispId(5)]
        bool CanEditRestricted { get; }

        [DispId(6)]
        bool CanViewRestricted { get; }

        [DispId(7)]
        byte PE_EditLevel { get; }

        [DispId(8)]
        byte PE_AddLevel { get; }

        [DispId(9)]
        byte PE_DeleteLevel { get; }
    }
}
