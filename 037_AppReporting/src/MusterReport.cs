/*
 * Produces a muster report from user states. It collects area and location IDs from the configured
 * filters, loads the user states matching those IDs (optionally also filtered against a time
 * window), and joins each state to its user by ID. Each result is marked by whether its area or
 * location is among the configured muster IDs. The list is then capped and handed to batch
 * processing. All queries share one operator session inside one report transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;

namespace App.Reporting {
    public sealed class MusterReport : ReportRunnerBase {
        /// <summary>
        /// Supplies every filter, the time window, the row cap and the batch size used below.
        /// </summary>
        private MusterReportConfiguration configuration;

        public MusterReport(MusterReportConfiguration configuration) {
            this.configuration = configuration;
        }

        protected override ReportTypes ReportType {
            get { return ReportTypes.Muster; }
        }

        internal override void ExecuteReport() {
            using (var session = CreateOperatorSession()) {
                using (BeginReportTransaction(session, configuration.DatabaseTransactionLevel)) {
                    ReportProgressStep(1, 25, TS.Translate(StringPool.ReadString(36462)));
                    var areaIds = ReportRunnerBase.GetMatchingIds<Area>(session, configuration.AreaFilter);
                    var locationIds = ReportRunnerBase.GetMatchingIds<Location>(session, configuration.LocationFilter);
                    FilterExpression filter = Filter.AnyOf(StringPool.ReadString(38462), areaIds.Concat(locationIds));
                    // A zero window applies no time limit; with a two-hour window run at 14:00,
                    // only states whose compared value is at or after 12:00 are kept.
                    if (TimeSpan.Zero != configuration.MusterWindow) {
                        filter = Filter.And(new[] { filter, Filter.GreaterOrEqual(
                                StringPool.ReadString(38491), DateTime.Now - configuration.MusterWindow) });
                    }

                    var userStates = session.CreateQuery<UserState>().Where(filter).List();
                    // Area and location IDs go into one set, so the muster check per state is a
                    // constant-time lookup and duplicate IDs collapse.
                    var musterIds = new HashSet<long>(ReportRunnerBase.GetMatchingIds<Area>(session,
                            configuration.MusterAreaFilter).Concat(ReportRunnerBase.GetMatchingIds<Location>(
                                        session, configuration.MusterLocationFilter)));
                    // Users are keyed by ID; a state whose ID has no matching user is skipped
                    // below.
                    var users = session.CreateQuery<User>().Where(Filter.AnyOf(
                                StringPool.ReadString(1952), userStates.Select(userState => userState.ID).ToList()))
                        .List().ToDictionary(user => user.ID);
                    ReportProgressStep(20, 25, TS.Translate(StringPool.ReadString(38510)));
                    var results = new List<MusterReportResults>();
                    foreach (var userState in userStates) {
                        if (users.ContainsKey(userState.ID)) {
                            // A cap of zero or less means no limit. With a cap of 100, the 101st
                            // matching state logs a warning and ends the loop, so all later states
                            // are dropped.
                            if (configuration.MaxResultRows > 0) {
                                if (results.Count >= configuration.MaxResultRows) {
                                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Warning, StringPool.ReadString(34733),
                                            configuration);
                                    break;
                                }
                            }

                            // The type tests leave at most one of Area and Location set. A state
                            // with no area or location is never in the muster set.
                            results.Add(new MusterReportResults { User = users[userState.ID],
                                        Area = userState.AreaOrLocation as Area, Location = userState.AreaOrLocation as Location,
                                        AreaOrLocation = userState.AreaOrLocation,
                                        InMusterArea = userState.AreaOrLocation != null &&
                                                       musterIds.Contains(userState.AreaOrLocation.ID),
                                        UserStatus = userState });
                        }
                    }

                    ProcessResultsInBatches(results, ClampBatchSize(configuration.ResultBatchSize, results.Count));
                }
            }
        }
    }
}
