/*
 * Builds timed area stays from access reviews and finds where the subject's stays overlap someone
 * else's. RecordAccess is fed reviews in time order: it opens one current stay per user in
 * _currentStay, ends that user's previous stay at the new access time, and files each on-site stay
 * under SubjectStaysByArea for the subject or NonSubjectStays for everyone else. CloseUserStays
 * and CloseAllStays end stays that are still open. Stays must be ended before TryFindContact runs,
 * because EndTime depends on the duration set when a stay is closed. TryFindContact then returns
 * the longest qualifying same-area overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;

namespace App.Reporting
{
    internal sealed class ContactTracer
    {
        internal sealed class AreaStay
        {
            private readonly ReviewBase review;
            public User User { get; private set; }
            public Entity Where { get; private set; }
            /// <summary>
            /// Stays at TimeSpan.MinValue until SetDurationCapped runs, so EndTime is only
            /// meaningful for a closed stay.
            /// </summary>
            internal TimeSpan stayDuration = TimeSpan.MinValue;

            public AreaStay(ReviewBase reviewBase, ContactTraceReportGenerator generator)
            {
                this.review = reviewBase;
                this.User = generator.LoadUser(ReviewCategory.Access_UserID(reviewBase));
                this.Where = generator.LoadEntity(ReviewCategory.Access_AreaOrLocationID(reviewBase));
            }

            public void SetDurationCapped(DateTimeOffset eventTime, int cutoffHours)
            {
                stayDuration = eventTime - this.StartTime;

                // A cutoff of zero or less disables the cap. For example, a stay from 08:00 ended
                // at 20:00 with a cutoff of 8 lasts 12h, which becomes 8h, so EndTime is 16:00.
                if (cutoffHours > 0)
                {
                    if (stayDuration.TotalHours > cutoffHours)
                        stayDuration = TimeSpan.FromHours(cutoffHours);
                }
            }

            public DateTimeOffset EndTime => StartTime + stayDuration;
            public DateTimeOffset StartTime => review.GeneratedDateTimeOffset;

        }

        internal sealed class StayOverlap
        {
            private readonly AreaStay first;
            private readonly AreaStay second;

            public StayOverlap(AreaStay first, AreaStay second)
            {
                this.first = first;
                this.second = second;

                // Uses the later start and the earlier end. For example, 09:00–11:00 and
                // 10:00–12:00 overlap from 10:00 to 11:00, a Duration of 1h.
                Start = first.StartTime > second.StartTime ? first.StartTime : second.StartTime;
                End = first.EndTime < second.EndTime ? first.EndTime : second.EndTime;
                Duration = End - Start;
            }

            public DateTimeOffset Start { get; private set; }
            public DateTimeOffset End { get; private set; }
            public TimeSpan Duration { get; private set; }
        }


        User user;
        ContactTraceReportGenerator generator;
        ContactTraceReport _report;

        /// <summary>
        /// active stays of everyone who is currently within an on-site area. 
        /// </summary>
        Dictionary<long, AreaStay> _currentStay = new Dictionary<long, AreaStay>();

        public ContactTracer(User user, ContactTraceReportGenerator generator)
        {
            this._report = generator.report;
            this.generator = generator;
            this.user = user;
        }

        public List<AreaStay> NonSubjectStays { get; internal set; } =
            new List<AreaStay>();

        public Dictionary<long, List<AreaStay>> SubjectStaysByArea { get; internal set; } =
            new Dictionary<long, List<AreaStay>>();

        /// <summary>
        /// closes all active stays in the given area.
        /// </summary>
        internal void CloseUserStays(long areaId, DateTimeOffset endTime)
        {
            // ToList takes a snapshot, because removing entries while enumerating Values would
            // throw.
            foreach (var stay in _currentStay.Values.Where(x => x.Where.ID == areaId).ToList())
            {
                stay.SetDurationCapped(endTime, _report.MaximumStayTimeHours);
                _currentStay.Remove(stay.User.ID);
            }
        }

        internal void RecordAccess(ReviewBase reviewBase)
        {
            var contact = new AreaStay(reviewBase, generator);

            if (contact.User == null)
                return;

            if (_currentStay.TryGetValue(ReviewCategory.Access_UserID(reviewBase), out var previousStay))
            {
                // A repeat access to the same area keeps the original stay open. This holds when
                // there is no maximum (zero) or while the stay is under the maximum. With a
                // maximum of 8 and a start at 08:00, an access at 12:00 returns here, but one at
                // 17:00 closes the old stay at 8h and opens a new one.
                if (previousStay.Where.ID == ReviewCategory.Access_AreaOrLocationID(reviewBase))
                {
                    if ((_report.MaximumStayTimeHours == 0) ||
                        _report.MaximumStayTimeHours > (reviewBase.GeneratedDateTimeOffset - previousStay.StartTime).TotalHours)
                        return;
                }

                // Reached when the area changed or the maximum was exceeded; the old stay ends at
                // this access time.
                previousStay.SetDurationCapped(reviewBase.GeneratedDateTimeOffset, _report.MaximumStayTimeHours);
                _currentStay.Remove(previousStay.User.ID);
            }

            /// don't care if they are in an remote area.
            if (contact.Where == null || _report.OffSiteAreaOrLocation != null && contact.Where.ID == _report.OffSiteAreaOrLocation.ID)
                return;

            // Off-site or unresolved areas returned above, so such an access leaves the user with
            // no current stay.
            _currentStay[contact.User.ID] = contact;

            // With no subject user, every stay goes to NonSubjectStays.
            if (this.user != null)
            {
                if (contact.User.ID == this.user.ID)
                {
                    if (SubjectStaysByArea.TryGetValue(contact.Where.ID, out var areaStays))
                        areaStays.Add(contact);
                    else
                        SubjectStaysByArea[contact.Where.ID] = new List<AreaStay>() { contact };

                    return;
                }
            }

            /// not the subject, just add it to non-subject event list.
            NonSubjectStays.Add(contact);
        }

        internal void CloseAllStays()
        {
            // Stays still open at the end of the report are closed at the report's EndTime,
            // subject to the same cap.
            foreach (var stay in _currentStay.Values)
                stay.SetDurationCapped(_report.EndTime, _report.MaximumStayTimeHours);

            _currentStay.Clear();
        }

        internal bool TryFindContact(AreaStay subjectStay, out StayOverlap result)
        {
            result = null;

            /// Find contact stays in the same area. 
            /// area specific to prevent cross floor overlap evaluation.

            if (!SubjectStaysByArea.TryGetValue(subjectStay.Where.ID, out var contactStays))
                return false;

            /// the overlap of 2 stays ends at the earlier of their end times.
            foreach (var contactStay in contactStays)
            {
                // Strict comparisons mean stays that merely touch, where one ends exactly when the
                // other starts, are not treated as overlapping.
                if (!(contactStay.StartTime < subjectStay.EndTime &&
                    subjectStay.StartTime < contactStay.EndTime))
                    continue;

                var overlap = new StayOverlap(contactStay, subjectStay);

                // Overlaps shorter than MinimumContactDurationMinutes are skipped. Because the
                // comparison below is strict, the earliest-listed stay wins when durations tie.
                if (overlap.Duration.TotalMinutes < _report.MinimumContactDurationMinutes)
                    continue;

                if (result == null || overlap.Duration > result.Duration)
                    result = overlap;
            }

            return result != null;
        }

    }
}
