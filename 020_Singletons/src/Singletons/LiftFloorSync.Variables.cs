/*
 * Picks unused numeric codes for lift floors, named actions and general variables. It also makes
 * sure a controller has a general variable and a named action with a given name, where the action
 * holds a step that sets that variable. Each FindFree method resolves the entity type, computes a
 * first and a last candidate from the requested code, collects the codes taken by stored entities
 * that pass a per-type filter, and returns the lowest candidate not among them.
 * SyncControllerVariable finds the controller record, looks up the variable and the action by
 * name, and fills in whichever is missing. It uses FindFreeVariableCode and FindFreeActionCode for
 * new codes and hands each new or changed object to the session.
 */
using System;
using System.Collections.Generic;

namespace Singletons {
	public partial class LiftFloorSync {
		/// <summary>
		/// Returns the lowest lift floor code in the range derived from code that the check against
		/// existing floors does not reject. If every candidate is rejected it throws rather than
		/// returning a code that is already taken.
		/// </summary>
		private static int FindFreeLiftFloorCode(IXLAVO.ORM.ISession session, ushort code) {
			LiftFloorSync.FloorIdFilter filter = new LiftFloorSync.FloorIdFilter();
			filter.expectedId = code;
			IXLAVO.Integriti.DbObjects.EntityType entityType = Holder0283.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.LiftFloor).TypeHandle));
			// With a default entity type no range can be computed, so the method throws before any
			// query is run.
			if (entityType == default(IXLAVO.Integriti.DbObjects.EntityType)) {
				throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(211799)));
			}
			// Both bounds come from the same call with the code and the entity type. Only the
			// third argument differs: 1 for the start and a type-specific upper value for the end.
			long first = SelfHolder101.Invoke(filter.expectedId, entityType, 1u);
			// The upper value depends on the lift floor type, on whether the code is nonzero and
			// on a value derived from the code.
			long last = SelfHolder101.Invoke(filter.expectedId, entityType, (uint)InstanceHolder804.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.LiftFloor).TypeHandle), filter.expectedId != 0, SingletonHolder02710.Invoke(filter.expectedId)));
			// Stored floors are filtered and projected through a selector delegate that is created
			// on first use and cached, so later calls reuse it. The list is built once, so every
			// candidate below is checked against the same snapshot.
			List<long> usedCodes = System.Linq.Enumerable.ToList<long>(System.Linq.Enumerable.Select<IXLAVO.Integriti.DbObjects.LiftFloor, long>(System.Linq.Enumerable.Where<IXLAVO.Integriti.DbObjects.LiftFloor>(SharedHolder1382.Call(session.CreateQuery<IXLAVO.Integriti.DbObjects.LiftFloor>()), new Func<IXLAVO.Integriti.DbObjects.LiftFloor, bool>(filter.MatchesId)), LiftFloorSync.DelegateCache.LiftFloorIdSelector ?? (LiftFloorSync.DelegateCache.LiftFloorIdSelector = new Func<IXLAVO.Integriti.DbObjects.LiftFloor, long>(LiftFloorSync.DelegateCache.Instance.GetLiftFloorId))));
			// The scan is linear. For example, if first is 10 and last is 12 and the check rejects
			// 10 and 11, then 12 is returned. The long candidate is narrowed to int on return.
			for (long candidate = first; candidate <= last; candidate++) {
				if (!MarkerSet.Call(usedCodes, candidate)) {
					return (int)candidate;
				}
			}
			// Reached when every candidate from first to last was rejected, or when first is
			// greater than last so the loop never ran.
			throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(211866)));
		}
		/// <summary>
		/// Returns true once the variable and the action exist for the matching controller. It
		/// returns false when no controller record matches, or when any step throws.
		/// </summary>
		private bool SyncControllerVariable(IXLAVO.ORM.ISession session, string name) {
			bool result;
			try {
				IXLAVO.ORM.IQuery<IXLAVO.Integriti.DbObjects.Controllers.SchindlerController> query = session.CreateQuery<IXLAVO.Integriti.DbObjects.Controllers.SchindlerController>();
				// The fixed string and the controller number, which may be null, are combined into
				// one filter for the controller query.
				string value = ResourceStrings.FromMilliseconds(3385);
				IXLAVO.Integriti.Common.Communication.SchindlerServiceData schindlerServiceData = SingletonHolder0617.Call(this.controller);
				int? controllerNumber;
				// Without service data the number stays null, and the filter is still built with
				// it.
				if (schindlerServiceData == null) {
					controllerNumber = null;
				} else {
					controllerNumber = new int?(SingletonHolder10617.Invoke(schindlerServiceData));
				}
				IXLAVO.Integriti.DbObjects.Controllers.SchindlerController schindlerController = StateHolder037.Call(QueryFilter.Call(query, LiftHolder16.Invoke(value, controllerNumber)));
				// With no matching controller nothing is created. The method logs at debug level
				// and returns false.
				if (schindlerController == null) {
					// The service data is read again here only to put the controller number, or
					// null, into the log message.
					IXLAVO.Integriti.Common.Communication.SchindlerServiceData currentServiceData = SingletonHolder0617.Call(this.controller);
					SingletonHolder12811.Invoke(IXLAVO.Logging.LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(211969), ((currentServiceData == null) ? null : new int?(SingletonHolder10617.Invoke(currentServiceData)))), Array.Empty<object>());
					result = false;
				}
				else {
					// The variable and the action are both looked up by the same name. The four
					// branches below cover each combination of found and missing.
					IXLAVO.Integriti.DbObjects.GeneralVariable generalVariable = InstanceHolder992.Call(Singleton103.Call(session.CreateQuery<IXLAVO.Integriti.DbObjects.GeneralVariable>(), LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(11052), name)));
					IXLAVO.Integriti.DbObjects.NamedAction namedAction = Singleton015.Call(ActionQueryFilter.Call(session.CreateQuery<IXLAVO.Integriti.DbObjects.NamedAction>(), LiftHolder16.Invoke(ResourceStrings.FromMilliseconds(11052), name)));
					if (generalVariable != null && namedAction != null) {
						// The as-cast yields null for any other step kind, which leads to the
						// new-step path below.
						IXLAVO.Integriti.DbObjects.GVarAction gvarAction = SingletonHolder0326.Call(namedAction) as IXLAVO.Integriti.DbObjects.GVarAction;
						bool updated = false;
						if (gvarAction != null) {
							IXLAVO.Integriti.DbObjects.Entity linkedVariable = LiftHolder38.Call(gvarAction);
							long? linkedId;
							if (linkedVariable == null) {
								linkedId = null;
							} else {
								linkedId = new long?(EntityIdProvider.Invoke(linkedVariable));
							}
							long variableId = EntityIdProvider.Call(generalVariable);
							// Both operands of & are always evaluated. The step is re-pointed at
							// the variable, and the action passed to the session, unless the
							// linked id equals the variable id and the second check on linkedId
							// also holds.
							if (!(NullableValueGetter.Invoke(ref linkedId) == variableId & StateHolder008.Invoke(ref linkedId))) {
								ActionVariableSetter.Call(gvarAction, generalVariable);
								DefaultHolder059.Call(session, namedAction);
								updated = true;
							}
						}
						// Reached when the action had no variable-setting step; an existing step
						// already pointing at this variable is left as it is.
						if (!updated && gvarAction == null) {
							// Every new step in this method is set up the same way: target
							// variable, IsEqualTo and Set predicates, and a false flag, before it
							// is added to an action.
							IXLAVO.Integriti.DbObjects.GVarAction newStep = HarborKey.Invoke();
							ActionVariableSetter.Call(newStep, generalVariable);
							TokenHolder016.Call(newStep, IXLAVO.Integriti.DbObjects.ActionPredicate.IsEqualTo);
							LiftHolder01.Call(newStep, IXLAVO.Integriti.DbObjects.ActionPredicate.Set);
							InstanceHolder036.Call(newStep, false);
							InstanceHolder1242.Call(namedAction, newStep);
							DefaultHolder059.Call(session, namedAction);
						}
						result = true;
					}
					else if (generalVariable != null && namedAction == null) {
						// Only the action is missing, so the existing variable is reused and a
						// fresh action code is searched from the controller's code.
						int actionCode = LiftFloorSync.FindFreeActionCode(session, (ushort)CodeReader.Call(schindlerController));
						IXLAVO.Integriti.DbObjects.GVarAction step = HarborKey.Invoke();
						ActionVariableSetter.Call(step, generalVariable);
						TokenHolder016.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.IsEqualTo);
						LiftHolder01.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.Set);
						InstanceHolder036.Call(step, false);
						// The new action gets the same name and controller as the variable, plus
						// the free code found above.
						IXLAVO.Integriti.DbObjects.NamedAction action = SingletonHolder05811.Invoke();
						ServiceHolder090.Call(action, name);
						SingletonHolder0756.Call(action, schindlerController);
						SelfInstanceHolder123.Call(action, actionCode);
						InstanceHolder1242.Call(action, step);
						DefaultHolder059.Call(session, action);
						result = true;
					}
					else if (generalVariable == null && namedAction != null) {
						bool flag = SingletonHolder03810.Call(session, namedAction);
						// The new variable is handed to the session before the action code is
						// searched. A new action with the same name is then built instead of
						// changing the existing one.
						int variableCode = LiftFloorSync.FindFreeVariableCode(session, (ushort)CodeReader.Call(schindlerController));
						IXLAVO.Integriti.DbObjects.GeneralVariable variable = SelfInstanceHolder056.Invoke();
						ServiceHolder090.Call(variable, name);
						SingletonHolder0756.Call(variable, schindlerController);
						SelfInstanceHolder123.Call(variable, variableCode);
						DefaultHolder059.Call(session, variable);
						int actionCode = LiftFloorSync.FindFreeActionCode(session, (ushort)CodeReader.Call(schindlerController));
						IXLAVO.Integriti.DbObjects.GVarAction step = HarborKey.Invoke();
						ActionVariableSetter.Call(step, variable);
						TokenHolder016.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.IsEqualTo);
						LiftHolder01.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.Set);
						InstanceHolder036.Call(step, false);
						IXLAVO.Integriti.DbObjects.NamedAction action = SingletonHolder05811.Invoke();
						ServiceHolder090.Call(action, name);
						SingletonHolder0756.Call(action, schindlerController);
						SelfInstanceHolder123.Call(action, actionCode);
						InstanceHolder1242.Call(action, step);
						DefaultHolder059.Call(session, action);
						result = true;
					}
					else if (generalVariable == null && namedAction == null) {
						// With neither object present, the variable is created first, so the new
						// action's step can point at it.
						int variableCode = LiftFloorSync.FindFreeVariableCode(session, (ushort)CodeReader.Call(schindlerController));
						IXLAVO.Integriti.DbObjects.GeneralVariable variable = SelfInstanceHolder056.Invoke();
						ServiceHolder090.Call(variable, name);
						SingletonHolder0756.Call(variable, schindlerController);
						SelfInstanceHolder123.Call(variable, variableCode);
						DefaultHolder059.Call(session, variable);
						int actionCode = LiftFloorSync.FindFreeActionCode(session, (ushort)CodeReader.Call(schindlerController));
						IXLAVO.Integriti.DbObjects.GVarAction step = HarborKey.Invoke();
						ActionVariableSetter.Call(step, variable);
						TokenHolder016.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.IsEqualTo);
						LiftHolder01.Call(step, IXLAVO.Integriti.DbObjects.ActionPredicate.Set);
						InstanceHolder036.Call(step, false);
						IXLAVO.Integriti.DbObjects.NamedAction action = SingletonHolder05811.Invoke();
						ServiceHolder090.Call(action, name);
						SingletonHolder0756.Call(action, schindlerController);
						SelfInstanceHolder123.Call(action, actionCode);
						InstanceHolder1242.Call(action, step);
						DefaultHolder059.Call(session, action);
						result = true;
					}
					else {
						result = false;
					}
				}
			} catch (Exception ex) {
				// Any exception, including those thrown by the FindFree helpers, is logged at
				// error level and turned into false, so callers never see it.
				TabStrip.Invoke(IXLAVO.Logging.LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex, ResourceStrings.FromMilliseconds(212123), Array.Empty<object>());
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Uses the same search as FindFreeLiftFloorCode, applied to named actions with their own
		/// filter and cached id selector.
		/// </summary>
		private static int FindFreeActionCode(IXLAVO.ORM.ISession session, ushort code) {
			LiftFloorSync.ActionCodeFilter filter = new LiftFloorSync.ActionCodeFilter();
			filter.expectedId = code;
			IXLAVO.Integriti.DbObjects.EntityType entityType = Holder0283.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.NamedAction).TypeHandle));
			// A default entity type leaves no range to search, so the method throws.
			if (entityType == default(IXLAVO.Integriti.DbObjects.EntityType)) {
				throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(212234)));
			}
			long first = SelfHolder101.Invoke(filter.expectedId, entityType, 1u);
			long last = SelfHolder101.Invoke(filter.expectedId, entityType, (uint)InstanceHolder804.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.NamedAction).TypeHandle), filter.expectedId != 0, SingletonHolder02710.Invoke(filter.expectedId)));
			// The codes taken by named actions that pass the filter are collected once, using a
			// selector cached after the first call.
			List<long> usedCodes = System.Linq.Enumerable.ToList<long>(System.Linq.Enumerable.Select<IXLAVO.Integriti.DbObjects.NamedAction, long>(System.Linq.Enumerable.Where<IXLAVO.Integriti.DbObjects.NamedAction>(EnumLookup.Call(session.CreateQuery<IXLAVO.Integriti.DbObjects.NamedAction>()), new Func<IXLAVO.Integriti.DbObjects.NamedAction, bool>(filter.MatchesId)), LiftFloorSync.DelegateCache.NamedActionIdSelector ?? (LiftFloorSync.DelegateCache.NamedActionIdSelector = new Func<IXLAVO.Integriti.DbObjects.NamedAction, long>(LiftFloorSync.DelegateCache.Instance.GetNamedActionId))));
			for (long candidate = first; candidate <= last; candidate++) {
				if (!MarkerSet.Call(usedCodes, candidate)) {
					return (int)candidate;
				}
			}
			// Thrown when no candidate in the action range passes the check.
			throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(212305)));
		}

		/// <summary>
		/// Uses the same search again for general variables. SyncControllerVariable calls it before
		/// FindFreeActionCode whenever it must create a variable.
		/// </summary>
		private static int FindFreeVariableCode(IXLAVO.ORM.ISession session, ushort code) {
			LiftFloorSync.VariableCodeFilter filter = new LiftFloorSync.VariableCodeFilter();
			filter.expectedId = code;
			IXLAVO.Integriti.DbObjects.EntityType entityType = Holder0283.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.GeneralVariable).TypeHandle));
			// A default entity type leaves no range to search, so the method throws.
			if (entityType == default(IXLAVO.Integriti.DbObjects.EntityType)) {
				throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(212414)));
			}
			long first = SelfHolder101.Invoke(filter.expectedId, entityType, 1u);
			long last = SelfHolder101.Invoke(filter.expectedId, entityType, (uint)InstanceHolder804.Invoke(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.GeneralVariable).TypeHandle), filter.expectedId != 0, SingletonHolder02710.Invoke(filter.expectedId)));
			// The used codes come from stored general variables that pass the filter, projected
			// through a selector cached after the first call.
			List<long> usedCodes = System.Linq.Enumerable.ToList<long>(System.Linq.Enumerable.Select<IXLAVO.Integriti.DbObjects.GeneralVariable, long>(System.Linq.Enumerable.Where<IXLAVO.Integriti.DbObjects.GeneralVariable>(InstanceHolder0177.Call(session.CreateQuery<IXLAVO.Integriti.DbObjects.GeneralVariable>()), new Func<IXLAVO.Integriti.DbObjects.GeneralVariable, bool>(filter.MatchesId)), LiftFloorSync.DelegateCache.GeneralVariableIdSelector ?? (LiftFloorSync.DelegateCache.GeneralVariableIdSelector = new Func<IXLAVO.Integriti.DbObjects.GeneralVariable, long>(LiftFloorSync.DelegateCache.Instance.GetGeneralVariableId))));
			for (long candidate = first; candidate <= last; candidate++) {
				if (!MarkerSet.Call(usedCodes, candidate)) {
					return (int)candidate;
				}
			}
			// Thrown when the variable range is exhausted. SyncControllerVariable catches it and
			// returns false.
			throw InstanceHolder1339.Invoke(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(212493)));
		}
	}
}
