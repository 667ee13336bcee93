using System;

using IntegritiDefs = IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed partial class EntityKey
	{
		/// <summary>
		/// Fills the reference from its numbers: the inverse of ModuleType, GetModuleNumber and GetItemNumber.
		/// </summary>
		private void Init(IntegritiDefs.ENTITY_ENUM_T entityType, IntegritiDefs.MOD_TYPES_T modType, int moduleNumber, int itemNumber)
		{
			this.EntityData = new IntegritiDefs.ENTITY_T();
			this.EntityData.m_etf.Type = entityType;
			switch (entityType)
			{
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
					this.EntityData.m_input.m_mod_type = modType;
					Put(out this.EntityData.m_input.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_input.m_input_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
					this.EntityData.m_aux.m_mod_type = modType;
					Put(out this.EntityData.m_aux.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_aux.m_aux_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
					this.EntityData.m_reader.m_mod_type = modType;
					Put(out this.EntityData.m_reader.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_reader.m_rdr_head, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
					this.EntityData.m_button.m_mod_type = modType;
					Put(out this.EntityData.m_button.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_button.m_button, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COUNT:
					this.EntityData.m_count.m_mod_type = modType;
					Put(out this.EntityData.m_count.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_count.m_input_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG:
					this.EntityData.m_alog.m_mod_type = modType;
					Put(out this.EntityData.m_alog.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_alog.m_input_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX:
					this.EntityData.m_alogaux.m_mod_type = modType;
					Put(out this.EntityData.m_alogaux.m_mod_num, moduleNumber);
					Put(out this.EntityData.m_alogaux.m_aux_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
					this.EntityData.m_module.m_mod_type = modType;
					Put(out this.EntityData.m_module.m_mod_num, moduleNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SIREN:
					this.EntityData.m_siren.m_mod_type = modType;
					Put(out this.EntityData.m_siren.m_mod_num, moduleNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE:
					// A module-structure file id keeps the module number as its item; any other keeps the structure type.
					this.EntityData.m_fileid.m_file = (IntegritiDefs.STRUCT_TYPE_T)moduleNumber;
					Put(out this.EntityData.m_fileid.m_item, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PRESET:
					Put(out this.EntityData.m_preset.m_msg, moduleNumber);
					Put(out this.EntityData.m_preset.m_index, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TIMER:
					Put(out this.EntityData.m_atimer.m_type, moduleNumber);
					Put(out this.EntityData.m_atimer.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCESSID:
					Put(out this.EntityData.m_processid.m_type, (int)modType);
					Put(out this.EntityData.m_processid.m_subtype, moduleNumber);
					Put(out this.EntityData.m_processid.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FATFILE:
					Put(out this.EntityData.m_fatfile.m_drive, (int)modType);
					Put(out this.EntityData.m_fatfile.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER:
					this.EntityData.m_user.m_msb = (byte)(itemNumber >> 16);
					this.EntityData.m_user.m_isb = (byte)(itemNumber >> 8);
					this.EntityData.m_user.m_lsb = (byte)itemNumber;
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CONSTANT:
					this.EntityData.m_constant.m_msb = (byte)(itemNumber >> 16);
					this.EntityData.m_constant.m_isb = (byte)(itemNumber >> 8);
					this.EntityData.m_constant.m_lsb = (byte)itemNumber;
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOORTYPE:
					Put(out this.EntityData.m_dtype.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALDOORTYPE:
					Put(out this.EntityData.m_qdtype.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODGROUP:
					Put(out this.EntityData.m_mgrp.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PARTGROUP:
					Put(out this.EntityData.m_pgrp.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALGROUP:
					Put(out this.EntityData.m_qgrp.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FPLATE:
					Put(out this.EntityData.m_fplate.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TPERIOD:
					Put(out this.EntityData.m_tperiod.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LCDMSG:
					Put(out this.EntityData.m_lcdmsg.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SCHEDULE:
					Put(out this.EntityData.m_schedule.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GVAR:
					Put(out this.EntityData.m_gvar.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AREA:
					Put(out this.EntityData.m_area.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALIST:
					Put(out this.EntityData.m_alist.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOOR:
					Put(out this.EntityData.m_door.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DLIST:
					Put(out this.EntityData.m_dlist.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLOOR:
					Put(out this.EntityData.m_floor.m_floor, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLIST:
					Put(out this.EntityData.m_flist.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LIFT:
					Put(out this.EntityData.m_lift.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LGROUP:
					Put(out this.EntityData.m_lgroup.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LLIST:
					Put(out this.EntityData.m_llist.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_XLIST:
					Put(out this.EntityData.m_xlist.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PSTATE:
					Put(out this.EntityData.m_paction.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ILOCK:
					Put(out this.EntityData.m_ilock.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELNO:
					Put(out this.EntityData.m_telnum.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELLIST:
					Put(out this.EntityData.m_tellist.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CFORMAT:
					Put(out this.EntityData.m_cformat.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GTIMER:
					Put(out this.EntityData.m_gtimer.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACON:
					Put(out this.EntityData.m_aircon.m_unit, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCEDURE:
					Put(out this.EntityData.m_procedure.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COMPARE:
					Put(out this.EntityData.m_compare.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_EOL:
					Put(out this.EntityData.m_eol.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTEMP:
					Put(out this.EntityData.m_ctemplate.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTASK:
					Put(out this.EntityData.m_ctask.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LTYPE:
					Put(out this.EntityData.m_ltype.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QLTYPE:
					Put(out this.EntityData.m_qltype.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_HOLIDAY:
					Put(out this.EntityData.m_holiday.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DNS:
					Put(out this.EntityData.m_dns.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_APARTMENT:
					Put(out this.EntityData.m_apartment.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACTIONLIST:
					Put(out this.EntityData.m_actionlist.m_item, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FOREIGN:
					Put(out this.EntityData.m_foreign.m_reference, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CENTITY:
					Put(out this.EntityData.m_centity.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_OFFLINE:
					Put(out this.EntityData.m_offline.m_num, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER_QUAL:
					Put(out this.EntityData.m_user_qual.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LOCATION:
					Put(out this.EntityData.m_location.m_number, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LOCKER:
					Put(out this.EntityData.m_locker.m_item, itemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LBANK:
					Put(out this.EntityData.m_lbank.m_item, itemNumber);
					break;
			}
		}

		/// <summary>
		/// The key as it shows in channel tracking lines (ChannelEntityList).
		/// </summary>
		public string TrackingString
		{
			get { return this.ToString(); }
		}

		// Stores a number in a byte, ushort or byte-sized enum field of the reference.
		private static void Put<T>(out T field, int value)
		{
			field = typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
