/*
 * Converts door types, qualified door types and permission groups between database entities and
 * controller byte records. The Sync methods take converter.CurrentEntity and, for each controller
 * in ControllersToWriteTo, create a job with CreateJob, fill a default record, serialize it with
 * CommonCodebase.ToBytes and queue it with converter.AddPendingItem. The Process methods go the
 * other way: they decode a record from a controller, find or create the matching entity, merge
 * that controller's qualifier pairs into it, add it to Objs and return Success. Names are
 * truncated to 32 in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        #region DoorType

        /// <summary>
        /// Each flag group in the record is the bitwise OR of two to six entity properties, each
        /// cast to byte. Bits above the low eight of any property are dropped, and properties whose
        /// bits overlap merge into one set.
        /// </summary>
        private void SyncDoorTypes()
        {
            DoorType DT = (DoorType)converter.CurrentEntity;

            foreach (Controller Cont in converter.ControllersToWriteTo)
            {
                var sC = CreateJob(Cont);

                var cp = CreateDefault<DTYPEP_T>((byte[])null);
                cp.SetName(GetTruncatedName(DT, 32u));

                // The first general flag assignment overwrites the field and the second ORs into
                // it. The area flags use |= only, so any bits already set in the record from
                // CreateDefault are kept.
                cp.m_enter.m_general_flags = (byte)DT.AccessGrantedActions_GeneralFlags;
                cp.m_enter.m_general_flags |= (byte)DT.AccessGrantedActions_GeneralFlags2;

                cp.m_enter.m_area_flags.m_bits |= (byte)DT.AccessGrantedActions_AreaEntryAndExitFlags;
                cp.m_enter.m_area_flags.m_bits |= (byte)DT.AccessGrantedActions_AreaEntryAndExitFlags2;

                cp.m_enter.m_passback_mode = converter.GetEnumValue<ACCESS_PASSBACK_T>(DT.EntryAntiPassbackMode);
                cp.m_enter.m_button_mode = converter.GetEnumValue<ACCESS_BUTTON_T>(DT.EntryButtonMode);

                // Single, dual and triple credential modes are not mapped through GetEnumValue.
                // The credential mode is set to the literal 255, and the credential count goes
                // into m_extra_cred_types. For example, DualCredential gives 255 plus
                // ExtraCredentialsApply.
                if ((DT.EntryCredentialMode == CredentialModes.SingleCredential) || (DT.EntryCredentialMode == CredentialModes.DualCredential) || (DT.EntryCredentialMode == CredentialModes.TripleCredential))
                {
                    cp.m_enter.m_credential_mode = (ACCESS_MODE_T)255;

                    if (DT.EntryCredentialMode == CredentialModes.DualCredential)
                        cp.m_enter.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.ExtraCredentialsApply;
                    else if (DT.EntryCredentialMode == CredentialModes.TripleCredential)
                        cp.m_enter.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.AllCredentialsRequired;
                    else
                        cp.m_enter.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.NoExtraCredentialsApply;
                }
                else
                {
                    // Any other mode is converted by converter.GetEnumValue, and
                    // m_extra_cred_types keeps its default value.
                    cp.m_enter.m_credential_mode = converter.GetEnumValue<ACCESS_MODE_T>(DT.EntryCredentialMode);
                }

                // The six alternate credential flag properties are ORed into the bitmap whatever
                // credential mode was chosen above.
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags1;
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags2;
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags3;
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags4;
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags5;
                cp.m_enter.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.AccessGrantedActions_AlternateCredentialModeFlags6;

                // The exit side repeats the entry logic using the Exit properties. A change to one
                // side needs the same change on the other.
                cp.m_exit.m_general_flags = (byte)DT.ExitGrantedActions_GeneralFlags;
                cp.m_exit.m_general_flags |= (byte)DT.ExitGrantedActions_GeneralFlags2;

                cp.m_exit.m_area_flags.m_bits |= (byte)DT.ExitGrantedActions_AreaEntryAndExitFlags;
                cp.m_exit.m_area_flags.m_bits |= (byte)DT.ExitGrantedActions_AreaEntryAndExitFlags2;

                cp.m_exit.m_passback_mode = converter.GetEnumValue<ACCESS_PASSBACK_T>(DT.ExitAntiPassbackMode);
                cp.m_exit.m_button_mode = converter.GetEnumValue<ACCESS_BUTTON_T>(DT.ExitButtonMode);

                if ((DT.ExitCredentialMode == CredentialModes.SingleCredential) || (DT.ExitCredentialMode == CredentialModes.DualCredential) || (DT.ExitCredentialMode == CredentialModes.TripleCredential))
                {
                    cp.m_exit.m_credential_mode = (ACCESS_MODE_T)255;

                    if (DT.ExitCredentialMode == CredentialModes.DualCredential)
                        cp.m_exit.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.ExtraCredentialsApply;
                    else if (DT.ExitCredentialMode == CredentialModes.TripleCredential)
                        cp.m_exit.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.AllCredentialsRequired;
                    else
                        cp.m_exit.m_alt_credential_mode.m_extra_cred_types = (byte)AccessExtraCredTypes.NoExtraCredentialsApply;
                }
                else
                {
                    cp.m_exit.m_credential_mode = converter.GetEnumValue<ACCESS_MODE_T>(DT.ExitCredentialMode);
                }

                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags1;
                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags2;
                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags3;
                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags4;
                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags5;
                cp.m_exit.m_alt_credential_mode.m_cred_type_bitmap |= (byte)DT.ExitGrantedActions_AlternateCredentialModeFlags6;

                // The four door type flag properties share one byte, so a bit set in any of them
                // ends up set in m_flags.
                cp.m_flags |= (byte)DT.DoorTypeFlags;
                cp.m_flags |= (byte)DT.DoorTypeFlags2;
                cp.m_flags |= (byte)DT.DoorTypeFlags3;
                cp.m_flags |= (byte)DT.DoorTypeFlags4;

                // The byte cast keeps only the low eight bits. For example, a value of 300 seconds
                // becomes 44.
                cp.m_dotl_time_sec |= (byte)DT.TimeSecs_HoldOpenActuationDuration;
                cp.m_warn_time_sec |= (byte)DT.TimeSecs_HoldOpenWarningDuration;

                // Serialization has to come after every field assignment, because later changes to
                // cp would not reach sC.Data.
                sC.Data = CommonCodebase.ToBytes(cp);
                converter.AddPendingItem(sC);
            }
        }

        /// <summary>
        /// Decodes a QDTYPEP_T that starts at offset 0 of Dbo.Data and stores it as a
        /// QualifiedDoorType entity.
        /// </summary>
        private SyncResult ProcessQualifiedDoorType(ControllerWriteBase Dbo, List<DBObject> Objs)
        {
            QDTYPEP_T QP_T = CommonCodebase.FromBytes<QDTYPEP_T>(Dbo.Data, 0);

            QualifiedDoorType QualifiedDoorType = FindOrCreate<QualifiedDoorType>(Dbo);

            SetTruncatedName(QualifiedDoorType, QP_T.GetName(), 32u);

            // The existing pairs, the source controller and the decoded pairs go to MergeQPairs.
            // Its result replaces the entity's QPairs list.
            QualifiedDoorType.QPairs = QPairConverter.MergeQPairs<QualifiedDoorTypeQpair>(QualifiedDoorType.QPairs, Dbo.Controller, QP_T.m_qpair, converter);

            Objs.Add(QualifiedDoorType);

            return SyncResult.Success;
        }

        /// <summary>
        /// The entity's qualifier pairs are grouped by controller with GroupByController over
        /// MapControllersToWriteTo. Each controller then gets a record that holds only its own
        /// pairs.
        /// </summary>
        private void SyncQualifiedDoorTypes()
        {
            QualifiedDoorType QualifiedDoorType = (QualifiedDoorType)converter.CurrentEntity;

            var QPAIRsGroup = GroupByController<QualifiedDoorTypeQpair>(QualifiedDoorType.QPairs, converter.MapControllersToWriteTo);

            foreach (Controller Cont in converter.ControllersToWriteTo)
            {
                var sC = CreateJob(Cont);

                var cp = CreateDefault<QDTYPEP_T>((byte[])null);

                cp.SetName(GetTruncatedName(QualifiedDoorType, 32u));

                var SpecificQpairs = QPAIRsGroup[Cont.ID];

                QPAIR_T_dbstruc__COMPLEXARRAY_8 Temp = new QPAIR_T_dbstruc__COMPLEXARRAY_8();

                // The first Math.Min(Temp.Length, SpecificQpairs.Count) pairs are converted and
                // copied. Any slots not filled keep the defaults of the new array.
                for (int i = 0; i < Math.Min(Temp.Length, SpecificQpairs.Count); i++)
                    Temp[i] = QPairConverter.ToQPairT(SpecificQpairs[i]);

                // Each pair that does not fit raises its own CommsFail alert. For example, if
                // Temp.Length is 8 and there are 10 pairs, the pairs at indices 8 and 9 each raise
                // an alert, and neither is written.
                for (int i = Temp.Length; i < SpecificQpairs.Count; i++)
                    ReportAlert(ErrorType.CommsFail,
                        "Qdtype_{0}, on_controller {1}".formatWith(SpecificQpairs[i], Cont.Name));

                cp.m_qpair = Temp;

                sC.Data = CommonCodebase.ToBytes(cp);
                converter.AddPendingItem(sC);
            }
        }
        #endregion

        #region PermissionGroup

        /// <summary>
        /// Mirrors ProcessQualifiedDoorType, but decodes a QGRPP_T and merges the pairs into
        /// Permissions.
        /// </summary>
        private SyncResult ProcessPermissionGroup(ControllerWriteBase Dbo, List<DBObject> Objs)
        {
            QGRPP_T QP_T = CommonCodebase.FromBytes<QGRPP_T>(Dbo.Data, 0);

            PermissionGroup QualifiedDoorType = FindOrCreate<PermissionGroup>(Dbo);

            SetTruncatedName(QualifiedDoorType, QP_T.GetName(), 32u);

            QualifiedDoorType.Permissions = QPairConverter.MergeQPairs<PermissionGroupPermission>(QualifiedDoorType.Permissions, Dbo.Controller, QP_T.m_qpair, converter);

            Objs.Add(QualifiedDoorType);

            return SyncResult.Success;
        }

        /// <summary>
        /// Follows the same per-controller pattern as SyncQualifiedDoorTypes, using the larger
        /// QPAIR_T_dbstruc__COMPLEXARRAY_16 array.
        /// </summary>
        private void SyncPermissionGroups()
        {
            PermissionGroup PermissionGroup = (PermissionGroup)converter.CurrentEntity;

            var QPAIRsGroup = GroupByController<PermissionGroupPermission>(PermissionGroup.Permissions, converter.MapControllersToWriteTo);

            foreach (Controller Cont in converter.ControllersToWriteTo)
            {
                var sC = CreateJob(Cont);

                QGRPP_T cp = CreateDefault<QGRPP_T>((byte[])null);

                var SpecificQpairs = QPAIRsGroup[Cont.ID];

                QPAIR_T_dbstruc__COMPLEXARRAY_16 Temp = new QPAIR_T_dbstruc__COMPLEXARRAY_16();

                for (int i = 0; i < Math.Min(Temp.Length, SpecificQpairs.Count); i++)
                    Temp[i] = QPairConverter.ToQPairT(SpecificQpairs[i]);

                // Unlike qualified door types, a single alert reports how many permissions did not
                // fit. For example, if Temp.Length is 16 and there are 20 permissions, the alert
                // reports 4.
                if (Temp.Length < SpecificQpairs.Count)
                    ReportAlert(ErrorType.CommsFail,
                        "PermissionGroup_{0}, on_controller {1}".formatWith((SpecificQpairs.Count - Temp.Length), Cont.Name));

                // The name is set after the pairs are filled. The order does not matter, because
                // both are set before ToBytes.
                cp.SetName(GetTruncatedName(PermissionGroup, 32u));

                cp.m_qpair = Temp;

                sC.Data = CommonCodebase.ToBytes<QGRPP_T>(cp);
                converter.AddPendingItem(sC);
            }
        }
        #endregion
    }
}
