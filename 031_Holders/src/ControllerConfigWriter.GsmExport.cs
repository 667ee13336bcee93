/*
 * Converts a GSM communications-task model into the controller's GSM programming block. It starts
 * from the block already held in the task programming and overwrites it field by field. Inputs and
 * numbers go through the shared converter, and the bit fields are built one flag at a time by
 * static Apply helpers that take the target by ref. The finished block is returned to the caller.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
	public sealed partial class ControllerConfigWriter
	{
		/// <summary>
		/// GSM programming from the model
		/// </summary>
		private CT_GSMP_T BuildGsmProgram(GsmCTProgramming prog, ref CTASKP_T Ctask_prog)
		{

			// The block is taken from the existing task programming, so any field this method
			// never assigns keeps its current value.
			CT_GSMP_T comms_prog = Ctask_prog.m_prog.m_gsm_prog;

			comms_prog.m_rs232 = ToRs232Parameters(StaticHolder045.Get(prog));

			#region INPUTS

			// Each of the five inputs is converted separately by the shared converter into its
			// controller form.
			comms_prog.m_gsm_reg_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0567.Get(prog));
			comms_prog.m_gsm_signal_input = converter.ConvertEntity<INPUT_T, Input>(Sentinel0692.Get(prog));
			comms_prog.m_gsm_fail_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0572.Get(prog));
			comms_prog.m_gsm_backup_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder0613.Get(prog));
			comms_prog.m_gsm_online_input = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder0063.Get(prog));

			#endregion

			// The cast to object makes this a plain reference null check that skips any overloaded
			// equality on the model type. When the source is null, SMS number slot 0 is left
			// unchanged.
			if ((object)ProtectedSingleton123.Get(prog) != null)
				SingletonHolder80.Apply(ref comms_prog.m_sms_number, 0, QPairConverter.ToQPairT(ProtectedSingleton123.Get(prog)));

			// This writes slot 1 of the same SMS number field, with the same null rule as slot 0.
			if ((object)Sentinel56.Get(prog) != null)
				SingletonHolder80.Apply(ref comms_prog.m_sms_number, 1, QPairConverter.ToQPairT(Sentinel56.Get(prog)));

			// Each number is first resolved to a global entity number and then passed through
			// InstanceHolder0653.Apply before it is stored.
			comms_prog.m_cid_number.m_number = InstanceHolder0653.Apply(converter.GetGlobalEntityNumber(CidNumberSource.Get(prog)));
			comms_prog.m_service_number.m_number = InstanceHolder0653.Apply(converter.GetGlobalEntityNumber(InstanceHolder013.Get(prog)));
			comms_prog.m_sms_control_number.m_number = InstanceHolder0653.Apply(converter.GetGlobalEntityNumber(InstanceHolder0159.Get(prog)));
			// This flag is set only when the dialler format is GammaFormat. The same format value
			// sets m_gsm_format further down.
			Sentinel1142.Apply(ref comms_prog.m_gsm_options, InstanceHolder0463.Get(prog) == CommsTask.DiallerFormat.GammaFormat);

			// The same source value also sets an IR fast bit further down, so changing it affects
			// both fields.
			Sentinel0873.Apply(ref comms_prog.m_gsm_options, InstanceHolder0604.Get(prog));

			// The value from StaticHolder039 is used here for the group and again below for the
			// review filter.
			StateBitMapping.PackCommsTaskGroup(ref comms_prog.m_group_OBSOLETE_V_2_5_3, InstanceHolder03510.Get(StaticHolder039.Get(prog)));

			// Each Apply call updates m_gsm_options through its ref argument, so every result
			// lands in comms_prog.
			InstanceHolder069.Apply(ref comms_prog.m_gsm_options, Sentinel077.Get(prog));
			SelfHolder032.Apply(ref comms_prog.m_gsm_options, Sentinel004.Get(prog));
			Sentinel25.Apply(ref comms_prog.m_gsm_options, Holder015.Get(prog));
			StaticHolder118.Apply(ref comms_prog.m_gsm_options, InstanceHolder0506.Get(prog));
			Marker056.Apply(ref comms_prog.m_gsm_options, SingletonHolder92.Get(prog));
			ValueHolder127.Apply(ref comms_prog.m_gsm_options, SelfHolder099.Get(prog));


			InstanceHolder0802.Apply(ref comms_prog.m_gsm_options, StaticHolder0663.Get(prog));
			SingletonHolder0233.Apply(ref comms_prog.m_gsm_options, SingletonHolder049.Get(prog));
			InstanceHolder1085.Apply(ref comms_prog.m_gsm_options, Sentinel0702.Get(prog));
			SelfHolder024.Apply(ref comms_prog.m_gsm_options, Marker118.Get(prog));
			InstanceHolder1344.Apply(ref comms_prog.m_gsm_options, InstanceHolder1235.Get(prog));
			Singleton110.Apply(ref comms_prog.m_gsm_options, ValueHolder102.Get(prog));

			bool is_ok;
			// The out flag reports whether the client code parsed, and the next line stores that
			// result as an option bit.
			comms_prog.m_client_code = ParseCardNumber(Sentinel17.Get(prog), out is_ok, true);
			SelfHolder015.Apply(ref comms_prog.m_gsm_options, is_ok);

			// The model enum is boxed as Enum so the converter can map it to the controller's CID
			// map type.
			comms_prog.m_cid_map = converter.GetEnumValue<CID_MAP_T>((Enum)CidMapSource.Get(prog));
			comms_prog.m_max_messages = StaticHolder0233.Get(prog);
			comms_prog.m_reviewFilter = ConvertReviewFilter(StaticHolder039.Get(prog));
			comms_prog.m_smsReviewFilter = ConvertReviewFilter(SingletonHolder08.Get(prog));
			comms_prog.m_gsm_format = converter.GetEnumValue<DIGI_FORMAT_T>((Enum)InstanceHolder0463.Get(prog));

			// These eight calls build the IR fast bit field from separate model values.
			InstanceHolder342.Apply(ref comms_prog.m_gsm_irfast.m_bits, Sentinel0022.Get(prog));
			Sentinel131.Apply(ref comms_prog.m_gsm_irfast.m_bits, IrFastBitsSourceTwo.Get(prog));
			InstanceHolder105.Apply(ref comms_prog.m_gsm_irfast.m_bits, SingletonHolder1210.Get(prog));
			SingletonHolder1174.Apply(ref comms_prog.m_gsm_irfast.m_bits, SingletonHolder19.Get(prog));
			Marker145.Apply(ref comms_prog.m_gsm_irfast.m_bits, InstanceHolder0604.Get(prog));
			StaticHolder1112.Apply(ref comms_prog.m_gsm_irfast.m_bits, SingletonHolder003.Get(prog));
			InstanceHolder0509.Apply(ref comms_prog.m_gsm_irfast.m_bits, IrFastBitsSourceSeven.Get(prog));
			SelfHolder37.Apply(ref comms_prog.m_gsm_irfast.m_bits, IrFastBitsSourceEight.Get(prog));

			// The SMS option bits are built the same way, one Apply call per model value.
			SmsOptionWriterOne.Apply(ref comms_prog.m_gsm_sms_options, SingletonHolder23.Get(prog));
			GarnetJunction.Apply(ref comms_prog.m_gsm_sms_options, InstanceHolder135.Get(prog));
			Marker128.Apply(ref comms_prog.m_gsm_sms_options, SelfHolder113.Get(prog));
			Sentinel6.Apply(ref comms_prog.m_gsm_sms_options, StreamProbe.Get(prog));
			SharedSingletonHolder27.Apply(ref comms_prog.m_gsm_sms_options, StaticHolder100.Get(prog));
			SelfHolder1152.Apply(ref comms_prog.m_gsm_sms_options, SmsOptionSourceSix.Get(prog));
			StaticHolder053.Apply(ref comms_prog.m_gsm_sms_options, SmsOptionSourceSeven.Get(prog));
			SingletonHolder144.Apply(ref comms_prog.m_gsm_sms_options, InstanceHolder1045.Get(prog));
			SelfHolder0672.Apply(ref comms_prog.m_gsm_sms_options, InstanceHolder0899.Get(prog));
			Sentinel65.Apply(ref comms_prog.m_gsm_sms_options, SelfHolder0892.Get(prog));
			InstanceHolder0782.Apply(ref comms_prog.m_gsm_sms_options, InstanceHolder1262.Get(prog));

			comms_prog.m_max_reporting_attempt = OnyxGate.Get(prog);

			// The SIA flags are filled from six model values.
			DualComSiaFlagWriter.Apply(ref comms_prog.m_sia_flags, SiaFlagSourceOne.Get(prog));
			SingletonHolder6.Apply(ref comms_prog.m_sia_flags, InstanceHolder0816.Get(prog));
			StaticHolder1092.Apply(ref comms_prog.m_sia_flags, InstanceHolder0384.Get(prog));
			StaticHolder042.Apply(ref comms_prog.m_sia_flags, SingletonHolder292.Get(prog));
			InstanceHolder1317.Apply(ref comms_prog.m_sia_flags, SingletonHolder25.Get(prog));
			SelfHolder0732.Apply(ref comms_prog.m_sia_flags, SiaFlagSourceSix.Get(prog));

			// The caller receives the fully populated GSM block.
			return comms_prog;
		}
	}
}
