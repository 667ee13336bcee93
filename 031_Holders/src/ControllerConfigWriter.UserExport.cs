/*
 * Serialises the current user entity into one binary user record per target controller and queues
 * each record as a pending item on the converter. ExportUserRecords fills the fixed USERP_T
 * header: name, PINs, status flags, per-controller tenancy area, default floor and RF remote, and
 * the first permissions and card that fit. Everything that does not fit goes into a
 * CardPermissionCounter. BuildCardBlocks then drains that counter into at most five EUSERP_T
 * extension blocks, which are appended after the header bytes. Whatever is still left in the
 * counter afterwards is reported as an informational message rather than exported.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {

        #region UD_T

        //typedef struct
        //{
        //  LOC_T                 m_tenancy_area;    /* Area used for any reporting involving this user */
        //  LOC_T                 m_default_floor;   /* Default floor to use when requesting a lift destination */
        //  QPAIR_T               m_primary_permission; /* Staf proxy permissions */
        //  uint32_t              m_qualifications;  /* 32 bits qualifications for up to 32 Qualification cards */
        //  QPAIR_T               m_qpair;
        //  CREDENTIAL_T          m_credential;
        //  uint16_t              m_rf_fplate_id;
        //  US_T                  m_security_pin;
        //  US_T                  m_qualify_pin;
        //  uint32_t              m_rf_remote_id;    /* From the Entry form custom text field 'UniqueID' for easy reference to the original remote ID or Panic button ID */
        //  uint32_t              m_usf;             /* user status/function bitmask */
        //  uint8_t               m_num_extended;
        //  uint8_t               spare;
        //} USERP_T;
        #endregion UD_T

        private void ExportUserRecords()
        {
            // CurrentEntity must be a User here, or the cast throws InvalidCastException.
            // Qualification bits and the per-controller permission grouping are computed once and
            // reused for every controller in the loop.
            User model = (User)converter.CurrentEntity;

            //extras throw errors
            List<bool> qualifyingCards = BuildQualificationBits(model);

            //extras throw errors
            Dictionary<int, List<UserPermission>> systems = GroupByController(model.Permissions, converter.MapControllersToWriteTo);

            //extras throw errors
            foreach (var controller in converter.ControllersToWriteTo)
            {
                // One job is created per controller. Its Data is filled at the end of the loop
                // body, and the job is then queued with AddPendingItem.
                var item = CreateJob(controller);

                USERP_T data = CreateDefault<USERP_T>((byte[])null);
                data.Name = GetTruncatedName(model, 32u);

                //***** setup user data detail *****
                data.m_security_pin = SwapBytes(model.SecurityPinData);
                data.m_qualify_pin = SwapBytes(model.QualifyPinData);

                // Each boolean on the user sets one status bit in m_usf. Using |= keeps the bits
                // from the default record and those set on earlier lines.
                data.m_usf |= model.UserPINChangeOff ? (uint)US_T.US_CANT_CHANGE_PIN_BIT : 0;
                data.m_usf |= model.Pin2N ? (uint)US_T.US_PIN_REVERSED_BIT : 0;
                data.m_usf |= model.PinPresenceOverride ? (uint)US_T.US_PIN_STAFF_OVERRIDE_BIT : 0; //bit changed 4.0
                data.m_usf |= model.EnforceResetAntipassback ? (uint)US_T.US_ENFORCE_APB_RESET_BIT : 0;//bit changed 4.0
                data.m_usf |= model.TamperResponse ? (uint)US_T.US_ENFORCE_STAT_BIT : 0;
                data.m_usf |= model.ALFunciton ? (uint)US_T.US_ALARM_SUPPRESSION_BIT : 0;
                data.m_usf |= model.Lockout ? (uint)US_T.US_CANNOT_LOGIN_BIT : 0;
                data.m_usf |= model.UseUserLocation ? (uint)US_T.US_USER_IS_LOCATION_DEFINER_BIT : 0;
                data.m_usf |= model.Disabled ? (uint)US_T.US_DISABLED_BIT : 0;
                data.m_usf |= model.IsEmployee ? (uint)US_T.US_IS_EMPLOYEE : 0;
                // Below firmware 4.1.21778 there is only the max-credential-check bit, so either
                // unlimited flag sets it. Newer versions get UnlimitedAccess as its own separate
                // flag.
                if (IsVersionBelow(4, 1, 21778))
                {
                    data.m_usf |= (model.UnlimitedAccessEx || model.UnlimitedAccess) ? (uint)US_T.US_DISABLE_MAX_CRED_CHECK_BIT : 0;
                }
                else
                {
                    data.m_usf |= model.UnlimitedAccessEx ? (uint)US_T.US_DISABLE_MAX_CRED_CHECK_BIT : 0;
                    data.m_usf |= model.UnlimitedAccess ? (uint)US_T.US_UNLIMITED_ACCESS_FLAG : 0;
                }

                data.m_tenancy_area = 0;
                // TenancyArea may be a single Area or an AreaList. For a list, the first item
                // whose DevicesContains equals this controller's ID is used. With no match, or any
                // other type, the area stays 0.
                Area currentArea = model.TenancyArea as Area;
                if (model.TenancyArea is AreaList)
                    currentArea = (model.TenancyArea as AreaList).Items.FirstOrDefault(x => x.DevicesContains == controller.ID);
                if (currentArea != null)
                    data.m_tenancy_area = converter.ToByteId(currentArea);


                #region m_default_floor

                data.m_default_floor = 0;
                //We set the whole floors to 0 if its unempty to given no floor
                LiftFloor currentLiftFloor = model.DefaultFloor as LiftFloor;
                // Uses the same selection as the tenancy area. A single LiftFloor applies to every
                // controller, a LiftFloorList contributes the first floor bound to this
                // controller, and otherwise the value stays 0.
                if (model.DefaultFloor is LiftFloorList)
                    currentLiftFloor = (model.DefaultFloor as LiftFloorList).Items.FirstOrDefault(x => x.DevicesContains == controller.ID);
                if (currentLiftFloor != null)
                    data.m_default_floor = converter.ToByteId(currentLiftFloor);
                #endregion

                data.m_primary_permission = converter.GetGlobalEntityNumber(model.PrimaryPermissionGroup);
                data.m_qualifications = PackBitsToGroup(qualifyingCards);

                // ReSharper disable once InconsistentNaming
                var extendedUspd = new CardPermissionCounter();
                // The counter collects everything that does not fit the fixed record. Its results
                // field is the shared qualification list, which BuildCardBlocks reads again
                // starting at index 8.
                extendedUspd.results = qualifyingCards;

                // The indexer needs GroupByController to hold a key for every controller being
                // written. Dictionary throws KeyNotFoundException for a missing ID.
                var colCardPermissions = systems[controller.ID];

                #region System Array Setup

                var sysPer = new QPAIR_T_dbstruc__COMPLEXARRAY_8();

                var xx = 0;
                // Permissions fill sysPer in grouping order until it is full, and the rest move to
                // the extended list. For example, if sysPer.Length is 8 and there are 11
                // permissions, items 0–7 go into the record and items 8–10 go to
                // extendedUspd.permissions.
                foreach (var userPermission in colCardPermissions)
                {
                    if (xx < sysPer.Length)
                    {
                        sysPer[xx++] = QPairConverter.ToQPairT(userPermission);
                        continue;
                    }
                    extendedUspd.permissions.Add(userPermission);
                }

                data.m_qpair = sysPer;
                #endregion

                data.m_credential = new CREDENTIAL_T();

                #region Card Setups
                // ReSharper disable once InconsistentNaming
                int extendedCardNum = 0;
                // Only cards passing HasActiveCredential count. The first becomes the record's
                // credential, and each later one is queued for the extension blocks. If none
                // qualify, m_credential stays the empty CREDENTIAL_T set above.
                var userCards = model.Cards.Where(HasActiveCredential);
                foreach (var userCard in userCards)
                {
                    if (extendedCardNum++ < 1)
                    {
                        data.m_credential = BuildCredential(userCard);
                        continue;
                    }
                    extendedUspd.cards.Add(userCard);
                }
                #endregion


                // ReSharper disable once InconsistentNaming
                int dbstats = 0;

                data.m_rf_fplate_id = 0;
                data.m_rf_remote_id = 0;
                // Only remotes with SuperModels set are considered. A remote matches this
                // controller through either Fplate.ControllerID or the Fplate.Controller
                // reference.
                foreach (var remote in model.RfRemotes.Where(x => x.SuperModels != null))
                {
                    if (remote.Fplate.ControllerID != controller.ID)
                    {
                        if (remote.Fplate.Controller?.ID != controller.ID)
                            continue;
                    }

                    // dbstats counts matched remotes. The first match fills the plate and remote
                    // IDs, and each later match only adds an informational error.
                    if (++dbstats > 1)
                    {
                        converter.AddError(ErrorType.Information, string.Format("Product=3 ID={0} plate conversion error: too many remote controls, the first one is used.", remote.Name, controller.Name), null);
                        continue;
                    }

                    data.m_rf_fplate_id = converter.ToByteId(remote.Fplate);
                    data.m_rf_remote_id = remote.RemoteId;
                }

                //create the extended data for this user
                var exUspdData = BuildCardBlocks(extendedUspd);

                //If there is no extended data just save the userp_t 
                if (exUspdData.Count <= 0)
                {
                    item.Data = CommonCodebase.ToBytes(data);
                }
                else
                {
                    //this is the number of uspd data bufffers
                    data.m_num_extended = (byte)(exUspdData.Count);

                    //create a new byte array with the length of all the arrays + the user details array
                    var newCardData = new byte[CommonCodebase.ToBytes(data).Length + exUspdData.Sum(x => x.Length)];

                    //copy the bytes of userp_t to the first bytes
                    Buffer.BlockCopy(CommonCodebase.ToBytes(data), 0, newCardData, 0, CommonCodebase.ToBytes(data).Length);

                    // ReSharper disable once InconsistentNaming
                    int extendedPos = CommonCodebase.ToBytes(data).Length;
                    // ReSharper disable once PossibleMultipleEnumeration
                    //copy every uspd after
                    foreach (var t in exUspdData)
                    {
                        Buffer.BlockCopy(t, 0, newCardData, extendedPos, t.Length);
                        extendedPos += (t.Length);
                    }

                    item.Data = newCardData;
                    item.NumExtendedRecords = data.m_num_extended;
                }

                // The item is queued even when data is left over. The checks below only report
                // what was dropped.
                converter.AddPendingItem(item);

                //error for extended data still
                if (extendedUspd.permissions.Count > 0)
                    ReportAlert(ErrorType.Information, string.Format("Product=3 ID={0} plate conversion error: too many extended permissions ({1}), ignoring extended data.", extendedUspd.permissions.Count, controller.Name));

                if (extendedUspd.cards.Count > 0)
                    converter.AddError(ErrorType.Information, string.Format("Product=3 ID={0} plate conversion error: too many extended cards ({1}), ignoring extended data.", extendedUspd.cards.Count, controller.Name), null);

                if (extendedUspd.CardNumberExtension > 0)
                    converter.AddError(ErrorType.Information, string.Format("Product=3 ID={0} plate conversion error: too many extended cards ({1}), please reduce card numbers to 20 bits with extended bits in the format for the panels customer code.",
                        extendedUspd.CardNumberExtension, controller.Name), null);
            }
        }

        /// <summary>
        /// Returns true when any byte after index 0 is non-zero, and false for arrays of length 0
        /// or 1. For example, {5,0,0} gives false and {0,0,3} gives true.
        /// </summary>
        private bool HasNonZeroTail(byte[] byteArray)
        {
            if (byteArray.Length < 2)
                return false;
            foreach (var byt in byteArray.Skip(1))
            {
                if (byt != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Drains the counter's permissions, cards and qualification bits into serialised EUSERP_T
        /// blocks. It changes the counter in place, so the caller can see afterwards what was left.
        /// </summary>
        private List<byte[]> BuildCardBlocks(CardPermissionCounter extended)
        {
            var data = new List<byte[]>();
            // Qualification bits before index 8 are not copied into blocks. removedCount is the
            // next bit index to export.
            extended.removedCount = 8;

            //No extended data required unless the panel can support it
            if (IsVersionBelow(3, 2, 18000)) //less than MCA32
                return data;

            for (int i = 0; i < 5; i++)
            {
                // The loop stops as soon as nothing is left, so between 0 and 5 blocks are
                // produced.
                if (extended.IsEmpty)
                    return data;

                EUSERP_T euser = new EUSERP_T
                {
                    m_euser_type = EXT_USER_TYPE_T.USER_DATA_SYS_USERP
                };

                if (euser.m_euser_type == EXT_USER_TYPE_T.USER_DATA_SYS_USERP)
                {
                    var q_pair = new QPAIR_T_dbstruc__COMPLEXARRAY_12();
                    int x = 0;
                    // Takes permissions from the front, in order, until the block's pair array is
                    // full or the list is empty.
                    while (x < q_pair.Length && extended.permissions.Count > 0)
                    {
                        q_pair[x++] = QPairConverter.ToQPairT(extended.permissions.First());
                        extended.permissions.RemoveAt(0);
                    }
                    euser.m_data.m_euser_qp.m_qpair = q_pair;

                    // Each block carries at most one extra credential, taken from the front of the
                    // card list.
                    if (extended.cards.Count > 0)
                    {
                        euser.m_data.m_euser_qp.m_credential = BuildCredential(extended.cards.First());
                        extended.cards.RemoveAt(0);
                    }

                    // Records the bit index in results at which this block's qualification mask
                    // begins.
                    euser.m_data.m_euser_qp.m_qual_start = (byte)extended.removedCount;
                    // Copies up to 32 bits from results, starting at removedCount; bit xx of the
                    // mask holds result removedCount + xx. For example, with 50 results the first
                    // block takes bits 8–39 (start 8), and the next takes bits 40–49 (start 40).
                    var maxQualifications = Math.Min(extended.results.Count - extended.removedCount, 32);
                    for (int xx = 0; xx < maxQualifications; xx++)
                    {
                        euser.m_data.m_euser_qp.m_qualifications |= (extended.results.ElementAt(extended.removedCount + xx) ? (uint)1 : 0) << xx;
                    }
                    extended.removedCount += maxQualifications;
                }
                data.Add(CommonCodebase.ToBytes(euser));
            }
            return data;
        }
    }
}
