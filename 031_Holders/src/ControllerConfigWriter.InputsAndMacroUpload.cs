/*
 * Turns database entities into byte records and queues them on the converter as controller write
 * requests. UploadInputs fills one INPUTP_T from the input that EntityReader returns, including up
 * to eight area slots taken from a RefInputArea query, and queues it as one request. UploadMacros
 * runs BuildMacroPackets for each of the controller's macros to produce a header packet, one
 * packet per statement and a footer packet, numbering them all from one shared counter, and then
 * queues a closing file command with the next number. SaveMacro decodes a MACROP_T from a
 * request's bytes and adds it to PendingMacros.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace Holders
{
	public sealed partial class ControllerConfigWriter
	{
		/// <summary>
		/// Converts an input into bytes that represent a controller input.
		/// </summary>
		private void UploadInputs()
		{
			Input input = (Input)EntityReader.Invoke(converter);
			ControllerWriteRequest request = CreateDefaultJob();
			INPUTP_T record = CreateDefault<INPUTP_T>((ModuleEntity)input);
			// The name is passed through GetTruncatedName with a limit of 32 before the record
			// stores it.
			InputNameSetter.InvokeStatic(ref record, GetTruncatedName(input, 32u));
			record.m_zone_type = converter.GetEnumValue<ZONE_TYPE_T>((Enum)InstanceHolder0645.Invoke(input));
			// Each setter below writes one value from the input into the shared m_ifg field by
			// ref, so every setter changes the record itself and not a copy.
			Sentinel1424.InvokeStatic(ref record.m_ifg, InputFlagSource.Invoke(input));
			InstanceHolder0339.InvokeStatic(ref record.m_ifg, Sentinel0232.Invoke(input));
			InstanceHolder0357.InvokeStatic(ref record.m_ifg, StaticSelfHolder018.Invoke(input));
			SingletonHolder1435.InvokeStatic(ref record.m_ifg, Sentinel0072.Invoke(input));
			InstanceHolder10010.InvokeStatic(ref record.m_ifg, Sentinel0812.Invoke(input));
			InstanceHolder0243.InvokeStatic(ref record.m_ifg, SingletonHolder081.Invoke(input));
			SelfHolder075.InvokeStatic(ref record.m_ifg, SelfHolder0962.Invoke(input));
			InputFlagSetter.InvokeStatic(ref record.m_ifg, InputFlagReader.Invoke(input));
			ValueHolder011.InvokeStatic(ref record.m_ifg, JuniperLedger.Invoke(input));
			InstanceHolder11.InvokeStatic(ref record.m_ifg, NodeSentinel.Invoke(input));
			// Both calibration fields store the global entity number of a referenced entity,
			// passed through StaticHolder142, rather than the entity itself.
			record.m_alog_calibration = StaticHolder142.InvokeStatic(converter.GetGlobalEntityNumber(InstanceHolder0617.Invoke(input)));
			record.m_count_calibration = StaticHolder142.InvokeStatic(converter.GetGlobalEntityNumber(InstanceHolder0678.Invoke(input)));
			GarnetBeacon.InvokeStatic(ref record.m_log_time1s, SelfHolder0282.Invoke(input));
			record.m_alog_hysteresis = InstanceHolder1093.Invoke(input);
			record.m_iaction = ToActionType(StaticHolder0053.Invoke(input), Sentinel1383.Invoke(input));
			record.m_cidmsg = Holder057.Invoke(input);
			record.m_sia_type = converter.GetEnumValue<SIA_REPORT_TYPES_T>((Enum)StaticHolder137.Invoke(input));
			// All eight area and pgrp slots are first set to the values built from 0, so slots
			// that the query below does not fill keep those values.
			int index = 0;
			for (; index < 8L; index++)
			{
				InstanceHolder1268.InvokeStatic(ref record.m_area, index, Sentinel050.InvokeStatic(0));
				SingletonHolder793.InvokeStatic(ref record.m_pgrp, index, InstanceHolder0976.InvokeStatic(0));
			}
			// The query condition comes from resource string 11067, combined with a value read
			// from the input.
			List<RefInputArea> areas = StaticHolder060.Invoke(QueryWhere.Invoke(session.CreateQuery<RefInputArea>(), SingletonHolder0772.InvokeStatic(ResourceStrings.GetString(11067), InstanceHolder0727.Invoke(input))));
			// slot advances only for areas that pass both checks, so rejected areas leave no gaps.
			// For example, with areas A (mismatch), B and C (valid), B goes to slot 0 and C to
			// slot 1.
			int slot = 0;
			List<RefInputArea>.Enumerator enumerator = StaticHolder0163.Invoke(areas);
			try
			{
				while (Singleton045.InvokeStatic(ref enumerator))
				{
					RefInputArea area = InstanceHolder1466.InvokeStatic(ref enumerator);
					// If the value read from the area's referenced item differs from the input's
					// value, the area is reported as a database error, with four names in the
					// message, and is skipped.
					if (ValueHolder019.Invoke(InstanceHolder0183.Invoke(area)) != InstanceHolder1448.Invoke(input))
					{
						ReportAlert(ErrorType.Database, SingletonHolder1010.InvokeStatic(ResourceStrings.GetString(11078), new object[]
						{
							ControllerNameSource.Invoke(input),
							ControllerNameSource.Invoke(StaticHolder0053.Invoke(input)),
							ControllerNameSource.Invoke(InstanceHolder0183.Invoke(area)),
							ControllerNameSource.Invoke(Sentinel76.Invoke(InstanceHolder0183.Invoke(area)))
						}));
					}
					else if (InstanceHolder13111.Invoke(area) == null)
					{
						ReportAlert(ErrorType.ItemNotExist, Sentinel0852.InvokeStatic(ResourceStrings.GetString(11252), ControllerNameSource.Invoke(input), ControllerNameSource.Invoke(StaticHolder0053.Invoke(input)), ControllerNameSource.Invoke(InstanceHolder0183.Invoke(area))));
					}
					else
					{
						// A ninth valid area reports OutOfRange with the limit 8 and stops the
						// loop. The eight slots already filled are kept, and the record is still
						// queued.
						if (8L <= slot)
						{
							ReportAlert(ErrorType.OutOfRange, ExceptionMessageFactory.InvokeStatic(ResourceStrings.GetString(11404), SingletonHolder1393.Invoke(areas), 8u));
							break;
						}
						InstanceHolder1268.InvokeStatic(ref record.m_area, slot, Sentinel050.InvokeStatic(converter.ToByteId(InstanceHolder0183.Invoke(area))));
						SingletonHolder793.InvokeStatic(ref record.m_pgrp, slot, InstanceHolder0976.InvokeStatic(converter.GetGlobalEntityNumber(InstanceHolder13111.Invoke(area))));
						slot++;
					}
				}
			}
			finally
			{
				// The enumerator is disposed in finally, so an exception thrown by a check or a
				// setter still releases it.
				enumerator.Dispose();
			}
			InstanceHolder1355.Invoke(request, CommonCodebase.ToBytes<INPUTP_T>(record));
			converter.AddPendingItem(request);
		}
		/// <summary>
		/// Writes all macros of the controller, followed by a closing file command.
		/// </summary>
		/// <param name="controller"></param>
		public void UploadMacros(Controller controller)
		{
			// Macros are limited by resource string 11550 to this controller and sorted ascending
			// on the field named by resource string 11571, so packet numbers follow that order.
			List<Macro> macros = InstanceHolder1012.Invoke(InstanceHolder1422.Invoke(InstanceHolder302.Invoke(session.CreateQuery<Macro>(), SingletonHolder0772.InvokeStatic(ResourceStrings.GetString(11550), controller)), ResourceStrings.GetString(11571), SortOrder.Ascending));
			ushort num = 1;
			ControllerWriteRequest endRequest;
			foreach (Macro macro in macros)
			{
				List<ControllerWriteRequest> requests = BuildMacroPackets(macro, num);
				// num is the next free packet number. Adding the value JuniperAnchor returns for
				// the list lets the next macro start after this one's packets. As a ushort it
				// wraps past 65535.
				num += (ushort)JuniperAnchor.Invoke(requests);
				foreach (ControllerWriteRequest request in requests)
				{
					converter.AddPendingItem(request);
				}
			}
			// The closing command has a null macro and takes the number that follows the last
			// macro packet.
			endRequest = BuildFileCommand(ControllerWriteRequest.WriteKind.Write, controller, null, num);
			converter.AddPendingItem(endRequest);
		}
		/// <summary>
		/// Reads a macro record from the request and keeps it.
		/// </summary>
		/// <param name="request"></param>
		/// <param name="objects"></param>
		private SyncResult SaveMacro(ControllerWriteBase request, List<DBObject> objects)
		{
			// When the holder is null the record is not decoded, yet the call still returns
			// Success.
			if (Sentinel0343.InvokeStatic(this) != null)
			{
				// The record is decoded from offset 0 of the bytes that Sentinel0362 returns for
				// the request.
				MACROP_T macroRecord = CommonCodebase.FromBytes<MACROP_T>(Sentinel0362.Invoke(request), 0);
				InstanceHolder63.Invoke(Sentinel0343.InvokeStatic(this).PendingMacros, macroRecord);
			}
			return SyncResult.Success;
		}
		/// <summary>
		/// Translates a macro into a list of write requests.
		/// </summary>
		/// <param name="macro"></param>
		/// <param name="startId"></param>
		private List<ControllerWriteRequest> BuildMacroPackets(Macro macro, ushort startId)
		{
			// Numbers run from startId without gaps: the header gets startId, n statements get
			// startId+1 to startId+n, and the footer gets startId+n+1. For example, startId 1 with
			// 3 statements yields packets 1 to 5.
			List<ControllerWriteRequest> array = RequestListFactory.InvokeStatic();
			Controller controller = Sentinel76.Invoke(macro) as Controller;
			ushort num = startId;
			ControllerWriteRequest item = BuildFileCommand(ControllerWriteRequest.WriteKind.Write, controller, macro, num);
			num += 1;
			MACROP_T header = BuildMacroHeader(macro);
			InstanceHolder1355.Invoke(item, CommonCodebase.ToBytes<MACROP_T>(header));
			InstanceHolder0168.Invoke(array, item);
			Func<MacroStatement, int> indexSelector;
			// The statement-id selector is created once and stored in the static DelegateCache
			// field, so later calls reuse the same delegate.
			if ((indexSelector = ControllerConfigWriter.DelegateCache.GetStatementIndex) == null)
			{
				ControllerConfigWriter.DelegateCache.GetStatementIndex = indexSelector = ControllerConfigWriter.DelegateCache.Instance.MacroStatementId;
			}
			// The statements are passed to LumenGate together with a selector built from the
			// statement id. The loop below then walks the same collection.
			LumenGate.Invoke(SelfHolder91.Invoke(macro), SelfHolder62.InvokeStatic(indexSelector));
			foreach (MacroStatement statement in SelfHolder91.Invoke(macro))
			{
				ControllerWriteRequest item2 = BuildFileCommand(ControllerWriteRequest.WriteKind.Write, controller, macro, num);
				num += 1;
				// The request itself is passed to BuildMacroPayload along with the statement and
				// the macro.
				MACROP_T payload = BuildMacroPayload(statement, macro, item2);
				InstanceHolder1355.Invoke(item2, CommonCodebase.ToBytes<MACROP_T>(payload));
				InstanceHolder0168.Invoke(array, item2);
			}
			item = BuildFileCommand(ControllerWriteRequest.WriteKind.Write, controller, macro, num);
			num += 1;
			MACROP_T footer = BuildEmptyMacroHeader(macro);
			InstanceHolder1355.Invoke(item, CommonCodebase.ToBytes<MACROP_T>(footer));
			InstanceHolder0168.Invoke(array, item);
			return array;
		}
		/// <summary>
		/// Start macro
		/// </summary>
		/// <param name="macro"></param>
		private unsafe MACROP_T BuildMacroHeader(Macro macro)
		{
			MACROP_T result;
			result = default(MACROP_T);
			// The header and the footer both set the outer flags with 1. They differ in the
			// StaticSelfHolder057 flag (false here, true in the footer), and only the header
			// carries the procedure, the header flags from the macro and the name.
			StaticSelfHolder015.InvokeStatic(ref result.m_flags, 1);
			ref HEADER_MACRO_T ptr = ref result.m_data.m_header;
			ENTITY_T entity_t = converter.GetEntityType(macro);
			ptr.m_procedure = entity_t.m_procedure;
			InstanceHolder1402.InvokeStatic(ref result.m_data.m_header.m_flags, SelfHolder72.Invoke(macro));
			StaticSelfHolder057.InvokeStatic(ref result.m_data.m_header.m_flags, false);
			// The statement count is cast to ushort, so a count above 65535 wraps.
			result.m_data.m_header.m_statements = (ushort)InstanceHolder0633.Invoke(SelfHolder91.Invoke(macro));
			result.m_data.m_header.m_mappings = 0;
			result.m_data.m_header.m_block_no = 0;
			// The name is encoded with a limit of 24 and copied byte by byte into the fixed
			// buffer. Bytes past the encoded length keep the zeros from default.
			byte[] array = EncodeToBytes(ControllerNameSource.Invoke(macro), 24u);
			byte* ptr2 = &result.m_data.m_header.m_name.FixedElementField;
			for (int i = 0; i < array.Length; i++)
			{
				ptr2[i] = array[i];
			}
			return result;
		}
		/// <summary>
		/// End macro
		/// </summary>
		/// <param name="macro"></param>
		private MACROP_T BuildEmptyMacroHeader(Macro macro)
		{
			MACROP_T result;
			result = default(MACROP_T);
			StaticSelfHolder015.InvokeStatic(ref result.m_flags, 1);
			StaticSelfHolder057.InvokeStatic(ref result.m_data.m_header.m_flags, true);
			// The footer repeats the header's statement count. mappings and block_no are 0 in
			// both.
			result.m_data.m_header.m_statements = (ushort)InstanceHolder0633.Invoke(SelfHolder91.Invoke(macro));
			result.m_data.m_header.m_mappings = 0;
			result.m_data.m_header.m_block_no = 0;
			return result;
		}
	}
}
