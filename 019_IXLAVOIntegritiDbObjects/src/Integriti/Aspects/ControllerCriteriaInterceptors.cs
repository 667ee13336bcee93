/*
 * Rewrites filter and sort criteria on any property whose name ends in
 * "ConnectionStatusWithTimeout" into a raw SQL subquery on controllerstate. The subquery yields 0
 * when the controller's last heartbeat is older than its timeout, and ConnectionStatus otherwise.
 * One subclass of the shared abstract interceptor handles MSSQL and one handles PostgreSQL. Each
 * overrides both transform methods and returns null for any property it does not match.
 */
using System;
using IXLAVO.ORM.Criteria;
using static IXLAVO.ORM.Engine.CriteriaTransformer;
using IXLAVO.Integriti.DbObjects;


namespace Integriti.Aspects
{
    #region DbObject


    /// <summary>
    /// Declares the filter and sort transform pair as abstract, so each database subclass must
    /// supply both.
    /// </summary>
    internal abstract class ControllerCriteriaInterceptor : IXLAVO.ORM.Criteria.ICriteriaInterceptor
    {
        public ControllerCriteriaInterceptor()
        {

        }
        public abstract FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression pe);

        public abstract SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement);
    }

    /// <summary>
    /// MSSQL implementation for controller object
    /// </summary>
    internal class MssqlConnectionStatusInterceptor : ControllerCriteriaInterceptor, IMssqlInterceptor
    {
        public override FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression pe)
        {
            // Filter on the connection status, treating a timed out heartbeat as disconnected
            if (pe.PropertyName.EndsWith("ConnectionStatusWithTimeout"))
            {
                // The subquery keeps the original operator and arguments, so only the left-hand
                // value changes. Heartbeat times earlier than 2010/1/1 are measured from that date
                // instead. With HeartbeatTimeoutMSecs of 30000 the limit is 30 seconds, so a
                // heartbeat 45 seconds old reports 0.
                return new PropertyExpression("^(select " +
                    " case when datediff(SECOND, case when LastHeartbeatTimeUtc < '2010/1/1' then '2010/1/1' else LastHeartbeatTimeUtc end, getutcdate()) > Controller.HeartbeatTimeoutMSecs/1000" +
                    " then 0 else ConnectionStatus end" +
                    " from controllerstate where ID = Controller.ID) ", pe.OperatorType, pe.Args);
            }

            // Any other property name falls through to null.
            return null;
        }

        public override SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {
            // Only PropertySort carries a property name to match, so any other sort element
            // returns null.
            var se = sortElement as PropertySort;
            if (se == null)
            {
                return null;
            }
            // Sort by the connection status, treating a timed out heartbeat as disconnected
            if (se.PropertyName.EndsWith("ConnectionStatusWithTimeout"))
            {
                 // Repeats the filter subquery text, and the two copies must be changed together.
                 // CastPropertySort is given the Controller type so that Controller.ID and
                 // Controller.HeartbeatTimeoutMSecs inside it can be resolved.
                 return new CastPropertySort(typeof(Controller),"^(select " +
                " case when datediff(SECOND, case when LastHeartbeatTimeUtc < '2010/1/1' then '2010/1/1' else LastHeartbeatTimeUtc end, getutcdate()) > Controller.HeartbeatTimeoutMSecs/1000" +
                " then 0 else ConnectionStatus end" +
                " from controllerstate where ID = Controller.ID) ", se.SortOrder);
            }
            return null;
        }
    }

    /// <summary>
    /// PostgreSQL implementation for controller object
    /// </summary>
    internal class PostgresqlConnectionStatusInterceptor : ControllerCriteriaInterceptor, IPostgresqlInterceptor
    {
        public override FilterExpression TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression pe)
        {
            // Filter on the connection status, treating a timed out heartbeat as disconnected
            if (pe.PropertyName.EndsWith("ConnectionStatusWithTimeout"))
            {
                // Filter and sort share GetPostgresqlQuery, so both always use the same
                // expression.
                return new PropertyExpression(GetPostgresqlQuery(), pe.OperatorType, pe.Args);
            }

            return null;
        }

        public override SortElement TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {

            var se = sortElement as PropertySort;
            if (se == null)
            {
                return null;
            }

            // Sort by the connection status, treating a timed out heartbeat as disconnected
            if (se.PropertyName.EndsWith("ConnectionStatusWithTimeout"))
            {
                return new CastPropertySort(typeof(Controller), GetPostgresqlQuery(), se.SortOrder);
            }

            return null;
        }

        /// <summary>
        /// PostgreSQL has no datediff, so elapsed whole seconds are rebuilt from the interval's
        /// parts as ((day*24+hour)*60+minute)*60+second. For example, 1 day 2 h 3 min 4 s gives
        /// (26*60+3)*60+4 = 93784.
        /// </summary>
        private string GetPostgresqlQuery()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("^(select ");
            sb.Append(" case when (");
            sb.Append(" case when ");
            sb.Append("LastHeartbeatTimeUtc < '2010/1/1'::timestamp then ");
            // This branch applies the same 2010/1/1 clamp as the MSSQL version, measuring from
            // that fixed date.
            sb.Append("((DATE_PART('day', NOW() at time zone 'utc' - '2010/1/1'::timestamp) * 24 + DATE_PART('hour', NOW() at time zone 'utc' - '2010/1/1'::timestamp)) * 60 + DATE_PART('minute', NOW() at time zone 'utc' - '2010/1/1'::timestamp)) * 60 + DATE_PART('second', NOW() at time zone 'utc' - '2010/1/1'::timestamp)");
            sb.Append(" else ");
            sb.Append("((DATE_PART('day', NOW() at time zone 'utc' - LastHeartbeatTimeUtc) * 24 + DATE_PART('hour', NOW() at time zone 'utc' - LastHeartbeatTimeUtc)) * 60 + DATE_PART('minute', NOW() at time zone 'utc' - LastHeartbeatTimeUtc)) * 60 + DATE_PART('second', NOW() at time zone 'utc' - LastHeartbeatTimeUtc)");
            sb.Append(" end) ");
            // Compares the elapsed seconds with the timeout converted from milliseconds to
            // seconds.
            sb.Append(" > Controller.HeartbeatTimeoutMSecs / 1000 then 0 else ConnectionStatus end ");
            sb.Append(" from controllerstate where ID = Controller.ID) ");

            return sb.ToString();
        }
    }

    #endregion

}
