/*
 * Defines serializable time windows for review queries. Each ReviewTimeFilter subclass turns its
 * stored dates or span into a FilterExpression on a column the caller names, a TimeSpan giving the
 * window's width, and a display string built from that width or its dates. The XmlInclude list on
 * the base lets XmlSerializer round-trip the concrete filters through a property typed as the
 * base. The rest maps a name-only class onto the ReviewDB table, declares an internal class on the
 * VReview view, and picks a partition prefix from the product family.
 */
using System;
using System.Linq;
using IXLAVO.ORM;

using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using System.Xml.Serialization;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// XmlSerializer only recognises derived types named here, so any new concrete filter needs its
    /// own XmlInclude on this base to serialize through it.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(InvestigateEventTimeFilter))]
    [XmlInclude(typeof(ReviewTimeFilter))]
    [XmlInclude(typeof(LiveReviewFilter))]
    [XmlInclude(typeof(RecentReviewTimeFilter))]
    [XmlInclude(typeof(DateRangeReviewTimeFilter))]
    public abstract class ReviewQueryParameter
    {
    }

    public abstract class ReviewTimeFilter : ReviewQueryParameter
    {
        /// <summary>
        /// Implementations may return null: DateRangeReviewTimeFilter does so when neither bound is
        /// set, so callers must handle a null expression.
        /// </summary>
        public abstract FilterExpression GetTimeFilterExpression(string sortColumn);

        public abstract TimeSpan GetTimeSpan();
    }

    public class LiveReviewFilter : ReviewTimeFilter
    {
        public LiveReviewFilter(DateTime utcTimeStarted)
            : base()
        {
            this.UTCTimeStarted = utcTimeStarted;
        }

        /// <summary>
        /// The parameterless constructors give XmlSerializer a way to create the object before it
        /// sets the properties.
        /// </summary>
        public LiveReviewFilter()
            : base()
        {

        }


        public DateTime UTCTimeStarted { get; set; }

        public override FilterExpression GetTimeFilterExpression(string sortColumn)
        {
            return Filter.GreaterOrEqual(sortColumn, UTCTimeStarted);
        }

        public override TimeSpan GetTimeSpan()
        {
            // The span keeps growing: if the filter started ten minutes ago, this returns about
            // 00:10:00, and later calls return more.
            return DateTime.UtcNow - UTCTimeStarted;
        }

        public override string ToString()
        {
            return string.Format("Live from {0} ago", Misc.formatTimeSpan(GetTimeSpan()));
        }
    }

    public class RecentReviewTimeFilter : ReviewTimeFilter
    {
        public RecentReviewTimeFilter(TimeSpan timeSpan)
            : base()
        {
            this.TimeSpan = timeSpan;
        }

        public RecentReviewTimeFilter()
            : base()
        {

        }

        /// <summary>
        /// Only this tick count is serialized, because the TimeSpan property is XmlIgnore'd and
        /// just converts to and from it; one hour is stored as 36,000,000,000.
        /// </summary>
        public long TimeSpanTicks { get; set; }

        [XmlIgnore]
        public TimeSpan TimeSpan
        {
            get
            {
                return TimeSpan.FromTicks(TimeSpanTicks);
            }
            set
            {
                TimeSpanTicks = value.Ticks;
            }
        }

        public override FilterExpression GetTimeFilterExpression(string sortColumn)
        {
            // The cutoff is worked out on each call, so the window slides: a one-hour span asked
            // at 12:00 UTC yields column >= 11:00.
            return Filter.GreaterOrEqual(sortColumn, DateTime.UtcNow - TimeSpan);
        }

        public override TimeSpan GetTimeSpan()
        {
            return TimeSpan;
        }

        public override string ToString()
        {
            return string.Format("Recent {0}", Misc.formatTimeSpan(GetTimeSpan()));
        }
    }

    public class DateRangeReviewTimeFilter : ReviewTimeFilter
    {
        public DateRangeReviewTimeFilter(DateTime? dateFrom, DateTime? dateTo)
            : base()
        {
            this.DateFrom = dateFrom;
            this.DateTo = dateTo;
        }

        public DateRangeReviewTimeFilter()
            : base()
        {
        }

        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }

        public override FilterExpression GetTimeFilterExpression(string sortColumn)
        {
            // Both bounds give Between, one bound gives a one-sided comparison, and no bounds give
            // null, meaning no time restriction.
            if (DateFrom.HasValue && DateTo.HasValue)
                return Filter.Between(sortColumn, DateFrom.Value, DateTo.Value);
            else if (DateFrom.HasValue)
                return Filter.GreaterOrEqual(sortColumn, DateFrom.Value);
            else if (DateTo.HasValue)
                return Filter.LessOrEqual(sortColumn, DateTo.Value);
            else
                return null;
        }

        public override TimeSpan GetTimeSpan()
        {
            // DateFrom 1 Jan and DateTo 8 Jan give seven days; when only DateTo is set, the result
            // is MaxValue, the same as when neither bound is set.
            if (DateFrom.HasValue && DateTo.HasValue)
                return DateTo.Value - DateFrom.Value;
            else if (DateFrom.HasValue)
                return DateTime.UtcNow - DateFrom.Value;
            else
                return TimeSpan.MaxValue;
        }

        public override string ToString()
        {
            if (DateFrom.HasValue && DateTo.HasValue)
                return string.Format("Between 2 dates ({0})", Misc.formatTimeSpan(DateTo.Value - DateFrom.Value));
            else if (DateFrom.HasValue)
                return string.Format("Between 2 dates (from {0} till the end of time)", DateFrom.Value.ToShortDateString());
            else if (DateTo.HasValue)
                return string.Format("Between 2 dates (from the dawn of time till {0})", DateTo.Value.ToShortDateString());
            else
                return "Between 2 dates (ALWAYS)";
        }
    }

    public class InvestigateEventTimeFilter : ReviewTimeFilter
    {
        public InvestigateEventTimeFilter(DateTime eventDate)
            : base()
        {
            this.EventDate = eventDate;
            // Until real bounds are set, both ends sit at DateTime.MinValue, so the window has
            // zero width and GetTimeSpan returns zero.
            this.DateFrom = DateTime.MinValue;
            this.DateTo = DateTime.MinValue;
        }

        public InvestigateEventTimeFilter(DateTime eventDate, DateTime dateFrom, DateTime dateTo)
            : base()
        {
            this.EventDate = eventDate;
            this.DateFrom = dateFrom;
            this.DateTo = dateTo;
        }

        public InvestigateEventTimeFilter()
            : base()
        {
            // This uses local DateTime.Now, whereas the live and recent filters work from
            // DateTime.UtcNow.
            this.EventDate = DateTime.Now; ;
        }

        public DateTime EventDate { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public override FilterExpression GetTimeFilterExpression(string sortColumn)
        {
            return Filter.Between(sortColumn, DateFrom, DateTo);
        }

        public override TimeSpan GetTimeSpan()
        {
            return DateTo - DateFrom;
        }

        public override string ToString()
        {
            return string.Format("Investigate {0}", Misc.formatTimeSpan(GetTimeSpan()));
        }
    }
}


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Maps only the ID and Name columns of the ReviewDB table.
    /// </summary>
    [Table(NoDDLChecking = true, Name = "ReviewDB")]
    [Serializable]
    public class ReviewDB_JustNames : DBObject
    {
        public ReviewDB_JustNames()
            : base()
        {

        }

        /// <summary>
        /// The database assigns this key as an auto number when a row is inserted.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [IRDisplayName("Name")]
        [Column]
        [System.ComponentModel.ReadOnly(true)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        string _Name;
    }
}

namespace Integriti.Aspects
{
    /// <summary>
    /// Maps the ReviewBase members onto the VReview view and adds nothing of its own.
    /// </summary>
    [Table(NoDDLChecking = true, Name = "VReview")]
    internal class ReviewView : IXLAVO.Integriti.DbObjects.ReviewBase
    {
        
    }
}

namespace IXLAVO.Integriti.DbObjects
{
    public class ReviewTablePartitionNameSelector : IPartitionPrefix
    {
        /// <summary>
        /// The explicit interface member hands off to the static method, so code without an
        /// instance can get the same prefix.
        /// </summary>
        string IPartitionPrefix.GetPrefix
        {
            get
            {
                return ReviewTablePartitionNameSelector.GetPrefix();
            }
        }

 
        public static string GetPrefix()
        {
            // The Infiniti family gets "InfinReview_", and every other family gets "IntegReview_".
            if (Defaults.Product_Family == Defaults.ProductFamily.Infiniti)
                return "InfinReview_";

            return "IntegReview_";
        }
    }
}
