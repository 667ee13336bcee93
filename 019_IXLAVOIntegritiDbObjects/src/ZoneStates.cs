/*
 * Stores, as one database row, which of sixteen zone-state flags are selected, and turns them into
 * controller state values, bit masks, display text and property visibility. Flag n pairs with slot
 * n of a StateSchema, with Spare taking slot 13. The session overloads look up the first
 * StateSchema whose Controller_ID matches and then call the schema overloads, which do the actual
 * mapping. A static table of display names, filled once when the type is first used, feeds
 * ToString. A static visibility mode, shared by every instance, decides what IsPropertyVisible
 * reports.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Table]
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class ZoneStates : DBObject, IDynamicPropertyVisibility
	{
		/// <summary>
		/// Picks which flag properties IsPropertyVisible reports as visible. Standard and EN each
		/// use their own name set, and All shows every property.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ZoneStateVisibilityMode
        {
			[IRDescription("Standard (default)")]
			Standard = 0,
			[IRDescription("EN 50131")]
			EN = 1,
			[IRDescription("All")]
			All = 2
        };
		
		/// <summary>
		/// Display names indexed by slot. Index 0 holds the translated "None" and indexes 1 to 16
		/// follow the flag order, so ToString can read entry n for flag n.
		/// </summary>
		private static string[] namesTranslated;
		
		/// <summary>
		/// A static, writable field shared by all instances, so changing it changes
		/// IsPropertyVisible for every ZoneStates at once. It starts in Standard mode.
		/// </summary>
		public static ZoneStateVisibilityMode ZoneStateVisibility = ZoneStateVisibilityMode.Standard;
		
		// These states will be visible in zone states list
		private static HashSet<string> visibleStatesStandard = new HashSet<string>()
		{
			"State1", // Alarm
			"State6", // Tamper Low
			"State7", // Tamper High
			"State8", // Tamper
			"State9",  // ZST Fail
			"State10", // Battery
			"State16", // Isolate
		};

		// These states will be visible in zone states list in EN 50131 mode
		private static HashSet<string> visibleStatesEN50131 = new HashSet<string>()
		{
			"State1", // Alarm
			"State2", // Mask
			"State4", // Fault
			"State5", // Range
			"State6", // Tamper Low
			"State7", // Tamper High
			"State8", // Tamper
			"State9",  // ZST Fail
			"State10", // Battery
			"State14", // Soaking
			"State15", // Soak Fail
			"State16", // Isolate
		};

		/// <summary>
		/// Runs once, before the type is first used, so the names reflect the translation in effect
		/// at that moment. The property names are passed as strings, so renaming a flag property
		/// means changing the matching string here too.
		/// </summary>
		static ZoneStates()
		{
			// Holds 17 entries: one for "None" plus one for each of the sixteen flags.
			namesTranslated = new string[17];

			int i = 0;

			// Entry 0 is never read by ToString, which starts at index 1.
			namesTranslated[i++] = TS.Translate("None");
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State1"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State2"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State3"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State4"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State5"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State6"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State7"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State8"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State9"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State10"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State11"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State12"), false).DisplayName;
			// Slot 13 is read from the Spare property rather than from a State13 property, keeping
			// the array aligned with the slot numbers.
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("Spare"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State14"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State15"), false).DisplayName;
			namesTranslated[i++] = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(typeof(ZoneStates).GetProperty("State16"), false).DisplayName;
		}

		/// <summary>
		/// The database generates the key value when the row is inserted.
		/// </summary>
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public int ID { get; set; }

		/// <summary>
		/// Flag n is tested against StateSchema.InputStateN, is stored in bit n-1 of
		/// GetStatesFromInt, and has its name at namesTranslated[n]. State1 therefore uses
		/// InputState1, bit value 1 and index 1.
		/// </summary>
		[Column]
		[IRDisplayName("Alarm")]
		[IRCategory("Zone States")]
		public bool State1 { get; set; }
		
		[Column]
		[IRDisplayName("Mask")]
		[IRCategory("Zone States")]
		public bool State2 { get; set; }

		[Column]
		[IRDisplayName("Orient")]
		[IRCategory("Zone States")]
		public bool State3 { get; set; }

		[Column]
		[IRDisplayName("Fault")]
		[IRCategory("Zone States")]
		public bool State4 { get; set; }
		
		[Column]
		[IRDisplayName("Range")]
		[IRCategory("Zone States")]
		public bool State5 { get; set; }
		
		[Column]
		[IRDisplayName("Tamper Low")]
		[IRCategory("Zone States")]
		public bool State6 { get; set; } // Tamper Low

		[Column]
		[IRDisplayName("Tamper High")]
		[IRCategory("Zone States")]
		public bool State7 { get; set; }
		
		[Column]
		[IRDisplayName("Tamper")]
		[IRCategory("Zone States")]
		public bool State8 { get; set; }

		[Column]
		[IRDisplayName("ZST Fail")]
		[IRCategory("Zone States")]
		public bool State9 { get; set; }
		
		[Column]
		[IRDisplayName("Battery")]
		[IRCategory("Zone States")]
		public bool State10 { get; set; }

		[Column]
		[IRDisplayName("Crypto Fail")]
		[IRCategory("Zone States")]
		public bool State11 { get; set; }
		
		[Column]
		[IRDisplayName("Poll Fail")]
		[IRCategory("Zone States")]
		public bool State12 { get; set; }
		
		/// <summary>
		/// Fills slot 13 in every mapping: bit value 4096, InputState13, namesTranslated[13] and
		/// GlobalState.Spare in SetState.
		/// </summary>
		[Column]
		[IRDisplayName("Spare")]
		[IRCategory("Zone States")]
		public bool Spare { get; set; }

		[Column]
		[IRDisplayName("Soaking")]
		[IRCategory("Zone States")]
		public bool State14 { get; set; }

		[Column]
		[IRDisplayName("Soak Fail")]
		[IRCategory("Zone States")]
		public bool State15 { get; set; }

		[Column]
		[IRDisplayName("Isolate")]
		[IRCategory("Zone States")]
		public bool State16 { get; set; }

		/// <summary>
		/// Each session overload runs its own query for the controller's schema. A caller that
		/// needs several slots can fetch the StateSchema once and use the schema overloads, which
		/// avoids sixteen separate queries.
		/// </summary>
		public GlobalState GlobalState1(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState1(schema);
			}

			// The same None comes back whether the controller has no schema or the flag is off, so
			// the caller cannot tell these two cases apart.
			return GlobalState.None;
		}

		public GlobalState GlobalState2(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState2(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState3(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState3(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState4(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState4(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState5(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState5(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState6(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState6(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState7(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState7(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState8(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState8(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState9(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState9(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState10(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState10(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState11(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState11(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState12(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState12(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState13(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState13(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState14(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState14(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState15(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState15(schema);
			}

			return GlobalState.None;
		}

		public GlobalState GlobalState16(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema != null)
			{
				return GlobalState16(schema);
			}

			return GlobalState.None;
		}

		/// <summary>
		/// Returns the state the schema assigns to slot 1 only when State1 is set, and None
		/// otherwise. GlobalState2 to GlobalState16 follow the same pattern for their own slots.
		/// </summary>
		public GlobalState GlobalState1(StateSchema schema)
		{
			if (!State1) return GlobalState.None;
			return schema.InputState1;
		}

		public GlobalState GlobalState2(StateSchema schema)
		{
			if (!State2) return GlobalState.None;
			return schema.InputState2;
		}

		public GlobalState GlobalState3(StateSchema schema)
		{
			if (!State3) return GlobalState.None;
			return schema.InputState3;
		}

		public GlobalState GlobalState4(StateSchema schema)
		{
			if (!State4) return GlobalState.None;
			return schema.InputState4;
		}

		public GlobalState GlobalState5(StateSchema schema)
		{
			if (!State5) return GlobalState.None;
			return schema.InputState5;
		}

		public GlobalState GlobalState6(StateSchema schema)
		{
			if (!State6) return GlobalState.None;
			return schema.InputState6;
		}

		public GlobalState GlobalState7(StateSchema schema)
		{
			if (!State7) return GlobalState.None;
			return schema.InputState7;
		}

		public GlobalState GlobalState8(StateSchema schema)
		{
			if (!State8) return GlobalState.None;
			return schema.InputState8;
		}

		public GlobalState GlobalState9(StateSchema schema)
		{
			if (!State9) return GlobalState.None;
			return schema.InputState9;
		}

		public GlobalState GlobalState10(StateSchema schema)
		{
			if (!State10) return GlobalState.None;
			return schema.InputState10;
		}

		public GlobalState GlobalState11(StateSchema schema)
		{
			if (!State11) return GlobalState.None;
			return schema.InputState11;
		}

		public GlobalState GlobalState12(StateSchema schema)
		{
			if (!State12) return GlobalState.None;
			return schema.InputState12;
		}

		/// <summary>
		/// Slot 13 is guarded by Spare, matching the way the other methods in this class handle
		/// that slot.
		/// </summary>
		public GlobalState GlobalState13(StateSchema schema)
		{
			if (!Spare) return GlobalState.None;
			return schema.InputState13;
		}

		public GlobalState GlobalState14(StateSchema schema)
		{
			if (!State14) return GlobalState.None;
			return schema.InputState14;
		}

		public GlobalState GlobalState15(StateSchema schema)
		{
			if (!State15) return GlobalState.None;
			return schema.InputState15;
		}

		public GlobalState GlobalState16(StateSchema schema)
		{
			if (!State16) return GlobalState.None;
			return schema.InputState16;
		}

		/// <summary>
		/// Unlike the GlobalStateN overloads, this one returns null, not an empty result, when the
		/// controller has no StateSchema.
		/// </summary>
		public List<GlobalState> GetStates(ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			// A null result means no schema was found. An empty list means a schema exists but no
			// flag is set.
			if (schema == null) return null;
			
			return GetStates(schema);
		}

		/// <summary>
		/// Collects the schema's state for each set flag, in slot order from 1 to 16, leaving out
		/// values that are already in the list.
		/// </summary>
		public List<GlobalState> GetStates(StateSchema schema)
		{
			List<GlobalState> states = new List<GlobalState>();

            // Two slots can map to the same GlobalState. For example, if InputState6 and
            // InputState8 hold the same value and both State6 and State8 are set, that value
            // appears only once, at the position of slot 6.
            if (State1 && !states.Contains(schema.InputState1)) states.Add(schema.InputState1);
            if (State2 && !states.Contains(schema.InputState2)) states.Add(schema.InputState2);
            if (State3 && !states.Contains(schema.InputState3)) states.Add(schema.InputState3);
            if (State4 && !states.Contains(schema.InputState4)) states.Add(schema.InputState4);
            if (State5 && !states.Contains(schema.InputState5)) states.Add(schema.InputState5);
            if (State6 && !states.Contains(schema.InputState6)) states.Add(schema.InputState6);
            if (State7 && !states.Contains(schema.InputState7)) states.Add(schema.InputState7);
            if (State8 && !states.Contains(schema.InputState8)) states.Add(schema.InputState8);
            if (State9 && !states.Contains(schema.InputState9)) states.Add(schema.InputState9);
            if (State10 && !states.Contains(schema.InputState10)) states.Add(schema.InputState10);
            if (State11 && !states.Contains(schema.InputState11)) states.Add(schema.InputState11);
            if (State12 && !states.Contains(schema.InputState12)) states.Add(schema.InputState12);
            if (Spare && !states.Contains(schema.InputState13)) states.Add(schema.InputState13);
            if (State14 && !states.Contains(schema.InputState14)) states.Add(schema.InputState14);
            if (State15 && !states.Contains(schema.InputState15)) states.Add(schema.InputState15);
            if (State16 && !states.Contains(schema.InputState16)) states.Add(schema.InputState16);

			return states;
		}

		/// <summary>
		/// Packs the flags into bits 0 to 15, so flag n adds 2^(n-1). With State1 and State6 set,
		/// the result is 1 | 32 = 33. SetStatesFromInt reverses this.
		/// </summary>
		public int GetStatesFromInt()
		{
			int ret = 0;
			
			if (State1) ret = ret | 1;
			if (State2) ret = ret | 2;
			if (State3) ret = ret | 4;
			if (State4) ret = ret | 8;
			if (State5) ret = ret | 16;
			if (State6) ret = ret | 32;
			if (State7) ret = ret | 64;
			if (State8) ret = ret | 128;
			if (State9) ret = ret | 256;
			if (State10) ret = ret | 512;
			if (State11) ret = ret | 1024;
			if (State12) ret = ret | 2048;
			if (Spare) ret = ret | 4096;
			if (State14) ret = ret | 8192;
			if (State15) ret = ret | 16384;
			if (State16) ret = ret | 32768;
			
			return ret;
		}

		/// <summary>
		/// Counts the set flags, giving 0 to 16. This equals the number of one bits in
		/// GetStatesFromInt, and it can be larger than the length of GetStates because GetStates
		/// drops duplicate values.
		/// </summary>
		public int StateCount()
		{
			int count = 0;

			if (State1) count++;
			if (State2) count++;
			if (State3) count++;
			if (State4) count++;
			if (State5) count++;
			if (State6) count++;
			if (State7) count++;
			if (State8) count++;
			if (State9) count++;
			if (State10) count++;
			if (State11) count++;
			if (State12) count++;
			if (Spare) count++;
			if (State14) count++;
			if (State15) count++;
			if (State16) count++;

			return count;
		}
		
		/// <summary>
		/// Overwrites all sixteen flags from bits 0 to 15 and ignores any higher bits. For example,
		/// 33 sets only State1 and State6. Because bit 15 on its own is 32768, which is still
		/// positive, each test works as a bit test, and -1 sets every flag.
		/// </summary>
		public void SetStatesFromInt(int states)
		{
			State1 = (states & (1)) > 0;
			State2 = (states & (2)) > 0;
			State3 = (states & (4)) > 0;
			State4 = (states & (8)) > 0;
			State5 = (states & (16)) > 0;
			State6 = (states & (32)) > 0;
			State7 = (states & (64)) > 0;
			State8 = (states & (128)) > 0;
			State9 = (states & (256)) > 0;
			State10 = (states & (512)) > 0;
			State11 = (states & (1024)) > 0;
			State12 = (states & (2048)) > 0;
			Spare = (states & (4096)) > 0;
			State14 = (states & (8192)) > 0;
			State15 = (states & (16384)) > 0;
			State16 = (states & (32768)) > 0;
		}

		/// <summary>
		/// Clears every flag first, so any state that is not in the list ends up false. A null list
		/// makes the foreach throw after the flags have already been cleared.
		/// </summary>
		public void SetStates(List<GlobalState> states)
		{
			State1 = false;
			State2 = false;
			State3 = false;
			State4 = false;

			State5 = false;
			State6 = false;
			State7 = false;
			State8 = false;

			State9 = false;
			State10 = false;
			State11 = false;
			State12 = false;
			
			Spare = false;
			State14 = false;
			State15 = false;
			State16 = false;

			// Duplicate entries just set the same flag again. Values that SetState does not map
			// are skipped.
			foreach (var state in states)
			{
				SetState(state);
			}
		}

		/// <summary>
		/// Maps each GlobalState to a fixed flag position, without going through a StateSchema.
		/// GetStates and hasState instead follow whatever the schema maps to each slot. Passing val
		/// = false clears the flag.
		/// </summary>
		public void SetState(GlobalState state, bool val = true)
		{
			switch (state)
			{
				case GlobalState.InAlarm:
					State1 = val;
					break;
				case GlobalState.Masked:
					State2 = val;
					break;
				case GlobalState.Oriented:
					State3 = val;
					break;
				case GlobalState.Faulty:
					State4 = val;
					break;
				case GlobalState.Range:
					State5 = val;
					break;
				case GlobalState.TamperLow:
					State6 = val;
					break;
				case GlobalState.TamperHigh:
					State7 = val;
					break;
				case GlobalState.Tamper:
					State8 = val;
					break;
				case GlobalState.ZstFail:
					State9 = val;
					break;
				case GlobalState.LowBattery:
					State10 = val;
					break;
				case GlobalState.CryptFailure:
					State11 = val;
					break;
				case GlobalState.PollFailure:
					State12 = val;
					break;
				case GlobalState.Spare:
					Spare = val;
					break;
				case GlobalState.Soaking:
					State14 = val;
					break;
				case GlobalState.SoakFailure:
					State15 = val;
					break;
				case GlobalState.Isolated:
					State16 = val;
					break;
				// Any other GlobalState value, None included, leaves every flag unchanged.
				default:
					break;
			}
		}

		/// <summary>
		/// Returns false when the controller has no StateSchema, the same result as when no set
		/// flag maps to gstate.
		/// </summary>
		public bool hasState(GlobalState gstate, ISession session, int controllerID)
		{
			StateSchema schema = session.CreateQuery<StateSchema>().
                Where(Filter.Equal("Controller_ID", controllerID)).
                FirstResult();

			if (schema == null) return false;

			return hasState(gstate, schema);
		}

		/// <summary>
		/// Checks the slots in order and returns true at the first slot whose schema value equals
		/// gstate and whose flag is set. A match in a slot whose flag is clear does not count.
		/// </summary>
		public bool hasState(GlobalState gstate, StateSchema schema)
		{
			if (schema.InputState1 == gstate && State1) return true;
			if (schema.InputState2 == gstate && State2) return true;
			if (schema.InputState3 == gstate && State3) return true;
			if (schema.InputState4 == gstate && State4) return true;

			if (schema.InputState5 == gstate && State5) return true;
			if (schema.InputState6 == gstate && State6) return true;
			if (schema.InputState7 == gstate && State7) return true;
			if (schema.InputState8 == gstate && State8) return true;

			if (schema.InputState9 == gstate && State9) return true;
			if (schema.InputState10 == gstate && State10) return true;
			if (schema.InputState11 == gstate && State11) return true;
			if (schema.InputState12 == gstate && State12) return true;

			if (schema.InputState13 == gstate && Spare) return true;
			if (schema.InputState14 == gstate && State14) return true;
			if (schema.InputState15 == gstate && State15) return true;
			if (schema.InputState16 == gstate && State16) return true;

			return false;
		}

		/// <summary>
		/// Builds a CSV display string from the cached names of the set flags, in slot order. With
		/// no flags set, the list passed on is empty.
		/// </summary>
		public override string ToString()
		{
			List<string> states = new List<string>();
            // Index n of namesTranslated belongs to flag n, so Spare uses index 13.
            if (State1) states.Add(namesTranslated[1]);
            if (State2) states.Add(namesTranslated[2]);
            if (State3) states.Add(namesTranslated[3]);
            if (State4) states.Add(namesTranslated[4]);
            if (State5) states.Add(namesTranslated[5]);
            if (State6) states.Add(namesTranslated[6]);
            if (State7) states.Add(namesTranslated[7]);
            if (State8) states.Add(namesTranslated[8]);
            if (State9) states.Add(namesTranslated[9]);
            if (State10) states.Add(namesTranslated[10]);
            if (State11) states.Add(namesTranslated[11]);
            if (State12) states.Add(namesTranslated[12]);
            if (Spare) states.Add(namesTranslated[13]);
            if (State14) states.Add(namesTranslated[14]);
            if (State15) states.Add(namesTranslated[15]);
            if (State16) states.Add(namesTranslated[16]);
			return CSVEncoding.EncodeCSVDispalyString(states);
		}

		/// <summary>
		/// Decides visibility by matching the property name against the set chosen by the static
		/// mode. In Standard and EN modes, any name not in the set returns false, including ID,
		/// State3, State11, State12 and Spare, so those show only in All mode.
		/// </summary>
		public bool IsPropertyVisible(string propertyName)
        {
			if (ZoneStateVisibility == ZoneStateVisibilityMode.All)
            {
				return true;
            }

			if (ZoneStateVisibility == ZoneStateVisibilityMode.Standard)
			{
				return visibleStatesStandard.Contains(propertyName);
			}

			if (ZoneStateVisibility == ZoneStateVisibilityMode.EN)
			{
				return visibleStatesEN50131.Contains(propertyName);
			}

			// Reached only when the mode holds a value outside the three named members, for
			// example one cast from an integer.
			return false;
		}
	}
}
