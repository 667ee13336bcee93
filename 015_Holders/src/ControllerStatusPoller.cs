/*
 * Sends status-mode requests to a controller and handles the report messages the controller sends
 * back, over a TCP-only channel. Status, activity log, count and module hardware entries are
 * queued one by one through ControllerStatusSync, each stamped with the timestamp of the message
 * it came in. Lift, OSDP reader and uek reports are applied directly. Controller login reports
 * open an ORM session per login and use it to update the controller's serial number, to keep
 * ControllerLicenseKeyData and LicenseKeyData rows in step with the controller, or to clear the
 * license list and raise limit warnings. Every path reads and writes the shared
 * Connection.Controller object.
 */
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Holders
{
    public sealed class ControllerStatusPoller : ChannelHandlerBase
    {
        /// <summary>
        /// The base handler is bound to the given connection and restricted to the TCP-only channel
        /// type, so mode requests and reports travel only over TCP.
        /// </summary>
        public ControllerStatusPoller(ControllerConnection3 iParent) : base(iParent, WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_TCP_ONLY)
        {
        }

        /// <summary>
        /// Builds a ControllerModeRequest addressed to this handler's ChannelAddress with NORMAL
        /// mode, logs it at Info and Debug, and sends it with a null second argument.
        /// </summary>
        public void SetModeOne()
        {
            Log.Write(LogLevel.Info, StringResources.GetString(49193), Connection.Controller.Name);
            //create a packet and send it
            ControllerModeRequest packet = new ControllerModeRequest(ChannelAddress);
            packet.Mode = WELLEVIO_STATUS_MODE_T.WELLEVIO_STATUS_MODE_NORMAL;
            Log.Write(LogLevel.Debug, StringResources.GetString(49290), Connection.Controller.Name, packet.ToString());
            int param = SendMessage(packet, null);
        }

        /// <summary>
        /// Same sequence as SetModeOne, but the request carries FULL mode.
        /// </summary>
        public void SetModeTwo()
        {
            Log.Write(LogLevel.Info, StringResources.GetString(49415), Connection.Controller.Name);
            //create a packet and send it
            ControllerModeRequest packet = new ControllerModeRequest(ChannelAddress);
            packet.Mode = WELLEVIO_STATUS_MODE_T.WELLEVIO_STATUS_MODE_FULL;
            Log.Write(LogLevel.Debug, StringResources.GetString(49545), Connection.Controller.Name, packet.ToString());
            int param = SendMessage(packet, null);
        }

        /// <summary>
        /// Same sequence again, with mode NONE.
        /// </summary>
        public void SetModeZero()
        {
            Log.Write(LogLevel.Info, StringResources.GetString(49717), Connection.Controller.Name);
            //create a packet and send it
            ControllerModeRequest packet = new ControllerModeRequest(ChannelAddress);
            packet.Mode = WELLEVIO_STATUS_MODE_T.WELLEVIO_STATUS_MODE_NONE;
            Log.Write(LogLevel.Debug, StringResources.GetString(49820), Connection.Controller.Name, packet.ToString());
            int param = SendMessage(packet, null);
        }

        /// <summary>
        /// Each case casts the message to the type that goes with its command, so a message whose
        /// runtime type does not match its Command throws InvalidCastException. Commands not listed
        /// fall through and are dropped without a log.
        /// </summary>
        internal override void HandleMessage(ProtocolMessage iMessage)
        {
            switch (iMessage.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_REPORT_STATUS:
                    {
                        ProcessStatusEntries((IrStreamStatusMessage)iMessage);
                    }
                    break;
                case WELLEVIO_COMMAND_T.WELLEVIO_REPORT_ALOG:
                    {
                        ProcessAlogEntries((ActivityLogMessage)iMessage);
                    }
                    break;
                case WELLEVIO_COMMAND_T.WELLEVIO_REPORT_COUNT:
                    {
                        ProcessCountEntries((StreamCountPacket)iMessage);
                    }
                    break;
                case WELLEVIO_COMMAND_T.WELLEVIO_STATE:
                    ProcessReportState((ReportStateData)iMessage);
                    break;
            }
        }

        /// <summary>
        /// A null message returns false. Otherwise each status entry is queued under its own
        /// m_entity, and all entries share the message's Timestamp. The method returns true even
        /// when there are no entries.
        /// </summary>
        internal bool ProcessStatusEntries(IrStreamStatusMessage iData)
        {
            if (iData == null)
                return false;
            foreach (WELLEVIO_STATUS_ENTRY_T iStatus in iData.GetStatusEntries())
            {
                ControllerStatusSync.QueueEntityStatus(Connection.Controller, iStatus.m_entity, iStatus, iData.Timestamp);
            }

            return true;
        }

        /// <summary>
        /// Works like ProcessStatusEntries for activity log entries: null returns false, every
        /// entry is queued with the message's Timestamp, and then true is returned.
        /// </summary>
        internal bool ProcessAlogEntries(ActivityLogMessage iData)
        {
            if (iData == null)
                return false;
            foreach (WELLEVIO_ALOG_ENTRY_T iAlog in iData.GetEntries())
            {
                ControllerStatusSync.QueueEntityStatus(Connection.Controller, iAlog.m_entity, iAlog, iData.Timestamp);
            }

            return true;
        }

        /// <summary>
        /// Works like ProcessStatusEntries for count entries. Each count is queued under its
        /// m_entity with the packet's Timestamp.
        /// </summary>
        internal bool ProcessCountEntries(StreamCountPacket iData)
        {
            if (iData == null)
                return false;
            foreach (WELLEVIO_COUNT_ENTRY_T count in iData.GetCountEntries())
            {
                ControllerStatusSync.QueueEntityStatus(Connection.Controller, count.m_entity, count, iData.Timestamp);
            }

            return true;
        }

        /// <summary>
        /// iData is dereferenced without a null check, so callers must pass a message. Login
        /// reports are handled one LicenseStateData at a time. An unknown report type is only
        /// logged as a warning, and every path returns true.
        /// </summary>
        internal bool ProcessReportState(ReportStateData iData)
        {
            switch (iData.State.m_type)
            {
                case REPORT_STATE_TYPES_T.REPORT_MODULE_HARDWARE:
                    ControllerReportState_ModuleHardware(iData);
                    break;
                case REPORT_STATE_TYPES_T.REPORT_CONTROLLER_LOGINS:
                    foreach (LicenseStateData iLogin in iData.Logins)
                    {
                        ControllerReportState_Controller_iLogin(iLogin);
                    }
                    break;
                case REPORT_STATE_TYPES_T.REPORT_LIFT_HARDWARE:
                    ControllerReportState_LiftHardware(iData);
                    break;
                case REPORT_STATE_TYPES_T.REPORT_OSDP_READERS:
                    // OSDP and uek arrays go straight to ControllerStatusSync with no timestamp,
                    // unlike the entries that are queued.
                    ControllerStatusSync.ApplyOsdpStatus(Connection.Controller, iData.State.m_array.m_osdp_array);
                    break;
                case REPORT_STATE_TYPES_T.REPORT_UEK_LIST:
                    ControllerStatusSync.ApplyExpansionKitStatus(Connection.Controller, iData.State.m_array.m_uek_array);
                    break;
                default:
                    Log.Write(LogLevel.Warning, StringResources.GetString(49952), Connection.Controller.Name, iData.State.m_type);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Each lift status in the report's lift array is applied to the controller one at a time,
        /// with no timestamp attached.
        /// </summary>
        void ControllerReportState_LiftHardware(ReportStateData iData)
        {
            foreach (WELLEVIO_LIFT_BIG_STATUS_T iStatus in iData.State.m_array.m_lift_array)
            {
                ControllerStatusSync.ApplyLiftStatus(Connection.Controller, iStatus);
            }
        }

        /// <summary>
        /// Module hardware statuses are queued with the report's Timestamp, the same way status
        /// entries are.
        /// </summary>
        void ControllerReportState_ModuleHardware(ReportStateData iData)
        {
            foreach (WELLEVIO_MODULE_BIG_STATUS_T iStatus in iData.State.m_array.m_module_array)
            {
                ControllerStatusSync.QueueEntityStatus(Connection.Controller, iStatus.m_entity, iStatus, iData.Timestamp);
            }
        }

        /// <summary>
        /// The checks run in order and the first match returns. LoginType 0 with Entity 255 updates
        /// the serial number. LoginType 1 to 7 with Entity 255 is ignored. So the clear-list branch
        /// is only reached for Entity 255 with a login type outside 0 to 7. For example, LoginType
        /// 9 with Entity 255 and every key byte 0xFF clears the list, while LoginType 3 with Entity
        /// 255 returns true and changes nothing.
        /// </summary>
        private bool ControllerReportState_Controller_iLogin(LicenseStateData iLogin)
        {
            using (ISession iSession = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // The ID is read once and used to scope both the serial-number update and the
                // license query to this controller.
                int lControllerId = Connection.Controller.ID;
                if (iLogin.LoginType == 0)
                {
                    if (iLogin.Entity == 255)
                    {
                        UpdateSerialNumber(lControllerId, iLogin, iSession);
                        return true;
                    }
                }

                if (iLogin.LoginType >= 1 && iLogin.LoginType <= 7)
                {
                    if (iLogin.Entity == 255)
                    {
                        return true;
                    }
                }

                if (iLogin.Entity == 255 && iLogin.Key.All(b => b == 255))
                {
                    ClearLicenseList(iSession);
                    return true;
                }
                //lets make a new license in the database

                ControllerLicenseKeyData license_match =
                    iSession.CreateQuery<ControllerLicenseKeyData>()
                        .Where(
                            IXLAVO.ORM.Filter.And(
                                IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), lControllerId),
                                IXLAVO.ORM.Filter.Equal(StringResources.GetString(50132), iLogin.LoginType))
                        ).FirstOrDefault();
                // An all-zero card number marks an empty license slot. Any existing row for this
                // controller and login type is deleted, no new row is created, and the
                // LicenseKeyData lookup is skipped. Only the first match is considered, so further
                // rows with the same controller and login type stay untouched.
                if (iLogin.CardNumber.All(b => b == 0))
                {
                    if (license_match != null)
                    {
                        iSession.Delete(license_match);
                    }

                    return true;
                }

                //does it exist?
                if (license_match == null)
                    license_match = new ControllerLicenseKeyData();

                //Update it

                license_match.SetController(Connection.Controller);
                // The login report's fields are copied into the row, whether it was just created
                // or found by the query, so an existing row is overwritten field by field.
                license_match.SetLocation(iLogin.LoginType);
                license_match.SetReaderAndForename(iLogin.Reader);
                license_match.SetEntityAndLogin(iLogin.Entity);
                license_match.SetCardnumberAndSurname(iLogin.CardNumber);
                license_match.SetKey(iLogin.Key);
                license_match.SetStartAndHost(iLogin.Start);
                // The row is saved before the LicenseKeyData lookup, because that lookup matches
                // on license_match.Guid.
                iSession.Save(license_match);

                // The engine license entry is keyed by the controller's serial number plus the
                // controller license Guid. It is created as an EngineLicense only when absent, and
                // an existing entry is left unchanged.
                LicenseKeyData licensekey_match = iSession.CreateQuery<LicenseKeyData>().Where(
                    IXLAVO.ORM.Filter.And(
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(15861), Connection.Controller.SerialNumber),
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(44777), license_match.Guid))
                ).FirstOrDefault();
                if (licensekey_match == null)
                {
                    licensekey_match = new LicenseKeyData();
                    licensekey_match.SetLicenseKeyType(LicenseKeyType.EngineLicense);
                    licensekey_match.SetParentObjectGuid(Connection.Controller.SerialNumber);
                    licensekey_match.SetEngineConnectionGuid(license_match.Guid);
                    iSession.Save(licensekey_match);
                }
            }

            return true;
        }

        /// <summary>
        /// A warning group is opened first. Existing not-enough-permission warnings for this
        /// controller are collected, new warnings are added for each exceeded limit, and the old
        /// IDs are handed to ReleaseWarningGroup in the finally block, so the group is released
        /// even if a query throws.
        /// </summary>
        void ControllerDoesntHaveEnoughPermissions(ISession iSession, LicenseLimits iLimits)
        {
            List<Guid> lOldWarningGuids = new List<Guid>();
            Guid lId = Singletons.WarningCache.Instance.CreateWarningGroup();
            try
            {
                //lets delete them all
                lOldWarningGuids =
                    Singletons.WarningCache.Instance.FindWarningIds(iSession, lId,
                        WarningType.WarningDontHaveEnoughPermission, Connection.Controller.ID).ToList();
                String lMessage = String.Format(StringResources.GetString(50163), Connection.Controller.Name);
                bool lShowWarning;
                // The user-count check runs only when FeatureUserInterface is not licensed. It
                // compares against every User in the database, not just this controller's. For
                // example, MaxUsers 50 with 60 users sets lShowWarning.
                if (!ControllerCoordinator.Instance.LicenseManager.HasFeature(FeatureType.FeatureUserInterface))
                    lShowWarning = iLimits.MaxUsers < iSession.CreateQuery<User>().Count();
                else
                    lShowWarning = false;
                // When MaxUsers is above 99000 and control module 1 on this controller is a
                // management module, the user warning is suppressed.
                if (lShowWarning && iLimits.MaxUsers > 99000)
                {
                    ControlModule lModule = iSession.GetObject<ControlModule>(
                        new EntityAddress((ushort)Connection.Controller.ID, EntityType.ControlModule, 1u));
                    if (lModule != null && lModule.IsManagementModule())
                    {
                        lShowWarning = false;
                    }
                }
                if (lShowWarning)
                {
                    Singletons.WarningCache lManager = Singletons.WarningCache.Instance;
                    HardwareWarning lHardwareWarning = new HardwareWarning(
                        Connection.Controller, WarningType.WarningDontHaveEnoughPermission, ErrorType.ErrorDontHaveEnoughPermission);
                    lHardwareWarning.SetDescription(new LocalizedText(StringResources.GetString(50276)));
                    lHardwareWarning.SetContext(lMessage);
                    lManager.AddOrUpdateWarning(lHardwareWarning);
                }
                // The door check runs whatever the user check decided. It raises the same warning
                // type with ErrorTooManyDoors, and uses the same context message as the user
                // warning.
                if (iLimits.MaxDoors <
                    iSession.CreateQuery<Door>().Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller)).Count())
                {
                    Singletons.WarningCache lManager = Singletons.WarningCache.Instance;
                    HardwareWarning lHardwareWarning = new HardwareWarning(
                        Connection.Controller, WarningType.WarningDontHaveEnoughPermission, ErrorType.ErrorTooManyDoors);
                    lHardwareWarning.SetDescription(new LocalizedText(StringResources.GetString(50351)));
                    lHardwareWarning.SetContext(lMessage);
                    lManager.AddOrUpdateWarning(lHardwareWarning);
                }
            }
            finally
            {
                Singletons.WarningCache.Instance.ReleaseWarningGroup(lId, lOldWarningGuids);
            }
        }

        /// <summary>
        /// Engine license entries for this controller's serial number are selected only if their
        /// Guid appears among this controller's ControllerLicenseKeyData Guids. Each one is
        /// announced with a LicenseKeyRemovedMessage but not deleted here. Limits are then rebuilt
        /// from the controller's remaining license rows, and warnings are raised only when they are
        /// exceeded.
        /// </summary>
        void ClearLicenseList(ISession iSession)
        {
            List<LicenseKeyData> lLicenseKeys =
                iSession.CreateQuery<LicenseKeyData>()
                    .Where(IXLAVO.ORM.Filter.And(
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(50426), LicenseKeyType.EngineLicense),
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(15861), Connection.Controller.SerialNumber),
                        IXLAVO.ORM.Filter.AnyOf(StringResources.GetString(44777),
                            SubQuery.Select(typeof(ControllerLicenseKeyData), StringResources.GetString(44777))
                                .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller))))).List();
            foreach (LicenseKeyData lLicenseKey in lLicenseKeys)
            {
                ControllerCoordinator.Instance.PublishMessage(
                    new LicenseKeyRemovedMessage(Connection.Controller.SerialNumber, lLicenseKey.Guid));
            }

            List<ControllerLicenseKeyData> lControllerLicenses =
                iSession.CreateQuery<ControllerLicenseKeyData>()
                    .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), Connection.Controller.ID)).List();
            // LicenseLimits is computed from the controller's license rows as queried here. When
            // IsWithinLimits holds, no warnings are raised and the group logic is never entered.
            LicenseLimits lLimits = new LicenseLimits(Connection.Controller, lControllerLicenses);
            if (lLimits.IsWithinLimits)
                return;
            ControllerDoesntHaveEnoughPermissions(iSession, lLimits);
        }

        void UpdateSerialNumber(int iControllerId, LicenseStateData iLogin, ISession iSession)
        {
            // The card-number bytes are read as ASCII, and NUL characters are trimmed from both
            // ends, since new char[1] holds a single '\0'. For example, the bytes "AB12\0\0"
            // become "AB12". An all-zero array is forced to the empty string.
            string lSerialNumber = Encoding.ASCII.GetString(iLogin.CardNumber).Trim(new char[1]);
            if (iLogin.CardNumber.All(b => b == 0))
                lSerialNumber = "";
            // If the serial number is unchanged, the method returns before any license row is
            // touched.
            if (lSerialNumber == Connection.Controller.SerialNumber)
                return;
            Log.Write(LogLevel.Warning, StringResources.GetString(50441),
                Connection.Controller.SerialNumber, Connection.Controller.SerialNumber, lSerialNumber);
            // Every license row for this controller is deleted, because those rows belong to the
            // previous serial number.
            List<ControllerLicenseKeyData> lControllerLicenses =
                iSession.CreateQuery<ControllerLicenseKeyData>()
                    .Where(IXLAVO.ORM.Filter.Equal(StringResources.GetString(13919), iControllerId)).List();
            foreach (ControllerLicenseKeyData lControllerLicense in lControllerLicenses)
            {
                iSession.Delete(lControllerLicense);
            }

            // The new serial number is written both to the in-memory Connection.Controller and to
            // a Controller loaded from this session, and only the loaded one is saved.
            Connection.Controller.SetSerialNumber(lSerialNumber);
            Controller lController = iSession.GetObject<Controller>(iControllerId);
            lController.SetSerialNumber(lSerialNumber);
            Connection.Controller.SetSerialNumber(lSerialNumber);
            iSession.Save(lController);
        }
    }
}
