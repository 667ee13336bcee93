/*
 * Builds, once per process, a fixed lookup from platform action codes and from CLR action classes
 * to one shared ActionTypeInfo record. Each record holds the code, the platform struct type, the
 * CLR class and the database ActionType. The static constructor fills three dictionaries through
 * the private Add overloads: the first overload rejects out-of-range codes, and the second stores
 * the record. The two public GetActionInfo overloads only read those dictionaries and return
 * UnknownActionInfo when a key is absent, so callers always get a non-null result. All
 * registration finishes before any lookup, because the static constructor runs before the first
 * member access.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    public static class ActionTypeRegistry
    {
        #region Declarations
        /// <summary>
        /// Keyed by platform action code; it receives every registered record, including any whose
        /// CLR type is null.
        /// </summary>
        static Dictionary<ACTION_TYPE_T, ActionTypeInfo> _ActionTypeToActionDefnMap;
        /// <summary>
        /// Keyed by database ActionType; it is filled only for records that carry a CLR type.
        /// </summary>
        static Dictionary<ActionType, ActionTypeInfo> _ActionTypeDbToActionDefnMap;
        /// <summary>
        /// Keyed by CLR action class; it is filled under the same condition as the database map, so
        /// both maps hold the same records.
        /// </summary>
        static Dictionary<Type, ActionTypeInfo> _ActionTypeCLRToActionDefnMap;
        /// <summary>
        /// Fallback returned by both lookups on a miss. It is built directly rather than through
        /// Add, so it sits in none of the maps. Its struct and CLR types are null, so callers must
        /// check those before using them.
        /// </summary>
        public readonly static ActionTypeInfo UnknownActionInfo;
        #endregion Declarations
        #region Constructor
        /// <summary>
        /// Runs once before the first use of the class. If any Add call throws, the type
        /// initializer fails, and every later access to the class raises
        /// TypeInitializationException instead of returning partial data.
        /// </summary>
        static ActionTypeRegistry( )
        {
            _ActionTypeToActionDefnMap = new Dictionary<ACTION_TYPE_T, ActionTypeRegistry.ActionTypeInfo>( );
            _ActionTypeDbToActionDefnMap = new Dictionary<ActionType, ActionTypeInfo>( );
            _ActionTypeCLRToActionDefnMap = new Dictionary<System.Type, ActionTypeRegistry.ActionTypeInfo>( );

            // Created before the Add calls so it is set even though Add would reject NO_ACCESS_ACT
            // itself.
            UnknownActionInfo = new ActionTypeInfo( ACTION_TYPE_T.NO_ACCESS_ACT, null, null, ActionType.None );
            // Several codes share one platform struct type, as the area and area list codes do
            // here; no map is keyed by struct type, so that is fine. Each code and each CLR class
            // should appear only once, though, since a repeat silently replaces the earlier
            // record.
            Add( ACTION_TYPE_T.AREA_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_ACTION_T ), typeof( AreaAction ), ActionType.Area );
            Add( ACTION_TYPE_T.AREA_LIST_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AREA_ACTION_T ), typeof( AreaListAction ), ActionType.AreaList );
            Add( ACTION_TYPE_T.AUX_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_ACTION_T ), typeof( AuxAction ), ActionType.Aux );
            Add( ACTION_TYPE_T.AUX_LIST_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AUX_ACTION_T ), typeof( AuxListAction ), ActionType.AuxList );
            Add( ACTION_TYPE_T.DOOR_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_ACTION_T ), typeof( DoorAction ), ActionType.Door );
            Add( ACTION_TYPE_T.DOOR_LIST_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_ACTION_T ), typeof( DoorListAction ), ActionType.DoorList );
            Add( ACTION_TYPE_T.LIFT_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_ACTION_T ), typeof( FloorLiftAction ), ActionType.FloorLiftControl );
            Add( ACTION_TYPE_T.FLOOR_LIFT_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_ACTION_T ), typeof( FloorLiftListAction ), ActionType.FloorLiftListControl );
            Add( ACTION_TYPE_T.LIFT_LIST_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_ACTION_T ), typeof( FloorListLiftAction ), ActionType.FloorListLiftControl );
            Add( ACTION_TYPE_T.FLOOR_LIST_LIFT_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_ACTION_T ), typeof( FloorListLiftListAction ), ActionType.FloorListLiftListControl );
            Add( ACTION_TYPE_T.TRGINPUT_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.TRGINPUT_ACTION_T ), typeof( TriggerInputAction ), ActionType.TriggerInput );
            Add( ACTION_TYPE_T.SET_AREA_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.UAREA_ACTION_T ), typeof( SetUserAreaAction ), ActionType.SetUserArea );
            Add( ACTION_TYPE_T.SET_COUNT_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ACOUNT_ACTION_T ), typeof( SetAreaUserCountAction ), ActionType.SetAreaUserCount );
            Add( ACTION_TYPE_T.SET_INPUTCOUNT_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ICOUNT_ACTION_T ), typeof( SetInputCountsAction ), ActionType.SetInputCounts );
            Add( ACTION_TYPE_T.SIREN_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.SIREN_ACTION_T ), typeof( SirenAction ), ActionType.Siren );
            Add( ACTION_TYPE_T.USER_GTIMER_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.GTIMER_ACTION_T ), typeof( GTimerAction ), ActionType.SetTimer );
            Add( ACTION_TYPE_T.USER_GVAR_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.GVAR_ACTION_T ), typeof( GVarAction ), ActionType.SetVariable );
            Add( ACTION_TYPE_T.AIRCON_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AIR_ACTION_T ), typeof( AirconAction ), ActionType.AirCon );
            Add( ACTION_TYPE_T.AIRCON_SETTEMP_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AIR_ACTION2_T ), typeof( AirconSetTempAction ), ActionType.Macro );
            Add( ACTION_TYPE_T.MACRO_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.MACRO_ACTION_T ), typeof( MacroAction ), ActionType.Isolate );
            Add( ACTION_TYPE_T.ISOLATE_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ISOLATE_ACTION_T ), typeof( IsolateAction ), ActionType.CommsTask );
            Add( ACTION_TYPE_T.COMMS_TASK_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASK_ACTION_T ), typeof( CommsTaskAction ), ActionType.GrantAmnesty );
            Add( ACTION_TYPE_T.GRANT_AMNESTY_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.AMNESTY_ACTION_T ), typeof( GrantAmnestyAction ), ActionType.AirconSetTemp );
            Add( ACTION_TYPE_T.CALL_FLOOR_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_ACTION_T ), typeof( CallFloorAction ), ActionType.CallFloor );
            Add( ACTION_TYPE_T.ALOG_AUX_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ALOG_AUX_ACTION_T ), typeof( AnalogAuxAction ), ActionType.AnalogAux );
            Add( ACTION_TYPE_T.ALOG_AUX_LIST_ACCESS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ALOG_AUX_ACTION_T ), typeof( AnalogAuxListAction ), ActionType.AnalogAuxList );
            Add( ACTION_TYPE_T.ACT_LIST_ACTION, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ACTIONLIST_ACTION_T ), typeof( ActionListAction ), ActionType.ActionList );
            Add( ACTION_TYPE_T.ALOGINPUT_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.ALOG_INPUT_ACTION_T ), typeof( AnalogInputAction ), ActionType.AnalogInput );
            Add( ACTION_TYPE_T.MAKE_XMITS_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.MAKE_XMITS_ACTION_T ), typeof( MakeXMITsAction ), ActionType.MakeXMITs );
            Add( ACTION_TYPE_T.EN_FUNCTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.EN_FUNCTION_ACTION_T ), typeof( EnFunctionAction ), ActionType.EnFunction );
            Add( ACTION_TYPE_T.RESET_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.RESET_ACTION_T ), typeof( ResetPanelAction ), ActionType.ResetPanel );
            Add( ACTION_TYPE_T.DOOR_OVERRIDE_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.OVERRIDE_DOOR_T ), typeof( OverrideDoorAction ), ActionType.OverrideDoor );
            Add( ACTION_TYPE_T.LOCKER_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCKER_ACTION_T ), typeof( ControlLockerAction ), ActionType.ControlLocker );
            Add( ACTION_TYPE_T.BAT_TEST_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.BAT_TEST_ACTION_T ), typeof( BatteryTestAction ), ActionType.BatteryTest );
            Add( ACTION_TYPE_T.DOTL_ACT_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.DOTL_ACT_ACTION_T ), typeof( DOTLWarnToneAction ), ActionType.DOTLWarnTone );
            Add( ACTION_TYPE_T.LOCATION_BUZZ_ACTION_ACT, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.LOCATION_BUZZ_ACTION_T ), typeof( LocationBuzzAction ), ActionType.LocationBuzzAction );
            Add( ACTION_TYPE_T.OSDP_READER_LED_ACTION, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.OSDP_READER_LED_ACTION_T ), typeof( OSDPReaderLEDAction ), ActionType.OSDPReaderLEDAction );
            Add( ACTION_TYPE_T.OSDP_READER_TEXT_ACTION, typeof( IXLAVO.Integriti.IntegritiPlatformDefinitions.OSDP_READER_TEXT_ACTION_T ), typeof( OSDPReaderTextAction ), ActionType.OSDPReaderTextAction );
        }
        #endregion Constructor

        /// <summary>
        /// Looks up by platform code with TryGetValue, so a missing code never throws; for example
        /// NO_ACCESS_ACT, which Add refuses, always yields UnknownActionInfo.
        /// </summary>
        public static ActionTypeRegistry.ActionTypeInfo GetActionInfo( ACTION_TYPE_T e )
        {
            ActionTypeInfo value;
            if( _ActionTypeToActionDefnMap.TryGetValue( e, out value ) )
            {
                return value;
            }
            else
            {
                return UnknownActionInfo;
            }
        }

        /// <summary>
        /// Looks up by the CLR class of an action object. The type must match exactly, so a derived
        /// class that is not registered itself falls back to UnknownActionInfo. A null argument
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public static ActionTypeRegistry.ActionTypeInfo GetActionInfo( Type e )
        {
            ActionTypeInfo value;
            if( _ActionTypeCLRToActionDefnMap.TryGetValue( e, out value ) )
            {
                return value;
            }
            else
            {
                return UnknownActionInfo;
            }
        }

        /// <summary>
        /// Validates a code before registering it: NO_ACCESS_ACT and any code whose integer value
        /// is 39 or more raise IntegritiException, whose message has the code appended. A code of
        /// 38 passes and 39 throws; inside the static constructor, a throw aborts initialization.
        /// </summary>
        static void Add( ACTION_TYPE_T e, Type f, Type g, ActionType h )
        {
            if( e == ACTION_TYPE_T.NO_ACCESS_ACT || (int)e >= 39 )
                throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException( "Not a welcome value" + e ) { Source = "Integriti SDK" };

            // Bundles the four values into one record so all maps share the same instance.
            ActionTypeRegistry.Add( new ActionTypeInfo( e, f, g, h ) );
        }

        /// <summary>
        /// Stores the record with indexer assignment rather than Dictionary.Add, so a duplicate key
        /// overwrites without error and the last registration wins.
        /// </summary>
        static void Add( ActionTypeRegistry.ActionTypeInfo e )
        {
            _ActionTypeToActionDefnMap[e.ActionTypeT] = e;
            // Records without a CLR class are kept out of the database and CLR maps, so the CLR
            // map never receives a null key. Every entry in the constructor passes a class, so all
            // of them reach all three maps.
            if( e.ActionCLRType != null )
            {
                _ActionTypeDbToActionDefnMap[e.ActionType] = e;
                _ActionTypeCLRToActionDefnMap[e.ActionCLRType] = e;
            }
        }

        #region Action mapping type
        /// <summary>
        /// Immutable from outside: the setters are private and assigned only in the constructor.
        /// </summary>
        public sealed class ActionTypeInfo
        {
            /// <summary>
            /// Stores its arguments in order: platform code, platform struct type, CLR class,
            /// database ActionType. None are checked, so null types are accepted, as
            /// UnknownActionInfo relies on.
            /// </summary>
            public ActionTypeInfo( ACTION_TYPE_T e, Type f, Type g, ActionType h )
            {
                this.ActionTypeT = e;
                this.ActionStructType = f;
                this.ActionCLRType = g;
                this.ActionType = h;
            }

            public ACTION_TYPE_T ActionTypeT { get; private set; }
            public Type ActionStructType { get; private set; }
            public Type ActionCLRType { get; private set; }
            public ActionType ActionType { get; private set; }
        }
        #endregion Action mapping type
    }
}
