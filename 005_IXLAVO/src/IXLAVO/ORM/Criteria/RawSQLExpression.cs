/*
 * Filter node that carries a literal SQL fragment and optional QueryParameters. Accept hands it to
 * the visitor's raw-SQL method. HasValue is false while RawSQL is null or empty, as it is after
 * the parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Criteria
{
    public class RawSQLExpression : FilterExpression
    {
        public string RawSQL { get; set; }
        public List<IXLAVO.ORM.Query.QueryParameter> QueryParameters { get; set; }

        public RawSQLExpression(string sql) 
        {
            this.RawSQL = sql;
        }

        public RawSQLExpression()
        {

        }

        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitRawSQLExpression(this);
        }

        public override bool HasValue()
        {
            return !String.IsNullOrEmpty(this.RawSQL);
        }
    }
}
