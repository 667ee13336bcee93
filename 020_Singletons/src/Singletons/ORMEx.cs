/*
 * Adapts an untyped paged identity list to a typed paged query, maps dates and
 * "LOGS<year>Q<quarter>" identifiers to calendar quarters, and resolves database connection
 * details. PagedQuery forwards each typed interface call to its base class and casts the result
 * back. FiscalQuarter takes its year and quarter from a date or a parsed identifier, and derives
 * the quarter's start, exclusive end and labels from them. It also caches a driver configuration
 * behind a lock for two minutes. ReviewDbExtensions prefers a ReviewDB's optional connection
 * string, then its cached one, and otherwise looks the string up by name and caches it on the
 * object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Driver;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// Implementations are explicit, so typed callers reach the base methods only through
    /// IPagedQuery. The casts on Where, OrderBy and Join throw InvalidCastException if the base
    /// returns an object that does not implement IPagedQuery&lt;TEntity&gt;.
    /// </summary>
    class PagedQuery<TEntity> : PagedIdentityList, IPagedQuery<TEntity>
    {
        internal PagedQuery(DbSession session)
            : base(session, typeof(TEntity))
        { }

        int IPagedQuery<TEntity>.LoadIdentities()
        {
            return this.LoadIdentities();
        }

        List<TEntity> IPagedQuery<TEntity>.GetRange(int index, int count)
        {
            // A fresh List<TEntity> is passed to FillRange and the result is cast back, so the
            // cast holds only when FillRange returns a List<TEntity>, such as the list it was
            // given.
            return (List<TEntity>)this.FillRange(index, count, new List<TEntity>());
        }

        int IPagedQuery<TEntity>.IndexOf(object value)
        {
            return this.IndexOf(value);
        }

        IPagedQuery<TEntity> IPagedQuery<TEntity>.Where(FilterExpression value)
        {
            return (IPagedQuery<TEntity>)this.Where(value);
        }

        IPagedQuery<TEntity> IPagedQuery<TEntity>.OrderBy(string propertyName, SortOrder sortOrder)
        {
            return (IPagedQuery<TEntity>)this.OrderBy(propertyName, sortOrder);
        }

        IPagedQuery<TEntity> IPagedQuery<TEntity>.OrderBy(SortExpression value)
        {
            return (IPagedQuery<TEntity>)this.OrderBy(value);
        }

        IPagedQuery<TEntity> IPagedQuery<TEntity>.Join(string propName, FilterExpression join, string source)
        {
            return (IPagedQuery<TEntity>)this.Join(propName, join, source);
        }
    }

    public class FiscalQuarter
    {
        private int year;

        private int quarter;

        private string id;

        private DriverConfiguration driverConfiguration;

        /// <summary>
        /// UTC time of the last configuration load; MinValue marks the cache as stale.
        /// </summary>
        private DateTime dbTimeCheck = DateTime.MinValue;

        /// <summary>
        /// Guards driverConfiguration and dbTimeCheck between GetDriverConfiguration and
        /// ReleaseLoadLock.
        /// </summary>
        private object syncRoot = new object();

        public FiscalQuarter(DateTime maxDt, string tableID)
        {
            this.Year = maxDt.Year;
            // Integer division maps months to quarters: May gives (5 + 2) / 3 = 2, and December
            // gives 14 / 3 = 4.
            this.Quarter = (maxDt.Month + 2) / 3;
            this.ID = tableID;
            this.dbTimeCheck = DateTime.MinValue;
        }

        public FiscalQuarter(string tableID)
        {
            // For example, "LOGS2023Q3" yields Year 2023 and Quarter 3. Anything else, including a
            // trailing suffix, throws ArgumentException.
            Match m = new Regex("^LOGS([0-9]{4})Q([0-9])$").Match(tableID);
            if (!m.Success || m.Groups.Count < 3)
            {
                throw new ArgumentException("Malformed LogsDB Quarter identifiers provided");
            }

            this.Year = int.Parse(m.Groups[1].Value);
            this.Quarter = int.Parse(m.Groups[2].Value);
            this.ID = tableID;
            this.dbTimeCheck = DateTime.MinValue;
        }

        private int Year
        {
            get { return this.year; }
            set { this.year = value; }
        }

        private int Quarter
        {
            get { return this.quarter; }
            set { this.quarter = value; }
        }

        public string ID
        {
            get { return this.id; }
            private set { this.id = value; }
        }

        /// <summary>The quarter a time falls in.</summary>
        public static FiscalQuarter ForTime(DateTime time)
        {
            return new FiscalQuarter(time, ComputeId(time));
        }

        public static string ComputeId(DateTime maxDt)
        {
            return String.Format("LOGS{0}Q{1}", maxDt.Year, (maxDt.Month + 2) / 3);
        }

        public DriverConfiguration GetDriverConfiguration(ReviewCacheBase source)
        {
            lock (this.syncRoot)
            {
                // A cache hit needs a loaded configuration that is at most two minutes old. After
                // ReleaseLoadLock resets dbTimeCheck, the next call reloads.
                if (this.driverConfiguration != null && DateTime.UtcNow <= this.dbTimeCheck.AddMinutes(2d))
                {
                    return this.driverConfiguration;
                }

                this.driverConfiguration = source.Context.DriverConfiguration.GetDriverConfiguration(this.ResolveDatabaseName(source));
                this.dbTimeCheck = DateTime.UtcNow;
            }

            return this.driverConfiguration;
        }

        public string DisplayLabel
        {
            get
            {
                return String.Format("{0}.[{1}Q{2}]", ReviewCacheBase.SchemaName, this.Year, this.Quarter);
            }
        }

        private string ResolveDatabaseName(ReviewCacheBase source)
        {
            // Only the site settings level builds a name through the session dialect; every other
            // level uses the context's initial catalog.
            if (source.GetSettingsLevel() != ReviewCacheBase.SettingsLevel.Site)
            {
                return source.Context.DriverConfiguration.GetInitialCatalog();
            }

            string tableName = "";
            // The session is created and disposed inside the delegate, so each run of it uses its
            // own session; tableName keeps whatever the last run assigned.
            RetryRunner.Run("PostgreSQL LogsDB driver took too long to execute the query", () =>
            {
                using (ISession s = source.Context.GetSession())
                {
                    tableName = s.ToDialect().BuildSqlText(source, s, this.ID, this);
                }
            }, 5);

            return tableName;
        }

        internal void ReleaseLoadLock()
        {
            lock (this.syncRoot)
            {
                dbTimeCheck = DateTime.MinValue;
            }
        }

        /// <summary>
        /// With a DisplayLabel of "&lt;schema&gt;.[2023Q3]" and part 2, this gives
        /// "&lt;schema&gt;.[2023Q3]Q2".
        /// </summary>
        internal string FormatLabelPart(int part)
        {
            return String.Format("{0}Q{1}", this.DisplayLabel, part);
        }

        private static int StartMonthOfQuarter(int quarter)
        {
            // Quarter 3 gives (2 * 3) + 1 = 7, July.
            return ((quarter - 1) * 3) + 1;
        }

        public DateTime GetStartDate()
        {
            return new DateTime(this.Year, StartMonthOfQuarter(this.Quarter), 1);
        }

        internal DateTime GetQuarterEnd()
        {
            // Exclusive end: Q4 2023 starts on 1 October and ends on 1 January 2024.
            return GetStartDate().AddMonths(3);
        }

        internal static FiscalQuarter ParseQuarter(string tableID, out int quartersDiff)
        {
            // Expects a quarter identifier with an extra "Q<n>" suffix. "LOGS2023Q3Q2" gives year
            // 2023, quarter 3 and quartersDiff 2, and the returned quarter's ID is "LOGS2023Q3"
            // without the suffix. On a match this pattern always yields four groups, so the
            // Success check decides.
            Match m = new Regex("^LOGS([0-9]{4})Q([0-9])Q([0-9]+)$").Match(tableID);
            if (!m.Success || m.Groups.Count > 4)
            {
                throw new ArgumentException("Malformed LogsDB Quarter identifiers provided");
            }

            int year = int.Parse(m.Groups[1].Value);
            int quarter = int.Parse(m.Groups[2].Value);
            quartersDiff = int.Parse(m.Groups[3].Value);

            DateTime maxDt = new DateTime(year, FiscalQuarter.StartMonthOfQuarter(quarter), 1);

            return new FiscalQuarter(maxDt, FiscalQuarter.ComputeId(maxDt));
        }

        internal static bool OverlapsPeriod(string tableID, DateTime from, DateTime to)
        {
            FiscalQuarter quarter = new FiscalQuarter(tableID);
            // Half-open test: a range whose end equals the quarter's start, or whose start equals
            // the quarter's end, does not overlap.
            return to > quarter.GetStartDate() && from < quarter.GetQuarterEnd();
        }
    }

    public static class ReviewDbExtensions
    {
        /// <summary>
        /// The looked-up connection string is written onto the ReviewDB, so later calls on the same
        /// object skip the lookup.
        /// </summary>
        public static string ResolveConnectionString(this ReviewDB field, DatabaseManager parent)
        {
            if (!string.IsNullOrEmpty(field.OptionalConnectionString))
            {
                return field.OptionalConnectionString;
            }

            if (string.IsNullOrEmpty(field.CachedConnectionString))
            {
                DriverConfiguration driverConfiguration = parent.DriverConfiguration.GetDriverConfiguration(field.Name);
                field.CachedConnectionString = driverConfiguration.ConnectionString;
            }

            return field.CachedConnectionString;
        }

        public static DriverConfiguration ResolveDriverConfiguration(this ReviewDB field, DatabaseManager parent)
        {
            if (!string.IsNullOrEmpty(field.OptionalConnectionString))
            {
                // Later configurations are rebuilt from the parent's provider and a stored string;
                // only the first lookup with an empty cache returns the fetched configuration
                // object itself.
                return new DriverConfiguration(parent.DriverConfiguration.Provider, field.OptionalConnectionString);
            }

            if (string.IsNullOrEmpty(field.CachedConnectionString))
            {
                DriverConfiguration driverConfiguration = parent.DriverConfiguration.GetDriverConfiguration(field.Name);
                field.CachedConnectionString = driverConfiguration.ConnectionString;
                return driverConfiguration;
            }

            return new DriverConfiguration(parent.DriverConfiguration.Provider, field.CachedConnectionString);
        }
    }
}
