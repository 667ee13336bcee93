/*
 * Turns a stored review, whose Data bytes hold a WELLEVIO_REVIEW_T record, into a processor object
 * chosen by the record's type. Create decodes the record and rejects it when the record timestamp
 * falls on a different day from the review's LocalTimeGenerated. It then looks up the controller
 * through a process-wide cache keyed by Controller_ID, copies that controller's partition onto the
 * review, and hands off to CreateHandler. CreateHandler picks the subclass and attaches the
 * review, controller and data cache. Subclasses implement Execute and use the protected helpers to
 * turn controller addresses into entity ids, which most helpers return as 0 when nothing matches
 * or a lookup throws, and Add to fill the review's five entity link slots in order.
 */
using PacketCodec = IXLAVO.Integriti.WELLEVIO.PacketCodec;
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using System;
using System.Collections.Concurrent;
using IXLAVO.ORM;


using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace Holders
{
    /// <summary>
    /// Base class that translates raw reviews into typed review handlers
    /// </summary>
    public abstract class ReviewProcessor
    {
        /// <summary>
        /// The data cache used to look up objects
        /// </summary>
        public DataCache ObjectCache { get; private set; }

        /// <summary>
        /// The review being translated
        /// </summary>
        public Review Result { get; private set; }

        /// <summary>
        /// Gets the controller. May be slow if ObjectCache doesn't have the controller
        /// </summary>
        /// <value>The controller object</value>
        public Controller Controller { get; private set; }

        /// <summary>
        /// Each subclass supplies its own transitions value; the base class never reads it.
        /// </summary>
        abstract public ReviewBase.Transitions Transitions { get; }

        /// <summary>
        /// Runs the subclass's translation. It relies on Result, Controller and ObjectCache, which
        /// are only set by CreateHandler after the constructor returns, so it must not be called on
        /// an instance built some other way.
        /// </summary>
        public abstract void Execute();

        protected ReviewProcessor()
        {
        }

        /// <summary>
        /// Hook for subclasses; the base version does nothing.
        /// </summary>
        public virtual void Reset() { }

        /// <summary>
        /// Counts the ids passed to Add so far. It starts at zero on each new instance, and
        /// CreateHandler builds a fresh instance for every review.
        /// </summary>
        private int addedEntities;

        /// <summary>
        /// Puts an entity id into the entry's next link slot, in the order the handler adds them.
        /// </summary>
        protected void Add(long entityId)
        {
            // Pre-increment makes the first call land in case 1. A sixth or later call matches no
            // case, so that id is dropped without an error. For example, calls with ids 10, 0 and
            // 12 fill slots 1, 2 and 3 with 10, 0 and 12; a 0 still uses up a slot.
            switch (++addedEntities)
            {
                case 1: Result.Entity_1_ID = entityId; break;
                case 2: Result.Entity_2_ID = entityId; break;
                case 3: Result.Entity_3_ID = entityId; break;
                case 4: Result.Entity_4_ID = entityId; break;
                case 5: Result.Entity_5_ID = entityId; break;
            }
        }

        /// <summary>
        /// A record value that is not linked to an entity: it is kept as text in the entry (the
        /// format names why), and no entity id (0) goes into the link slot.
        /// </summary>
        protected long Ignore<T>(ref T value, string format)
        {
            // Formats the value into Object_1, overwriting whatever an earlier call stored there.
            // The returned 0 is meant to be passed on to Add so that the value still takes its
            // place in the slot order.
            Result.Object_1 = string.Format(format, value);
            return 0;
        }

        /// <summary>
        /// Shared by every processor in the process and never trimmed. A controller loaded once for
        /// an id is reused for all later reviews of that controller until ResetControllerCache
        /// runs.
        /// </summary>
        private static ConcurrentDictionary<int, Controller> ControllerDictionary = new ConcurrentDictionary<int, Controller>();

        /// <summary>
        /// Clears the controller cache dictionary
        /// </summary>
        static public void ResetControllerCache()
        {
            // Swaps in a new empty dictionary rather than clearing the old one. Any caller already
            // holding the old instance finishes against it, and only later lookups reload
            // controllers.
            ControllerDictionary = new ConcurrentDictionary<int, Controller>();
        }

        /// <summary>
        /// Converts the review.
        /// </summary>
        /// <param name="raw">The raw review.</param>
        /// <param name="cache">The data cache.</param>
        /// <returns>ReviewProcessor.</returns>
        static public ReviewProcessor Create(Review raw, DataCache cache = null)
        {
            // The record is decoded from offset 0 of RawData as an WELLEVIO_REVIEW_T; its type field
            // later picks the handler and its timestamp drives the date check below.
            ReviewContext context = new ReviewContext(StructConverter.FromBytes<WELLEVIO_REVIEW_T>(raw.Data, 0));
            // Only the calendar date of the stored generation time is kept for the comparison
            // below. revDateTime is then reused to hold the decoded record time.
            DateTime revDateTime = raw.LocalTimeGenerated;
            DateTime revDateTimeNew = revDateTime.Date;
            // Converts the record's raw timestamp field; its DateTime part is compared by date
            // only. For example, a review generated at 23:50 whose record time reads 00:10 on the
            // next day makes Create return null.
            DateTimeOffset a = PacketCodec.ReadTimestamp(context.Record.m_tstamp);
            revDateTime = a.DateTime;

            // Compares only calendar dates: the stored DateTime of the review against the date
            // taken from the decoded record timestamp. When they fall on different days no handler
            // is built and null is returned, so callers must handle a null result.
            if (0 != DateTime.Compare(revDateTimeNew, revDateTime.Date))
            {
                return null;
            }

            // The cast below assumes the review object is a ReviewBase; any other type throws
            // InvalidCastException.
            Controller intControl = GetController(cache, raw);
            ((ReviewBase)raw).m_partitionID = intControl.PartitionID;

            // A handler is built only after the date check passes and the controller is resolved,
            // so every non-null result carries a controller.
            return CreateHandler(raw, intControl, context, cache);
        }

        /// <summary>
        /// Gets the controller of the review, from the cache when possible
        /// </summary>
        /// <param name="cache">the data cache</param>
        /// <param name="control">The review.</param>
        /// <returns>Controller Object</returns>
        static private Controller GetController(DataCache cache, Review control)
        {
            // The factory runs only when the id is missing from the dictionary. It reads
            // control.Controller_ID directly, which equals the key e, and ignores its argument.
            Func<int, Controller> valueFactory = (e) =>
            {
                Controller c = null;
                try
                {
                    // With no data cache, or when opening the session or reading the object throws
                    // (the exception is swallowed), c stays null and the fallback below is used.
                    if (cache != null)
                    {
                        using (var ccache = cache.OpenSession())
                        {
                            c = ccache.GetObject<Controller>(control.Controller_ID);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // A controller missing from the cache is built through GetNewController for the
                // same id. The result is stored in the dictionary either way, so a fallback object
                // is not replaced by a later cached one until the cache is reset.
                return (c == null) ? (Controller)ControllerBase.GetNewController(ControllerType.IntegritiController, control.Controller_ID) : c;
            };

            // Under concurrent calls for the same new id, GetOrAdd may run the factory more than
            // once, but all callers receive the one value that was stored.
            return ControllerDictionary.GetOrAdd(control.Controller_ID, valueFactory);
        }

        /// <summary>
        /// Creates the handler for the review type.
        /// </summary>
        /// <param name="raw">The raw.</param>
        /// <param name="control">The control.</param>
        /// <param name="context">The review context.</param>
        /// <param name="cache">The cache.</param>
        /// <returns>ReviewProcessor.</returns>
        static public ReviewProcessor CreateHandler(Review raw, Controller control, ReviewContext context, DataCache cache)
        {
            ReviewProcessor rt;

            // The handler class depends only on the decoded record type, not on the raw review or
            // the controller. The case order has no effect because each value appears once.
            switch (context.Record.m_rtype)
            {
                // Types 0, 1 and 79 share the default processor.
                case (REVIEW_TYPE_T)0:
                    rt = new DefaultReviewProcessor(context);
                    break;

                case (REVIEW_TYPE_T)1:
                    rt = new DefaultReviewProcessor(context);
                    break;

                case (REVIEW_TYPE_T)2:
                    rt = new SerialRevisionTransitions(context);
                    break;

                case (REVIEW_TYPE_T)3:
                    rt = new SerialRevisionAlternateTransitions(context);
                    break;

                case (REVIEW_TYPE_T)4:
                    rt = new PupRevisionTransitions(context);
                    break;

                case (REVIEW_TYPE_T)5:
                    rt = new CommsTaskTransitions(context);
                    break;

                case (REVIEW_TYPE_T)6:
                    rt = new CardAccessReview(context);
                    break;

                case (REVIEW_TYPE_T)7:
                    rt = new CardBadgeReview(context);
                    break;

                case (REVIEW_TYPE_T)8:
                    rt = new ProcessReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)9:
                    rt = new ManagerReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)10:
                    rt = new InputReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)11:
                    rt = new XmitInputReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)12:
                    rt = new XmitOnOffReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)13:
                    rt = new IsolateReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)14:
                    rt = new AuxReviewAction(context);
                    break;

                case (REVIEW_TYPE_T)15:
                    rt = new IdleReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)16:
                    rt = new AreaReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)17:
                    rt = new MsgAckReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)18:
                    rt = new AtimerReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)19:
                    rt = new GtimerReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)20:
                    rt = new GvarReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)21:
                    rt = new AirconReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)22:
                    rt = new SirenReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)23:
                    rt = new ModReviewStep(context);
                    break;

                case (REVIEW_TYPE_T)24:
                    rt = new DoorReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)25:
                    rt = new AreaReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)26:
                    rt = new TimePeriodReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)27:
                    rt = new ScheduleReviewRule(context);
                    break;

                // Types 28, 29 and 30 all go to TypeBasedReviewProcessor, which receives the
                // context and so can tell them apart through the record.
                case (REVIEW_TYPE_T)28:
                    rt = new TypeBasedReviewProcessor(context);
                    break;

                case (REVIEW_TYPE_T)29:
                    rt = new TypeBasedReviewProcessor(context);
                    break;

                case (REVIEW_TYPE_T)30:
                    rt = new TypeBasedReviewProcessor(context);
                    break;

                case (REVIEW_TYPE_T)31:
                    rt = new MTimerReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)32:
                    rt = new SysTimeReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)33:
                    rt = new TimezoneReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)34:
                    rt = new HolidayReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)35:
                    rt = new RfZoneReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)36:
                    rt = new RfRemoteReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)37:
                    rt = new RfParadoxReviewRule(context);
                    break;

                case (REVIEW_TYPE_T)38:
                    rt = new CountReview(context);
                    break;

                case (REVIEW_TYPE_T)39:
                    rt = new LanEventReview(context);
                    break;

                case (REVIEW_TYPE_T)40:
                    rt = new GlobalStateReview(context);
                    break;

                case (REVIEW_TYPE_T)41:
                    rt = new ModuleInfoReview(context);
                    break;

                case (REVIEW_TYPE_T)42:
                    rt = new UnibusInfoReview(context);
                    break;

                case (REVIEW_TYPE_T)43:
                    rt = new FirmwareBroadcastReview(context);
                    break;

                case (REVIEW_TYPE_T)44:
                    rt = new WalkTestReview(context);
                    break;

                case (REVIEW_TYPE_T)45:
                    rt = new BatteryTestReview(context);
                    break;

                case (REVIEW_TYPE_T)46:
                    rt = new SerialReview(context);
                    break;

                case (REVIEW_TYPE_T)47:
                    rt = new MacroReview(context);
                    break;

                case (REVIEW_TYPE_T)48:
                    rt = new SimCardReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)49:
                    rt = new ModExtrasReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)50:
                    rt = new LogInputReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)51:
                    rt = new LiftEnableReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)52:
                    rt = new LiftButtonReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)53:
                    rt = new LiftFloorReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)54:
                    rt = new InputReviewTask(context);
                    break;

                case (REVIEW_TYPE_T)55:
                    rt = new DoorAccessReview(context);
                    break;

                case (REVIEW_TYPE_T)56:
                    rt = new BackupCardsReview(context);
                    break;

                case (REVIEW_TYPE_T)57:
                    rt = new SaltoReview(context);
                    break;

                case (REVIEW_TYPE_T)58:
                    rt = new PowerReview(context);
                    break;

                case (REVIEW_TYPE_T)59:
                    rt = new AmnestyReview(context);
                    break;

                case (REVIEW_TYPE_T)60:
                    rt = new En50131Review(context);
                    break;

                case (REVIEW_TYPE_T)61:
                    rt = new PinChangeReview(context);
                    break;

                case (REVIEW_TYPE_T)62:
                    rt = new CgiReview(context);
                    break;

                case (REVIEW_TYPE_T)63:
                    rt = new DoorSetupReview(context);
                    break;

                case (REVIEW_TYPE_T)64:
                    rt = new AreaCountReview(context);
                    break;

                case (REVIEW_TYPE_T)65:
                    rt = new SystemMessageReview(context);
                    break;

                case (REVIEW_TYPE_T)66:
                    rt = new XmitNewInputReview(context);
                    break;

                case (REVIEW_TYPE_T)67:
                    rt = new PlaceholderReview(context);
                    break;

                // Type 68 and type 80 build the same OsdpInfoReview handler.
                case (REVIEW_TYPE_T)68:
                    rt = new OsdpInfoReview(context);
                    break;

                case (REVIEW_TYPE_T)69:
                    rt = new LiftCallReview(context);
                    break;

                case (REVIEW_TYPE_T)70:
                    rt = new AlogAuxReview(context);
                    break;

                case (REVIEW_TYPE_T)71:
                    rt = new ReportedReview(context);
                    break;

                case (REVIEW_TYPE_T)72:
                    rt = new SkyReview(context);
                    break;

                case (REVIEW_TYPE_T)73:
                    rt = new LicenseUsageReview(context);
                    break;

                case (REVIEW_TYPE_T)74:
                    rt = new PeerReview(context);
                    break;

                case (REVIEW_TYPE_T)75:
                    rt = new LocationChangeReview(context);
                    break;

                case (REVIEW_TYPE_T)76:
                    rt = new UserCreateDeleteReview(context);
                    break;

                case (REVIEW_TYPE_T)77:
                    rt = new LockerReview(context);
                    break;

                case (REVIEW_TYPE_T)78:
                    rt = new RfEventReview(context);
                    break;

                case (REVIEW_TYPE_T)79:
                    rt = new DefaultReviewProcessor(context);
                    break;

                // Cases 82 and 83 sit before 80 and 81 here, but in a switch that order has no
                // effect.
                case (REVIEW_TYPE_T)82:
                    rt = new LicensedReview(context);
                    break;

                case (REVIEW_TYPE_T)83:
                    rt = new DotlToneReview(context);
                    break;

                case (REVIEW_TYPE_T)80:
                    rt = new OsdpInfoReview(context);
                    break;

                case (REVIEW_TYPE_T)81:
                    rt = new AmnestyUserReview(context);
                    break;

                default:
                    // Any type value not listed, including unknown future values, gets this
                    // processor. Unlike the others it is built without the context, so it cannot
                    // read the decoded record.
                    rt = new VerifiedReviewProcessor();
                    break;
            }

            // These assignments happen after construction, so subclass constructors see Result,
            // Controller and ObjectCache as null.
            rt.Result = raw;
            rt.Controller = control;
            rt.ObjectCache = cache;

            return rt;
        }

        /// <summary>
        ///     Gets the EntityId of the entity matching the type and number given of the specified controller
        /// </summary>
        /// <see cref="Controller_Controller_Identity_Queries" />
        protected static long ResolveEntityId(Controller control, EntityType type, byte num)
        {
            // The key is built from the controller id narrowed to ushort, the type and the number,
            // and no lookup is done. This means an id is returned even when no such entity exists.
            return NaturalKey.Create((ushort)control.ID, type, num);
        }

        /// <summary>
        ///     Gets the EntityId of the Item (entity if not module) based on the entity address
        /// </summary>
        /// <returns>The event source item id.</returns>
        /// <param name="entity">the entity (from the rti)</param>
        /// <param name="control">The control record of the controller</param>
        protected static long ResolveEntityIdFromEntity(ref ENTITY_T entity, Controller control)
        {
            try
            {
                // Built before the type check, so a failure to build the key also ends in the
                // catch and returns 0.
                EntityKey m_report = new EntityKey(entity);

                // For type 9 the reader's module type and number are resolved as a module instead,
                // and the entity key is not used.
                if (entity.m_type == (ENTITY_ENUM_T)9)
                {
                    return ResolveModuleId(control, entity.m_reader.m_mod_type, entity.m_reader.m_mod_num);
                }
                // Check to see if the entity is a module
                if (m_report.EntityData.m_type == (ENTITY_ENUM_T)3)
                {
                    // Change the type
                    m_report.EntityData.m_module.m_mod_type =
                        MapModuleType(m_report.EntityData.m_module.m_mod_type);
                }

                // For type 3 the module type in the key has already been remapped above; the
                // original entity struct keeps its raw value because the change is made on the
                // key's copy.
                Entity m_device_t = EntityAddressing.ResolveEntity(m_report, control);

                // No match yields 0, the same value as a thrown exception, so callers cannot tell
                // these two cases apart.
                if (m_device_t == null)
                {
                    return 0;
                }
                return m_device_t.ID;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the event entity number by entity ID. This method is most useful for identifying a card object from a granted review
        /// </summary>
        /// <param name="associated">The entity type </param>
        /// <param name="entityAddress">The entity address of the entity</param>
        /// <param name="control">The controller address</param>
        /// <returns>The id of the object.</returns>
        protected long ResolveItemId(EntityType associated, uint entityAddress, Controller control)
        {
            // Address 0 means no item and returns 0 without building a key.
            if (entityAddress == 0)
            {
                return 0;
            }
            // The key is scoped to this controller; the overload below uses controller 0 for items
            // that are not tied to one controller.
            return NaturalKey.Create((ushort)control.ID, associated, entityAddress);
        }

        protected long ResolveItemId(EntityType associated, ushort entityAddress)
        {
            if (entityAddress == 0)
            {
                return 0;
            }
            // A ushort address widens without loss. Here the key is built with controller 0, so
            // the same address gives the same id for every controller.
            return NaturalKey.Create(0, associated, entityAddress);
        }

        /// <summary>
        ///     Gets the EntityId of the module.
        /// </summary>
        /// <param name="control">The controller.</param>
        /// <param name="module">The module.</param>
        /// <returns>System.Int64.</returns>
        protected static long ResolveModuleId(Controller control, ref MODULE_T module)
        {
            return ResolveModuleId(control, module.m_mod_type, module.m_mod_num);
        }

        /// <summary>
        ///     Gets the EntityId of the module.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="record"></param>
        /// <returns>System.Int64.</returns>
        protected static long ResolveModuleId(Controller control, MOD_TYPES_T module, MOD_RECORD_T record)
        {
            try
            {
                // The module number comes from record.ModeNum(), the last field is 0, and the type
                // is mapped first, matching how the entity paths above remap type 3 keys. The
                // resource string is passed through to the lookup unchanged.
                return EntityAddressing.ResolveEntityId(new EntityKey((ENTITY_ENUM_T)3, MapModuleType(module),
                    (int)record.ModeNum(), 0), control, ResourceStrings.GetString(14997));
            }
            catch (Exception)
            {
                // Any failure, including a failed lookup that throws, gives 0 like an unmatched
                // entity.
                return 0;
            }
        }

        /// <summary>
        /// Creates the entity and gets its identifier.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="control">The controller.</param>
        /// <returns>long.</returns>
        protected static long CreateEntity<T>(byte entityType, Controller control) where T : ControllerEntity, new()
        {
            try
            {
                // entityType is used as the entity number, and 0 is treated as no entity.
                if (entityType == 0)
                {
                    return 0;
                }

                // The entity is only built in memory to compute its ID from controller and number;
                // nothing here stores it.
                T entity = new T();
                entity.Controller = control;
                entity.Number = entityType;

                // Returns 0 if setting the properties or reading ID throws.
                return entity.ID;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the entity by identifier.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="test">The test.</param>
        /// <returns>long.</returns>
        protected static long ResolveStructEntity<T, T1>(ref T test, Controller control) where T : struct where T1 : Entity
        {
            try
            {
                ENTITY_T tmpEnt = default(ENTITY_T);
                // Copies the caller's struct into an ENTITY_T so it can be keyed like a decoded
                // entity. Its bool result is not checked, so resolution goes ahead on whatever the
                // copy left in tmpEnt.
                bool _blah = Cast.Into(ref tmpEnt, test);

                EntityKey m_report = new EntityKey(tmpEnt);
                if (m_report.EntityData.m_type == (ENTITY_ENUM_T)3)
                {
                    // Change the type
                    m_report.EntityData.m_module.m_mod_type =
                        MapModuleType(m_report.EntityData.m_module.m_mod_type);
                }

                // Same resolution path as ResolveEntityIdFromEntity, except that type 9 has no
                // reader branch here. T1 does not take part in the lookup.
                Entity m_device_t = EntityAddressing.ResolveEntity(m_report, control);
                if (m_device_t == null)
                {
                    return 0;
                }

                return m_device_t.ID;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// used to get the correct module id
        /// </summary>
        /// <param name="mod_type"></param>
        /// <returns></returns>
        protected static MOD_TYPES_T MapModuleType(MOD_TYPES_T mod_type)
        {
            // Folds several module types onto the type used for lookups. Types 3, 6, 7, 9 and 21
            // all become 17; 4 becomes 18, 8 becomes 19, 12 becomes 20, 22 becomes 1 and 23
            // becomes 16.
            switch (mod_type)
            {
                case (MOD_TYPES_T)3:
                    return (MOD_TYPES_T)17;

                case (MOD_TYPES_T)4:
                    return (MOD_TYPES_T)18;

                case (MOD_TYPES_T)6:
                    return (MOD_TYPES_T)17;

                case (MOD_TYPES_T)7:
                    return (MOD_TYPES_T)17;

                case (MOD_TYPES_T)8:
                    return (MOD_TYPES_T)19;

                case (MOD_TYPES_T)12:
                    return (MOD_TYPES_T)20;

                case (MOD_TYPES_T)9:
                    return (MOD_TYPES_T)17;

                case (MOD_TYPES_T)21:
                    return (MOD_TYPES_T)17;

                case (MOD_TYPES_T)22:
                    return (MOD_TYPES_T)1;

                case (MOD_TYPES_T)23:
                    return (MOD_TYPES_T)16;

                // No mapped result is itself an input case, so mapping an already mapped type
                // leaves it unchanged. For example, 3 maps to 17, and mapping 17 again returns 17.
                default:
                    return mod_type;
            }
        }
    }
    
}
