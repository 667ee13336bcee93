using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;

using System;
using System.Collections.Generic;

namespace App.Reporting
{
    /// <summary>
    /// For contact tracing based on review generation
    /// </summary>
    internal sealed class AccessContactFinder
    {
        /// <summary>
        /// The subject's accesses are stored per door and per day, so each later access only has to
        /// be checked against a small list.
        /// </summary>
        User user;
        ContactTraceReportGenerator generator;
        ContactTraceReport _report;

        public AccessContactFinder(User user, ContactTraceReportGenerator generator)
        {
            this.generator = generator;
            this._report = generator.report;
            this.user = user;
        }

        internal sealed class AccessWindow
        {
            public readonly DateTimeOffset AccessTime;
            public readonly DateTimeOffset MaxMatch;
            public readonly DateTimeOffset MinMatch;

            /// <summary>
            /// This calculates the time window around a subject's access in which other accesses to the same
            /// entity indicate a potential contact.
            /// </summary>
            public AccessWindow(DateTimeOffset accessTime, ContactTraceReport quarantineSetting)
            {
                this.AccessTime = accessTime;
                // The window is asymmetric. With 10 minutes before and 5 after, an access at 9:00
                // matches accesses from 8:50 to 9:05.
                this.MinMatch = accessTime.Subtract(TimeSpan.FromMinutes(quarantineSetting.AccessTemporalProximityBeforeMinutes));
                this.MaxMatch = accessTime.AddMinutes(quarantineSetting.AccessTemporalProximityAfterMinutes);
            }

            /// <summary>
            /// Helper to identify whether a time lies within the relevant time period calculated before
            /// </summary>
            public bool IsWithinWindow(DateTimeOffset dateTimeOffset)
            {
                // Both bounds are inclusive.
                return dateTimeOffset >= MinMatch && dateTimeOffset <= MaxMatch;
            }
        }

        // The subject's accesses by entity and day.
        Dictionary<long, Dictionary<DateTime, List<AccessWindow>>> _selfAccess = new Dictionary<long, Dictionary<DateTime, List<AccessWindow>>>();

        internal void AddAccess(ReviewBase reviewBase)
        {
            // Accesses by users that cannot be loaded are ignored, so they never create a window.
            if (this.generator.LoadUser(ReviewCategory.Access_UserID(reviewBase)) == null)
                return;

            var access = new AccessWindow(reviewBase.GeneratedDateTimeOffset, _report);

            if (!_selfAccess.TryGetValue(ReviewCategory.Access_WhatID(reviewBase), out var entityAccess))
            {
                entityAccess = new Dictionary<DateTime, List<AccessWindow>>();
                _selfAccess[ReviewCategory.Access_WhatID(reviewBase)] = entityAccess;
            }

            // Bucketing uses the access time's own calendar date, not a date converted to UTC.
            if (!entityAccess.TryGetValue(access.AccessTime.Date, out var dayAccess))
            {
                dayAccess = new List<AccessWindow>();
                entityAccess[access.AccessTime.Date] = dayAccess;
            }

            // Duplicate accesses at the same time are all kept and each produces its own window.
            dayAccess.Add(access);
        }

        /// <summary>
        /// compute presence stays who is potentially affected by this review, no matter even this review is a access or
        /// is the review matches presence stay.
        /// </summary>
        /// <param name="potentialAffect">is the review that's querying if there is any self-access that might match its access regardinges
        /// to potential personel the access has affected. </param>
        /// <returns></returns>
        internal List<IXLAVO.Integriti.DbObjects.Reports.ContactTraceReportResult> GetContactTraceResults(ReviewBase potentialAffect)
        {
            var unknownResults = new List<IXLAVO.Integriti.DbObjects.Reports.ContactTraceReportResult>();

            /// if no subject ever accessed this entity, it has no affect on any of subject access periods.
            if (!_selfAccess.TryGetValue(ReviewCategory.Access_WhatID(potentialAffect), out var entityAccess))
                return unknownResults;

            ContactTraceReportResult worstCasePresence = null;
            var uAccessDateTimeOffset = potentialAffect.GeneratedDateTimeOffset;

            /// gets all the relevant accesses on the day.
            if (entityAccess.TryGetValue(potentialAffect.GeneratedDateTimeOffset.Date, out var selfAccessList))
                worstCasePresence = this.FindConflictingSpanAtSelfAccess(potentialAffect, selfAccessList, worstCasePresence, uAccessDateTimeOffset);

            /// getting things in the next day for contact tracing.
            if (entityAccess.TryGetValue(potentialAffect.GeneratedDateTimeOffset.Date.AddDays(1), out var ps))
                worstCasePresence = this.FindConflictingSpanAtSelfAccess(potentialAffect, ps, worstCasePresence, uAccessDateTimeOffset);

            /// getting things in the previous day for contact tracing.
            if (entityAccess.TryGetValue(potentialAffect.GeneratedDateTimeOffset.Date.AddDays(-1), out var prev))
                worstCasePresence = this.FindConflictingSpanAtSelfAccess(potentialAffect, prev, worstCasePresence, uAccessDateTimeOffset);

            if (worstCasePresence != null)
                unknownResults.Add(worstCasePresence);

            return unknownResults;
        }

        /// <summary>
        /// To calculate conflicting accesses and accumlate this contribution.
        /// </summary>
        private ContactTraceReportResult FindConflictingSpanAtSelfAccess(ReviewBase potentialAffect, IEnumerable<AccessWindow> subjectSelfAccess, ContactTraceReportResult worstCaseContact, DateTimeOffset uAccessDateTimeOffset)
        {
            foreach (var selfAccess in subjectSelfAccess)
            {
                if (selfAccess.IsWithinWindow(uAccessDateTimeOffset))
                {
                    var subjectUser = generator.LoadUser(ReviewCategory.Access_UserID(potentialAffect));

                    var report = new ContactTraceReportResult(ContactTraceReportResult.ContactTraceKind.Access, this.user, subjectUser, potentialAffect.GeneratedDateTimeOffset);

                    report.ContactEntity = generator.LoadEntity(ReviewCategory.Access_WhatID(potentialAffect));

                    // The contact duration is the absolute gap between the two accesses. For
                    // example, accesses at 9:00 and 9:03 give 3 minutes.
                    report.ContactDuration = uAccessDateTimeOffset > selfAccess.AccessTime
                        ? (uAccessDateTimeOffset - selfAccess.AccessTime)
                        : selfAccess.AccessTime - uAccessDateTimeOffset;

                    // The result is built before these checks, so a contact whose user or entity
                    // cannot be loaded is dropped after the work is done.
                    if (report.ContactedUser == null)
                        continue;

                    if (report.ContactEntity == null)
                        continue;

                    // In this context "worst case" means the smallest gap, so the closest-in-time
                    // subject access wins.
                    if (worstCaseContact == null || worstCaseContact.ContactDuration > report.ContactDuration)
                        worstCaseContact = report;
                }
            }
            return worstCaseContact;
        }
    }
}
