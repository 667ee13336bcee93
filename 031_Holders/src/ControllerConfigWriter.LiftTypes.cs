/*
 * Converts lift-type settings between LiftType and QualifiedLiftType entities and the binary
 * records written to or read from controllers, and copies LAN module settings from a MODCOMP_T.
 * Each push method reads one entity from converter through EntityReader and walks
 * converter.ControllersToWriteTo. For each controller it builds a fresh record, serializes it with
 * CommonCodebase.ToBytes onto a request from CreateJob, and passes that request to
 * converter.AddPendingItem. ConvertLiftType works the other way, decoding a request's bytes onto a
 * LiftType. Its credential-mode decoding is the inverse of the encoding in
 * PushLiftTypeToControllers, and entry and exit settings run through parallel blocks that share
 * the same accessors.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Sends one qualified lift type to each target controller. Every controller gets the same
        /// name but only the pairs grouped under its own key, and pairs from the index Sentinel062
        /// gives for the array onward are reported as alerts instead of being written.
        /// </summary>
        private void PushQualifiedLiftPairs()
        {
            // The cast means any entity from EntityReader that is not a QualifiedLiftType throws
            // InvalidCastException before any controller is handled.
            QualifiedLiftType qualifiedLiftType = (QualifiedLiftType)EntityReader.Invoke(converter);
            // The pairs are grouped into int-keyed lists once, before the loop, so each controller
            // below only needs a lookup with the key SelfHolder65 gives for it.
            Dictionary<int, List<QualifiedLiftTypeQpair>> dictionary = GroupByController<QualifiedLiftTypeQpair>(StaticHolder0032.Invoke(qualifiedLiftType), InstanceHolder0354.Invoke(converter));
            IEnumerator<Controller> enumerator = InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
            try
            {
                while (InstanceHolder038.Invoke(enumerator))
                {
                    Controller current = Sentinel0523.Invoke(enumerator);
                    ControllerWriteRequest databaseEntry = CreateJob(current);
                    // A new record is built for each controller, so values written for one
                    // controller cannot carry into the next one's bytes.
                    QLTYPEP_T qualifiedLiftTypeRecord = CreateDefault<QLTYPEP_T>((byte[]) null);
                    ValueHolder075.Apply(ref qualifiedLiftTypeRecord, GetTruncatedName(qualifiedLiftType, 32u));
                    List<QualifiedLiftTypeQpair> list = Sentinel0203.Invoke(dictionary, SelfHolder65.Invoke(current));
                    QPAIR_T_dbstruc__COMPLEXARRAY_8 qpairs = default(QPAIR_T_dbstruc__COMPLEXARRAY_8);
                    // The copy stops at the bound EmberRelay derives from the array's Sentinel062
                    // value and the list's InstanceHolder0659 value, so entries past that bound
                    // are not converted here.
                    for (int i = 0; i < EmberRelay.Apply(Sentinel062.Apply(ref qpairs), InstanceHolder0659.Invoke(list)); i++)
                    {
                        Holder001.Apply(ref qpairs, i, QPairConverter.ToQPairT(StaticSelfHolder125.Invoke(list, i)));
                    }

                    // Every list entry from the Sentinel062 value up to the InstanceHolder0659
                    // value raises an alert of type 13 naming the pair and the controller. For
                    // example, values 8 and 10 report entries 8 and 9, while 8 and 5 skip the loop
                    // entirely.
                    int overflowIndex = Sentinel062.Apply(ref qpairs);
                    while (overflowIndex < InstanceHolder0659.Invoke(list))
                    {
                        ReportAlert((ErrorType) 13, InstanceHolder0994.Apply(ResourceStrings.GetString(10363), new object[]
                        {
                            StaticSelfHolder125.Invoke(list, overflowIndex),
                            ControllerNameSource.Invoke(current)
                        }));
                        overflowIndex++;
                    }
                    // The pair array is attached to the record only after both the copy loop and
                    // the alert loop have run.
                    qualifiedLiftTypeRecord.m_qpair = qpairs;
                    // Serializes the finished record and stores the bytes on this controller's
                    // request before it is queued.
                    InstanceHolder1355.Invoke(databaseEntry, IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<QLTYPEP_T>(qualifiedLiftTypeRecord));
                    converter.AddPendingItem(databaseEntry);
                }
            }
            finally
            {
                // The finally block runs GarnetPylon on the enumerator even when handling a
                // controller throws partway through, and skips it only when the enumerator is
                // null.
                if (enumerator != null)
                {
                    GarnetPylon.Invoke(enumerator);
                }
            }
        }

        /// <summary>
        /// Decodes a lift-type record from the request's bytes, starting at offset 0, onto the
        /// LiftType that FindOrCreate returns. It fills the entry settings and then the exit
        /// settings, passes the object with list to SingletonHolder993, and returns Success on
        /// every path that reaches the end.
        /// </summary>
        private ControllerConfigWriter.SyncResult ConvertLiftType(ControllerWriteBase request, List<DBObject> list)
        {
            LTYPEP_T struc = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<LTYPEP_T>(Sentinel0362.Invoke(request), 0);
            LiftType liftType = FindOrCreate<LiftType>(request);
            SetTruncatedName(liftType, InstanceHolder1307.Apply(ref struc), 32u);
            // Entry settings come from m_enter; the exit block below applies the same accessors to
            // m_exit, so the two blocks stay aligned field for field.
            SingletonHolder0423.Invoke(liftType, SharedSingletonHolder89.Apply(ref struc.m_enter.m_general_flags));
            InstanceHolder0789.Invoke(liftType, InstanceHolder99.Apply(ref struc.m_enter.m_general_flags));
            SingletonHolder143.Invoke(liftType, SingletonHolder1024.Apply(ref struc.m_enter.m_area_flags.m_bits));
            Marker075.Invoke(liftType, SingletonHolder099.Apply(ref struc.m_enter.m_area_flags.m_bits));
            Sentinel1364.Invoke(liftType, converter.GetEnumValue<AntiPassbackMode>(struc.m_enter.m_passback_mode));
            SelfHolder1402.Invoke(liftType, converter.GetEnumValue<ButtonModes>(struc.m_enter.m_button_mode));
            // Adding one turns the stored value into the count tested below: stored 0 gives 1, and
            // stored 1 gives 2.
            int num = struc.m_enter.m_alt_credential_mode.m_extra_cred_types + 1;
            // A raw mode of 255 is not converted as an enum; the count decides instead. A count of
            // 1 maps to SingleCredential, 2 to DualCredential, and any other count, such as 3 or
            // one from a larger stored value, maps to TripleCredential.
            if (struc.m_enter.m_credential_mode == (ACCESS_MODE_T) 255)
            {
                if (num == 1)
                {
                    Sentinel0123.Invoke(liftType, CredentialModes.SingleCredential);
                }
                else if (num == 2)
                {
                    Sentinel0123.Invoke(liftType, CredentialModes.DualCredential);
                }
                else
                {
                    Sentinel0123.Invoke(liftType, CredentialModes.TripleCredential);
                }
            }
            else
            {
                // Any raw mode other than 255 goes through converter.GetEnumValue, and the
                // extra-credential count is then ignored for the mode.
                Sentinel0123.Invoke(liftType, converter.GetEnumValue<CredentialModes>(struc.m_enter.m_credential_mode));
            }
            // Six values read from the same credential type bitmap feed six separate LiftType
            // setters; the exit block repeats this with the exit bitmap.
            InstanceHolder45.Invoke(liftType, CedarGable.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            StaticHolder0143.Invoke(liftType, Holder124.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            Sentinel1163.Invoke(liftType, Sentinel1152.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            SingletonHolder0873.Invoke(liftType, SelfHolder1273.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            PluginCookie.Invoke(liftType, SelfHolder87.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            SingletonHolder1272.Invoke(liftType, InstanceHolder0555.Apply(ref struc.m_enter.m_alt_credential_mode.m_cred_type_bitmap));
            ReedRelay.Invoke(liftType, SharedSingletonHolder89.Apply(ref struc.m_exit.m_general_flags));
            SingletonHolder1395.Invoke(liftType, InstanceHolder99.Apply(ref struc.m_exit.m_general_flags));
            ExitAreaFlagAccessor.Invoke(liftType, SingletonHolder1024.Apply(ref struc.m_exit.m_area_flags.m_bits));
            SingletonHolder1345.Invoke(liftType, SingletonHolder099.Apply(ref struc.m_exit.m_area_flags.m_bits));
            SelfHolder078.Invoke(liftType, converter.GetEnumValue<AntiPassbackMode>(struc.m_exit.m_passback_mode));
            InstanceHolder0809.Invoke(liftType, converter.GetEnumValue<ButtonModes>(struc.m_exit.m_button_mode));
            // The exit side decodes the same way: a stored value of 1 gives exitCount 2, which
            // becomes DualCredential when the raw exit mode is 255.
            int exitCount = struc.m_exit.m_alt_credential_mode.m_extra_cred_types + 1;
            if (struc.m_exit.m_credential_mode == (ACCESS_MODE_T) 255)
            {
                if (exitCount == 1)
                {
                    ExitCredentialModeAccessor.Invoke(liftType, CredentialModes.SingleCredential);
                }
                else if (exitCount == 2)
                {
                    ExitCredentialModeAccessor.Invoke(liftType, CredentialModes.DualCredential);
                }
                else
                {
                    ExitCredentialModeAccessor.Invoke(liftType, CredentialModes.TripleCredential);
                }
            }
            else
            {
                ExitCredentialModeAccessor.Invoke(liftType, converter.GetEnumValue<CredentialModes>(struc.m_exit.m_credential_mode));
            }
            InstanceHolder1353.Invoke(liftType, CedarGable.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            InstanceHolder1243.Invoke(liftType, Holder124.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            InstanceHolder0427.Invoke(liftType, Sentinel1152.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            InstanceHolder1386.Invoke(liftType, SelfHolder1273.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            UnitFlag.Invoke(liftType, SelfHolder87.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            Sentinel032.Invoke(liftType, InstanceHolder0555.Apply(ref struc.m_exit.m_alt_credential_mode.m_cred_type_bitmap));
            SingletonHolder993.Invoke(list, liftType);
            return ControllerConfigWriter.SyncResult.Success;
        }

        /// <summary>
        /// Builds the LTYPEP_T record for one LiftType and queues a write of it for each
        /// controller. Because it is the encoding side of ConvertLiftType, a field added or moved
        /// in one method needs the matching change in the other.
        /// </summary>
        private void PushLiftTypeToControllers()
        {
            // The cast throws InvalidCastException if EntityReader returns anything other than a
            // LiftType.
            LiftType liftType = (LiftType)EntityReader.Invoke(converter);
            IEnumerator<Controller> enumerator = InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
            try
            {
                while (InstanceHolder038.Invoke(enumerator))
                {
                    Controller current = Sentinel0523.Invoke(enumerator);
                    ControllerWriteRequest databaseEntry = CreateJob(current);
                    // A fresh record for each controller keeps earlier controllers' values out of
                    // this one.
                    LTYPEP_T liftTypeRecord = CreateDefault<LTYPEP_T>((byte[]) null);
                    Marker025.Apply(ref liftTypeRecord, GetTruncatedName(liftType, 32u));
                    Sentinel005.Apply(ref liftTypeRecord.m_enter.m_general_flags, ValueHolder137.Invoke(liftType));
                    SelfHolder0842.Apply(ref liftTypeRecord.m_enter.m_general_flags, SelfHolder81.Invoke(liftType));
                    SelfHolder052.Apply(ref liftTypeRecord.m_enter.m_area_flags.m_bits, HollowEmblem.Invoke(liftType));
                    InstanceHolder1413.Apply(ref liftTypeRecord.m_enter.m_area_flags.m_bits, SingletonHolder056.Invoke(liftType));
                    liftTypeRecord.m_enter.m_passback_mode = converter.GetEnumValue<ACCESS_PASSBACK_T>(Marker143.Invoke(liftType));
                    liftTypeRecord.m_enter.m_button_mode = converter.GetEnumValue<ACCESS_BUTTON_T>(Holder121.Invoke(liftType));
                    CredentialModes credentialModes = GladeRelay.Invoke(liftType);
                    bool flag;
                    // Modes numerically between SingleCredential and TripleCredential inclusive
                    // are stored as the marker 255 plus an extra-credential count, which matches
                    // the 255 branch in ConvertLiftType. This range test relies on the enum's
                    // numeric order.
                    if (credentialModes >= CredentialModes.SingleCredential && credentialModes <= CredentialModes.TripleCredential)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }

                    if (flag)
                    {
                        liftTypeRecord.m_enter.m_credential_mode = (ACCESS_MODE_T) 255;
                        // Single writes 0, Dual writes 1, and anything else in the range writes 2.
                        // For example, Dual is stored as 1, decoded as 1 + 1 = 2, and mapped back
                        // to DualCredential.
                        if (credentialModes == CredentialModes.SingleCredential)
                        {
                            liftTypeRecord.m_enter.m_alt_credential_mode.m_extra_cred_types = 0;
                        }
                        else if (credentialModes == CredentialModes.DualCredential)
                        {
                            liftTypeRecord.m_enter.m_alt_credential_mode.m_extra_cred_types = 1;
                        }
                        else
                        {
                            liftTypeRecord.m_enter.m_alt_credential_mode.m_extra_cred_types = 2;
                        }
                    }
                    else
                    {
                        // Outside the range the mode is converted directly, and m_extra_cred_types
                        // keeps whatever CreateDefault set.
                        liftTypeRecord.m_enter.m_credential_mode = converter.GetEnumValue<ACCESS_MODE_T>(GladeRelay.Invoke(liftType));
                    }
                    Marker063.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, ParserFlag.Invoke(liftType));
                    InstanceHolder64.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, InstanceHolder0298.Invoke(liftType));
                    InstanceHolder023.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, StaticHolder0693.Invoke(liftType));
                    Holder114.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, StaticHolder0893.Invoke(liftType));
                    SelfHolder025.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, EnterCredentialBitAccessor.Invoke(liftType));
                    InstanceHolder0274.Apply(ref liftTypeRecord.m_enter.m_alt_credential_mode.m_cred_type_bitmap, ValueHolder038.Invoke(liftType));
                    // The exit block repeats the entry encoding with the same setters, writing
                    // into m_exit instead of m_enter.
                    Sentinel005.Apply(ref liftTypeRecord.m_exit.m_general_flags, SingletonHolder1215.Invoke(liftType));
                    SelfHolder0842.Apply(ref liftTypeRecord.m_exit.m_general_flags, StaticHolder0392.Invoke(liftType));
                    SelfHolder052.Apply(ref liftTypeRecord.m_exit.m_area_flags.m_bits, InstanceHolder0755.Invoke(liftType));
                    InstanceHolder1413.Apply(ref liftTypeRecord.m_exit.m_area_flags.m_bits, Holder128.Invoke(liftType));
                    liftTypeRecord.m_exit.m_passback_mode = converter.GetEnumValue<ACCESS_PASSBACK_T>(StaticHolder0833.Invoke(liftType));
                    liftTypeRecord.m_exit.m_button_mode = converter.GetEnumValue<ACCESS_BUTTON_T>(SingletonHolder073.Invoke(liftType));
                    // credentialModes and flag are reused for the exit side, so both are
                    // reassigned here before they are read.
                    credentialModes = SingletonHolder1064.Invoke(liftType);
                    if (credentialModes >= CredentialModes.SingleCredential && credentialModes <= CredentialModes.TripleCredential)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }

                    if (flag)
                    {
                        liftTypeRecord.m_exit.m_credential_mode = (ACCESS_MODE_T) 255;
                        if (credentialModes == CredentialModes.SingleCredential)
                        {
                            liftTypeRecord.m_exit.m_alt_credential_mode.m_extra_cred_types = 0;
                        }
                        else if (credentialModes == CredentialModes.DualCredential)
                        {
                            liftTypeRecord.m_exit.m_alt_credential_mode.m_extra_cred_types = 1;
                        }
                        else
                        {
                            liftTypeRecord.m_exit.m_alt_credential_mode.m_extra_cred_types = 2;
                        }
                    }
                    else
                    {
                        liftTypeRecord.m_exit.m_credential_mode = converter.GetEnumValue<ACCESS_MODE_T>(credentialModes);
                    }
                    Marker063.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, InstanceHolder045.Invoke(liftType));
                    InstanceHolder64.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, StaticSelfHolder004.Invoke(liftType));
                    InstanceHolder023.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, SingletonHolder0812.Invoke(liftType));
                    Holder114.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, StaticHolder1012.Invoke(liftType));
                    SelfHolder025.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, InstanceHolder0324.Invoke(liftType));
                    InstanceHolder0274.Apply(ref liftTypeRecord.m_exit.m_alt_credential_mode.m_cred_type_bitmap, SelfHolder1022.Invoke(liftType));
                    // Serializes the completed record onto this controller's request and queues
                    // it, the same way the qualified pairs are queued.
                    InstanceHolder1355.Invoke(databaseEntry, IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<LTYPEP_T>(liftTypeRecord));
                    converter.AddPendingItem(databaseEntry);
                }
            }
            finally
            {
                // Runs GarnetPylon on the enumerator even if a controller throws, and skips it
                // only when the enumerator is null.
                if (enumerator != null)
                {
                    GarnetPylon.Invoke(enumerator);
                }
            }
        }

        /// <summary>
        /// Copies the name, poll time and battery time of a module record onto lanModuleBase, then
        /// sets its LAN type.
        /// </summary>
        private void ApplyLanModuleSettings(MODCOMP_T module, LANModuleBase lanModuleBase)
        {
            SetTruncatedName(lanModuleBase, InstanceHolder0338.Apply(ref module), 32u);
            SingletonHolder1342.Invoke(lanModuleBase, Sentinel0962.Apply(ref module.m_poll_time));
            StaticHolder0802.Invoke(lanModuleBase, InstanceHolder1446.Apply(ref module.m_batt_time));
            LANModuleType modType;
            // When m_lan_type cannot be converted to LANModuleType, the enum's zero value is set
            // explicitly rather than relying on whatever TryConvertEnum leaves in the out value.
            if (!EnumMapper.TryConvertEnum<LANModuleType>(module.m_lan_type, out modType))
            {
                modType = default(LANModuleType);
            }

            CedarIsland.Invoke(lanModuleBase, modType);
        }
    }
}
