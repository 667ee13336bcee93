/*
 * Turns an entity type and a boolean state into a display label. The static constructor fills a
 * dictionary once with a true/false label pair per type, each passed through TS.Translate.
 * GetStateName looks the type up and falls back to a shared default pair for types without an
 * entry.
 */
namespace IXLAVO.Integriti.DbObjects
{
	using System.Collections.Generic;
	using IXLAVO.Util;

	public static class EntityStateMap
	{
		private class StateLabels
		{
			public StateLabels(string booleanTrue, string booleanFalse)
			{
				BooleanTrue = booleanTrue;
				BooleanFalse = booleanFalse;
			}

			public StateLabels()
				: this(TS.Translate("Valid"), TS.Translate("Invalid"))
			{
			}

			public static readonly StateLabels Default = new StateLabels();

			public EntityType Type { get; set; }

			public string BooleanTrue { get; set; }

			public string BooleanFalse { get; set; }

			public string GetLabel(bool state)
			{
				return state ? BooleanTrue : BooleanFalse;
			}
		}

		private static readonly Dictionary<EntityType, StateLabels> _intMap;

		static EntityStateMap()
		{
			_intMap = new Dictionary<EntityType, StateLabels>();

			Add(EntityType.Area, "Armed", "Disarmed");
			Add(EntityType.AreaList, "All Armed", "Any Disarmed");
			Add(EntityType.Door, "Locked", "Unlocked");
			Add(EntityType.DoorList, "All Locked", "Any Unlocked");
			Add(EntityType.GeneralTimer, "Running", "Not Running");
			Add(EntityType.GeneralVariable, "Non-Zero", "Zero");
			Add(EntityType.Aux, "On", "Off");
			Add(EntityType.AuxList, "All On", "Any Off");
		}

		public static string GetStateName(EntityType entityType, bool state)
		{
			StateLabels sm;

			if (_intMap.TryGetValue(entityType, out sm))
			{
				return sm.GetLabel(state);
			}

			// Types not registered in the static constructor get the Default pair's labels.
			return StateLabels.Default.GetLabel(state);
		}

		private static void Add(EntityType type, string booleanTrue, string booleanFalse)
		{
			// Dictionary.Add throws on a duplicate key, so registering a type twice makes the
			// static constructor fail and the class unusable.
			_intMap.Add(type, new StateLabels(TS.Translate(booleanTrue), TS.Translate(booleanFalse)));
		}
	}
}
