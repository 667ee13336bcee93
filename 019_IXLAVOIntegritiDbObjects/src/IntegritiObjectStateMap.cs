/*
 * Builds two lookup tables once, in the static constructor, and answers queries from them. Each
 * registration maps the state type back to its object type, keeping the first mapping only. It
 * also adds the state to the object type and to every base type below DBObject, so a query on a
 * base class also returns the states of its subclasses. Subclasses found through ReflectionHelper
 * get the same state as their base. Both lookups return new objects, so callers never hold the
 * internal lists.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public static class IntegritiObjectStateMap
    {
        /// <summary>
        /// Object type to its state types, including states inherited from subclasses; a list may
        /// hold the same state more than once.
        /// </summary>
        private static readonly Dictionary<Type, List<Type>> m_typeStateMap = new Dictionary<Type, List<Type>>();
        /// <summary>
        /// State type to the object type that owns it.
        /// </summary>
        private static readonly Dictionary<Type, Type> m_stateTypeMap = new Dictionary<Type, Type>();


        static IntegritiObjectStateMap()
        {
            RegisterObject(typeof(RTLSAsset), typeof(RTLSAssetState));
            RegisterObject(typeof(Area), typeof(AreaState));
            RegisterObject(typeof(Auxiliary), typeof(AuxState));
            RegisterObject(typeof(Door), typeof(DoorState));
            RegisterObject(typeof(Input), typeof(InputState));
            RegisterObject(typeof(User), typeof(UserState));
            RegisterObject(typeof(LiftFloor), typeof(FloorState));
            RegisterObject(typeof(TimePeriod), typeof(TimePeriodState));
            RegisterObject(typeof(Schedule), typeof(ScheduleState));
            RegisterObject(typeof(CommsTask), typeof(CommsTaskState));
            RegisterObject(typeof(Holiday), typeof(HolidayState));
            RegisterObject(typeof(Macro), typeof(MacroState));
            RegisterObject(typeof(GeneralVariable), typeof(GeneralVariableState));
            RegisterObject(typeof(Locker), typeof(LockerState));
            RegisterObject(typeof(Location), typeof(LocationState));
            
            // Modules
            RegisterObject(typeof(LANModuleBase), typeof(ModuleState));

            // Each subclass gets its own entry. This also adds ModuleState to LANModuleBase's list
            // again once per subclass, and the HashSet returned by GetStateTypes removes those
            // repeats.
            foreach (Type derivedTypes in ReflectionHelper.GetDerivedTypes(typeof(LANModuleBase)))
            {
                RegisterObject(derivedTypes, typeof(ModuleState));
            }

            // Communications
            RegisterObject(typeof(CommunicationService), typeof(DbObjects.Communication.CommunicationServiceStatus));
            
            // Controllers
            RegisterObject(typeof(Controller), typeof(Controllers.ControllerState));
            // Scheduled tasks
            RegisterObject(typeof(Scheduler.ScheduledTask), typeof(Scheduler.ScheduledTaskStatus));

            // External Controllers
            RegisterObject(typeof(Controllers.ThirdPartyController), typeof(Controllers.ThirdPartyControllerState));
            foreach (Type derivedTypes in ReflectionHelper.GetDerivedTypes(typeof(Controllers.ThirdPartyController)))
            {
                RegisterObject(derivedTypes, typeof(Controllers.ThirdPartyControllerState));
            }

            
            // Integration Device
            RegisterObject(typeof(IntegratedDevice), typeof(IntegratedDeviceState));
            foreach (Type derivedTypes in ReflectionHelper.GetDerivedTypes(typeof(IntegratedDevice)))
            {
                RegisterObject(derivedTypes, typeof(IntegratedDeviceState));
            }
        }

        /// <summary>
        /// Given a <see cref="DBObject"/> item, this returns all available <see cref="DBObject"/> state items.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static HashSet<Type> GetStateTypes(Type type)
        {
            // Unregistered types give an empty set rather than null.
            if (!m_typeStateMap.TryGetValue(type, out List<Type> res))
            {
                return new HashSet<Type>();
            }

            return new HashSet<Type>(res);
        }

        /// <summary>
        /// Gets the type that this state type relates to.
        /// </summary>
        /// <param name="stateType">The state type to check.</param>
        /// <returns>The main type that this state relates to, or null if the state type is not registered.</returns>
        public static Type GetTypeFromStateType(Type stateType)
        {
            // Only the first registration of a state is stored, so a state shared by several types
            // returns the one registered first.
            if (!m_stateTypeMap.TryGetValue(stateType, out Type res))
            {
                return null;
            }

            return res;
        }

        private static void RegisterObject(Type type, Type state)
        {
            // This check makes later registrations of the same state leave the first owner in
            // place.
            if (!m_stateTypeMap.ContainsKey(state))
            {
                m_stateTypeMap[state] = type;
            }

            foreach (Type baseType in GetBaseTypes(type))
            {
                AddStateType(baseType, state);
            }
        }

        /// <summary>
        /// Yields the type itself, then each ancestor in turn, and stops before DBObject, so
        /// DBObject never gets an entry. Registered types are expected to inherit from DBObject.
        /// </summary>
        private static IEnumerable<Type> GetBaseTypes(Type type)
        {
            do
            {
                yield return type;
                type = type.BaseType;
            } while (type != typeof(DBObject));
        }

        private static void AddStateType(Type type, Type state)
        {
            // Creates the list the first time a type is seen. Repeated states are simply appended
            // here.
            if (!m_typeStateMap.TryGetValue(type, out List<Type> typeStates))
            {
                typeStates = new List<Type>();
                m_typeStateMap.Add(type, typeStates);
            }

            typeStates.Add(state);
        }
    }
}
