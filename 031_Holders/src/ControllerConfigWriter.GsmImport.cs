namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Copies a controller's GSM programming record onto the task, one setting per statement.
        /// Each statement reads a part of gsmProgramming, converts it, and hands the result with
        /// task to an Apply call. Because gsmProgramming is passed by ref, the struct is not
        /// copied, and its nested fields can in turn be handed on by ref. Nothing in this method
        /// assigns to gsmProgramming directly.
        /// </summary>
        private void WriteGsmSettings(
            ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_GSMP_T gsmProgramming,
            IXLAVO.Integriti.DbObjects.GsmCTProgramming task,
            ControllerWriteBase request
            )
        {
            // The serial settings are converted by ApplyRs232Settings, which also receives a value
            // read from task by StaticHolder045.Apply(task). The result is then applied back to
            // task.
            StaticHolder1152.Apply(task, ApplyRs232Settings(gsmProgramming.m_rs232, StaticHolder045.Apply(task)));
            // The five GSM inputs here and in the next four lines are resolved the same way.
            // CreateEntity maps each INPUT_T field to an Input, using the value InstanceHolder0772
            // derives from request, and the result is applied to task.
            InstanceHolder08810.Apply(task, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Apply(request), gsmProgramming.m_gsm_reg_input));
            Marker105.Apply(task, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Apply(request), gsmProgramming.m_gsm_signal_input));
            SingletonHolder0243.Apply(task, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Apply(request), gsmProgramming.m_gsm_fail_input));
            StaticHolder0772.Apply(task, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Apply(request), gsmProgramming.m_gsm_backup_input));
            SingletonHolder1033.Apply(task, converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(InstanceHolder0772.Apply(request), gsmProgramming.m_gsm_online_input));
            // Both SMS pairs come from the same m_sms_number field, selected by index 0 and index
            // 1, so each index feeds a separate target below.
            IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T firstSms = InstanceHolder0684.Invoke(ref gsmProgramming.m_sms_number, 0);
            IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T secondSms = InstanceHolder0684.Invoke(ref gsmProgramming.m_sms_number, 1);
            // BuildQPair turns each SMS pair into a TelephoneQPair. Its fourth argument is a value
            // read from task first (ProtectedSingleton123 here, Sentinel56 for the second pair),
            // so the existing task state takes part in the conversion.
            InstanceHolder0096.Apply(task, QPairConverter.BuildQPair<IXLAVO.Integriti.DbObjects.TelephoneQPair>(InstanceHolder0772.Apply(request), firstSms, converter, ProtectedSingleton123.Apply(task)));
            SelfHolder88.Apply(task, QPairConverter.BuildQPair<IXLAVO.Integriti.DbObjects.TelephoneQPair>(InstanceHolder0772.Apply(request), secondSms, converter, Sentinel56.Apply(task)));
            // The three telephone numbers in this line and the next two are built through
            // CreateGlobalEntity from the m_number field alone. Unlike the inputs and SMS pairs
            // above, no value from request is passed.
            SingletonHolder0402.Apply(task, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.TelephoneNumber>(InstanceHolder0172.Invoke(gsmProgramming.m_cid_number.m_number)));
            SingletonHolder193.Apply(task, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.TelephoneNumber>(InstanceHolder0172.Invoke(gsmProgramming.m_service_number.m_number)));
            SingletonHolder14.Apply(task, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.TelephoneNumber>(InstanceHolder0172.Invoke(gsmProgramming.m_sms_control_number.m_number)));
            // These twelve statements, down to the one before the branch, each read one value from
            // m_gsm_options by ref and apply it to task with no further conversion.
            StaticHolder0673.Apply(task, StaticHolder1022.Invoke(ref gsmProgramming.m_gsm_options));
            SingletonHolder0843.Apply(task, InstanceHolder1358.Invoke(ref gsmProgramming.m_gsm_options));
            SingletonHolder091.Apply(task, Marker114.Invoke(ref gsmProgramming.m_gsm_options));
            Marker076.Apply(task, Sentinel98.Invoke(ref gsmProgramming.m_gsm_options));
            SingletonHolder57.Apply(task, Holder201.Invoke(ref gsmProgramming.m_gsm_options));
            InstanceHolder1299.Apply(task, InstanceHolder0399.Invoke(ref gsmProgramming.m_gsm_options));
            Holder202.Apply(task, InstanceHolder0603.Invoke(ref gsmProgramming.m_gsm_options));
            InstanceHolder0123.Apply(task, StaticHolder0613.Invoke(ref gsmProgramming.m_gsm_options));
            CacheKey.Apply(task, InstanceHolder0618.Invoke(ref gsmProgramming.m_gsm_options));
            InstanceHolder0176.Apply(task, StaticHolder0473.Invoke(ref gsmProgramming.m_gsm_options));
            SingletonHolder1265.Apply(task, InstanceHolder0366.Invoke(ref gsmProgramming.m_gsm_options));
            Sentinel0532.Apply(task, StaticHolder020.Invoke(ref gsmProgramming.m_gsm_options));
            // The option tested here only chooses which resource string, 6251 or 6262, is combined
            // with m_client_code. Both branches apply the combined result through the same
            // ProtectedSingleton039 call.
            if (Sentinel112.Invoke(ref gsmProgramming.m_gsm_options))
            {
                ProtectedSingleton039.Apply(task, SelfHolder108.Invoke(ResourceStrings.GetString(6251), gsmProgramming.m_client_code));
            }
            else
            {
                ProtectedSingleton039.Apply(task, SelfHolder108.Invoke(ResourceStrings.GetString(6262), gsmProgramming.m_client_code));
            }
            // The raw CID map value is translated into the CIDMapType enum before it is applied.
            InstanceHolder0319.Apply(task, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType>(gsmProgramming.m_cid_map));
            // The maximum message count is applied exactly as stored, with no conversion or range
            // check in this method.
            InstanceHolder1035.Apply(task, gsmProgramming.m_max_messages);
            // Both review filters are converted by ConvertReviewFilter with request and a value
            // first read from task. This line handles the main filter and the next line the SMS
            // filter, each with its own task value.
            StaticSelfHolder023.Apply(task, ConvertReviewFilter(gsmProgramming.m_reviewFilter, request, StaticHolder039.Apply(task)));
            BrarozoLedger.Apply(task, ConvertReviewFilter(gsmProgramming.m_smsReviewFilter, request, SingletonHolder08.Apply(task)));
            // The GSM format value is translated into the DiallerFormat enum.
            InstanceHolder0625.Apply(task, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat>(gsmProgramming.m_gsm_format));
            // Eight values are read by ref from m_gsm_irfast.m_bits in this and the following
            // seven statements, each applied unchanged.
            Sentinel1173.Apply(task, SingletonHolder1212.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            FernRelay.Apply(task, InstanceHolder1462.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            PebbleGate.Apply(task, DuneGable.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            Sentinel0672.Apply(task, InstanceHolder1064.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            InstanceHolder0062.Apply(task, Singleton004.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            EmberDepot.Apply(task, InstanceHolder0074.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            Sentinel0463.Apply(task, InstanceHolder92.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            ValueHolder125.Apply(task, IrfastBitsAccessor7.Invoke(ref gsmProgramming.m_gsm_irfast.m_bits));
            // Eleven values are read by ref from m_gsm_sms_options in this and the following ten
            // statements.
            InstanceHolder0435.Apply(task, InstanceHolder1352.Invoke(ref gsmProgramming.m_gsm_sms_options));
            Sentinel0432.Apply(task, InstanceHolder0394.Invoke(ref gsmProgramming.m_gsm_sms_options));
            SelfHolder96.Apply(task, Sentinel1054.Invoke(ref gsmProgramming.m_gsm_sms_options));
            StaticSelfHolder047.Apply(task, StaticHolder035.Invoke(ref gsmProgramming.m_gsm_sms_options));
            SingletonHolder56.Apply(task, InstanceHolder11811.Invoke(ref gsmProgramming.m_gsm_sms_options));
            Sentinel034.Apply(task, Holder031.Invoke(ref gsmProgramming.m_gsm_sms_options));
            InstanceHolder113.Apply(task, SingletonHolder0672.Invoke(ref gsmProgramming.m_gsm_sms_options));
            InstanceHolder0812.Apply(task, InstanceHolder14.Invoke(ref gsmProgramming.m_gsm_sms_options));
            ProtectedSingleton005.Apply(task, InstanceHolder123.Invoke(ref gsmProgramming.m_gsm_sms_options));
            Holder020.Apply(task, InstanceHolder0425.Invoke(ref gsmProgramming.m_gsm_sms_options));
            Holder203.Apply(task, StaticHolder0072.Invoke(ref gsmProgramming.m_gsm_sms_options));
            // The maximum reporting attempt count is applied as stored, like the message count
            // above.
            Holder204.Apply(task, gsmProgramming.m_max_reporting_attempt);
            // The last six statements each read one value by ref from m_sia_flags and apply it to
            // task.
            StaticSelfHolder100.Apply(task, InstanceHolder1084.Invoke(ref gsmProgramming.m_sia_flags));
            SingletonHolder1216.Apply(task, ValueHolder004.Invoke(ref gsmProgramming.m_sia_flags));
            InstanceHolder0892.Apply(task, InstanceHolder0485.Invoke(ref gsmProgramming.m_sia_flags));
            InstanceHolder0083.Apply(task, SingletonHolder043.Invoke(ref gsmProgramming.m_sia_flags));
            SelfHolder138.Apply(task, Marker016.Invoke(ref gsmProgramming.m_sia_flags));
            ProtectedSingleton104.Apply(task, InstanceHolder0562.Invoke(ref gsmProgramming.m_sia_flags));
        }
    }
}
