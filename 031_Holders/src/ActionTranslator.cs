/*
 * Translates actions both ways between stored action objects and the controller's ACTION_T
 * records. The reader methods take three parameters and fill an object from a record. The writer
 * methods take two and fill a record from an object. Build and Deserialise pick one of these
 * methods by reflection, matching the action object's runtime class against the method's first
 * parameter. Reading needs an object of the right class first; CreateAction can supply one from a
 * record's type code through ActionTypeRegistry. Per-family helpers (area, aux, door, lift, analog
 * aux) hold the field mapping that several action classes share. Both directions resolve entity
 * references and enum values through the EntityWriteSession given at construction.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using System;
using IXLAVO.Util;
using QuavotraPlatformDefinitions = IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using Action = IXLAVO.Integriti.DbObjects.Action;


namespace Holders
{
    /// <summary>
    /// Converts between stored action objects and the controller's ACTION_T structures. Each action
    /// kind has a pair of methods: create* fills the object from the structure, and createQuavotra*
    /// fills the structure from the object. Each pair must read and write the same fields, or an
    /// action will not survive a round trip.
    /// </summary>
    public sealed class ActionTranslator
    {
        /// <summary>
        /// Controller passed to the resolver when readers turn record references into entities. It
        /// is assigned once, in the constructor.
        /// </summary>
        protected Controller ParentController;
        /// <summary>
        /// Session used by nearly every reader and writer: CreateEntity, CreateControllerEntity and
        /// GetEnumValue on the way in, and GetEntityType, ConvertEntity, ToByteId and GetEnumValue
        /// on the way out. It is assigned once, in the constructor.
        /// </summary>
        private EntityWriteSession ObjectReferenceResolver;
        /// <summary>
        /// Both references are stored as given, without checks. A translator is tied to one
        /// controller and one write session for its lifetime.
        /// </summary>
        public ActionTranslator(Controller c, EntityWriteSession i) { ParentController = c; ObjectReferenceResolver = i; }

        /// <summary>
        /// Makes an empty action object whose class is registered for the given record type code.
        /// The result can then be handed to Deserialise, which chooses its reader from that class.
        /// </summary>
        public static Action CreateAction(QuavotraPlatformDefinitions.ACTION_TYPE_T type)
        {
            // Activator.CreateInstance needs a parameterless constructor on the registered CLR
            // type. The cast to Action then requires that type to derive from Action.
            return (Action)Activator.CreateInstance(ActionTypeRegistry.GetActionInfo(type).ActionCLRType);
        }

        /// <summary>
        /// Writes the action into the controller record: the record type registered for the action's
        /// class, then the data through the createQuavotra* writer taking that class. False when no
        /// writer takes it or the writer fails.
        /// </summary>
        public bool Build(Action action, ref QuavotraPlatformDefinitions.ACTION_T output)
        {
            // The type code is set before the writer runs, so every writer starts from the
            // registered code. The lift writers overwrite it from the object's ActionType, and for
            // those kinds their value is the one that stays in the record.
            output.m_type = ActionTypeRegistry.GetActionInfo(action.GetType()).ActionTypeT;
            // Writers are found by the object's runtime class and a parameter count of two, which
            // separates them from the three-parameter readers.
            var writer = FindCreator("createQuavotra", action.GetType(), 2);
            if (writer == null)
                return false;
            // The record is a struct passed by ref. Invoke works on the boxed copy in this array,
            // and that copy is the one the writer changes.
            var args = new object[] { action, output };
            // A writer that throws surfaces here as a TargetInvocationException from Invoke, not
            // as a false result.
            bool written = (bool)writer.Invoke(this, args);
            // The boxed record is copied back out of the array slot. Reflection writes a ref
            // argument's final value into that slot, and without this line the caller's output
            // would keep only the type code set above.
            output = (QuavotraPlatformDefinitions.ACTION_T)args[1];
            return written;
        }

        /// <summary>
        /// Reads the controller record into the action through the create* reader taking the action's
        /// class. False, with the reason in error, when no reader takes it or the reader fails.
        /// </summary>
        public bool Deserialise(Action result, QuavotraPlatformDefinitions.ACTION_T action, ref string error)
        {
            // Readers are matched by the object's runtime class and a parameter count of three.
            // The record's own type code plays no part in choosing the reader.
            var reader = FindCreator("create", result.GetType(), 3);
            if (reader == null)
            {
                // The message reports the record's type code, for example "Type is 'X'" when the
                // code prints as X, so the caller can see which record had no reader.
                error = string.Format("Type is '{0}'", action.m_type);
                return false;
            }
            // The current error text goes in as the third argument. Whatever the reader leaves in
            // that slot comes back to the caller through the next lines.
            var args = new object[] { result, action, error };
            bool read = (bool)reader.Invoke(this, args);
            // The reader's ref string is copied back from the array, just as Build does for the
            // record. When the reader leaves errText alone, the caller's original text is returned
            // unchanged.
            error = (string)args[2];
            return read;
        }

        /// <summary>
        /// The create* reader (three parameters) or createQuavotra* writer (two) whose first parameter is
        /// the given action class; null when there is none.
        /// </summary>
        private System.Reflection.MethodInfo FindCreator(string prefix, Type actionClass, int parameterCount)
        {
            // Only private and other non-public instance methods are searched. The public static
            // CreateAction and the public Build and Deserialise are therefore never candidates.
            foreach (var method in typeof(ActionTranslator).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                // A candidate must start with the prefix. For the "create" prefix, names starting
                // "createQuavotra" are also skipped, so a writer is never picked as a reader. The
                // shared helpers start with "add_" or "common", so they are never picked either.
                if (!method.Name.StartsWith(prefix) || (prefix == "create" && method.Name.StartsWith("createQuavotra")))
                    continue;
                var parameters = method.GetParameters();
                // The first parameter type is compared by equality, not by assignability. A method
                // taking a base class is chosen only when the action's runtime class is exactly
                // that base class. Among several matches, the first one in the order GetMethods
                // returns wins.
                if (parameters.Length == parameterCount && parameters[0].ParameterType == actionClass)
                    return method;
            }
            // Build and Deserialise both treat a null from here as failure.
            return null;
        }

        #region create*Action functions

        /// <summary>
        /// Shared reader for AreaAction and AreaListAction. It fills the target entity, the area
        /// action type (converted between enum types by the resolver) and the raw flag value from
        /// m_area_action. It returns false only for a null target, leaving the error text to the
        /// caller.
        /// </summary>
        private bool add_common_AreaAction(AreaActionBase ta, QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            // The record's object reference becomes an entity owned by ParentController.
            // add_list_AreaAction turns it back with GetEntityType.
            ta.Entity = ObjectReferenceResolver.CreateEntity(ParentController, a.m_adata.m_area_action.m_object);
            ta.AreaActionType = ObjectReferenceResolver.GetEnumValue<AreaActionTypes>(a.m_adata.m_area_action.m_atype);
            ta.AreaActionFlags = a.m_adata.m_area_action.m_aaf.Value;
            return true;
        }

        /// <summary>
        /// Writer counterpart of add_common_AreaAction. It writes the same three m_area_action
        /// fields, so an area action read and written again keeps its entity, type and flags.
        /// </summary>
        private bool add_list_AreaAction(AreaActionBase ta, ref QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            a.m_adata.m_area_action.m_object = ObjectReferenceResolver.GetEntityType(ta.Entity);
            a.m_adata.m_area_action.m_atype = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.AREA_ACTION_TYPE_T>(ta.AreaActionType);
            a.m_adata.m_area_action.m_aaf.Value = ta.AreaActionFlags;
            return true;
        }

        /// <summary>
        /// Reads an AreaAction through the shared area helper. The only failure is a null object,
        /// reported with the record's type code.
        /// </summary>
        private bool createAreaAction(AreaAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_AreaAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes through the shared area helper. Nothing AreaAction-specific is added.
        /// </summary>
        private bool createQuavotraAreaAction(AreaAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_AreaAction(a, ref t);
        }

        /// <summary>
        /// The list variant maps exactly the same m_area_action fields as AreaAction. The two
        /// classes differ only in which reader Deserialise picks for them.
        /// </summary>
        private bool createAreaListAction(AreaListAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_AreaAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same fields as the AreaAction writer, through the same helper.
        /// </summary>
        private bool createQuavotraAreaListAction(AreaListAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_AreaAction(a, ref t);
        }

        /// <summary>
        /// Shared reader for AuxAction and AuxListAction. It fills the entity, refresh type, on and
        /// off times, and the Mode and Flags parts of m_xaf.m_bits. It returns false only for a
        /// null target.
        /// </summary>
        private bool add_common_AuxAction(AuxActionBase ta, QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            ta.Entity = ObjectReferenceResolver.CreateEntity(ParentController, a.m_adata.m_aux_action.m_object);
            ta.AuxRefreshType = ObjectReferenceResolver.GetEnumValue<AuxActionRefreshTypes>(a.m_adata.m_aux_action.m_refresh);
            // OnTimeSeconds and OffTimeSeconds are copied from the record's Value fields without
            // scaling, and the writer copies them back the same way.
            ta.OnTimeSeconds = a.m_adata.m_aux_action.m_on_time.Value;
            ta.OffTimeSeconds = a.m_adata.m_aux_action.m_off_time.Value;
            ta.AuxActionMode = a.m_adata.m_aux_action.m_xaf.m_bits.Mode;
            ta.AuxActionFlags = a.m_adata.m_aux_action.m_xaf.m_bits.Flags;
            return true;
        }

        /// <summary>
        /// Writer counterpart of add_common_AuxAction, writing the same six aux fields. Flags is
        /// written before Mode here, the reverse of the reader's order.
        /// </summary>
        private bool add_list_AuxAction(AuxActionBase ta, ref QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            a.m_adata.m_aux_action.m_object = ObjectReferenceResolver.GetEntityType(ta.Entity);
            a.m_adata.m_aux_action.m_refresh = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.AUX_ACTION_REFRESH_T>(ta.AuxRefreshType);
            a.m_adata.m_aux_action.m_on_time.Value = ta.OnTimeSeconds;
            a.m_adata.m_aux_action.m_off_time.Value = ta.OffTimeSeconds;
            a.m_adata.m_aux_action.m_xaf.m_bits.Flags = ta.AuxActionFlags;
            a.m_adata.m_aux_action.m_xaf.m_bits.Mode = ta.AuxActionMode;
            return true;
        }

        /// <summary>
        /// Reads an AuxAction with only the shared aux fields.
        /// </summary>
        private bool createAuxAction(AuxAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_AuxAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes an AuxAction with only the shared aux fields.
        /// </summary>
        private bool createQuavotraAuxAction(AuxAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_AuxAction(a, ref t);
        }

        /// <summary>
        /// The list variant carries FunctionChange as well as the shared aux fields. It reads that
        /// field only after the shared helper has succeeded.
        /// </summary>
        private bool createAuxListAction(AuxListAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_AuxAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // FunctionChange comes from the same m_xaf.m_bits structure as Mode and Flags. Its
            // writer counterpart is in createQuavotraAuxListAction.
            a.FunctionChange = t.m_adata.m_aux_action.m_xaf.m_bits.FunctionChange;
            return true;
        }


        /// <summary>
        /// Writes the shared aux fields first, then FunctionChange. If the helper fails, the record
        /// keeps whatever FunctionChange it had before.
        /// </summary>
        private bool createQuavotraAuxListAction(AuxListAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (!add_list_AuxAction(a, ref t))
                return false;
            t.m_adata.m_aux_action.m_xaf.m_bits.FunctionChange = a.FunctionChange;
            return true;
        }

        /// <summary>
        /// Shared reader for DoorAction and DoorListAction. It fills the entity, the action time,
        /// the genre (the record's m_act_type as an enum), and the Flags, Mode and ModCode parts of
        /// m_flags.
        /// </summary>
        private bool add_common_DoorAction(DoorActionBase ta, QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            ta.Entity = ObjectReferenceResolver.CreateEntity(ParentController, a.m_adata.m_door_action.m_object);
            // ActionTime is copied from m_time.Value as is. add_list_DoorAction writes it back
            // unchanged.
            ta.ActionTime = a.m_adata.m_door_action.m_time.Value;
            ta.Genre = ObjectReferenceResolver.GetEnumValue<DoorActionGenre>(a.m_adata.m_door_action.m_act_type);
            ta.DoorActionFlags = a.m_adata.m_door_action.m_flags.Flags;
            ta.DoorActionMode = a.m_adata.m_door_action.m_flags.Mode;
            ta.DoorActionModCode = a.m_adata.m_door_action.m_flags.ModCode;
            return true;
        }

        /// <summary>
        /// Writer counterpart of add_common_DoorAction, writing the same six door fields.
        /// </summary>
        private bool add_list_DoorAction(DoorActionBase ta, ref QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            a.m_adata.m_door_action.m_object = ObjectReferenceResolver.GetEntityType(ta.Entity);
            a.m_adata.m_door_action.m_time.Value = ta.ActionTime;
            a.m_adata.m_door_action.m_act_type = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.DOOR_ACT_T>(ta.Genre);
            a.m_adata.m_door_action.m_flags.Flags = ta.DoorActionFlags;
            a.m_adata.m_door_action.m_flags.Mode = ta.DoorActionMode;
            a.m_adata.m_door_action.m_flags.ModCode = ta.DoorActionModCode;
            return true;
        }
        /// <summary>
        /// Reads a DoorAction with only the shared door fields.
        /// </summary>
        private bool createDoorAction(DoorAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_DoorAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a DoorAction with only the shared door fields.
        /// </summary>
        private bool createQuavotraDoorAction(DoorAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_DoorAction(a, ref t);
        }
     
        /// <summary>
        /// The door list variant uses exactly the same door fields as DoorAction.
        /// </summary>
        private bool createDoorListAction(DoorListAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (!add_common_DoorAction(a, t))
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same fields as the DoorAction writer.
        /// </summary>
        private bool createQuavotraDoorListAction(DoorListAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_DoorAction(a, ref t);
        }

        /// <summary>
        /// Shared lift reader. Unlike the other add_common helpers, it writes the error text
        /// itself, so the five lift readers below return its result directly. It fills the flags,
        /// the floor time, and separate floor and lift entities.
        /// </summary>
        private bool add_common_FloorLiftAction(FloorLiftActionBase ta, QuavotraPlatformDefinitions.ACTION_T a, ref string errText)
        {
            if (ta == null)
            {
                errText = string.Format("Type is '{0}'", a.m_type);
                return false;
            }
            ta.LiftActionFlags = a.m_adata.m_lift_action.m_action_flags.Value;
            ta.FloorTime = a.m_adata.m_lift_action.m_floor_time.Value;
            // The floor and the lift are two separate references in m_lift_action, and both are
            // resolved against ParentController.
            ta.FloorEntity = ObjectReferenceResolver.CreateEntity(ParentController, a.m_adata.m_lift_action.m_floor);
            ta.LiftEntity = ObjectReferenceResolver.CreateEntity(ParentController, a.m_adata.m_lift_action.m_lift);
            return true;
        }

        /// <summary>
        /// Shared lift writer. Besides the four lift fields, it also writes the record type code.
        /// </summary>
        private bool add_list_FloorLiftAction(FloorLiftActionBase ta, ref QuavotraPlatformDefinitions.ACTION_T a)
        {
            if (ta == null)
                return false;
            a.m_adata.m_lift_action.m_action_flags.Value = ta.LiftActionFlags;
            a.m_adata.m_lift_action.m_floor_time.Value = ta.FloorTime;
            a.m_adata.m_lift_action.m_floor = ObjectReferenceResolver.GetEntityType(ta.FloorEntity);
            a.m_adata.m_lift_action.m_lift = ObjectReferenceResolver.GetEntityType(ta.LiftEntity);
            // This replaces the type code Build set from the registry with the object's own
            // ActionType. The five lift kinds take the same FloorLiftActionBase class, so the
            // object's ActionType decides which lift kind the record becomes.
            a.m_type = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.ACTION_TYPE_T>(ta.ActionType);
            return true;
        }

        /// <summary>
        /// This pair and the four lift pairs below take the same FloorLiftActionBase parameter and
        /// call the same helpers. Whichever reader or writer FindCreator reaches first does the
        /// same work, so the result does not depend on which one it is.
        /// </summary>
        private bool createAcceptLiftRequestAction(FloorLiftActionBase a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            return add_common_FloorLiftAction(a, t, ref errText);
        }

        /// <summary>
        /// Writer for the lift kinds; the written type code comes from the object, see
        /// add_list_FloorLiftAction.
        /// </summary>
        private bool createQuavotraAcceptLiftRequestAction(FloorLiftActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_FloorLiftAction(a, ref t);
        }

        private bool createDenyLiftRequestAction(FloorLiftActionBase a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            return add_common_FloorLiftAction(a, t, ref errText);
        }

        private bool createQuavotraDenyLiftRequestAction(FloorLiftActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_FloorLiftAction(a, ref t);
        }

        private bool createLiftForceRequestAction(FloorLiftActionBase a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            return add_common_FloorLiftAction(a, t, ref errText);
        }

        private bool createQuavotraLiftForceRequestAction(FloorLiftActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_FloorLiftAction(a, ref t);
        }

        private bool createLiftSecureFloorAction(FloorLiftActionBase a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            return add_common_FloorLiftAction(a, t, ref errText);
        }

        private bool createQuavotraLiftSecureFloorAction(FloorLiftActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_FloorLiftAction(a, ref t);
        }

        private bool createLiftUnsecureFloorAction(FloorLiftActionBase a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            return add_common_FloorLiftAction(a, t, ref errText);
        }

        private bool createQuavotraLiftUnsecureFloorAction(FloorLiftActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            return add_list_FloorLiftAction(a, ref t);
        }

        /// <summary>
        /// Reads a trigger-input action: the input entity and the desired global state.
        /// </summary>
        private bool createTriggerInputAction(TriggerInputAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // The input reference is resolved as an Input by the typed CreateEntity overload. The
            // writer converts it back with ConvertEntity for the same pair of types.
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(ParentController, t.m_adata.m_trginput_action.m_input);
            a.InputState = ObjectReferenceResolver.GetEnumValue<GlobalState>(t.m_adata.m_trginput_action.m_desired_global_state);
            return true;
        }

        /// <summary>
        /// Writes the input and desired state. a.Entity is cast with "as", so an entity that is not
        /// an Input reaches ConvertEntity as null.
        /// </summary>
        private bool createQuavotraTriggerInputAction(TriggerInputAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_trginput_action.m_input = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(a.Entity as Input);
            t.m_adata.m_trginput_action.m_desired_global_state = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.GLOBAL_STATES_T>(a.InputState);
            // m_flags is set to true on every write and is not taken from the action object.
            t.m_adata.m_trginput_action.m_flags.set(true);
            return true;
        }

        /// <summary>
        /// Reads a set-user-area action: the user, the area or location, and the Flags and Mode
        /// parts of m_flags.
        /// </summary>
        private bool createLocationAccessUserAction(SetUserAreaAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // The user is resolved with a null controller, while the location on the next line
            // uses ParentController.
            a.User = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.USERID_T, User>((Controller)null, t.m_adata.m_uarea_action.m_user);
            a.AreaOrLocation = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_uarea_action.m_location);
            a.SUAFlags = t.m_adata.m_uarea_action.m_flags.Flags;
            a.SUAMode = t.m_adata.m_uarea_action.m_flags.Mode;
            return true;
        }

        private bool createQuavotraLocationAccessUserAction(SetUserAreaAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The writer keeps the same split: the user goes through ConvertEntity to USERID_T,
            // and the area or location through GetEntityType.
            t.m_adata.m_uarea_action.m_user = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.USERID_T, User>(a.User);
            t.m_adata.m_uarea_action.m_location = ObjectReferenceResolver.GetEntityType(a.AreaOrLocation);
            t.m_adata.m_uarea_action.m_flags.Flags = a.SUAFlags;
            t.m_adata.m_uarea_action.m_flags.Mode = a.SUAMode;
            return true;
        }

        /// <summary>
        /// Reads the area and the user count of a set-area-user-count action.
        /// </summary>
        private bool createSetAreaUserCountAction(SetAreaUserCountAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.AREA_T, Area>(ParentController, t.m_adata.m_acount_action.m_area);
            // m_num_users is assigned to UserCount directly. The writer narrows it back with a
            // ushort cast.
            a.UserCount = t.m_adata.m_acount_action.m_num_users;
            return true;
        }

        private bool createQuavotraSetAreaUserCountAction(SetAreaUserCountAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_acount_action.m_area = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.AREA_T, Area>(a.Entity as Area);
            // The record holds the count in 16 bits, hence the ushort cast.
            t.m_adata.m_acount_action.m_num_users = (ushort)a.UserCount;
            return true;
        }

        /// <summary>
        /// Reads an input and its count. m_count is unsigned in the record and is cast to int for
        /// the object.
        /// </summary>
        private bool createSetInputCountsAction(SetInputCountsAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(ParentController, t.m_adata.m_icount_action.m_input);
            a.Count = (int)t.m_adata.m_icount_action.m_count;
            return true;
        }

        private bool createQuavotraSetInputCountsAction(SetInputCountsAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_icount_action.m_input = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(a.Entity as Input);
            // The count is cast back to uint for the record, mirroring the int cast in the reader.
            t.m_adata.m_icount_action.m_count = (uint)a.Count;
            return true;
        }

        /// <summary>
        /// Reads a siren action. The module comes from the two module fields of m_siren, and the
        /// time, tone, and Flags, Mode and OutState parts of m_flags are read as well.
        /// </summary>
        private bool createSirenAction(SirenAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // Only m_mod_type and m_mod_num are taken from the siren record. Every other MODULE_T
            // field stays at its default.
            QuavotraPlatformDefinitions.MODULE_T m = default(QuavotraPlatformDefinitions.MODULE_T);
            m.m_mod_type = t.m_adata.m_siren_action.m_siren.m_mod_type; m.m_mod_num = t.m_adata.m_siren_action.m_siren.m_mod_num;
            {
                // The module is written into a default ENTITY_T's m_module and read back into m,
                // before it is resolved.
                QuavotraPlatformDefinitions.ENTITY_T e = default(QuavotraPlatformDefinitions.ENTITY_T); e.m_module = m; m = e.m_module;
            }
            // The rebuilt module is resolved as a LANModuleBase under ParentController.
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.MODULE_T, LANModuleBase>(ParentController, m);
            // The siren time is kept in 100 ms units on both sides. For example, 50 means 5
            // seconds.
            a.SirenTime100ms = t.m_adata.m_siren_action.m_siren_time_100ms.Value;
            a.Tone = ObjectReferenceResolver.GetEnumValue<ProcessGroup.SirenTones>(t.m_adata.m_siren_action.m_tone);
            a.SirenActionFlags = t.m_adata.m_siren_action.m_flags.Flags;
            a.SirenActionMode = t.m_adata.m_siren_action.m_flags.Mode;
            a.Siren_OutState = t.m_adata.m_siren_action.m_flags.OutState;
            return true;
        }

        /// <summary>
        /// The module is wrapped in an EntityKey so that its m_siren view can be taken. That
        /// view is the form stored in the action; the last argument of the EntityKey is 0.
        /// </summary>
        private bool createQuavotraSirenAction(SirenAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The entity is converted to MODULE_T, and only its type and number are used to build
            // the key below.
            QuavotraPlatformDefinitions.MODULE_T m = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.MODULE_T, Entity>(a.Entity as Entity);
            var temp = new EntityKey((QuavotraPlatformDefinitions.ENTITY_ENUM_T)QuavotraPlatformDefinitions.ENTITY_TYPE_T.MODULE, m.m_mod_type, (int)m.m_mod_num, 0);
            // Only the m_siren view of the key's entity data goes into the record. The reader
            // takes m_mod_type and m_mod_num back out of it.
            t.m_adata.m_siren_action.m_siren = temp.EntityData.m_siren;
            t.m_adata.m_siren_action.m_siren_time_100ms.Value = a.SirenTime100ms;
            t.m_adata.m_siren_action.m_tone = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.SIREN_TONE_T>(a.Tone);
            t.m_adata.m_siren_action.m_flags.Flags = a.SirenActionFlags;
            t.m_adata.m_siren_action.m_flags.Mode = a.SirenActionMode;
            t.m_adata.m_siren_action.m_flags.OutState = a.Siren_OutState;
            return true;
        }

        /// <summary>
        /// Reads a general-timer action: the timer entity and an elapsed time in 100 ms units.
        /// </summary>
        private bool createSetTimerAction(GTimerAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.GTIMER_T, GeneralTimer>(ParentController, t.m_adata.m_gtimer_action.m_gtimer);
            // TimeAmount100ms keeps the record's 100 ms unit. For example, 600 is one minute.
            a.TimeAmount100ms = t.m_adata.m_gtimer_action.m_etime_100ms.Value;
            return true;
        }

        /// <summary>
        /// Writes the timer and its time. The timer is converted as a plain Entity to GTIMER_T, not
        /// through a typed GeneralTimer overload.
        /// </summary>
        private bool createQuavotraSetTimerAction(GTimerAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_gtimer_action.m_gtimer = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.GTIMER_T, Entity>(a.Entity as Entity);
            t.m_adata.m_gtimer_action.m_etime_100ms.Value = a.TimeAmount100ms;
            return true;
        }

     
        /// <summary>
        /// Reads a variable action. The target variable is always read. The source is either an
        /// integer or another entity, chosen by the record's IsEntity.
        /// </summary>
        private bool createModifyVarAction(GVarAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.GVAR_T, GeneralVariable>(ParentController, t.m_adata.m_gvar_action.m_gvar);
            a.UseEntity = t.m_adata.m_gvar_action.IsEntity;
            // SourceValue is taken from m_gvar_value even when IsEntity is true. SourceEntity is
            // filled only in the entity case, so otherwise it keeps its previous value.
            a.SourceValue = t.m_adata.m_gvar_action.m_entity_or_int.m_gvar_value;
            if (a.UseEntity)
            {
                a.SourceEntity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_gvar_action.m_entity_or_int.m_entity);
            }
            return true;
        }

        /// <summary>
        /// Writes the variable, the IsEntity choice and the source. The integer is written first,
        /// and the entity is written after it only when UseEntity is set.
        /// </summary>
        private bool createQuavotraModifyVarAction(GVarAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_gvar_action.m_gvar = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.GVAR_T, Entity>(a.Entity as Entity);
            t.m_adata.m_gvar_action.IsEntity = a.UseEntity;
            // Values above Int32.MaxValue are stored as Int32.MaxValue; others are cast. For
            // example, 3000000000 is written as 2147483647, and 42 is written as 42.
            t.m_adata.m_gvar_action.m_entity_or_int.m_gvar_value = (a.SourceValue > Int32.MaxValue) ? Int32.MaxValue : (Int32)a.SourceValue;
            if (a.UseEntity)
            {
                t.m_adata.m_gvar_action.m_entity_or_int.m_entity = ObjectReferenceResolver.GetEntityType(a.SourceEntity);
            }
            return true;
        }

        /// <summary>
        /// Reads an air-conditioner action: the unit, mode, delay, run time, zone enables, state
        /// flags and aircon mode.
        /// </summary>
        private bool createAirconAction(AirconAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // The unit is a controller-scoped number in m_unit, resolved by
            // CreateControllerEntity. The writer turns it back into a number with ToByteId.
            a.Entity = ObjectReferenceResolver.CreateControllerEntity<AirConditioner>(ParentController, t.m_adata.m_air_action.m_unit);
            a.Mode = ObjectReferenceResolver.GetEnumValue<AirConditioner.Mode>(t.m_adata.m_air_action.m_mode);
            // The delay is in seconds and the run time is in minutes, as the property names say.
            // Both are copied without scaling.
            a.DelayTimeInS = t.m_adata.m_air_action.m_delay_time.Value;
            a.AirconRuntimeInMin = t.m_adata.m_air_action.m_run_time.Value;
            a.ZoneEnables = t.m_adata.m_air_action.m_zone_enables;
            a.AirConditioningStateFlags = t.m_adata.m_air_action.StateFlags;
            a.AirconMode = t.m_adata.m_air_action.AirconMode;
            return true;
        }

        private bool createQuavotraAirconAction(AirconAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // a.Entity is cast to AirConditioner with "as" before ToByteId, so another entity type
            // reaches ToByteId as null.
            t.m_adata.m_air_action.m_unit = ObjectReferenceResolver.ToByteId(a.Entity as AirConditioner);
            t.m_adata.m_air_action.m_mode = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.AIRCON_MODE_T>(a.Mode);
            t.m_adata.m_air_action.m_delay_time.Value = a.DelayTimeInS;
            t.m_adata.m_air_action.m_run_time.Value = a.AirconRuntimeInMin;
            t.m_adata.m_air_action.m_zone_enables = a.ZoneEnables;
            t.m_adata.m_air_action.StateFlags = a.AirConditioningStateFlags;
            t.m_adata.m_air_action.AirconMode = a.AirconMode;
            return true;
        }

        /// <summary>
        /// Reads a set-temperature action. The unit and zone are plain numbers, not resolved
        /// entities, and the temperature is stored in tenths of a degree.
        /// </summary>
        private bool createAirconSetTempAction(AirconSetTempAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Unit = t.m_adata.m_air_action2.m_unit;
            a.Zone = t.m_adata.m_air_action2.m_zone;
            // The tenths become a double. For example, a stored 215 gives 21.5, and -35 gives
            // -3.5.
            a.Temperature = t.m_adata.m_air_action2.m_set_temp / 10d;
            return true;
        }

        private bool createQuavotraAirconSetTempAction(AirconSetTempAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_air_action2.m_unit = a.Unit;
            t.m_adata.m_air_action2.m_zone = a.Zone;
            // Converting back multiplies by 10 and truncates toward zero. For example, 21.5
            // becomes 215, and 21.56 becomes 215, which reads back as 21.5.
            t.m_adata.m_air_action2.m_set_temp = (int)(a.Temperature * 10d);
            return true;
        }

        /// <summary>
        /// Reads a macro action: the macro is found by its procedure number, and one parameter byte
        /// is read.
        /// </summary>
        private bool createMacroAction(MacroAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // m_procedure.m_num is narrowed to ushort and resolved as a controller-scoped Macro.
            a.Entity = ObjectReferenceResolver.CreateControllerEntity<Macro>(ParentController, (ushort)t.m_adata.m_macro_action.m_procedure.m_num);
            a.Parameter = t.m_adata.m_macro_action.m_variable;
            return true;
        }

        private bool createQuavotraMacroAction(MacroAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The writer keeps only the m_procedure view of the macro's entity reference, which
            // mirrors the reader's use of m_procedure.m_num.
            t.m_adata.m_macro_action.m_procedure = ObjectReferenceResolver.GetEntityType(a.Entity as Entity).m_procedure;
            // The parameter is stored in one byte.
            t.m_adata.m_macro_action.m_variable = (byte)a.Parameter;
            return true;
        }

        /// <summary>
        /// Reads an isolate action: the input, the raw flag value into IsolateFields1, and the
        /// isolate mode.
        /// </summary>
        private bool createIsolateSomethingAction(IsolateAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(ParentController, t.m_adata.m_isolate_action.m_input);
            a.IsolateFields1 = t.m_adata.m_isolate_action.m_flags.Value;
            a.IsolateMode = ObjectReferenceResolver.GetEnumValue<ActionIsolateMode>(t.m_adata.m_isolate_action.m_mode);
            return true;
        }

        /// <summary>
        /// Writes the same three isolate fields. The input is cast with "as Input" before
        /// conversion.
        /// </summary>
        private bool createQuavotraIsolateSomethingAction(IsolateAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_isolate_action.m_input = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(a.Entity as Input);
            t.m_adata.m_isolate_action.m_flags.Value = a.IsolateFields1;
            t.m_adata.m_isolate_action.m_mode = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.ACTION_ISOLATE_MODE_T>(a.IsolateMode);
            return true;
        }

        /// <summary>
        /// Reads an override-door action, which carries only its target entity.
        /// </summary>
        private bool createOverrideDoorAction(OverrideDoorAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_override_door_action.m_object);
            return true;
        }

        /// <summary>
        /// Writes the target back with GetEntityType, the reverse of the reader's CreateEntity.
        /// </summary>
        private bool createQuavotraOverrideDoorAction(OverrideDoorAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_override_door_action.m_object = ObjectReferenceResolver.GetEntityType(a.Entity as Entity);
            return true;
        }

        /// <summary>
        /// Reads a locker-control action: the locker entity and the user.
        /// </summary>
        private bool createLockerControlAction(ControlLockerAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_locker_action.m_object);
            // The user here is held as a full ENTITY_T, not the USERID_T used by the user-area and
            // amnesty actions.
            a.User = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.ENTITY_T, User>(ParentController, t.m_adata.m_locker_action.m_user);
            return true;
        }

        private bool createQuavotraLockerControlAction(ControlLockerAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_locker_action.m_object = ObjectReferenceResolver.GetEntityType(a.Entity as Entity);
            // The writer converts the user back to ENTITY_T, which matches the reader.
            t.m_adata.m_locker_action.m_user = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.ENTITY_T, User>(a.User as User);
            return true;
        }

        /// <summary>
        /// Reads a battery-test action: the test time in minutes, the test mode and the module.
        /// </summary>
        private bool createRunBatteryTestAction(BatteryTestAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.TestTimeInM = t.m_adata.m_batt_test_action.m_test_time_in_min.Value;
            a.TestMode = ObjectReferenceResolver.GetEnumValue<BatteryTestAction.BatTestActionTask>(t.m_adata.m_batt_test_action.m_test_mode);
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.MODULE_T, LANModuleBase>(ParentController, t.m_adata.m_batt_test_action.m_module);
            return true;
        }

        private bool createQuavotraRunBatteryTestAction(BatteryTestAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The writer handles the same three battery-test fields, with the module converted as
            // a plain Entity to MODULE_T.
            t.m_adata.m_batt_test_action.m_test_time_in_min.Value = a.TestTimeInM;
            t.m_adata.m_batt_test_action.m_test_mode = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.BTEST_TASK_T>(a.TestMode);
            t.m_adata.m_batt_test_action.m_module = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.MODULE_T, Entity>(a.Entity);
            return true;
        }

        /// <summary>
        /// Reads a door-open-too-long warning-tone action: its mode, taken from m_act_type, and its
        /// entity.
        /// </summary>
        private bool createSilenceDotlWarningAction(DOTLWarnToneAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.DOTLWarnToneActionMode = ObjectReferenceResolver.GetEnumValue<DOTLWarnToneAction.DOTLWarnToneActionTask>(t.m_adata.m_DOTL_warn_action.m_act_type);
            a.Entity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_DOTL_warn_action.m_object);
            return true;
        }

        /// <summary>
        /// Writes the entity and the mode, in the reverse order of the reader; the two fields do
        /// not depend on each other.
        /// </summary>
        private bool createQuavotraSilenceDotlWarningAction(DOTLWarnToneAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_DOTL_warn_action.m_object = ObjectReferenceResolver.GetEntityType(a.Entity as Entity);
            t.m_adata.m_DOTL_warn_action.m_act_type = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.DOTL_ACT_TYPE_T>(a.DOTLWarnToneActionMode);
            return true;
        }

        /// <summary>
        /// Reads a location-buzz action, which carries only a module entity reference.
        /// </summary>
        private bool createSetPersonLocatorLocationAction(LocationBuzzAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_location_buzz_action.m_module_entity);
            return true;
        }

        /// <summary>
        /// Writes the module entity back with GetEntityType.
        /// </summary>
        private bool createQuavotraSetPersonLocatorLocationAction(LocationBuzzAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_location_buzz_action.m_module_entity = ObjectReferenceResolver.GetEntityType(a.Entity);
            return true;
        }

        /// <summary>
        /// Reads an OSDP reader LED action. The module is rebuilt from two fields, as for the
        /// siren, and the reader number, three 100 ms timings, two colours, and the Flags and Mode
        /// parts of m_flags are read as well.
        /// </summary>
        private bool createSetOSDPReaderLEDAction(OSDPReaderLEDAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // Only the module type and number come from the record. The rest of MODULE_T stays at
            // its default before the ENTITY_T pass below.
            QuavotraPlatformDefinitions.MODULE_T m = default(QuavotraPlatformDefinitions.MODULE_T);
            m.m_mod_type = t.m_adata.m_osdp_reader_led_action.m_mod_type; m.m_mod_num = t.m_adata.m_osdp_reader_led_action.m_mod_num;
            {
                QuavotraPlatformDefinitions.ENTITY_T e = default(QuavotraPlatformDefinitions.ENTITY_T); e.m_module = m; m = e.m_module;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.MODULE_T, LANModuleBase>(ParentController, m);
            // The record's reader index is zero-based and ReaderNumber is one-based. For example,
            // index 0 is reader 1.
            a.ReaderNumber = (byte)(t.m_adata.m_osdp_reader_led_action.m_reader_index + 1);
            // Duration, on time and off time stay in 100 ms units. For example, 15 means 1.5
            // seconds.
            a.DurationIn100msUnits = t.m_adata.m_osdp_reader_led_action.m_duration_100ms.Value;
            a.OnTimeIn100msUnits = t.m_adata.m_osdp_reader_led_action.m_on_time_100ms.Value;
            a.OffTimeIn100msUnits = t.m_adata.m_osdp_reader_led_action.m_off_time_100ms.Value;
            a.OnColour = ObjectReferenceResolver.GetEnumValue<IROSDPColour>(t.m_adata.m_osdp_reader_led_action.m_on_colour);
            a.OffColour = ObjectReferenceResolver.GetEnumValue<IROSDPColour>(t.m_adata.m_osdp_reader_led_action.m_off_colour);
            a.OSDPReaderLEDFlags = t.m_adata.m_osdp_reader_led_action.m_flags.Flags;
            a.OSDPReaderLEDMode = t.m_adata.m_osdp_reader_led_action.m_flags.Mode;
            return true;
        }

        private bool createQuavotraSetOSDPReaderLEDAction(OSDPReaderLEDAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The module is split back into m_mod_type and m_mod_num, the same two fields the
            // reader takes.
            var mm = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.MODULE_T, Entity>(a.Entity as Entity);
            t.m_adata.m_osdp_reader_led_action.m_mod_type = mm.m_mod_type;
            t.m_adata.m_osdp_reader_led_action.m_mod_num = mm.m_mod_num;
            // One is subtracted to return to the zero-based index. For example, reader 2 becomes
            // index 1.
            t.m_adata.m_osdp_reader_led_action.m_reader_index = (byte)(a.ReaderNumber - 1);
            t.m_adata.m_osdp_reader_led_action.m_duration_100ms.Value = a.DurationIn100msUnits;
            t.m_adata.m_osdp_reader_led_action.m_on_time_100ms.Value = a.OnTimeIn100msUnits;
            t.m_adata.m_osdp_reader_led_action.m_off_time_100ms.Value = a.OffTimeIn100msUnits;
            t.m_adata.m_osdp_reader_led_action.m_on_colour = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.IR_COLOUR_T>(a.OnColour);
            t.m_adata.m_osdp_reader_led_action.m_off_colour = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.IR_COLOUR_T>(a.OffColour);
            t.m_adata.m_osdp_reader_led_action.m_flags.Flags = a.OSDPReaderLEDFlags;
            t.m_adata.m_osdp_reader_led_action.m_flags.Mode = a.OSDPReaderLEDMode;
            return true;
        }

        /// <summary>
        /// Reads an OSDP reader text action: the module, the reader number, the text mode, the
        /// update option, the temporary time in seconds and the LCD message.
        /// </summary>
        private bool createSetOSDPReaderTextAction(OSDPReaderTextAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if(a==null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            QuavotraPlatformDefinitions.MODULE_T m = default(QuavotraPlatformDefinitions.MODULE_T);
            m.m_mod_type = t.m_adata.m_osdp_reader_text_action.m_mod_type; m.m_mod_num = t.m_adata.m_osdp_reader_text_action.m_mod_num;
            {
                QuavotraPlatformDefinitions.ENTITY_T e = default(QuavotraPlatformDefinitions.ENTITY_T); e.m_module = m; m = e.m_module;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.MODULE_T, LANModuleBase>(ParentController, m);
            // The same one-based conversion as the LED action: index 0 becomes reader 1.
            a.ReaderNumber = (byte)(t.m_adata.m_osdp_reader_text_action.m_reader_index + 1);
            a.TextMode = ObjectReferenceResolver.GetEnumValue<OSDPTextModes>(t.m_adata.m_osdp_reader_text_action.m_text_mode);
            a.TextUpdateOption = ObjectReferenceResolver.GetEnumValue<OSDPTextUpdateOptions>(t.m_adata.m_osdp_reader_text_action.m_perm_update);
            a.TemporaryTimeinS = t.m_adata.m_osdp_reader_text_action.m_temporary_time_sec.Value;
            // The LCD message is found by its controller-scoped number, narrowed to ushort.
            a.LCDMessage = ObjectReferenceResolver.CreateControllerEntity<LCDMessage>(ParentController, (ushort)t.m_adata.m_osdp_reader_text_action.m_lcd_msg_num);
            return true;
        }

        private bool createQuavotraSetOSDPReaderTextAction(OSDPReaderTextAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            var mm = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.MODULE_T, Entity>(a.Entity as Entity);
            t.m_adata.m_osdp_reader_text_action.m_mod_type = mm.m_mod_type;
            t.m_adata.m_osdp_reader_text_action.m_mod_num = mm.m_mod_num;
            // The reader number is converted back to a zero-based index.
            t.m_adata.m_osdp_reader_text_action.m_reader_index = (byte)(a.ReaderNumber - 1);
            t.m_adata.m_osdp_reader_text_action.m_text_mode = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.OSDP_TEXT_MODE_T>(a.TextMode);
            t.m_adata.m_osdp_reader_text_action.m_perm_update = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.PERMANENT_UPDATE_T>(a.TextUpdateOption);
            t.m_adata.m_osdp_reader_text_action.m_temporary_time_sec.Value = a.TemporaryTimeinS;
            // The message number comes from ToByteId and is widened to ushort for the record.
            t.m_adata.m_osdp_reader_text_action.m_lcd_msg_num = (ushort)ObjectReferenceResolver.ToByteId(a.LCDMessage);
            return true;
            }

        /// <summary>
        /// Reads a comms-task action: the task, found by its controller-scoped number, and the
        /// action type.
        /// </summary>
        private bool createSetCommsTaskTimeAction(CommsTaskAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateControllerEntity<CommsTask>(ParentController, t.m_adata.m_ctask_action.m_ct_number);
            a.CTType = ObjectReferenceResolver.GetEnumValue<CommsTaskActionType>(t.m_adata.m_ctask_action.m_type);
            return true;
        }

        private bool createQuavotraSetCommsTaskTimeAction(CommsTaskAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The task is cast with "as CommsTask" and turned into its number with ToByteId, the
            // reverse of CreateControllerEntity.
            t.m_adata.m_ctask_action.m_ct_number = ObjectReferenceResolver.ToByteId(a.Entity as CommsTask);
            t.m_adata.m_ctask_action.m_type = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.CTASK_ACTION_TYPES_T>(a.CTType);
            return true;
        }

        /// <summary>
        /// Shared reader body for AnalogAuxAction and AnalogAuxListAction. It does no null check,
        /// so the two callers check first. Only the value, the Flags part of m_xaf and the entity
        /// are carried.
        /// </summary>
        private void commonSetAnalogAuxActionBase(AnalogAuxActionBase a, QuavotraPlatformDefinitions.ACTION_T t)
        {
            a.Value = t.m_adata.m_alog_aux_action.m_value;
            a.AuxActionFlags = t.m_adata.m_alog_aux_action.m_xaf.m_bits.Flags;
            a.Entity = ObjectReferenceResolver.CreateEntity(ParentController, t.m_adata.m_alog_aux_action.m_object);
        }

        /// <summary>
        /// Writer counterpart of commonSetAnalogAuxActionBase, writing the same three
        /// m_alog_aux_action fields. Its callers also check for null.
        /// </summary>
        private void commonQuavotraSetAnalogAuxActionBase(AnalogAuxActionBase a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            t.m_adata.m_alog_aux_action.m_value = a.Value;
            t.m_adata.m_alog_aux_action.m_xaf.m_bits.Flags = a.AuxActionFlags;
            t.m_adata.m_alog_aux_action.m_object = ObjectReferenceResolver.GetEntityType(a.Entity);
        }

        /// <summary>
        /// Reads an AnalogAuxAction through the shared analog-aux body after its null check.
        /// </summary>
        private bool createSetAnalogAuxAction(AnalogAuxAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            commonSetAnalogAuxActionBase(a, t);
            return true;
        }

        /// <summary>
        /// Writes an AnalogAuxAction through the shared analog-aux body after its null check.
        /// </summary>
        private bool createQuavotraSetAnalogAuxAction(AnalogAuxAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            commonQuavotraSetAnalogAuxActionBase(a, ref t);
            return true;
        }

        /// <summary>
        /// The analog-aux list variant maps exactly the same fields as AnalogAuxAction.
        /// </summary>
        private bool createSetAnalogAuxListAction(AnalogAuxListAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            commonSetAnalogAuxActionBase(a, t);
            return true;
        }

        /// <summary>
        /// Same fields as the AnalogAuxAction writer.
        /// </summary>
        private bool createQuavotraSetAnalogAuxListAction(AnalogAuxListAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            commonQuavotraSetAnalogAuxActionBase(a, ref t);
            return true;
        }

        /// <summary>
        /// Reads a run-action-list action, which carries only the action list to run.
        /// </summary>
        private bool createRunActionListAction(ActionListAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.ACTIONLIST_T, ActionList>(ParentController, t.m_adata.m_actionlist_action.m_actionlist);
            return true;
        }

        /// <summary>
        /// Writes the action list back as ACTIONLIST_T. An entity that is not an ActionList reaches
        /// ConvertEntity as null.
        /// </summary>
        private bool createQuavotraRunActionListAction(ActionListAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_actionlist_action.m_actionlist = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.ACTIONLIST_T, ActionList>(a.Entity as ActionList);
            return true;
        }

        /// <summary>
        /// Reads an analog input action: the input and the value to set.
        /// </summary>
        private bool createSetAnalogInputAction(AnalogInputAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(ParentController, t.m_adata.m_alog_input_action.m_input);
            a.Value = t.m_adata.m_alog_input_action.m_value;
            return true;
        }

        /// <summary>
        /// Writes the input and the value. The value is copied without conversion in both
        /// directions.
        /// </summary>
        private bool createQuavotraSetAnalogInputAction(AnalogInputAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_alog_input_action.m_input = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(a.Entity as Input);
            t.m_adata.m_alog_input_action.m_value = a.Value;
            return true;
        }

        /// <summary>
        /// Reads an amnesty action, which carries only a user. The user is resolved under
        /// ParentController.
        /// </summary>
        private bool createClearAlarmAction(GrantAmnestyAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.User = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.USERID_T, User>(ParentController, t.m_adata.m_amnesty_action.m_user);
            return true;
        }

        private bool createQuavotraClearAlarmAction(GrantAmnestyAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // When User is null, m_user is not written, so the record keeps whatever user it held
            // when Build was called.
            if( a.User!=null)
                t.m_adata.m_amnesty_action.m_user = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.USERID_T, User>(a.User as User);
            return true;
        }

        /// <summary>
        /// Reads a transmitter action: the area number, the input, the enables, and the Flags and
        /// Type parts of m_flags.
        /// </summary>
        private bool createMakeTransmitterXmitsAction(MakeXMITsAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // m_area_num is narrowed to ushort and resolved as a controller-scoped Area.
            a.Entity = ObjectReferenceResolver.CreateControllerEntity<Area>(ParentController, (ushort)t.m_adata.m_make_xmits_action.m_area_num);
            a.Input = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(ParentController, t.m_adata.m_make_xmits_action.m_input);
            // Enables is cast to int for the object. The writer narrows it back to ushort.
            a.Enables = (int)t.m_adata.m_make_xmits_action.m_enables;
            a.PathFlags = t.m_adata.m_make_xmits_action.m_flags.Flags;
            a.PathType = t.m_adata.m_make_xmits_action.m_flags.Type;
            return true;
        }

        private bool createQuavotraMakeTransmitterXmitsAction(MakeXMITsAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // The area's number from ToByteId is widened to uint for m_area_num.
            t.m_adata.m_make_xmits_action.m_area_num = (uint)ObjectReferenceResolver.ToByteId(a.Entity as Area);
            t.m_adata.m_make_xmits_action.m_input = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.INPUT_T, Input>(a.Input as Input);
            // Enables is stored in 16 bits in the record.
            t.m_adata.m_make_xmits_action.m_enables = (ushort)a.Enables;
            t.m_adata.m_make_xmits_action.m_flags.Flags = a.PathFlags;
            t.m_adata.m_make_xmits_action.m_flags.Type = a.PathType;
            return true;
        }

        /// <summary>
        /// Reads an EN function action. It has no entity, only a bank and a function.
        /// </summary>
        private bool createSetENFunctionAction(IXLAVO.Integriti.DbObjects.EnFunctionAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if(a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            // Bank is the raw m_flags value. The writer puts it back into the same field.
            a.Bank = t.m_adata.m_en_function_action.m_flags.Value;
            a.EnFunction = ObjectReferenceResolver.GetEnumValue<ENFunctions>(t.m_adata.m_en_function_action.m_function);
            return true;
        }

        /// <summary>
        /// Writes the bank and the function, the same two fields the reader takes.
        /// </summary>
        private bool createQuavotraSetENFunctionAction(IXLAVO.Integriti.DbObjects.EnFunctionAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            t.m_adata.m_en_function_action.m_flags.Value = a.Bank;
            t.m_adata.m_en_function_action.m_function = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.EN_FUNCTION_T>(a.EnFunction);
            return true;
        }

        /// <summary>
        /// Reads a reset action: the reset type and the module to reset.
        /// </summary>
        private bool createResetPanelAction(ResetPanelAction a, QuavotraPlatformDefinitions.ACTION_T t, ref string errText)
        {
            if (a == null)
            {
                errText = string.Format("Type is '{0}'", t.m_type);
                return false;
            }
            a.ResetType = ObjectReferenceResolver.GetEnumValue<ResetType>(t.m_adata.m_reset_action.m_reset_type);
            a.Entity = ObjectReferenceResolver.CreateEntity<QuavotraPlatformDefinitions.MODULE_T, LANModuleBase>(ParentController, t.m_adata.m_reset_action.m_module);
            return true;
        }

        private bool createQuavotraResetPanelAction(ResetPanelAction a, ref QuavotraPlatformDefinitions.ACTION_T t)
        {
            if (a == null)
                return false;
            // Writes the reset type and the module. The module is converted as a plain Entity to
            // MODULE_T, while the reader resolves it as a LANModuleBase.
            t.m_adata.m_reset_action.m_reset_type = ObjectReferenceResolver.GetEnumValue<QuavotraPlatformDefinitions.RESET_TYPE_T>(a.ResetType);
            t.m_adata.m_reset_action.m_module = ObjectReferenceResolver.ConvertEntity<QuavotraPlatformDefinitions.MODULE_T, Entity>(a.Entity as Entity);
            return true;
        }
        #endregion

    }
}
