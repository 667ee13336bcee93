/*
 * Runs review, lookup and schema statements against PostgreSQL for DatabaseAccessBase, taking each
 * statement's text from ResourceStrings.FromMilliseconds and running it through an ORM session, an
 * IDbCommand or an NpgsqlCommand. Most lookups bind positional arguments in an object array, run
 * the statement through Holder1063 or InstanceHolder1347, and convert the scalar or rows that come
 * back; readers, commands and connections opened inside a method go to
 * SingletonHolder595.ReleaseEnumerator in finally blocks. Reviews are written one at a time by
 * InsertReview, UpdateReview, SaveReviewRecord or SaveReviewSimple. SyncReviews writes them as a
 * batch: it checks that every review maps to one FiscalQuarter label, builds a
 * ReviewParameterRecord per review through CreateParameterRecord, sends them in one
 * SaveReviewBatch call and maps the Guids read back onto the input reviews. ToParameterObject
 * packs loose values into ParameterObject instances for the record, cross-reference and
 * single-save paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using Npgsql;

using IXLAVO.Logging;
namespace Singletons
{
    /// <summary>
    /// Declares no fields of its own, so calls share no state through the instance; methods work
    /// from their arguments and static helpers such as ResourceStrings, DateKeyedCache and
    /// DatabaseAccessBase.AppendCachedParameter. Several overrides are tied together by shared
    /// keys: ReadBlobWithName and AddBinaryParameter bind the name under the same key, InsertReview
    /// and UpdateReview share one SQL fragment, and SaveReviewRecord's Guid parameter uses the same
    /// name that SaveReviewBatch reads as its result column.
    /// </summary>
    public class ReviewPostgreSqlDriver : DatabaseAccessBase
    {
        /// <summary>
        /// SingletonHolder101.Call runs once for every instance constructed, before any override on
        /// that instance can run; its result is not kept.
        /// </summary>
        public ReviewPostgreSqlDriver()
        {
            SingletonHolder101.Call();
        }
        /// <summary>
        /// Returns the reader from InstanceHolder1347 without reading or releasing it, unlike the
        /// other reader-based methods here, so the caller is left to release it. minimum and
        /// maximum fill the statement's first and second positional arguments in that order.
        /// </summary>
        internal override System.Data.IDataReader OpenRangeReader(IXLAVO.ORM.ISession session, long minimum, long maximum)
        {
            return InstanceHolder1347.Invoke(session, ResourceStrings.FromMilliseconds(74550), new object[]{minimum, maximum});
        }
        /// <summary>
        /// Looks for a value starting one past current and bounded by limit. Without force a first
        /// statement is tried, and a result below limit is returned plus one. force, a DBNull
        /// result or a result at or above limit falls through to a second statement, and a DBNull
        /// from that falls back to current itself. Example: current 10, limit 50, first result 20
        /// gives 21; a first result of 50 runs the second statement, and if that yields DBNull the
        /// method returns 10.
        /// </summary>
        public override long CountLinksBetween(IXLAVO.ORM.ISession session, long current, long limit, bool force)
        {
            object obj;
            if (!force)
            {
                // Both statements receive current + 1 and limit, so the range searched never
                // includes current; a current of long.MaxValue would wrap to long.MinValue in the
                // default unchecked context.
                object obj2 = Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(75238), new object[]{current + 1L, limit});
                // The DBNull test comes first so the unboxing cast only runs on a real value;
                // unboxing to long throws if the scalar is boxed as any other numeric type, such
                // as int.
                if (!(obj2 is System.DBNull) && (long)obj2 < limit)
                {
                    return (long)obj2 + 1L;
                }
            }
            obj = Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(75307), new object[]{current + 1L, limit});
            if (obj is System.DBNull)
            {
                // current is boxed into obj so the single unboxing return below serves both the
                // found and the not-found case.
                obj = current;
            }
            return (long)obj;
        }
        public override string GetNameByGuid(IXLAVO.ORM.ISession session, System.Guid guid)
        {
            string expr = ResourceStrings.FromMilliseconds(48437);
            // The scalar is cast, not converted: a null reference comes back as null, while
            // DBNull.Value or a non-string value makes the cast throw InvalidCastException.
            return (string)Holder1063.Invoke(session, expr, new object[]{guid});
        }
        public override int GetIdByName(IXLAVO.ORM.ISession session, string name)
        {
            // A null name is rejected with the exception from SingletonHolder375.Call before any
            // statement runs; an empty name is not checked here and goes on to the query.
            if (name == null)
            {
                throw SingletonHolder375.Call(ResourceStrings.FromMilliseconds(48538));
            }
            string expr = ResourceStrings.FromMilliseconds(75364);
            // Unboxing to int only succeeds for a boxed Int32; a DBNull or a boxed long from the
            // query throws InvalidCastException.
            return (int)Holder1063.Invoke(session, expr, new object[]{name});
        }
        /// <summary>
        /// Builds its statement in two formatting passes, runs it with no arguments and collects
        /// column 0 of every row as a string, in reader order. The list is returned as built, so a
        /// reader with no rows yields the list from InstanceHolder0205.Call unfilled.
        /// </summary>
        public override System.Collections.Generic.List<string> ListColumnNames(IXLAVO.ORM.ISession session, ReviewCacheBase.SyncState state, bool includeAll = false)
        {
            // The schema name from ReviewCacheBase.SchemaName is formatted into an inner template;
            // that result passes through Holder07 before being formatted into the outer statement
            // template on the next line.
            string expr = SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(48897), ReviewCacheBase.SchemaName);
            string sql = SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(75754), Holder07.Invoke(expr));
            IDataReader di = InstanceHolder1347.Invoke(session, sql, System.Array.Empty<object>());
            List<string> result;
            try
            {
                List<string> list = InstanceHolder0205.Call();
                // Rows are read until SingletonHolder1404 reports the reader exhausted; only
                // ordinal 0 is read, so extra columns in the result are ignored.
                while (SingletonHolder1404.Invoke(di))
                {
                    SingletonHolder0964.Invoke(list, SingletonHolder513.Invoke(di, 0));
                }
                // result is assigned inside try and returned after finally, so the reader is
                // released before the list leaves the method, and also when a row read throws.
                result = list;
            }
            finally
            {
                if (di != null)
                {
                    SingletonHolder595.ReleaseEnumerator(di);
                }
            }
            return result;
        }
        /// <summary>
        /// Looks up one stored binary by name. name is both input and output: it is bound as the
        /// statement's parameter, and when a row comes back it is overwritten with that row's name
        /// column, while the return value and attachment come from two other named columns of the
        /// same first row. Further rows are never read. With no row, the method returns 0, leaves
        /// name unchanged and sets attachment to an empty array.
        /// </summary>
        public override long ReadBlobWithName(IDbCommand command, ref string name, out byte[] attachment)
        {
            long result = 0L;
            // The command text is set before the parameter is bound and before the reader opens;
            // the key used to bind name here is the same one AddBinaryParameter uses.
            SingletonHolder0175.Invoke(command, ResourceStrings.FromMilliseconds(75920));
            int val_ = SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(49647), name));
            IDataReader iDataReader = SingletonHolder04911.Invoke(command);
            try
            {
                if (SingletonHolder1404.Invoke(iDataReader))
                {
                    // Each column is located by name through Holder008 and read through
                    // AmberHandle, so column order in the result does not matter.
                    result = Holder0202.Call(AmberHandle.Invoke(iDataReader, Holder008.Invoke(iDataReader, ResourceStrings.FromMilliseconds(49658))));
                    // The as-cast gives null rather than throwing when the column holds DBNull or
                    // any non-byte[] value, so a found row can still leave attachment null.
                    attachment = (AmberHandle.Invoke(iDataReader, Holder008.Invoke(iDataReader, ResourceStrings.FromMilliseconds(49663))) as byte[]);
                    name = SingletonHolder513.Invoke(iDataReader, Holder008.Invoke(iDataReader, ResourceStrings.FromMilliseconds(11052)));
                    // Returning inside try still runs the finally block, so the reader is released
                    // before the caller sees the result.
                    return result;
                }
            }
            finally
            {
                if (iDataReader != null)
                {
                    SingletonHolder595.ReleaseEnumerator(iDataReader);
                }
            }
            // Reached only when no row was read; the out parameter must be assigned on this path,
            // and an empty array rather than null is used.
            attachment = new byte[0];
            return result;
        }
        /// <summary>
        /// Sets the command text and runs the command through SingletonHolder583. The as long?
        /// conversion yields a value only for a boxed long; null, DBNull.Value or a boxed int all
        /// become null without throwing, so a scalar of 7 typed as int returns null, not 7.
        /// </summary>
        public override long? ExecuteNullableLong(IDbCommand command)
        {
            SingletonHolder0175.Invoke(command, ResourceStrings.FromMilliseconds(76050));
            return SingletonHolder583.Invoke(command) as long?;
        }
        /// <summary>
        /// Formats sortName into one looked-up template, then passes that text to TokenHolder084
        /// with a looked-up fragment before and after it, and runs the combined text through
        /// SharedHolder048 with no positional arguments.
        /// </summary>
        public override void SetSortOrder(IXLAVO.ORM.ISession session, ReviewCacheBase.SettingsLevel level, System.Collections.Generic.List<string> columns, string sortName)
        {
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            SingletonHolder1462.Invoke(stringBuilder, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(76141), sortName));
            StringBuilder stringBuilder2 = StringBuilderFactory.Call();
            // The trailing fragment here is the same one GetSequenceValue, GetLastInsertId and
            // GetIdentityValue pass after their names.
            SingletonHolder1462.Invoke(stringBuilder2, TokenHolder084.Call(ResourceStrings.FromMilliseconds(76190), (stringBuilder == null) ? null : StringBuilderText.Invoke(stringBuilder), ResourceStrings.FromMilliseconds(76269)));
            SharedHolder048.Invoke(session, StringBuilderText.Invoke(stringBuilder2), System.Array.Empty<object>());
        }
        /// <summary>
        /// Binds four values in order under a command text built from four fragments: an id
        /// resolved from the review, InstanceHolder0742's value, a timestamp and the constant 5.
        /// Returns true when SelfHolder114 reports one or more, so a result of 0 gives false and 3
        /// gives true.
        /// </summary>
        public override bool InsertReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review)
        {
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            // The id prefers InstanceHolder1353's own value when InstanceHolder0256 reports its
            // entity type as User; otherwise it is the id EntityIdProvider gives for
            // SingletonHolder07911's object, or 0 when that object is null. UpdateReview resolves
            // its ids with the same three-step pattern.
            long num = InstanceHolder0256.Call(InstanceHolder1353.Invoke(review)) == IXLAVO.Integriti.DbObjects.EntityType.User ? InstanceHolder1353.Invoke(review) : ((SingletonHolder07911.Invoke(review) == null) ? 0L : EntityIdProvider.Invoke(SingletonHolder07911.Invoke(review)));
            System.DateTime t = InstanceHolder0672.Invoke(review);
            // The timestamp starts as InstanceHolder0672's value and is replaced only when
            // InstanceHolder11412 accepts SingletonHolder802's value against a bound built from
            // InstanceHolder733 and the constant 5; the replacement combines InstanceHolder733's
            // value with SentinelHolder047's result for both review values. UpdateReview repeats
            // this rule exactly, so the two must change together.
            if (InstanceHolder11412.Call(SingletonHolder802.Invoke(review), SelfInstanceHolder080.Call(InstanceHolder733.Call(), SentinelHolder076.Call(5d))))
            {
                t = SelfInstanceHolder080.Call(InstanceHolder733.Call(), SentinelHolder047.Call(InstanceHolder0672.Invoke(review), SingletonHolder802.Invoke(review)));
            }
            // The four fragments are appended in this order to form the command text; the third is
            // shared with UpdateReview.
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(50464));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(50581));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(50939));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(50948));
            SingletonHolder0175.Invoke(command, StringBuilderText.Invoke(stringBuilder));
            // Parameters are bound after the command text is set and before SelfHolder114 executes
            // the command; each value is wrapped with its key by InstanceHolder0242 and handed
            // with the collection from TokenHolder033 to SingletonHolder0239.
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51202), num));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51219), InstanceHolder0742.Invoke(review)));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51258), t));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51277), 5));
            return SelfHolder114.Invoke(command) >= 1;
        }
        /// <summary>
        /// Runs a single-fragment statement bound with TokenHolder069's value and with
        /// InstanceHolder019's value after SharedHolder10 converts it; returns true when
        /// SelfHolder114 reports one or more, so a result of 0 gives false.
        /// </summary>
        public override bool DeleteReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review)
        {
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(76272));
            SingletonHolder0175.Invoke(command, StringBuilderText.Invoke(stringBuilder));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51619), TokenHolder069.Invoke(review)));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(51636), SharedHolder10.Call(InstanceHolder019.Invoke(review))));
            return SelfHolder114.Invoke(command) >= 1;
        }
        /// <summary>
        /// Resolves three ids from the review, each preferring the review's own value when
        /// InstanceHolder0256 reports the expected entity type, then an EntityIdProvider id from a
        /// referenced object, then 0. Only areaId and targetId are bound; expiryId matters only as
        /// targetId's fallback. The same timestamp rule as InsertReview is applied before four
        /// parameters are bound by name.
        /// </summary>
        public override bool UpdateReview(IDbCommand command, IXLAVO.Integriti.DbObjects.Review review)
        {
            // The as-cast yields null for any command that is not an NpgsqlCommand, and that null
            // is what the later setter and parameter calls receive, so callers must pass an Npgsql
            // command.
            NpgsqlCommand npgsqlCommand = command as NpgsqlCommand;
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            long expiryId;
            // Example: a SingletonHolder10814 value typed Area is taken as is; if not,
            // TokenHolder091's object supplies the id through EntityIdProvider, and with neither
            // the id is 0.
            if (InstanceHolder0256.Call(SingletonHolder10814.Invoke(review)) == IXLAVO.Integriti.DbObjects.EntityType.Area)
            {
                expiryId = SingletonHolder10814.Invoke(review);
            }
            else if (TokenHolder091.Invoke(review) != null)
            {
                expiryId = EntityIdProvider.Invoke(TokenHolder091.Invoke(review));
            }
            else
            {
                expiryId = 0L;
            }
            long areaId;
            // Same pattern as InsertReview's id, but accepting type Area instead of User for
            // InstanceHolder1353's value.
            if (InstanceHolder0256.Call(InstanceHolder1353.Invoke(review)) == IXLAVO.Integriti.DbObjects.EntityType.Area)
            {
                areaId = InstanceHolder1353.Invoke(review);
            }
            else if (SingletonHolder07911.Invoke(review) != null)
            {
                areaId = EntityIdProvider.Invoke(SingletonHolder07911.Invoke(review));
            }
            else
            {
                areaId = 0L;
            }
            long locationId;
            // Only a Location-typed SingletonHolder234 value is taken directly; otherwise
            // TargetRefHolder's object is consulted before falling back to 0.
            if (InstanceHolder0256.Call(SingletonHolder234.Invoke(review)) == IXLAVO.Integriti.DbObjects.EntityType.Location)
            {
                locationId = SingletonHolder234.Invoke(review);
            }
            else if (TargetRefHolder.Invoke(review) != null)
            {
                locationId = EntityIdProvider.Invoke(TargetRefHolder.Invoke(review));
            }
            else
            {
                locationId = 0L;
            }
            long targetId;
            // When the output id resolves to 0, the target falls back to the input-derived id. For
            // example, locationId 0 and expiryId 42 gives a target of 42, while locationId 7 gives 7.
            if (locationId == 0L)
            {
                targetId = expiryId;
            }
            else
            {
                targetId = locationId;
            }
            System.DateTime t = InstanceHolder0672.Invoke(review);
            if (InstanceHolder11412.Call(SingletonHolder802.Invoke(review), SelfInstanceHolder080.Call(InstanceHolder733.Call(), SentinelHolder076.Call(5d))))
            {
                t = SelfInstanceHolder080.Call(InstanceHolder733.Call(), SentinelHolder047.Call(InstanceHolder0672.Invoke(review), SingletonHolder802.Invoke(review)));
            }
            // Four fragments make the statement; the third is the same one InsertReview appends in
            // third place.
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(51661));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(76488));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(50939));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(77674));
            // Unlike InsertReview, the text and parameters go straight onto the NpgsqlCommand, and
            // each parameter is bound by name through InstanceHolder0888 rather than wrapped
            // first.
            CommandTextSetter.Invoke(npgsqlCommand, StringBuilderText.Invoke(stringBuilder));
            InstanceHolder0888.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), ResourceStrings.FromMilliseconds(26125), areaId);
            InstanceHolder0888.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), ResourceStrings.FromMilliseconds(78744), t);
            InstanceHolder0888.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), ResourceStrings.FromMilliseconds(78761), 5);
            InstanceHolder0888.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), ResourceStrings.FromMilliseconds(78776), targetId);
            // SingletonHolder1268's result passes through SharedHolder10 and counts as success at
            // one or more; 0 returns false.
            return SharedHolder10.Call(SingletonHolder1268.Invoke(npgsqlCommand)) >= 1;
        }
        /// <summary>
        /// Sets a three-fragment command text, binds name under the same key ReadBlobWithName uses
        /// and attachment under a second key, then executes through SelfHolder114. The result of
        /// the execution is not returned, so the caller cannot tell how many rows it touched.
        /// </summary>
        public override void AddBinaryParameter(IDbCommand command, string name, byte[] attachment)
        {
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(78815));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(78928));
            SingletonHolder1462.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(78967));
            SingletonHolder0175.Invoke(command, StringBuilderText.Invoke(stringBuilder));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(49647), name));
            SingletonHolder0239.Invoke(TokenHolder033.Invoke(command), InstanceHolder0242.Call(ResourceStrings.FromMilliseconds(54528), attachment));
            SelfHolder114.Invoke(command);
        }
        /// <summary>
        /// Queries ReviewDB rows filtered against dateText, ordered ascending, and checks
        /// Holder1412's result; only when that is null does it call cache.FindReviewDb with
        /// quarter. The returned string comes from cache.Context through StateHolder116 and
        /// ValueHolder104 on both paths.
        /// </summary>
        public override string BuildSqlText(ReviewCacheBase cache, IXLAVO.ORM.ISession session, string dateText, FiscalQuarter quarter)
        {
            if (Holder1412.Invoke(OrderByHolder.Invoke(Holder0752.Invoke(session.CreateQuery<IXLAVO.Integriti.DbObjects.ReviewDB>(), InstanceHolder68.Call(new IXLAVO.ORM.Criteria.FilterExpression[]
            {
                LiftHolder16.Call(ResourceStrings.FromMilliseconds(54539), dateText)
            })), ResourceStrings.FromMilliseconds(55000), IXLAVO.ORM.SortOrder.Ascending)) == null)
            {
                IXLAVO.Integriti.DbObjects.ReviewDB reviewDB = cache.FindReviewDb(session, quarter);
            }
            return ValueHolder104.Invoke(StateHolder116.Invoke(cache.Context));
        }
        /// <summary>
        /// Formats name into a looked-up template with SingletonHolder0512 and returns the result;
        /// name goes in as given, with no check for null or content here.
        /// </summary>
        public override string QuoteName(string name)
        {
            return SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(79054), name);
        }
        public override string GetTableName()
        {
            return ResourceStrings.FromMilliseconds(80056);
        }
        public override string GetKeyColumn()
        {
            return ResourceStrings.FromMilliseconds(81638);
        }
        /// <summary>
        /// Loads every ReviewDB through the session. For each, it sets a value built by Sentinel61
        /// from the configuration, the session and Singleton127's value. It then runs two scalar
        /// statements formatted with that same value and applies each result through
        /// ServiceHolder119 only when it is not DBNull, so a DBNull leaves that part of the
        /// ReviewDB as it was. DefaultHolder059 is then called with the session and the ReviewDB,
        /// one row at a time.
        /// </summary>
        public override void ConfigureDriver(IXLAVO.ORM.ISession session, IXLAVO.ORM.Driver.DriverConfiguration configuration)
        {
            System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.ReviewDB>.Enumerator enumerator = SingletonHolder434.Invoke(Holder1284.Invoke(session.CreateQuery<IXLAVO.Integriti.DbObjects.ReviewDB>()));
            try
            {
                // The List enumerator is a struct, so it is passed by ref to the advance and
                // current calls; a copy would advance without moving this loop forward. It is
                // disposed in finally even if a statement throws.
                while (InstanceHolder904.Call(ref enumerator))
                {
                    IXLAVO.Integriti.DbObjects.ReviewDB reviewDB = SingletonHolder0299.Call(ref enumerator);
                    SingletonHolder04612.Invoke(reviewDB, Sentinel61.Invoke(Holder0812.Invoke(configuration), session, ValueHolder104.Invoke(configuration), Singleton127.Invoke(reviewDB)));
                    object obj = Holder1063.Invoke(session, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(82668), Singleton127.Invoke(reviewDB)), System.Array.Empty<object>());
                    object obj2 = Holder1063.Invoke(session, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(82753), Singleton127.Invoke(reviewDB)), System.Array.Empty<object>());
                    if (!(obj is System.DBNull))
                    {
                        InstanceHolder463.Invoke(reviewDB, ServiceHolder119.Call(obj));
                    }
                    if (!(obj2 is System.DBNull))
                    {
                        SingletonHolder0892.Invoke(reviewDB, ServiceHolder119.Call(obj2));
                    }
                    DefaultHolder059.Invoke(session, reviewDB);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        /// <summary>
        /// Opens its own connection from the manager's state instead of using a session, runs one
        /// looked-up statement and discards the count SingletonHolder263 returns. The nested
        /// finally blocks release the command before the connection, whichever step throws.
        /// </summary>
        public override void RunSchemaCommand(DatabaseManager manager)
        {
            System.Data.Common.DbConnection dbConnection = ConnectionFactoryHolder.Invoke(Holder0812.Invoke(StateHolder116.Invoke(manager)));
            try
            {
                ComponentSlot011.Invoke(dbConnection);
                System.Data.Common.DbCommand dbCommand = StateHolder036.Invoke(dbConnection);
                try
                {
                    CommandTextSetter.Invoke(dbCommand, ResourceStrings.FromMilliseconds(82838));
                    int val_ = SingletonHolder263.Invoke(dbCommand);
                }
                finally
                {
                    if (dbCommand != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(dbCommand);
                    }
                }
            }
            finally
            {
                if (dbConnection != null)
                {
                    SingletonHolder595.ReleaseEnumerator(dbConnection);
                }
            }
        }
        /// <summary>
        /// Uses the same connection and release pattern as RunSchemaCommand, but builds its text in
        /// two passes before one execution; the count from SingletonHolder263 is discarded.
        /// </summary>
        public override void SetLastUpdated(DatabaseManager manager, System.DateTime lastUpdated)
        {
            System.Data.Common.DbConnection dbConnection = ConnectionFactoryHolder.Invoke(Holder0812.Invoke(StateHolder116.Invoke(manager)));
            try
            {
                ComponentSlot011.Invoke(dbConnection);
                System.Data.Common.DbCommand dbCommand = StateHolder036.Invoke(dbConnection);
                try
                {
                    // The first pass sets the command text from a template through
                    // SingletonHolder1106 with no arguments.
                    CommandTextSetter.Invoke(dbCommand, SingletonHolder1106.Call(ResourceStrings.FromMilliseconds(83076), System.Array.Empty<object>()));
                    // The second pass reads the text just set back through InstanceHolder1264 and
                    // passes it to MarkerDl with a key fragment and the formatted lastUpdated,
                    // which goes to TokenHolder084 with the same fragment before and after it;
                    // swapping the two setter lines would make this read the wrong text.
                    // lastUpdated goes by ref to StateHolder042 with a format fragment.
                    CommandTextSetter.Invoke(dbCommand, MarkerDl.Invoke(InstanceHolder1264.Invoke(dbCommand), ResourceStrings.FromMilliseconds(63155), TokenHolder084.Call(ResourceStrings.FromMilliseconds(63180), StateHolder042.Call(ref lastUpdated, ResourceStrings.FromMilliseconds(63185)), ResourceStrings.FromMilliseconds(63180))));
                    int val_ = SingletonHolder263.Invoke(dbCommand);
                }
                finally
                {
                    if (dbCommand != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(dbCommand);
                    }
                }
            }
            finally
            {
                if (dbConnection != null)
                {
                    SingletonHolder595.ReleaseEnumerator(dbConnection);
                }
            }
        }
        /// <summary>
        /// Chooses one of three statements by the runtime type of value and binds key then value:
        /// Guid, long and int each have their own statement. Any other type, including null, a
        /// boxed short or a string, runs nothing and returns silently. Example: 5 boxed as int uses
        /// the third statement, while 5L uses the second.
        /// </summary>
        public override void SetSessionValue(IXLAVO.ORM.ISession session, string key, object value)
        {
            if (value is System.Guid)
            {
                int guidResult = SharedHolder048.Invoke(session, ResourceStrings.FromMilliseconds(84432), new object[]
                {
                    key,
                    value
                });
                return;
            }
            if (value is long)
            {
                int longResult = SharedHolder048.Invoke(session, ResourceStrings.FromMilliseconds(84555), new object[]
                {
                    key,
                    value
                });
                return;
            }
            if (value is int)
            {
                int intResult = SharedHolder048.Invoke(session, ResourceStrings.FromMilliseconds(84678), new object[]
                {
                    key,
                    value
                });
            }
        }
        /// <summary>
        /// Packs a value into the ParameterObject from Singleton061.Call, writing a tag into t and
        /// the value into one other field: 1 for int, 2 for long, 3 for string, 4 for Guid, 5 for
        /// DateTime or DateTimeOffset, 6 for byte[] and 7 for decimal, double or float. A null or
        /// any other type returns the object as Singleton061.Call left it. The checks match the
        /// exact boxed type, so a boxed short gets no tag.
        /// </summary>
        private IXLAVO.ORM.Driver.PostgreSQL.ParameterManager.ParameterObject ToParameterObject(object value)
        {
            IXLAVO.ORM.Driver.PostgreSQL.ParameterManager.ParameterObject parameterObject = Singleton061.Call();
            if (value is int)
            {
                int n = (int)value;
                parameterObject.t = 1;
                parameterObject.n = n;
            }
            else if (value is long)
            {
                long bn = (long)value;
                parameterObject.t = 2;
                parameterObject.bn = bn;
            }
            else
            {
                string text = value as string;
                if (text != null)
                {
                    parameterObject.t = 3;
                    parameterObject.s = text;
                }
                else if (value is System.Guid)
                {
                    System.Guid ui = (System.Guid)value;
                    parameterObject.t = 4;
                    parameterObject.ui = ui;
                }
                else if (value is System.DateTime)
                {
                    System.DateTime d = (System.DateTime)value;
                    parameterObject.t = 5;
                    parameterObject.d = d;
                }
                else if (value is System.DateTimeOffset)
                {
                    // DateTimeOffset shares tag 5 with DateTime; Holder33 turns it into a DateTime
                    // before it is stored in d.
                    System.DateTimeOffset dateTimeOffset = (System.DateTimeOffset)value;
                    parameterObject.t = 5;
                    parameterObject.d = Holder33.Call(ref dateTimeOffset);
                }
                else
                {
                    byte[] array = value as byte[];
                    if (array != null)
                    {
                        parameterObject.t = 6;
                        parameterObject.i = array;
                    }
                    else if (value is decimal)
                    {
                        decimal f = (decimal)value;
                        parameterObject.t = 7;
                        parameterObject.f = f;
                    }
                    else if (value is double)
                    {
                        // new decimal(double) keeps at most 15 significant digits and throws
                        // OverflowException for NaN, infinity or magnitudes beyond decimal's
                        // range. Example: 0.1 + 0.2, which is 0.30000000000000004 as a double, is
                        // stored as 0.3.
                        double num = (double)value;
                        parameterObject.t = 7;
                        parameterObject.f = new decimal(num);
                    }
                    else if (value is float)
                    {
                        float num2 = (float)value;
                        parameterObject.t = 7;
                        // new decimal(float) keeps at most 7 significant digits, so 3.5f becomes
                        // exactly 3.5m while 1.23456789f is rounded to 7 digits.
                        parameterObject.f = new decimal(num2);
                    }
                }
            }
            return parameterObject;
        }
        /// <summary>
        /// Runs a statement built from a looked-up prefix, name and a trailing fragment, and
        /// returns the scalar when it is a boxed long. A null, DBNull or a value boxed as another
        /// type leaves the as long? conversion empty, and the method returns -1, so -1 stands for
        /// both no value and a value of another type.
        /// </summary>
        public override long GetSequenceValue(IXLAVO.ORM.ISession session, string name)
        {
            long? x = Holder1063.Invoke(session, TokenHolder084.Call(ResourceStrings.FromMilliseconds(84799), name, ResourceStrings.FromMilliseconds(76269)), System.Array.Empty<object>()) as long?;
            if (StateHolder008.Call(ref x))
            {
                return InstanceHolder1208.Call(ref x);
            }
            return -1L;
        }
        /// <summary>
        /// Same shape as GetSequenceValue with its own prefix; a missing or non-long scalar returns
        /// -1.
        /// </summary>
        public override long GetLastInsertId(IXLAVO.ORM.ISession session, string name)
        {
            long? x = Holder1063.Invoke(session, TokenHolder084.Call(ResourceStrings.FromMilliseconds(84886), name, ResourceStrings.FromMilliseconds(76269)), System.Array.Empty<object>()) as long?;
            if (StateHolder008.Call(ref x))
            {
                return InstanceHolder1208.Call(ref x);
            }
            return -1L;
        }
        /// <summary>
        /// Same shape as GetSequenceValue with its own prefix; a missing or non-long scalar returns
        /// -1.
        /// </summary>
        public override long GetIdentityValue(IXLAVO.ORM.ISession session, string name)
        {
            long? x = Holder1063.Invoke(session, TokenHolder084.Call(ResourceStrings.FromMilliseconds(84971), name, ResourceStrings.FromMilliseconds(76269)), System.Array.Empty<object>()) as long?;
            if (StateHolder008.Call(ref x))
            {
                return InstanceHolder1208.Call(ref x);
            }
            return -1L;
        }
        /// <summary>
        /// Returns true whenever the scalar is not a null reference; DBNull.Value is a non-null
        /// object, so a DBNull result still counts as true, while a null result gives false.
        /// HasDelegation and HasPermission apply the same test with two arguments.
        /// </summary>
        public override bool HasAccessGrant(IXLAVO.ORM.ISession session, int grantType, int ownerId, long targetId)
        {
            return Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(85068), new object[]{grantType, ownerId, targetId}) != null;
        }
        public override bool HasDelegation(IXLAVO.ORM.ISession session, int ownerId, long targetId)
        {
            return Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(85530), new object[]{ownerId, targetId}) != null;
        }
        public override bool HasPermission(IXLAVO.ORM.ISession session, int ownerId, long targetId)
        {
            return Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(85818), new object[]{ownerId, targetId}) != null;
        }
        /// <summary>
        /// The raw scalar is passed through Holder0202 with no DBNull check here; CountByKey,
        /// CountByOwner and CountByGroup follow the same shape with key bound as their single
        /// argument.
        /// </summary>
        public override long GetTotalCount(IXLAVO.ORM.ISession session)
        {
            return Holder0202.Call(Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(86106), System.Array.Empty<object>()));
        }
        public override long CountByKey(IXLAVO.ORM.ISession session, int key)
        {
            return Holder0202.Call(Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(86197), new object[]
            {
                key
            }));
        }
        public override long CountByOwner(IXLAVO.ORM.ISession session, int key)
        {
            return Holder0202.Call(Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(86623), new object[]
            {
                key
            }));
        }
        public override long CountByGroup(IXLAVO.ORM.ISession session, int key)
        {
            return Holder0202.Call(Holder1063.Invoke(session, ResourceStrings.FromMilliseconds(87049), new object[]
            {
                key
            }));
        }
        /// <summary>
        /// Queries ScheduledTask rows filtered by a field and value from two looked-up fragments,
        /// passes the query and 1 to SingletonHolder423, then to StaticHolder056, and reports true
        /// when SingletonHolder1425's number is above 0.
        /// </summary>
        public override bool HasExportTasks(IXLAVO.ORM.ISession session)
        {
            return SingletonHolder1425.Invoke(StaticHolder056.Invoke(SingletonHolder423.Invoke(SelfInstanceHolder065.Invoke(session.CreateQuery<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask>(), InstanceHolder5.Call(ResourceStrings.FromMilliseconds(87475), ResourceStrings.FromMilliseconds(66058))), 1))) > 0;
        }
        /// <summary>
        /// Builds a map from each row's column 0 to a pair of columns 1 and 2, all read as ints
        /// through ReaderIntGetter, in reader order. The dictionary is returned from inside try, so
        /// the reader is released before the caller gets it; a repeated key in column 0 is handled
        /// however Holder0972 handles it.
        /// </summary>
        public override System.Collections.Generic.Dictionary<int, System.Tuple<int, int>> GetPendingSyncAndWarningCounts(IXLAVO.ORM.ISession session)
        {
            string sql = ResourceStrings.FromMilliseconds(87522);
            IDataReader reader = InstanceHolder1347.Invoke(session, sql, System.Array.Empty<object>());
            try
            {
                System.Collections.Generic.Dictionary<int, System.Tuple<int, int>> dictionary = SingletonHolder765.Call();
                while (SingletonHolder1404.Invoke(reader))
                {
                    Holder0972.Invoke(dictionary, ReaderIntGetter.Invoke(reader, 0), ValueHolder44.Call(ReaderIntGetter.Invoke(reader, 1), ReaderIntGetter.Invoke(reader, 2)));
                }
                return dictionary;
            }
            finally
            {
                if (reader != null)
                {
                    SingletonHolder595.ReleaseEnumerator(reader);
                }
            }
        }
        public override void ExecuteRawScript(IXLAVO.ORM.ISession session, string script)
        {
        }
        /// <summary>
        /// Writes all cross references into one statement that runs once. For each XRef, a prefix
        /// fragment, five values through DatabaseAccessBase.AppendCachedParameter and a suffix
        /// fragment go into one shared builder. The same dictionary and list go to every
        /// AppendCachedParameter call, so later references see what earlier ones recorded; the
        /// list, converted by SingletonHolder0633, becomes the statement's argument array.
        /// </summary>
        public override void SaveCrossReferences(IXLAVO.ORM.ISession session, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.XRef> references)
        {
            Dictionary<object, string> dictionary = DictionaryFactory.Call();
            System.Collections.Generic.List<object> list = SingletonHolder052.Call();
            StringBuilder stringBuilder = StringBuilderFactory.Call();
            System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.XRef>.Enumerator enumerator = SharedHolder0732.Invoke(references);
            try
            {
                while (ValueHolder46.Call(ref enumerator))
                {
                    IXLAVO.Integriti.DbObjects.XRef xRef = SingletonHolder1377.Call(ref enumerator);
                    TokenHolder078.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(74118));
                    DatabaseAccessBase.AppendCachedParameter(stringBuilder, dictionary, list, SingletonHolder536.Invoke(xRef), false);
                    // The second and fourth values are packed by ToParameterObject first; the
                    // other three go in as the XRef returns them.
                    DatabaseAccessBase.AppendCachedParameter(stringBuilder, dictionary, list, ToParameterObject(SingletonHolder0954.Invoke(xRef)), false);
                    DatabaseAccessBase.AppendCachedParameter(stringBuilder, dictionary, list, SingletonHolder785.Invoke(xRef), false);
                    DatabaseAccessBase.AppendCachedParameter(stringBuilder, dictionary, list, ToParameterObject(SelfInstanceHolder004.Invoke(xRef)), false);
                    // Only the fifth value passes true as the last argument; the other four pass
                    // false.
                    DatabaseAccessBase.AppendCachedParameter(stringBuilder, dictionary, list, SingletonHolder0577.Invoke(xRef), true);
                    TokenHolder078.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(74264));
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            // Runs after the enumerator is disposed, as one round trip for the whole list; with an
            // empty list the loop adds nothing and the statement still runs once.
            SharedHolder048.Invoke(session, StringBuilderText.Invoke(stringBuilder), SingletonHolder0633.Invoke(list));
        }
        /// <summary>
        /// Saves one review with one bound parameter per field. The quarter label from
        /// DateKeyedCache for SingletonHolder802's value is formatted into commandFormat. Both
        /// review dates are replaced first when ServiceHolder029 matches them against
        /// ReviewCacheBase.MinimumDate, and every parameter is bound before the command runs under
        /// a log scope. A non-null result from SingletonHolder1268 returns true; otherwise a
        /// Data-level log entry with six values is written and false is returned. Exceptions are
        /// not caught here.
        /// </summary>
        public override bool SaveReviewRecord(System.Data.Common.DbCommand command, IXLAVO.Integriti.DbObjects.Review review, string tableName, string commandFormat, string description, bool keepAddedTime)
        {
            // The label is taken from SingletonHolder802's value as it stands on entry, so if the
            // check below replaces that value, the label still reflects the original.
            string text = DateKeyedCache.GetOrAddEntry(SingletonHolder802.Invoke(review)).FormatLabelPart(0);
            string commandText = SingletonHolder0512.CreateConverter(commandFormat, SingletonHolder24.Call(ResourceStrings.FromMilliseconds(92236), Holder07.Invoke(text)));
            NpgsqlCommand npgsqlCommand = command as NpgsqlCommand;
            // These two checks write back into the review itself: InstanceHolder0672's value is
            // replaced through SingletonHolder946 with InstanceHolder354's value, and
            // SingletonHolder802's through StateHolder137 with InstanceHolder733's value, so the
            // caller's review is changed even if the save later fails.
            if (ServiceHolder029.Call(InstanceHolder0672.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                SingletonHolder946.Invoke(review, InstanceHolder354.Call());
            }
            if (ServiceHolder029.Call(SingletonHolder802.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                StateHolder137.Invoke(review, InstanceHolder733.Call());
            }
            // With keepAddedTime the review's own InstanceHolder0908 value is bound; otherwise
            // InstanceHolder733's value at this point is.
            System.DateTime d = keepAddedTime ? InstanceHolder0908.Invoke(review) : InstanceHolder733.Call();
            InstanceHolder095.Invoke(SingletonHolder11915.Invoke(npgsqlCommand));
            Npgsql.NpgsqlParameter npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // Each parameter follows the same steps: create it from the command, set the value,
            // set the name from a looked-up key, set the DbType, then hand it with the command's
            // collection to SingletonHolder1248. This Guid parameter's name is the same key
            // SaveReviewBatch uses to find its result column.
            SingletonHolder13515.Invoke(npgsqlParameter, DualHolder134.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92245));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Guid);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // The (object)x ?? DBNull.Value form sends DBNull.Value for a null, since ADO.NET
            // marks SQL NULL with DBNull.Value rather than a null reference.
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SingletonHolder1109.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92250));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.String);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SingletonHolder0186.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92259));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // A SingletonHolder0526 value of 0 is sent as DBNull rather than 0: 0 binds NULL and
            // 17 binds 17. CreateParameterRecord, used by the batch path, stores the raw value
            // instead.
            SingletonHolder13515.Invoke(npgsqlParameter, SingletonHolder0526.Invoke(review) == 0 ? System.DBNull.Value : SingletonHolder0526.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92276));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int32);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)Singleton011.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92303));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.String);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SingletonHolder13010.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92328));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            Npgsql.NpgsqlParameter npgsqlParameter2 = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter2, InstanceHolder0672.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter2, ResourceStrings.FromMilliseconds(92341));
            SharedInstanceHolderI.Invoke(npgsqlParameter2, System.Data.DbType.DateTime2);
            // The three timestamp parameters also set NpgsqlDbType.Timestamp after
            // DbType.DateTime2, so Npgsql sends them as timestamp without time zone.
            SingletonHolder047.Invoke(npgsqlParameter2, NpgsqlTypes.NpgsqlDbType.Timestamp);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter2);
            Npgsql.NpgsqlParameter npgsqlParameter3 = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter3, SingletonHolder802.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter3, ResourceStrings.FromMilliseconds(92378));
            SharedInstanceHolderI.Invoke(npgsqlParameter3, System.Data.DbType.DateTime2);
            SingletonHolder047.Invoke(npgsqlParameter3, NpgsqlTypes.NpgsqlDbType.Timestamp);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter3);
            Npgsql.NpgsqlParameter npgsqlParameter4 = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter4, d);
            SingletonHolder0693.Invoke(npgsqlParameter4, ResourceStrings.FromMilliseconds(92411));
            SharedInstanceHolderI.Invoke(npgsqlParameter4, System.Data.DbType.DateTime2);
            SingletonHolder047.Invoke(npgsqlParameter4, NpgsqlTypes.NpgsqlDbType.Timestamp);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter4);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (int)HashCalculator.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92442));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int32);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // The value is converted to int and then to short, so anything outside -32768 to 32767
            // wraps in the default unchecked context; 40000 would become -25536. The next
            // parameter follows the same conversion.
            SingletonHolder13515.Invoke(npgsqlParameter, (short)(int)InstanceHolder005.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92471));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Byte);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (short)(int)SelfInstanceHolder064.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92482));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Byte);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (int)InstanceHolder0089.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92499));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int32);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)TokenHolder069.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92508));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)InstanceHolder1353.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92531));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SingletonHolder10814.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92554));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SourceRefHolder.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92577));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)SingletonHolder234.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92600));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int64);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            // The two object parameters are created by SingletonHolder936 instead of from the
            // command, both get a type name from the same fragment through SingletonHolder0506,
            // and each takes a ParameterObject from ToParameterObject as its value.
            Npgsql.NpgsqlParameter npgsqlParameter5 = SingletonHolder936.Call();
            SingletonHolder0693.Invoke(npgsqlParameter5, ResourceStrings.FromMilliseconds(92623));
            SingletonHolder0506.Invoke(npgsqlParameter5, ResourceStrings.FromMilliseconds(92640));
            InstanceHolder0117.Invoke(npgsqlParameter5, ToParameterObject(InstanceHolder019.Invoke(review)));
            SharedInstanceHolderI.Invoke(npgsqlParameter5, System.Data.DbType.Object);
            npgsqlParameter = npgsqlParameter5;
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            Npgsql.NpgsqlParameter npgsqlParameter6 = SingletonHolder936.Call();
            SingletonHolder0693.Invoke(npgsqlParameter6, ResourceStrings.FromMilliseconds(92679));
            SingletonHolder0506.Invoke(npgsqlParameter6, ResourceStrings.FromMilliseconds(92640));
            InstanceHolder0117.Invoke(npgsqlParameter6, ToParameterObject(InstanceHolder1109.Invoke(review)));
            SharedInstanceHolderI.Invoke(npgsqlParameter6, System.Data.DbType.Object);
            npgsqlParameter = npgsqlParameter6;
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // A null attachment becomes DBNull.Value so the Binary parameter sends SQL NULL.
            object attachment = StaticHolder026.Invoke(review);
            if (attachment == null)
            {
                attachment = System.DBNull.Value;
            }
            SingletonHolder13515.Invoke(npgsqlParameter, attachment);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92696));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Binary);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, Holder1252.Invoke(review));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92705));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Int32);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            SingletonHolder13515.Invoke(npgsqlParameter, (object)Sentinel1172.Invoke(review) ?? System.DBNull.Value);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92726));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Double);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            // The log scope is given 120 through SingletonHolder0562 and released in finally; the
            // command text is only set inside it, after every parameter is in place.
            IXLAVO.Logging.AutoLog autoLog = SingletonHolder02011.Call(IXLAVO.Logging.LogLevel.Info, ResourceStrings.FromMilliseconds(71191), System.Array.Empty<object>());
            try
            {
                SingletonHolder0562.Invoke(autoLog, 120L);
                CommandTextSetter.Invoke(npgsqlCommand, commandText);
                // Success means any non-null result from SingletonHolder1268, unlike UpdateReview
                // and SaveReviewSimple, which require a count of at least one.
                if (SingletonHolder1268.Invoke(npgsqlCommand) != null)
                {
                    return true;
                }
            }
            finally
            {
                if (autoLog != null)
                {
                    SingletonHolder595.ReleaseEnumerator(autoLog);
                }
            }
            // Reached only when the result was null; an exception from the execution skips this
            // and propagates after the log scope is released.
            IXLAVO.Logging.LogLevel logLevel = IXLAVO.Logging.LogLevel.Data;
            string message = ResourceStrings.FromMilliseconds(71260);
            object[] args = new object[6];
            args[0] = description;
            args[1] = Singleton011.Invoke(review);
            long caseId = SingletonHolder13010.Invoke(review);
            args[2] = InstanceHolder862.Call(ref caseId);
            System.DateTime d2 = SingletonHolder802.Invoke(review);
            args[3] = SingletonHolder705.Call(ref d2);
            // The date is read again because the previous call took it by ref and could have
            // changed the local.
            d2 = SingletonHolder802.Invoke(review);
            args[4] = Sentinel02.Call(ref d2);
            args[5] = SingletonHolder1109.Invoke(review);
            Log.Write(logLevel, message, args);
            return false;
        }

        /// <summary>
        /// Saves one review as a single ReviewParameterRecord object parameter plus two scalar
        /// parameters, instead of binding each field separately as SaveReviewRecord does. The
        /// record is filled with the same values CreateParameterRecord produces, including the date
        /// replacements on the review itself, so the two must be kept in step. commandFormat is
        /// used as the command text as given, and success requires a count of one or more after
        /// SharedHolder10.
        /// </summary>
        public bool SaveReviewSimple(System.Data.Common.DbCommand command, IXLAVO.Integriti.DbObjects.Review review, string tableName, string commandFormat, string description, bool keepAddedTime)
        {
            string label = DateKeyedCache.GetOrAddEntry(SingletonHolder802.Invoke(review)).FormatLabelPart(0);

            NpgsqlCommand npgsqlCommand = command as NpgsqlCommand;
            if (ServiceHolder029.Call(InstanceHolder0672.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                SingletonHolder946.Invoke(review, InstanceHolder354.Call());
            }
            if (ServiceHolder029.Call(SingletonHolder802.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                StateHolder137.Invoke(review, InstanceHolder733.Call());
            }
            System.DateTime systemDateTime = keepAddedTime ? InstanceHolder0908.Invoke(review) : InstanceHolder733.Call();

            // ReviewId is stored as is here, so a 0 is sent as 0, where SaveReviewRecord would
            // send DBNull.
            ReviewParameterRecord record = new ReviewParameterRecord()
            {
                ReviewGuid = DualHolder134.Invoke(review),
                CreatedAt = systemDateTime,
                ReviewDate = SingletonHolder802.Invoke(review),
                UpdatedAt = InstanceHolder0672.Invoke(review),
                ReviewerName = SingletonHolder1109.Invoke(review),
                ReviewId = SingletonHolder0526.Invoke(review),
                CaseId = SingletonHolder13010.Invoke(review),
                StatusCode = (int)HashCalculator.Invoke(review),
                Priority = (short)(int)InstanceHolder005.Invoke(review),
                Severity = (short)(int)SelfInstanceHolder064.Invoke(review),
                Sequence = (int)InstanceHolder0089.Invoke(review),
                Comment = Singleton011.Invoke(review),
                CreatedTicks = TokenHolder069.Invoke(review),
                UpdatedTicks = InstanceHolder1353.Invoke(review),
                ExpiryTicks = SingletonHolder10814.Invoke(review),
                SourceId = SourceRefHolder.Invoke(review),
                TargetId = SingletonHolder234.Invoke(review),
                PrimaryParameters = ToParameterObject(InstanceHolder019.Invoke(review)),
                SecondaryParameters = ToParameterObject(InstanceHolder1109.Invoke(review)),
                ParentId = SingletonHolder0186.Invoke(review),
                Attempts = Holder1252.Invoke(review),
                Score = Sentinel1172.Invoke(review)
            };

            // The attachment is set only when StaticHolder026 returns an object; the as-cast after
            // InstanceHolder58 leaves Attachment null when that result is not a byte[].
            if (StaticHolder026.Invoke(review) != null)
            {
                record.Attachment = (InstanceHolder58.Invoke(StaticHolder026.Invoke(review))) as byte[];
            }
            InstanceHolder095.Invoke(SingletonHolder11915.Invoke(npgsqlCommand));
            Npgsql.NpgsqlParameter npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // The first parameter carries the quarter label formatted through Holder07 and
            // SingletonHolder24, the same text SaveReviewRecord formats into its command text.
            SingletonHolder13515.Invoke(npgsqlParameter, SingletonHolder24.Call(ResourceStrings.FromMilliseconds(92236), Holder07.Invoke(label)));
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92749));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.String);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            npgsqlParameter = ParameterFactory.Invoke(npgsqlCommand);
            // keepAddedTime is also sent as a Boolean parameter, besides choosing CreatedAt above.
            SingletonHolder13515.Invoke(npgsqlParameter, keepAddedTime);
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92768));
            SharedInstanceHolderI.Invoke(npgsqlParameter, System.Data.DbType.Boolean);
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            Npgsql.NpgsqlParameter npgsqlParameter2 = SingletonHolder936.Call();
            SingletonHolder0693.Invoke(npgsqlParameter2, ResourceStrings.FromMilliseconds(92795));
            // The record parameter's type name comes from a different fragment than
            // SaveReviewRecord's object parameters, and its value is the whole
            // ReviewParameterRecord.
            SingletonHolder0506.Invoke(npgsqlParameter2, ResourceStrings.FromMilliseconds(92822));
            InstanceHolder0117.Invoke(npgsqlParameter2, record);
            SharedInstanceHolderI.Invoke(npgsqlParameter2, System.Data.DbType.Object);
            npgsqlParameter = npgsqlParameter2;
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            IXLAVO.Logging.AutoLog autoLog = SingletonHolder02011.Call(IXLAVO.Logging.LogLevel.Info, ResourceStrings.FromMilliseconds(71191), System.Array.Empty<object>());
            try
            {
                SingletonHolder0562.Invoke(autoLog, 120L);
                CommandTextSetter.Invoke(npgsqlCommand, commandFormat);
                if (SharedHolder10.Call(SingletonHolder1268.Invoke(npgsqlCommand)) >= 1)
                {
                    return true;
                }
            }
            finally
            {
                if (autoLog != null)
                {
                    SingletonHolder595.ReleaseEnumerator(autoLog);
                }
            }
            IXLAVO.Logging.LogLevel logLevel = IXLAVO.Logging.LogLevel.Data;
            string message = ResourceStrings.FromMilliseconds(71260);
            object[] args = new object[6];
            args[0] = description;
            args[1] = Singleton011.Invoke(review);
            long caseId = SingletonHolder13010.Invoke(review);
            args[2] = InstanceHolder862.Call(ref caseId);
            System.DateTime d = SingletonHolder802.Invoke(review);
            args[3] = SingletonHolder705.Call(ref d);
            d = SingletonHolder802.Invoke(review);
            args[4] = Sentinel02.Call(ref d);
            args[5] = SingletonHolder1109.Invoke(review);
            Log.Write(logLevel, message, args);
            return false;
        }

        /// <summary>
        /// Builds a ReviewParameterRecord for one review for SaveReviewBatch. It first writes
        /// replacements into the review for either date that ServiceHolder029 matches against
        /// ReviewCacheBase.MinimumDate, so the review is changed before anything is saved.
        /// CreatedAt is the review's InstanceHolder0908 value with keepAddedTime, otherwise
        /// InstanceHolder733's value at the time of the call.
        /// </summary>
        private ReviewParameterRecord CreateParameterRecord(IXLAVO.Integriti.DbObjects.Review review, bool keepAddedTime)
        {
            if (ServiceHolder029.Call(InstanceHolder0672.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                SingletonHolder946.Invoke(review, InstanceHolder354.Call());
            }
            if (ServiceHolder029.Call(SingletonHolder802.Invoke(review), ReviewCacheBase.MinimumDate))
            {
                StateHolder137.Invoke(review, InstanceHolder733.Call());
            }
            System.DateTime systemDateTime = keepAddedTime ? InstanceHolder0908.Invoke(review) : InstanceHolder733.Call();
            ReviewParameterRecord record = new ReviewParameterRecord();
            record.ReviewGuid = DualHolder134.Invoke(review);
            record.CreatedAt = systemDateTime;
            record.ReviewDate = SingletonHolder802.Invoke(review);
            record.UpdatedAt = InstanceHolder0672.Invoke(review);
            record.ReviewerName = SingletonHolder1109.Invoke(review);
            record.ReviewId = SingletonHolder0526.Invoke(review);
            record.CaseId = SingletonHolder13010.Invoke(review);
            record.StatusCode = (int)HashCalculator.Invoke(review);
            record.Priority = (short)(int)InstanceHolder005.Invoke(review);
            record.Severity = (short)(int)SelfInstanceHolder064.Invoke(review);
            record.Sequence = (int)InstanceHolder0089.Invoke(review);
            record.Comment = Singleton011.Invoke(review);
            record.CreatedTicks = TokenHolder069.Invoke(review);
            record.UpdatedTicks = InstanceHolder1353.Invoke(review);
            record.ExpiryTicks = SingletonHolder10814.Invoke(review);
            record.SourceId = SourceRefHolder.Invoke(review);
            record.TargetId = SingletonHolder234.Invoke(review);
            record.PrimaryParameters = ToParameterObject(InstanceHolder019.Invoke(review));
            record.SecondaryParameters = ToParameterObject(InstanceHolder1109.Invoke(review));
            record.ParentId = SingletonHolder0186.Invoke(review);
            record.Attempts = Holder1252.Invoke(review);
            record.Score = Sentinel1172.Invoke(review);
            if (StaticHolder026.Invoke(review) != null)
            {
                record.Attachment = (InstanceHolder58.Invoke(StaticHolder026.Invoke(review))) as byte[];
            }
            return record;
        }
        /// <summary>
        /// Sends every review in one statement: records are built in list order, bound as one
        /// parameter whose value SharedHolder128 makes from the list, and the command text is
        /// commandFormat as given. Each row the reader returns adds the value of its Guid column to
        /// savedGuids, so savedGuids lists only what the statement reports back, in reader order,
        /// and may be shorter than reviews.
        /// </summary>
        public void SaveReviewBatch(System.Data.Common.DbCommand command, System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> reviews, string commandFormat, bool keepAddedTime, out System.Collections.Generic.List<System.Guid> savedGuids)
        {
            System.Collections.Generic.List<ReviewParameterRecord> records = SingletonHolder222.Call();
            NpgsqlCommand npgsqlCommand = command as NpgsqlCommand;
            // savedGuids is assigned before any other work, so it holds a list on every path that
            // returns, including when the reader is null.
            savedGuids = InstanceHolder1085.Call();
            System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review>.Enumerator enumerator = SingletonHolder009.Invoke(reviews);
            try
            {
                while (SingletonHolder11518.Call(ref enumerator))
                {
                    IXLAVO.Integriti.DbObjects.Review review = InstanceHolder0353.Call(ref enumerator);
                    // CreateParameterRecord changes each review's dates as it goes, so by the time
                    // the statement runs every review in the list has been adjusted, whether or
                    // not it is saved.
                    Holder021.Invoke(records, CreateParameterRecord(review, keepAddedTime));
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            InstanceHolder095.Invoke(SingletonHolder11915.Invoke(npgsqlCommand));
            Npgsql.NpgsqlParameter npgsqlParameter = SingletonHolder936.Call();
            SingletonHolder0693.Invoke(npgsqlParameter, ResourceStrings.FromMilliseconds(92865));
            // Unlike the single-save methods, this parameter gets no DbType or type name here.
            InstanceHolder0117.Invoke(npgsqlParameter, SharedHolder128.Invoke(records));
            SingletonHolder1248.Invoke(SingletonHolder11915.Invoke(npgsqlCommand), npgsqlParameter);
            IXLAVO.Logging.AutoLog autoLog = SingletonHolder02011.Call(IXLAVO.Logging.LogLevel.Info, ResourceStrings.FromMilliseconds(71191), System.Array.Empty<object>());
            try
            {
                SingletonHolder0562.Invoke(autoLog, 120L);
                CommandTextSetter.Invoke(npgsqlCommand, commandFormat);
                // Rows are read until the reader is exhausted. The reader is released on every
                // path, including when a row read throws.
                Npgsql.NpgsqlDataReader npgsqlDataReader = LiftHolder45.Invoke(npgsqlCommand, System.Data.CommandBehavior.Default);
                if (npgsqlDataReader != null)
                {
                    try
                    {
                        while (SingletonHolder0664.Invoke(npgsqlDataReader))
                        {
                            // The ordinal is looked up by column name on every row; the name is
                            // the same looked-up key SaveReviewRecord uses for its Guid parameter.
                            int ordinal = InstanceHolder0312.Invoke(npgsqlDataReader, ResourceStrings.FromMilliseconds(92245));
                            SingletonHolder08111.Invoke(savedGuids, InstanceHolder493.Invoke(npgsqlDataReader, ordinal));
                        }
                    }
                    finally
                    {
                        SingletonHolder595.ReleaseEnumerator(npgsqlDataReader);
                    }
                }
            }
            finally
            {
                if (autoLog != null)
                {
                    SingletonHolder595.ReleaseEnumerator(autoLog);
                }
            }
        }
        /// <summary>
        /// Saves a group of reviews in one batch and splits them into saved and failed lists. It
        /// returns true only when an exception was caught and false when every step ran, so the
        /// return value reports failure. savedReviews receives the input review for each Guid the
        /// batch reports back; failedReviews is filled only when the failure came before
        /// SaveReviewBatch returned.
        /// </summary>
        public override bool SyncReviews(System.Data.IDbConnection connection, ReviewCache2 cache, System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.Review> reviews, string description, bool keepAddedTime, out System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> savedReviews, out System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> failedReviews)
        {
            bool result = false;
            bool flag = false;
            failedReviews = InstanceHolder0548.Call();
            System.Collections.Generic.Dictionary<System.Guid, IXLAVO.Integriti.DbObjects.Review> dictionary = SelfInstanceHolder099.Call();
            savedReviews = InstanceHolder0548.Call();
            try
            {
                string text = "";
                // First pass: every review must map to the same quarter label as the first one,
                // and each review is also keyed by its Guid in dictionary.
                IEnumerator<IXLAVO.Integriti.DbObjects.Review> enumerator = MarkerDa.Invoke(reviews);
                try
                {
                    while (SingletonHolder1179.Advance(enumerator))
                    {
                        IXLAVO.Integriti.DbObjects.Review review = MarkerCr.Invoke(enumerator);
                        FiscalQuarter quarter = DateKeyedCache.GetOrAddEntry(SingletonHolder802.Invoke(review));
                        // text starts with length 0, so the first review always takes this branch
                        // and sets the label the rest are compared against.
                        if (StringLength.Invoke(text) == 0)
                        {
                            text = quarter.FormatLabelPart(0);
                        }
                        else if (!BoolParser.Invoke(text, quarter.FormatLabelPart(0)))
                        {
                            // The throw is inside the outer try, so a batch with mixed labels runs
                            // nothing against the database and every review goes to failedReviews.
                            throw InstanceHolder1339.Call(ResourceStrings.FromMilliseconds(92894));
                        }
                        InstanceHolder1245.Invoke(dictionary, DualHolder134.Invoke(review), review);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(enumerator);
                    }
                }
                // The command is created from the connection and released in the finally below
                // whether or not SaveReviewBatch throws.
                System.Data.IDbCommand idbCommand = TundraKey.Invoke(connection);
                System.Collections.Generic.List<System.Guid> savedGuids;
                try
                {
                    // pendingReviews is built from the dictionary's values, so the batch is drawn
                    // from the Guid-keyed map rather than straight from reviews.
                    System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.Review> pendingReviews = InstanceHolder752.Call(SingletonHolder11515.Invoke(dictionary));
                    System.Data.Common.DbCommand dbCommand = (idbCommand as System.Data.Common.DbCommand);
                    // The table name from Holder41's object is used as a format template with the
                    // quarter label formatted into it, so the label checked in the first pass
                    // shapes the command text.
                    string commandFormat = SingletonHolder0512.CreateConverter(Holder41.Invoke(cache).GetTableName(), SingletonHolder24.Call(ResourceStrings.FromMilliseconds(92236), Holder07.Invoke(text)));
                    SaveReviewBatch(dbCommand, pendingReviews, commandFormat, keepAddedTime, out savedGuids);
                    // flag marks that the batch call returned; after this point a failure no
                    // longer marks reviews as failed or counts an attempt.
                    flag = true;
                }
                finally
                {
                    if (idbCommand != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(idbCommand);
                    }
                }
                System.Collections.Generic.List<System.Guid>.Enumerator enumerator2 = SingletonHolder165.Invoke(savedGuids);
                try
                {
                    while (InstanceHolder1427.Call(ref enumerator2))
                    {
                        System.Guid v = Holder0663.Call(ref enumerator2);
                        // Each reported Guid is looked up in dictionary through Singleton119, so
                        // savedReviews holds the caller's own review objects in the order the
                        // reader returned them.
                        SingletonHolder805.Invoke(savedReviews, Singleton119.Invoke(dictionary, v));
                    }
                }
                finally
                {
                    enumerator2.Dispose();
                }
            }
            catch (System.Exception)
            {
                // Any exception sets the failure result and is not rethrown.
                result = true;
                if (!flag)
                {
                    // reviews is enumerated a second time here, so it must be a sequence that can
                    // be walked again; a one-pass sequence already consumed by the first loop may
                    // add nothing.
                    IEnumerator<IXLAVO.Integriti.DbObjects.Review> enumerator3 = MarkerDa.Invoke(reviews);
                    try
                    {
                        while (SingletonHolder1179.Advance(enumerator3))
                        {
                            IXLAVO.Integriti.DbObjects.Review item = MarkerCr.Invoke(enumerator3);
                            // Each failed review's m_InsertAttempts goes up by one, so a review at
                            // 2 leaves with 3; the count is kept on the review object itself.
                            item.m_InsertAttempts++;
                            SingletonHolder805.Invoke(failedReviews, item);
                        }
                    }
                    finally
                    {
                        if (enumerator3 != null)
                        {
                            SingletonHolder595.ReleaseEnumerator(enumerator3);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Every call throws the exception from InstanceHolder047.Call; no statement is run.
        /// </summary>
        public override System.Data.IDataReader OpenDataReader(IXLAVO.ORM.ISession session)
        {
            throw InstanceHolder047.Call();
        }
        /// <summary>
        /// Formats the type-derived text from DefaultHolder065 and an optional prefix into a
        /// looked-up template and wraps the result with StaticHolder099. With withPrefix false, ""
        /// is passed as the third formatting argument instead of the prefix fragment.
        /// </summary>
        public override IXLAVO.ORM.Criteria.RawSQLExpression BuildRawExpression(System.Type type, bool withPrefix)
        {
            string expr = ResourceStrings.FromMilliseconds(92959);
            string text = DefaultHolder065.Invoke(type);
            string text2;
            if (!withPrefix)
            {
                text2 = "";
            }
            else
            {
                text2 = ResourceStrings.FromMilliseconds(73944);
            }
            return StaticHolder099.Call(Sentinel1112.Call(expr, text, text2));
        }
        public override void ProcessSourceRecords(IXLAVO.ORM.ISession session, string tableName, System.Collections.Generic.List<System.Guid> guids)
        {
        }
        /// <summary>
        /// Takes a transaction-scoped advisory lock named by lockName; it is held until the
        /// session's transaction ends.
        /// </summary>
        public override void AcquireLock(IXLAVO.ORM.ISession session, string lockName)
        {
            // hashtext turns the name into a 32-bit key, so two different names whose hashes
            // collide share one lock; pg_advisory_xact_lock waits until the lock is free and needs
            // no separate release call. lockName is bound as the first positional argument.
            session.ExecuteScalar("SELECT pg_advisory_xact_lock(hashtext(@0))", lockName);
        }
        /// <summary>
        /// The database's clock: "UTCNOW()" is the current UTC time, any other expression is
        /// read as a timestamp expression of the database.
        /// </summary>
        public override System.DateTime QueryDateTime(IXLAVO.ORM.ISession session, string expression)
        {
            // The comparison is exact and case-sensitive, so only the literal "UTCNOW()" selects
            // the UTC branch; "utcnow()" or "now()" is placed after SELECT as written, giving for
            // example "SELECT now()".
            string sql = expression == "UTCNOW()" ? "SELECT (now() AT TIME ZONE 'utc')" : "SELECT " + expression;
            // Convert.ToDateTime returns DateTime.MinValue for a null scalar and throws
            // InvalidCastException for DBNull.Value.
            return System.Convert.ToDateTime(session.ExecuteScalar(sql));
        }
        public override IXLAVO.Integriti.DbObjects.Card FindCardByNumber(IXLAVO.ORM.ISession session, string cardNumber)
        {
            string format = ResourceStrings.FromMilliseconds(95245);
            // Single quotes are doubled before formatting, so 12'34 becomes 12''34 inside the raw
            // SQL condition; a null number stays null.
            string safeNumber = cardNumber == null ? null : cardNumber.Replace("'", "''");
            IQueryable<IXLAVO.Integriti.DbObjects.Card> query = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Card>();
            // The lambda ignores its card argument and captures the formatted condition;
            // FirstOrDefault returns null when no card matches and the first one the query returns
            // when several do.
            return query.Where(card => IXLAVO.ORM.LinqHelper.RawSQL(string.Format(format, safeNumber))).FirstOrDefault();
        }
        /// <summary>
        /// deviceType and deviceGuid are bound as positional arguments 0 and 1 in that order; the
        /// int from SharedHolder048 is not returned.
        /// </summary>
        public override void AssignDeviceType(IXLAVO.ORM.ISession session, System.Guid deviceGuid, IXLAVO.Integriti.DbObjects.IntegratedDeviceType deviceType)
        {
            int affected = SharedHolder048.Invoke(session, ResourceStrings.FromMilliseconds(95397), new object[]
            {
                deviceType,
                deviceGuid
            });
        }
    }
}
