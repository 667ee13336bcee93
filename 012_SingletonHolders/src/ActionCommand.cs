/*
 * Wraps an action command record so it can be built for a channel, or read back from a received
 * Frame, and turned into a payload or a text summary. A new command starts from a default record
 * with the doer context set to DC_WELLEVIO. A received one has its frame header and payload joined
 * into one buffer and deserialized. Properties read and write the record's fields, several through
 * helper Invoke calls that take the action or doer fields by ref. ToPayload serializes the whole
 * record and drops the leading SubPacket.HeaderSize bytes, and Description builds a summary whose
 * layout depends on the action type.
 */
using System;
using System.Text;

using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// Command to perform an Integriti action (ACTION_T)
	/// </summary>
	public sealed class ActionCommand : ProtocolMessage
	{
		#region WELLEVIO_CMD_ACTION
		
		/// <summary>
		/// The full command record, header included, since ToPayload strips SubPacket.HeaderSize
		/// bytes from its serialized form and FromFrame rebuilds it from header plus payload.
		/// </summary>
		WELLEVIO_CMD_ACTION_T m_data;

		public ActionCommand(WELLEVIO_CHANNEL_TYPES_T channel)
		{
			// m_data is assigned after this call, so the record begins from default values plus
			// the doer context set next, whatever this call does.
			MessageFormatter.Invoke(this, channel);
			m_data = default(WELLEVIO_CMD_ACTION_T);
			// Marks the doer context as DC_WELLEVIO, the only field a channel-built command sets
			// before its properties are assigned.
			m_data.m_doer.m_context = DOER_CONTEXT_T.DC_WELLEVIO;
		}

		internal ActionCommand(Frame frame)
		{
			// Fills m_data from the frame; the validation result is kept only in this local.
			bool valid = FromFrame(frame);
		}

		/// <summary>
		/// Parameter 1
		/// </summary>
		public ACTION_T Action{ get{ return m_data.m_action;} set{ m_data.m_action = value;}}
		/// <summary>
		/// Parameter 2
		/// </summary>
		public ACTION_TYPE_T ActionType{ get{ return m_data.m_action.m_type;} set{ m_data.m_action.m_type = value;}}
		/// <summary>
		/// Parameter 2
		/// </summary>
		public ACTION_T.ActionToTake PrimaryAction{ get{ return ActionToTakeReader.Invoke(ref m_data.m_action);} set{ AckMessage.Invoke(ref m_data.m_action, value);}}
		/// <summary>
		/// Parameter 2
		/// </summary>
		public ACTION_T.ActionToTake SecondaryAction{ get{ return InstanceHolder045.Invoke(ref m_data.m_action);} set{ SelfHolder41.Invoke(ref m_data.m_action, value);}}
		/// <summary>
		/// Parameter 2
		/// </summary>
		public bool ActionOption{ get{ return ActionOptionReader.Invoke(ref m_data.m_action);} set{ InstanceHolder050.Invoke(ref m_data.m_action, value);}}
		/// <summary>
		/// Parameter 3
		/// </summary>
		public bool DoerDrf{ get{ return SelfHolder104.Invoke(ref m_data.m_doer.m_drf);} set{ InstanceHolder122.Invoke(ref m_data.m_doer.m_drf, value);}}
		/// <summary>
		/// Parameter 4
		/// </summary>
		public EntityKey Doer{ get{ return new EntityKey(m_data.m_doer.m_entity);} set{ m_data.m_doer.m_entity=value.EntityData;}}
		#endregion WELLEVIO_CMD_ACTION

		public override WELLEVIO_COMMAND_T Command
		{
			// The same command code for every instance, whatever ActionType holds.
			get{ return WELLEVIO_COMMAND_T.CMD_IR_AREA_ACTION_T;}
		}

		bool FromFrame(Frame c)
		{
			// Room for a whole record: the fixed header size plus however many payload bytes the
			// frame carries.
			var  data = new byte[SubPacket.HeaderSize+c.Payload.Length];
			var l = 0;
			c.Header.WriteTo(data, ref l);
			// The payload goes at the offset l holds after WriteTo, so header and parameters sit
			// back to back as one serialized record.
			Array.Copy(c.Payload, 0, data, l, c.Payload.Length);
			// Deserializes from offset 0, where the header was written.
			m_data = CommonCodebase.FromBytes<WELLEVIO_CMD_ACTION_T>(data, 0);
			// The result depends only on the header check in Validate.
			return Validate();
		}

		/// <summary>
		/// Checks the header of the command
		/// </summary>
		/// <returns>true if the header of the command is valid</returns>
		public override bool Validate()
		{
			// Adds no checks of its own, so parameter contents are not examined.
			return base.Validate();
		}

		/// <summary>
		/// Gets the parameter data of the command
		/// </summary>
		/// <returns>the parameter data</returns>
		public override byte[] ToPayload()
		{
			var data = CommonCodebase.ToBytes<WELLEVIO_CMD_ACTION_T>(m_data);
			//We manually calculate as we could be a specific message type
			var parameterData = new byte[data.Length - SubPacket.HeaderSize];
			// For example, a 40-byte record with an 8-byte header gives a 32-byte array copied
			// from offset 8. A record shorter than the header would give a negative array length,
			// which throws OverflowException.
			Array.Copy(data, SubPacket.HeaderSize, parameterData, 0, parameterData.Length);
			return parameterData;
		}

		/// <summary>
		/// Gets the command summary as a string
		/// </summary>
		/// <returns>the string summary</returns>
		public override string Description
		{
			get
			{
				// Starts the summary from PanelVersion2's text for this command, then appends the
				// action type.
				var summary = PanelVersion2.Invoke(this);
				summary += string.Format(StringTable.GetString(1), ActionType);
				// Each action type reads its own member of m_adata and picks its own format
				// string. Types that share a branch use the same member and layout.
				switch(ActionType)
				{
					case ACTION_TYPE_T.TR_AREA:
					case ACTION_TYPE_T.TR_AREAZONE:
						// Area actions show the target object followed by both ActionToTake
						// values.
						summary += string.Format(StringTable.GetString(28), new EntityKey(m_data.m_action.m_adata.m_area_action.m_object).ToString(), PrimaryAction, SecondaryAction);
						break;
					case ACTION_TYPE_T.TR_AUX_AREA:
					case ACTION_TYPE_T.TR_AUX_AREAZONE:
						summary += string.Format(StringTable.GetString(55), new object[] {new EntityKey(m_data.m_action.m_adata.m_aux_action.m_object).ToString(), PrimaryAction, SecondaryAction, m_data.m_action.m_adata.m_aux_action.m_on_time, m_data.m_action.m_adata.m_aux_action.m_off_time});
						break;
					case ACTION_TYPE_T.TR_DOOR:
					case ACTION_TYPE_T.TR_DOOR_STATE:
						summary += string.Format(StringTable.GetString(118), new object[] {new EntityKey(m_data.m_action.m_adata.m_door_action.m_object).ToString(), PrimaryAction, SecondaryAction, m_data.m_action.m_adata.m_door_action.m_time});
						break;
					case ACTION_TYPE_T.TR_LIFT:
					case ACTION_TYPE_T.TR_LIFTFLOOR:
					case ACTION_TYPE_T.TR_LIFT_ON:
					case ACTION_TYPE_T.TR_LIFTFLOOR_ON:
						summary += string.Format(StringTable.GetString(163), new object[] {new EntityKey(m_data.m_action.m_adata.m_lift_action.m_floor).ToString(), new EntityKey(m_data.m_action.m_adata.m_lift_action.m_lift).ToString(), PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_TRGINPUT:
						// The input, user, area, siren and timer ids below are wrapped in a new
						// ENTITY_T before being shown as an EntityKey.
						summary += string.Format(StringTable.GetString(252), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_trginput_action.m_input)).ToString(), m_data.m_action.m_adata.m_trginput_action.m_desired_global_state, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_USERAREA:
						summary += string.Format(StringTable.GetString(339), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_uarea_action.m_user)).ToString(), m_data.m_action.m_adata.m_uarea_action.m_location, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_AREACOUNT:
						summary += string.Format(StringTable.GetString(394), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_acount_action.m_area)).ToString(), m_data.m_action.m_adata.m_acount_action.m_num_users, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_ICOUNT:
						summary += string.Format(StringTable.GetString(473), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_icount_action.m_input)).ToString(), m_data.m_action.m_adata.m_icount_action.m_count, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_SIREN:
						summary += string.Format(StringTable.GetString(548), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_siren_action.m_siren)).ToString(), m_data.m_action.m_adata.m_siren_action.m_siren_time_100ms, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_TIMER:
						summary += string.Format(StringTable.GetString(627), new object[] {new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_gtimer_action.m_gtimer)).ToString(), m_data.m_action.m_adata.m_gtimer_action.m_etime_100ms, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_VAR:
					{
						var variable = new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_gvar_action.m_gvar)).ToString();
						// When SelfHolder74 returns false, the variable's integer value is shown.
						// When it returns true, m_entity_or_int is shown as an entity key.
						if (!SelfHolder74.Invoke(ref m_data.m_action.m_adata.m_gvar_action))
							summary += string.Format(StringTable.GetString(700), new object[] {variable, m_data.m_action.m_adata.m_gvar_action.m_entity_or_int.m_gvar_value, PrimaryAction, SecondaryAction});
						else
							summary += string.Format(StringTable.GetString(769), new object[] {variable, new EntityKey(m_data.m_action.m_adata.m_gvar_action.m_entity_or_int.m_entity).ToString(), PrimaryAction, SecondaryAction});
						break;
					}
					case ACTION_TYPE_T.TR_AC:
						// Air-conditioning fields are formatted as raw values, with no EntityKey
						// wrapping.
						summary += string.Format(StringTable.GetString(864), new object[] {m_data.m_action.m_adata.m_air_action.m_unit, m_data.m_action.m_adata.m_air_action.m_mode, m_data.m_action.m_adata.m_air_action.m_run_time, m_data.m_action.m_adata.m_air_action.m_delay_time, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_AC2:
						summary += string.Format(StringTable.GetString(1018), new object[] {m_data.m_action.m_adata.m_air_action2.m_unit, m_data.m_action.m_adata.m_air_action2.m_set_temp, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_ALIFT:
						// TR_ALIFT reads the same m_lift_action as the lift branch above, but
						// formats floor and lift as raw values rather than entity keys.
						summary += string.Format(StringTable.GetString(1093), new object[] {m_data.m_action.m_adata.m_lift_action.m_floor, m_data.m_action.m_adata.m_lift_action.m_lift, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_MACRO:
						summary += string.Format(StringTable.GetString(1172), new object[] {m_data.m_action.m_adata.m_macro_action.m_procedure, m_data.m_action.m_adata.m_macro_action.m_variable, PrimaryAction, SecondaryAction});
						break;
					case ACTION_TYPE_T.TR_ISOLATE:
						// Uses the params overload with three values in place of an explicit
						// object array.
						summary += string.Format(StringTable.GetString(1257), new EntityKey(new ENTITY_T(m_data.m_action.m_adata.m_isolate_action.m_input)).ToString(), PrimaryAction, SecondaryAction);
						break;
					case ACTION_TYPE_T.TR_CTASK:
						summary += string.Format(StringTable.GetString(1316), m_data.m_action.m_adata.m_ctask_action.m_ct_number, PrimaryAction, SecondaryAction);
						break;
					default:
						// Any type without a branch shows only its name, with no parameter
						// details.
						summary += string.Format(StringTable.GetString(1385), ActionType.ToString());
						break;
				}
				// Every branch ends by appending the doer, which Doer builds as a new EntityKey
				// from m_doer.m_entity.
				summary += string.Format(StringTable.GetString(1396), Doer);
				// ActionOption true selects string 1491 and false selects 1470.
				summary += string.Format(StringTable.GetString(1429), ActionOption ? StringTable.GetString(1491) : StringTable.GetString(1470));
				return summary;
			}
		}
	}
}
