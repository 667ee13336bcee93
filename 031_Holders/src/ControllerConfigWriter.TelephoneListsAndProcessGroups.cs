/*
 * Turns a telephone number list into controller write jobs and reads a controller process group
 * record back into a model object. SendTelephoneNumbers takes the list from
 * converter.CurrentEntity. For each controller in converter.ControllersToWriteTo it fills a
 * TLISTP_T record, serializes it and queues it with converter.AddPendingItem. BuildProcessGroup
 * goes the other way: it deserializes a PGRPP_T from the received bytes, finds or creates the
 * matching ProcessGroup, copies the record's fields into it and adds it to the caller's dependency
 * list.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
namespace Holders
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using IXLAVO.Integriti.ServerCommon;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public sealed partial class ControllerConfigWriter
    {
        #region Private Members

        #region XPARAM_TELNUMS_LIST_ALTER_T

        /// <summary>
        /// Expects converter.CurrentEntity to be a TelephoneNumberList; any other type makes the
        /// cast below throw InvalidCastException.
        /// </summary>
        private void SendTelephoneNumbers()
        {
            TelephoneNumberList typedIntegritiObject = (TelephoneNumberList)converter.CurrentEntity;
            List<TelephoneNumber> telephoneNumbers = typedIntegritiObject.TelephoneNumbers;
            
            // Each target controller gets its own job and its own copy of the record. An empty
            // controller list queues nothing.
            foreach (Controller cont in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest executeType = CreateJob(cont);

                // Create a TelephoneNumberList to serialize.
                TLISTP_T telephoneNumbersType = this.CreateDefault<TLISTP_T>((byte[])null);
                // The list name is cut to at most 32 characters to fit the record.
                telephoneNumbersType.Name = GetTruncatedName(typedIntegritiObject, 32u);

                // i is the next free slot in m_telnum and moves on only when a number is stored,
                // so numbers fill the slots in list order. If m_telnum had 4 slots and the list
                // held 6 numbers, the first 4 would be stored and the last 2 would each raise a
                // warning.
                int i = 0;
                foreach (TelephoneNumber telephoneNumber in telephoneNumbers)
                {
                    if (i >= telephoneNumbersType.m_telnum.Length)
                    {
                        // For a number that does not fit, a TELNUM_T with type ENT_TELNUM is
                        // packed into an ENTITY_T only so that EntityKey can format its address
                        // for the warning text.
                        TELNUM_T telNum = new TELNUM_T() { m_number = Convert.ToUInt16((ushort)telephoneNumber.Number) };
                        telNum.m_etf.Type = ENTITY_ENUM_T.ENT_TELNUM;
                        ENTITY_T entity = default(ENTITY_T);
                        entity.SetBytes(telNum);
                        EntityKey address = new EntityKey(entity);
                        // An overflow is a warning, not an error: the loop goes on and the job is
                        // still queued with the numbers that fit.
                        ReportAlert(ErrorType.Warning, string.Concat(address.ToString(), ResourceStrings.GetString(10201), cont.Name));
                    }
                    else
                    {
                        // The slot holds the number from converter.GetGlobalEntityNumber, not
                        // telephoneNumber.Number. Convert.ToUInt16 throws OverflowException if
                        // that value is outside the ushort range.
                        telephoneNumbersType.m_telnum[i] = Convert.ToUInt16(converter.GetGlobalEntityNumber(telephoneNumber));
                        i++;
                    }
                }
                // Serialization happens only after the loop, so the bytes hold every stored slot.
                // Slots left unfilled keep the values CreateDefault gave them.
                executeType.Data = CommonCodebase.ToBytes(telephoneNumbersType);

                // The job is only queued here; it is not sent to the controller at this point.
                converter.AddPendingItem(executeType);
            }
        }

        #endregion

        #region PGRP_T

        //ToModelObject
        private SyncResult BuildProcessGroup(ControllerWriteBase integritiObject, List<DBObject> dependencies)
        {
            // The whole record is read from offset 0 of the received data.
            PGRPP_T tempProcessGroup = CommonCodebase.FromBytes<PGRPP_T>(integritiObject.Data, 0);
            // FindOrCreate means a process group already known for this item is updated in place
            // rather than duplicated.
            ProcessGroup typedIntegritiObject = this.FindOrCreate<ProcessGroup>(integritiObject);
            SetTruncatedName(typedIntegritiObject, tempProcessGroup.Name, 32u);

            // The scalar filters and durations in m_pgf are copied across unchanged, with no unit
            // conversion.
            typedIntegritiObject.ProcessGroupNumber = tempProcessGroup.m_pgf.ProcessGroupNumber;
            typedIntegritiObject.FailsafeCommunicationDuration = tempProcessGroup.m_pgf.FailsafeCommunicationDuration;
            typedIntegritiObject.HoldUpDuration = tempProcessGroup.m_pgf.HoldUpDuration;
            typedIntegritiObject.DuressCodeForcePinDuration = tempProcessGroup.m_pgf.DuressCodeForcePinDuration;
            typedIntegritiObject.PostResetAbuseMessageInhibitLifeTime = tempProcessGroup.m_pgf.PostResetAbuseMessageInhibitLifeTime;
            typedIntegritiObject.PsuLowValueFilter = tempProcessGroup.m_pgf.PsuLowValueFilter;
            typedIntegritiObject.PsuHighValueFilter = tempProcessGroup.m_pgf.PsuHighValueFilter;
            typedIntegritiObject.PsuCriticalLowValueFilter = tempProcessGroup.m_pgf.PsuCriticalLowValueFilter;
            typedIntegritiObject.BatteryLowValueFilter = tempProcessGroup.m_pgf.BatteryLowValueFilter;
            typedIntegritiObject.BatteryCriticalLowValueFilter = tempProcessGroup.m_pgf.BatteryCriticalLowValueFilter;
            typedIntegritiObject.AmbientTemperatureLowValueFilter = tempProcessGroup.m_pgf.AmbientTemperatureLowValueFilter;
            typedIntegritiObject.AmbientTemperatureHighValueFilter = tempProcessGroup.m_pgf.AmbientTemperatureHighValueFilter;

            // Packed state bit fields are expanded into the model's state collections by
            // StateBitMapping.
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.ProcessEnableStates, tempProcessGroup.m_psf);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.ReportingStates, tempProcessGroup.m_pce);
            typedIntegritiObject.PagerGroupDelay = tempProcessGroup.m_pcf.PagerGroupDelay;
            typedIntegritiObject.OutputChangingDelay = tempProcessGroup.m_pcf.OutputChangingDelay;
            typedIntegritiObject.AutomationOutputSwingerDelay = tempProcessGroup.m_pcf.AutomationOutputSwingerDelay;
            typedIntegritiObject.PreAlarmOutputSwingerDelay = tempProcessGroup.m_pcf.PreAlarmOutputSwingerDelay;

            StateBitMapping.UnpackCommsTaskGroup(typedIntegritiObject.CommsTaskGroups, tempProcessGroup.m_ctgrp);
            // The eight area action slots map by position: m_aaa[0] goes to
            // AreaActionAssertStates1 and m_aaa[7] to AreaActionAssertStates8.
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates1, tempProcessGroup.m_aaa[0]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates2, tempProcessGroup.m_aaa[1]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates3, tempProcessGroup.m_aaa[2]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates4, tempProcessGroup.m_aaa[3]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates5, tempProcessGroup.m_aaa[4]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates6, tempProcessGroup.m_aaa[5]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates7, tempProcessGroup.m_aaa[6]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionAssertStates8, tempProcessGroup.m_aaa[7]);

            // The de-assert slots follow the same order: m_aad[0] goes to
            // AreaActionDeAssertStates1 and m_aad[7] to AreaActionDeAssertStates8.
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates1, tempProcessGroup.m_aad[0]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates2, tempProcessGroup.m_aad[1]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates3, tempProcessGroup.m_aad[2]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates4, tempProcessGroup.m_aad[3]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates5, tempProcessGroup.m_aad[4]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates6, tempProcessGroup.m_aad[5]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates7, tempProcessGroup.m_aad[6]);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.AreaActionDeAssertStates8, tempProcessGroup.m_aad[7]);

            // Internal and external siren states are kept separately for normal and 24-hour
            // operation.
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.InternalSirenStates, tempProcessGroup.m_ssi);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.ExternalSirenStates, tempProcessGroup.m_sse);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.InternalSirenStates24h, tempProcessGroup.m_ssi_24h);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.ExternalSirenStates24h, tempProcessGroup.m_sse_24h);

            typedIntegritiObject.SingleSwingerInputsFilter = tempProcessGroup.m_ssf.SingleSwingerInputsFilter;
            typedIntegritiObject.SingleSwingerInputsFilter24H = tempProcessGroup.m_ssf.SingleSwingerInputsFilter24H;
            typedIntegritiObject.SingleSwingerEntryFilter24H = tempProcessGroup.m_ssf.SingleSwingerEntryFilter24H;

            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.MessageEnableStates, tempProcessGroup.m_mge);
            StateBitMapping.ApplyZoneStatesBits(typedIntegritiObject.SwingerStates, tempProcessGroup.m_swg);
            
            // The SMS number is resolved as an entity of the controller that sent the record. The
            // alternate process group below is instead resolved as a global entity.
            typedIntegritiObject.SmsPhoneNumber = converter.CreateEntity(integritiObject.Controller, tempProcessGroup.m_sms_number);
            typedIntegritiObject.Qualifier = converter.CreateEntity(integritiObject.Controller, tempProcessGroup.m_qualifier);
            
            typedIntegritiObject.Qualifier = tempProcessGroup.m_qualifier.Type;
            // m_alternate is widened to uint and looked up as a global ProcessGroup number.
            typedIntegritiObject.AlternateProcessGroup = converter.CreateGlobalEntity<ProcessGroup>(Convert.ToUInt32(tempProcessGroup.m_alternate));
            typedIntegritiObject.SirenTone = converter.GetEnumValue<ProcessGroup.SirenTones>(tempProcessGroup.m_siren_tone);

            // The packed message category field is expanded into the MessageCategories collection.
            StateBitMapping.UnpackMessageCategory(typedIntegritiObject.MessageCategories, tempProcessGroup.m_msg_category);
            typedIntegritiObject.MaxSwinger = tempProcessGroup.m_max_swinger;
            typedIntegritiObject.CIDMessage = tempProcessGroup.m_cidmsg;
            typedIntegritiObject.SiaType = converter.GetEnumValue<SIAReportType>(tempProcessGroup.m_sia_type);
            typedIntegritiObject.ReportType = converter.GetEnumValue<GenericReportType>(tempProcessGroup.m_report_type);
            typedIntegritiObject.SirenTone = converter.GetEnumValue<ProcessGroup.SirenTones>(tempProcessGroup.m_siren_tone);

            typedIntegritiObject.ENPin = converter.GetEnumValue<ProcessGroup.EnPinType>(tempProcessGroup.m_en_pin_type);
            typedIntegritiObject.FourPlus2Map = tempProcessGroup.m_fp2map;
            
            // The object goes into dependencies so the caller can handle it together with the
            // other synced objects.
            dependencies.Add(typedIntegritiObject);

            // Returns Success whenever it gets this far; any exception from deserializing or from
            // a conversion passes up to the caller instead.
            return SyncResult.Success;
        }

        #endregion

        #endregion
    }
}
