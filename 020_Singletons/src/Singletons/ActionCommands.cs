/*
 * Static helpers for polling for a review record, for sending action messages and waiting on
 * per-controller status replies, and for parsing action predicate text. FindReviewSince repeatedly
 * queries the session, sleeping between attempts, until a match appears or a deadline passes. Both
 * send methods either broadcast at once or use a SynchronousRequestManager that feeds each
 * InvokeActionStatusMessage into a map of controller states. The XML variant and the
 * ControllerCommand variant differ only in where each reply's progress is recorded.
 * ParseActionPredicate maps text to an ActionPredicate or throws a REST invalid-parameters error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Integriti.ServerCommon.Errors;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    public class ActionCommands
    {
        /// <summary>
        /// Returns the first matching Review found while polling, or null once the deadline passes
        /// with no match.
        /// </summary>
        public static Review FindReviewSince(ISession session, DateTime startDateTimeLocal, TimeSpan searchInterval, FilterExpression filterExpression, DateTime endDateTime)
        {
            // Ensures we only go back 5 minutes in time
            if (endDateTime < DateTime.UtcNow.Add(new TimeSpan(0, 0, -5, 0)))
            {
                endDateTime = DateTime.UtcNow.Add(new TimeSpan(0, 0, -5, 0)); // reset so we always check back 5 mins
            }
            // Serves as both the polling deadline and the upper bound on LocalDateTime. A zero or
            // negative searchInterval skips the loop, so the method returns null without querying.
            DateTime localreviewstart = DateTime.UtcNow.Add(searchInterval);

            // A null filter falls back to primary events only.
            FilterExpression tempFilter = filterExpression ?? Filter.Equal("IsPrimaryEvent", true);

            AggregateExpression timeQuery = Filter.And(
                tempFilter,
                Filter.Greater("LocalDateTime", startDateTimeLocal),
                Filter.LessOrEqual("LocalDateTime", localreviewstart),
                Filter.Greater("UtcDateTime", endDateTime)
            );
            // Sleeps are 50, 150, 250 and so on up to 650 ms, then 750 ms for every later attempt,
            // because the increment stops once the value reaches 700 or more.
            int milData = 50;
            while (DateTime.UtcNow < localreviewstart)
            {
                Thread.Sleep(milData);
                if (milData < 700)
                    milData += 100;  // wait longer at higher iterations
                // The sleep comes before each query, so the first query runs after 50 ms. A query
                // can also run slightly past the deadline, since the deadline is only checked
                // before sleeping.
                Review rReview = session.CreateQuery<Review>().Where(timeQuery).List().FirstOrDefault();
                if (rReview != null)
                    return rReview;
            }
            return null;
        }

        public static bool SendXmlActionAndWait(DatabaseManager databaseManager, Message request, TimeSpan asyncTimeoutTime, XElement responseXML, string customFieldNameForUserId = null)
        {
            if (!string.IsNullOrEmpty(customFieldNameForUserId))
            {
                // Adds the field name as text content of the response element.
                responseXML.Add(customFieldNameForUserId);
            }

            // Below 20 ms the request is broadcast without waiting, and true is returned without
            // knowing the outcome.
            if (asyncTimeoutTime.TotalMilliseconds < 20)
            {
                databaseManager.MessagingServices.BroadcastMessage(request);
                return true;
            }

            var syncmanager = new SynchronousRequestManager(databaseManager.MessagingServices);
            try
            {
                // Keeps the latest state for each ControllerId, so a later reply from the same
                // controller overwrites its earlier state.
                var states = new Dictionary<int, AsyncOperationState>();
                var reply =
                    syncmanager.SendWaitForCondition<InvokeActionStatusMessage>(request, (int)asyncTimeoutTime.TotalMilliseconds,
                        (m) =>
                        {
                            responseXML.Add(new XElement("reply",
                                new XElement("OperationId", m.ControllerId),
                                new XElement("State", m.State),
                                new XElement("ResultCode", m.Error)
                                ));

                            states[m.ControllerId] = m.State;
                            // Waiting stops once every controller that has replied so far is done,
                            // whether it finished OK or was cancelled.
                            return states.Values.All((a) => a == AsyncOperationState.DoneOK ||
                                                            a == AsyncOperationState.DoneCancelled);
                        });
                // Success needs at least one reply and every state DoneOK, so any cancellation, or
                // a timeout with no replies, gives false.
                return states.Values.Any() && states.Values.All((a) => a == AsyncOperationState.DoneOK);
            }
            finally
            {
                // Disposes the manager even when sending or waiting throws.
                syncmanager?.Dispose();
            }
        }

        /// <summary>
        /// Follows the same flow as SendXmlActionAndWait but records each reply as CommandProgress
        /// on apiCommand.
        /// </summary>
        public static bool SendControllerCommandAndWait(DatabaseManager databaseManager, Message request, TimeSpan asyncTimeoutTime, ControllerCommand apiCommand)
        {
            if (asyncTimeoutTime.TotalMilliseconds < 20)
            {
                databaseManager.MessagingServices.BroadcastMessage(request);
                return true;
            }

            var syncmanager = new SynchronousRequestManager(databaseManager.MessagingServices);
            try
            {
                var states = new Dictionary<int, AsyncOperationState>();
                var reply =
                    syncmanager.SendWaitForCondition<InvokeActionStatusMessage>(request, (int)asyncTimeoutTime.TotalMilliseconds,
                        (m) =>
                        {
                            apiCommand.AddCommandProgress(new CommandProgress(m.ControllerId, m.State, m.Error.ToString()));

                            states[m.ControllerId] = m.State;
                            return states.Values.All((a) => a == AsyncOperationState.DoneOK ||
                                                            a == AsyncOperationState.DoneCancelled);
                        });
                return states.Values.Any() && states.Values.All((a) => a == AsyncOperationState.DoneOK);
            }
            finally
            {
                syncmanager?.Dispose();
            }
        }


        /// <summary>
        /// The generic resource strings are checked first with a case-sensitive match, and only
        /// then the type-specific names from ActionInfo with a case-insensitive match. Input
        /// matching both sets therefore resolves by the resource strings.
        /// </summary>
        public static ActionPredicate ParseActionPredicate(string actionPredicates,
            ActionType actionType)
        {
            if (actionPredicates.Equals(Resources.String_ActionPredicateOverall) == true)
            {
                return ActionPredicate.Toggle;
            }
            if (actionPredicates.Equals(Resources.String_ActionPredicateOn) == true)
            {
                return ActionPredicate.On;
            }

            if (actionPredicates.Equals(Resources.String_ActionPredicateOff) == true)
            {
                return ActionPredicate.Off;
            }
            var actionPredicatesNames = ActionInfo.GetActionPredicates(actionType);
            if (actionPredicates.Equals(actionPredicatesNames.On, StringComparison.InvariantCultureIgnoreCase))
            {
                return ActionPredicate.On;
            }
            if (actionPredicates.Equals(actionPredicatesNames.Off, StringComparison.InvariantCultureIgnoreCase))
            {
                return ActionPredicate.Off;
            }
            if (actionPredicates.Equals(actionPredicatesNames.Toggle, StringComparison.InvariantCultureIgnoreCase))
            {
                return ActionPredicate.Toggle;
            }
            // The error message shows the rejected text together with the valid Off, On and Toggle
            // names for this action type.
            throw RestApiError.InvalidParameters.ToException(RestApiError.InvalidParameters.Format(Resources.Error_InvalidActionPredicatesParameter,
                new object[]
                {
                    actionPredicates,
                    actionPredicatesNames.Off,
                    actionPredicatesNames.On,
                    actionPredicatesNames.Toggle
                }));
        }
    }
}
