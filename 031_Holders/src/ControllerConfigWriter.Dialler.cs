/*
 * Converts a dialler communication task's programming in both directions between the
 * controller-side CTDigiP record and the ODiallerCP database object. WriteDiallerSettings copies
 * each controller field onto the object, building entities, actions, telephone pairs and enum
 * values through the shared converter and the given controller. ReadDiallerSettings does the
 * reverse: it starts from the digi programming already held in ctaskp, overwrites each field from
 * the object, and returns the result. Both methods use the same object accessors for each field,
 * so a value written by one is the value read by the other.
 */
using System.Data;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using CTaskP = IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASKP_T;
using CTDigiP = IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_DIGIP_T;
using ODiallerCP = IXLAVO.Integriti.DbObjects.DiallerCTProgramming;

namespace Holders {
    public sealed partial class ControllerConfigWriter {
        /// <summary>
        /// Reported by ReadDiallerSettings when neither telephone-number slot of the dialler object
        /// is set.
        /// </summary>
        const ErrorType NoTelephoneNumberError = (ErrorType)11;

        /// <summary>
        /// Fills diallerPlatformDiallerCp from diallerCp. Several conversions also take the value
        /// the object already holds, so it must be loaded before this call rather than left empty.
        /// </summary>
        void WriteDiallerSettings( ref CTDigiP diallerCp, ODiallerCP diallerPlatformDiallerCp, ControllerWriteBase apiController )
		{
			// The raw format value is mapped onto the DiallerFormat enum by the shared converter.
			Sentinel0673.Access( diallerPlatformDiallerCp, converter.GetEnumValue<DiallerFormat>( diallerCp.m_format ) );

			// 0/1 represent the tel numbers
			var qpair0 = InstanceHolder0684.Invoke( ref diallerCp.m_dialler.m_tel_num, 0 );
			// Slots 0 and 1 of the telephone-number array are stored under separate accessors.
			// ReadDiallerSettings writes them back through the same two accessors, so the slot
			// order must stay matched.
			var qpair1 = InstanceHolder0684.Invoke( ref diallerCp.m_dialler.m_tel_num, 1 );
			// Each pair is built against the controller and the telephone entity currently on the
			// object, which is passed as the existing value.
			InstanceHolder0746.Access( diallerPlatformDiallerCp, QPairConverter.BuildQPair<TelephoneQPair>( InstanceHolder0772.Access( apiController ), qpair0, converter, InstanceHolder0047.Access( diallerPlatformDiallerCp ) ) );
			Marker078.Access( diallerPlatformDiallerCp, QPairConverter.BuildQPair<TelephoneQPair>( InstanceHolder0772.Access( apiController ), qpair1, converter, InstanceHolder1154.Access( diallerPlatformDiallerCp ) ) );

			// Seize and pass actions are converted with a label taken from resource strings and
			// with the object's current action, which ReadDiallerSettings turns back through
			// ToActionType.
			SelfHolder012.Access( diallerPlatformDiallerCp, ToAction( diallerCp.m_dialler.m_seize_action, InstanceHolder0772.Access( apiController ), EmberJunction.Invoke( ResourceStrings.GetString( 6269 ) ), InstanceHolder102.Access( diallerPlatformDiallerCp ) ) );
			KestrelLedger.Access( diallerPlatformDiallerCp, ToAction( diallerCp.m_dialler.m_pass_action, InstanceHolder0772.Access( apiController ), EmberJunction.Invoke( ResourceStrings.GetString( 6292 ) ), InstanceHolder1128.Access( diallerPlatformDiallerCp ) ) );

			// The report-buffering flags are read twice: once whole and once for a single bit that
			// selects the buffer option.
			ReportBufferingFlagsWriter.Access( diallerPlatformDiallerCp, InstanceHolder212.Invoke( ref diallerCp.m_report_buffering.m_flags ) );
			// A set bit means Disabled, and a clear bit means Global. ReadDiallerSettings sets the
			// bit only for Disabled, so any other option is stored as a clear bit and comes back
			// as Global.
			StaticHolder0262.Access( diallerPlatformDiallerCp, InstanceHolder060.Invoke( ref diallerCp.m_report_buffering.m_flags ) ? ODiallerCP.ReportBufferOption.Disabled : ODiallerCP.ReportBufferOption.Global );
			InstanceHolder0444.Access( diallerPlatformDiallerCp, InstanceHolder1265.Invoke( ref diallerCp.m_report_buffering.m_timeout_min) );
			AmberGable.Access( diallerPlatformDiallerCp, ValueHolder141.Invoke( ref diallerCp.m_dialler.m_dial_options ) );
			SingletonHolder086.Access( diallerPlatformDiallerCp, InstanceHolder73.Invoke( ref diallerCp.m_dialler.m_dial_options ) );
			SingletonHolder29.Access( diallerPlatformDiallerCp, SharedSingletonHolder45.Invoke( ref diallerCp.m_dialler.m_dial_options ) );
			// Timing, event and attempt limits are copied unchanged, and ReadDiallerSettings
			// assigns them straight back.
			SingletonHolder1463.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_hs_wait );
			SelfHolder131.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_ack_wait );
			InstanceHolder05610.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_max_time );
			SelfHolder40.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_back_time );
			SingletonHolder052.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_max_events );
			// Callback and client numbers are stored as global TelephoneNumber entities created
			// from their numeric index.
			Sentinel1414.Access( diallerPlatformDiallerCp, converter.CreateGlobalEntity<TelephoneNumber>( diallerCp.m_dialler.m_cback_num ) );
			SelfHolder1183.Access( diallerPlatformDiallerCp, converter.CreateGlobalEntity<TelephoneNumber>( diallerCp.m_dialler.m_client_num ) );
			SingletonHolder0832.Access( diallerPlatformDiallerCp, diallerCp.m_dialler.m_max_attempts );
			ProtectedSingleton114.Access( diallerPlatformDiallerCp, SingletonHolder019.Invoke( ref diallerCp.m_dialler.m_delay_report_sec ) );
			SelfHolder074.Access( diallerPlatformDiallerCp, diallerCp.m_sia_map );
			InstanceHolder0836.Access( diallerPlatformDiallerCp, converter.GetEnumValue<CIDMapType>( diallerCp.m_cid_map ) );
			// The irfast bit field is split into seven separate settings. ReadDiallerSettings
			// packs the same seven back into m_irfast.m_bits.
			WillowRelay.Access( diallerPlatformDiallerCp, SingletonHolder1212.Invoke( ref diallerCp.m_irfast.m_bits ) );
			InstanceHolder018.Access( diallerPlatformDiallerCp, InstanceHolder1462.Invoke( ref diallerCp.m_irfast.m_bits ) );
			SingletonHolder0110.Access( diallerPlatformDiallerCp, DuneGable.Invoke(ref diallerCp.m_irfast.m_bits) );
			Sentinel60.Access( diallerPlatformDiallerCp, Singleton004.Invoke( ref diallerCp.m_irfast.m_bits ) );
			InstanceHolder0114.Access( diallerPlatformDiallerCp, InstanceHolder0074.Invoke( ref diallerCp.m_irfast.m_bits ) );
			InstanceHolder0265.Access( diallerPlatformDiallerCp, InstanceHolder92.Invoke( ref diallerCp.m_irfast.m_bits ) );
			InstanceHolder0512.Access( diallerPlatformDiallerCp, IrfastBitsAccessor7.Invoke( ref diallerCp.m_irfast.m_bits ) );
			// Six SIA settings are taken from m_sia, and ReadDiallerSettings writes the same six
			// back.
			Sentinel1222.Access( diallerPlatformDiallerCp, InstanceHolder0562.Invoke( ref diallerCp.m_sia ) );
			StaticHolder002.Access( diallerPlatformDiallerCp, InstanceHolder0485.Invoke( ref diallerCp.m_sia ) );
			InstanceHolder1202.Access( diallerPlatformDiallerCp, Marker016.Invoke( ref diallerCp.m_sia ) );
			InstanceHolder08010.Access( diallerPlatformDiallerCp, InstanceHolder1084.Invoke( ref diallerCp.m_sia ) );
			StaticHolder0092.Access( diallerPlatformDiallerCp, ValueHolder004.Invoke( ref diallerCp.m_sia ) );
			SiaWriter6.Access( diallerPlatformDiallerCp, SingletonHolder043.Invoke( ref diallerCp.m_sia ) );
			// Three values are taken from the general m_flags field. A further bit of the same
			// field decides how m_ccode is formatted below.
			SelfHolder0512.Access( diallerPlatformDiallerCp, GarnetTrellis.Invoke( ref diallerCp.m_flags ) );
			Holder017.Access( diallerPlatformDiallerCp, EmberGate.Invoke( ref diallerCp.m_flags ) );
			ProtectedSingleton063.Access( diallerPlatformDiallerCp, SelfHolder1452.Invoke( ref diallerCp.m_flags ) );
			// The online, fail and backup inputs are resolved to Input entities on the controller.
			SelfHolder096.Access( diallerPlatformDiallerCp, converter.CreateEntity<INPUT_T, Input>( InstanceHolder0772.Access( apiController ), diallerCp.m_digi_online_input ) );
			InstanceHolder97.Access( diallerPlatformDiallerCp, converter.CreateEntity<INPUT_T, Input>( InstanceHolder0772.Access( apiController ), diallerCp.m_digi_fail_input ) );
			SingletonHolder0913.Access( diallerPlatformDiallerCp, converter.CreateEntity<INPUT_T, Input>( InstanceHolder0772.Access( apiController ), diallerCp.m_digi_backup_input ) );

			// The flag chooses which resource string is passed with m_ccode to the formatter.
			// ReadDiallerSettings stores the hex/ASCII result of parsing back into m_flags, so the
			// chosen format follows the parsed text.
			if ( CCodeFlagAccessor.Invoke( ref diallerCp.m_flags ) )
			{
				Sentinel0412.Access( diallerPlatformDiallerCp, SelfHolder108.Invoke( ResourceStrings.GetString( 6251 ), diallerCp.m_ccode ) );
			}
			else
			{
				Sentinel0412.Access( diallerPlatformDiallerCp, SelfHolder108.Invoke( ResourceStrings.GetString( 6262 ), diallerCp.m_ccode ) );
			}

			// The review filter is converted against the controller and the filter already on the
			// object. The same accessor supplies the group that ReadDiallerSettings packs.
			ReviewFilterWriter.Access( diallerPlatformDiallerCp, ConvertReviewFilter( diallerCp.m_reviewFilter, apiController, InstanceHolder1204.Access( diallerPlatformDiallerCp ) ) );
        }

		/// <summary>
		/// Builds a CTDigiP from ourDiallerCp. Fields that this method does not assign keep
		/// whatever ctaskp already held.
		/// </summary>
		CTDigiP ReadDiallerSettings( ODiallerCP ourDiallerCp, ref CTaskP ctaskp, Controller apiController )
		{
			// Starting from the existing digi programming preserves fields that the object does
			// not model.
			var newCtaskp = ctaskp.m_prog.m_digi_prog;

			newCtaskp.m_format = converter.GetEnumValue<DIGI_FORMAT_T>( SelfHolder75.Access( ourDiallerCp ) );

			// Missing numbers are only reported, and the method still continues. A null slot is
			// simply not written, so it keeps its earlier value in the result.
			if ( InstanceHolder0047.Access( ourDiallerCp ) == null )
			{
				if ( InstanceHolder1154.Access( ourDiallerCp ) == null )
				{
				ReportAlert( NoTelephoneNumberError, SingletonHolder1010.Invoke(EmberJunction.Invoke( ResourceStrings.GetString( 6313 ) )) );
				}
			}

			if ( InstanceHolder0047.Access( ourDiallerCp ) != null )
			{
				// Each telephone pair is converted back to its raw form and placed in the same
				// slot it was read from.
				SingletonHolder80.Invoke( ref newCtaskp.m_dialler.m_tel_num, 0, QPairConverter.ToQPairT( InstanceHolder0047.Access( ourDiallerCp ) ) );
			}
			if ( InstanceHolder1154.Access( ourDiallerCp ) != null )
			{
				SingletonHolder80.Invoke( ref newCtaskp.m_dialler.m_tel_num, 1, QPairConverter.ToQPairT( InstanceHolder1154.Access( ourDiallerCp ) ) );
			}
			// The comms-task group is taken from the review filter object, not from a field of the
			// dialler object itself.
			StateBitMapping.PackCommsTaskGroup( ref newCtaskp.m_group, InstanceHolder03510.Access( InstanceHolder1204.Access( ourDiallerCp ) ) );
			// The two buffering writes touch the same flags field: the whole flag value first,
			// then the single disabled bit.
			InstanceHolder0155.Invoke( ref newCtaskp.m_report_buffering.m_flags, FjordDepot.Access( ourDiallerCp ) );
			InstanceHolder0072.Invoke( ref newCtaskp.m_report_buffering.m_flags, CedarFlint.Access( ourDiallerCp ) == ODiallerCP.ReportBufferOption.Disabled );
			GarnetGable.Invoke( ref newCtaskp.m_report_buffering.m_timeout_min, BasaltAnchor.Access( ourDiallerCp ) );
			// Actions are resolved to controller action types against apiController.
			newCtaskp.m_dialler.m_seize_action = ToActionType( apiController, InstanceHolder102.Access( ourDiallerCp ) );
			newCtaskp.m_dialler.m_pass_action = ToActionType( apiController, InstanceHolder1128.Access( ourDiallerCp ) );
			InstanceHolder1002.Invoke( ref newCtaskp.m_dialler.m_dial_options, SingletonHolder1414.Access( ourDiallerCp ) );
			ValueHolder005.Invoke( ref newCtaskp.m_dialler.m_dial_options, DialOptionsReader2.Access( ourDiallerCp ) );
			Marker005.Invoke( ref newCtaskp.m_dialler.m_dial_options, InstanceHolder0063.Access( ourDiallerCp ) );
			newCtaskp.m_dialler.m_hs_wait = StaticHolder017.Access( ourDiallerCp );
			newCtaskp.m_dialler.m_ack_wait = AckWaitReader.Access( ourDiallerCp );
			newCtaskp.m_dialler.m_max_time = MaxTimeReader.Access( ourDiallerCp );
			newCtaskp.m_dialler.m_back_time = Sentinel0882.Access( ourDiallerCp );
			newCtaskp.m_dialler.m_max_events = InstanceHolder1144.Access( ourDiallerCp );
			// The global entity number is narrowed to a byte to fit the dialler field.
			newCtaskp.m_dialler.m_cback_num = (byte)converter.GetGlobalEntityNumber( InstanceHolder0379.Access( ourDiallerCp ) );
			newCtaskp.m_dialler.m_client_num = (byte)converter.GetGlobalEntityNumber( SingletonHolder342.Access( ourDiallerCp ) );
			newCtaskp.m_dialler.m_max_attempts = InstanceHolder1042.Access( ourDiallerCp );
			// The report delay is written through a helper rather than assigned directly, as are
			// the other packed fields.
			GarnetBeacon.Invoke( ref newCtaskp.m_dialler.m_delay_report_sec, ProtectedSingleton051.Access( ourDiallerCp ) );
			newCtaskp.m_sia_map = BasaltFlint.Access( ourDiallerCp );
			newCtaskp.m_cid_map = converter.GetEnumValue<CID_MAP_T>( StaticSelfHolder113.Access( ourDiallerCp ) );
			InstanceHolder342.Invoke( ref newCtaskp.m_irfast.m_bits, InstanceHolder144.Access( ourDiallerCp ) );
			Sentinel131.Invoke( ref newCtaskp.m_irfast.m_bits, InstanceHolder0647.Access( ourDiallerCp ) );
			InstanceHolder105.Invoke( ref newCtaskp.m_irfast.m_bits, DuneAnchor.Access( ourDiallerCp ) );
			Marker145.Invoke( ref newCtaskp.m_irfast.m_bits, SingletonHolder0182.Access( ourDiallerCp ) );
			StaticHolder1112.Invoke( ref newCtaskp.m_irfast.m_bits, InstanceHolder1037.Access( ourDiallerCp ) );
			InstanceHolder0509.Invoke( ref newCtaskp.m_irfast.m_bits, Marker028.Access( ourDiallerCp ) );
			SelfHolder37.Invoke( ref newCtaskp.m_irfast.m_bits, SingletonHolder1146.Access( ourDiallerCp ) );
			SelfHolder0732.Invoke( ref newCtaskp.m_sia, InstanceHolder70.Access( ourDiallerCp ) );
			StaticHolder1092.Invoke( ref newCtaskp.m_sia, SiaReader2.Access( ourDiallerCp ) );
			InstanceHolder1317.Invoke( ref newCtaskp.m_sia, SingletonHolder057.Access( ourDiallerCp ) );
			DualComSiaFlagWriter.Invoke( ref newCtaskp.m_sia, InstanceHolder1437.Access( ourDiallerCp ) );
			SingletonHolder6.Invoke( ref newCtaskp.m_sia, Sentinel117.Access( ourDiallerCp ) );
			StaticHolder042.Invoke( ref newCtaskp.m_sia, InstanceHolder0925.Access( ourDiallerCp ) );
			InstanceHolder0584.Invoke( ref newCtaskp.m_flags, InstanceHolder16.Access( ourDiallerCp ) );
			FlagsWriter5.Invoke( ref newCtaskp.m_flags, Sentinel1273.Access( ourDiallerCp ) );
			InstanceHolder019.Invoke( ref newCtaskp.m_flags, StaticHolder0862.Access( ourDiallerCp ) );

			bool isHexAscii;
			// ParseCardNumber returns the parsed code and reports through isHexAscii whether the
			// text was taken as hex or ASCII.
			newCtaskp.m_ccode = ParseCardNumber( StaticHolder026.Access( ourDiallerCp ), out isHexAscii, true );
			// The flag must be set from this parse so that WriteDiallerSettings picks the matching
			// format string next time.
			Sentinel96.Invoke( ref newCtaskp.m_flags, isHexAscii );

			// The three inputs are converted from entities back to their raw input records.
			newCtaskp.m_digi_online_input = converter.ConvertEntity<INPUT_T, Input>(
				Marker096.Access( ourDiallerCp ) );

			newCtaskp.m_digi_fail_input = converter.ConvertEntity<INPUT_T, Input>(
				ValueHolder053.Access( ourDiallerCp ) );

			newCtaskp.m_digi_backup_input = converter.ConvertEntity<INPUT_T, Input>(
				SingletonHolder372.Access( ourDiallerCp ) );

			// This overload takes only the filter object, unlike the three-argument form used when
			// writing.
			newCtaskp.m_reviewFilter = ConvertReviewFilter(
				InstanceHolder1204.Access( ourDiallerCp ) );

			// The caller decides where the returned record is stored. The field of ctaskp it
			// started from is not assigned here.
			return newCtaskp;
        }
    }
}
