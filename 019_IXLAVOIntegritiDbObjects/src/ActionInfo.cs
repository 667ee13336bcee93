/*
 * Maps each kind of controller action to the words shown for its four edge predicates, so that an
 * ActionType and an ActionPredicate can be turned into a label. A static constructor fills a
 * lookup table once. Each entry is an ActionPredicateNames built from three supplied words plus a
 * shared "Nothing" word. Lookups read that table and fall back to one shared default instance for
 * any type that has no entry. EntityAction calls the static GetStateName to build its action
 * descriptions.
 */
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    public static class ActionInfo
    {
        #region Predicates

        /// <summary>
        /// Holds the word shown for each ActionPredicate value; all four strings have public
        /// setters, so any holder of an instance can change what later lookups return.
        /// </summary>
        public class ActionPredicateNames
        {
            /// <summary>
            /// Shared fallback returned by GetActionPredicates for every ActionType without a table
            /// entry, so all those types see this one instance, including any change made through
            /// its setters.
            /// </summary>
            public static readonly ActionPredicateNames Default = new ActionPredicateNames();

            /// <summary>
            /// Neither constructor assigns this, so it keeps the enum's default value unless a
            /// caller sets it.
            /// </summary>
            private ActionType type;

            public ActionType Type
            {
                get { return type; }
                set { type = value; }
            }

            private string none;

            public string None
            {
                get { return none; }
                set { none = value; }
            }
            private string on;

            public string On
            {
                get { return on; }
                set { on = value; }
            }
            private string off;

            public string Off
            {
                get { return off; }
                set { off = value; }
            }
            private string toggle;

            public string Toggle
            {
                get { return toggle; }
                set { toggle = value; }
            }

            /// <summary>
            /// Used for table entries: None is filled the same way as in the parameterless
            /// constructor, while the other three words are stored as the caller gives them.
            /// </summary>
            public ActionPredicateNames(string on, string off, string toggle)
            {
                this.None = TS.Translate("Nothing");
                this.On = on;
                this.Off = off;
                this.Toggle = toggle;
            }

            /// <summary>
            /// Generic wording used by Default.
            /// </summary>
            public ActionPredicateNames()
            {
                this.On = TS.Translate("Turn On");
                this.Off = TS.Translate("Turn Off");
                this.Toggle = TS.Translate("Toggle");
                this.None = TS.Translate("Nothing");
            }

            /// <summary>
            /// A value outside the four listed cases, such as one cast from an unlisted integer,
            /// falls through to the enum's ToString, which gives its name or its number.
            /// </summary>
            public string GetStateName(ActionPredicate edgeAction)
            {
                switch(edgeAction)
                {
                    case ActionPredicate.None:
                        return None;
                    case ActionPredicate.TurnOn:
                        return On;
                    case ActionPredicate.TurnOff:
                        return Off;
                    case ActionPredicate.Toggle:
                        return Toggle;
                }
                return edgeAction.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Written only by the static constructor and only read afterwards, with at most one entry
        /// per ActionType.
        /// </summary>
        private static Dictionary<ActionType, ActionPredicateNames> predicateNames = new Dictionary<ActionType, ActionPredicateNames>();
        /// <summary>
        /// Runs once before ActionInfo is first used; Dictionary.Add throws on a repeated key, so
        /// listing an ActionType twice would fail type initialization and make every later use of
        /// ActionInfo throw TypeInitializationException.
        /// </summary>
        static ActionInfo()
        {
            Add(ActionType.Area, TS.Translate("Arm"), TS.Translate("Disarm"), TS.Translate("Toggle"));
            Add(ActionType.AreaList, TS.Translate("Arm"), TS.Translate("Disarm"), TS.Translate("Toggle"));
            Add(ActionType.Door, TS.Translate("Lock"), TS.Translate("Unlock"), TS.Translate("Toggle"));
            Add(ActionType.DoorList, TS.Translate("Lock"), TS.Translate("Unlock"), TS.Translate("Toggle"));
            Add(ActionType.Aux, TS.Translate("Turn On"), TS.Translate("Turn Off"), TS.Translate("Toggle"));
            Add(ActionType.AuxList, TS.Translate("Turn On"), TS.Translate("Turn Off"), TS.Translate("Toggle"));
            Add(ActionType.TriggerInput, TS.Translate("Trigger"), TS.Translate("Restore"), TS.Translate("Toggle"));
            Add(ActionType.Isolate, TS.Translate("Isolate"), TS.Translate("De-Isolate"), TS.Translate("Toggle"));
            Add(ActionType.FloorLiftControl, TS.Translate("Secure"), TS.Translate("Unsecure"), TS.Translate("Toggle"));
            Add(ActionType.FloorLiftListControl, TS.Translate("Secure"), TS.Translate("Unsecure"), TS.Translate("Toggle"));
            Add(ActionType.FloorListLiftControl, TS.Translate("Secure"), TS.Translate("Unsecure"), TS.Translate("Toggle"));
            Add(ActionType.FloorListLiftListControl, TS.Translate("Secure"), TS.Translate("Unsecure"), TS.Translate("Toggle"));
            Add(ActionType.FloorLiftRestore, TS.Translate("Restore"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.SetUserArea, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.SetAreaUserCount, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.SetInputCounts, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.Siren, TS.Translate("Turn On"), TS.Translate("Turn Off"), TS.Translate("Toggle"));
            Add(ActionType.SetTimer, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.SetVariable, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.AirCon, TS.Translate("Turn On"), TS.Translate("Turn Off"), TS.Translate("Toggle"));
            Add(ActionType.AirconSetTemp, TS.Translate("Set Temperature"), TS.Translate("Turn Off"), TS.Translate("Toggle"));
            Add(ActionType.Macro, TS.Translate("Start"), TS.Translate("Stop"), TS.Translate("Toggle"));
            Add(ActionType.CommsTask, TS.Translate("Activate"), TS.Translate("Deactivate"), TS.Translate("Toggle"));
            Add(ActionType.GrantAmnesty, TS.Translate("Grant Amnesty"), TS.Translate("Deny Amnesty"), TS.Translate("Toggle"));
            Add(ActionType.CallFloor, TS.Translate("Call"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.AnalogAux, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.AnalogAuxList, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.ActionList, TS.Translate("Execute Assert Edge"), TS.Translate("Execute DeAssert Edge"), TS.Translate("Toggle"));
            Add(ActionType.AnalogInput, TS.Translate("Set"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.MakeXMITs, TS.Translate("Make"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.EnFunction, TS.Translate("Activate"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.ResetPanel, TS.Translate("Reset"), TS.Translate(""), TS.Translate(""));
            Add(ActionType.OverrideDoor, TS.Translate("Override"), TS.Translate("Clear Override"), TS.Translate(""));
            Add(ActionType.ControlLocker, TS.Translate("Open / Deallocate"), TS.Translate("Lock / Allocate"), TS.Translate("Toggle"));
            Add(ActionType.BatteryTest, TS.Translate("Start"), TS.Translate("Stop"), TS.Translate(""));
            Add(ActionType.DOTLWarnTone, TS.Translate("Disable"), TS.Translate("Enable"), TS.Translate("Toggle"));
            Add(ActionType.LocationBuzzAction, TS.Translate("Start"), TS.Translate("Stop"), TS.Translate("Toggle"));
            Add(ActionType.OSDPReaderLEDAction, TS.Translate("On"), TS.Translate("Off"), TS.Translate("Toggle"));
            Add(ActionType.OSDPReaderTextAction, TS.Translate("On"), TS.Translate("Off"), TS.Translate("Toggle"));
        }

        /// <summary>
        /// Passes each word through TS.Translate again before storing it; None is not a parameter
        /// and is set by the constructor.
        /// </summary>
        private static void Add(ActionType type, string on, string off, string toggle)
        {
            predicateNames.Add(type, new ActionPredicateNames(TS.Translate(on), TS.Translate(off), TS.Translate(toggle)));
        }

        /// <summary>
        /// Example: ActionType.Door finds its entry with Lock and Unlock, while a type absent from
        /// the table gets Default with its generic wording.
        /// </summary>
        public static ActionPredicateNames GetActionPredicates(ActionType actionType)
        {
            ActionPredicateNames ret;
            if(predicateNames.TryGetValue(actionType, out ret))
                return ret;

            return ActionPredicateNames.Default;
        }

        /// <summary>
        /// Two-step lookup: the table entry (or Default) for the action type, then the word for the
        /// edge; for Door with TurnOff this returns the stored Unlock word.
        /// </summary>
        public static string GetStateName(ActionType actionType, ActionPredicate edge)
        {
            return GetActionPredicates(actionType).GetStateName(edge);
        }
    }
}
