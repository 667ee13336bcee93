/*
 * Query parameters for a subquery: the entity type is stored again in EntityType, and the
 * projected column names are copied into a new list.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Criteria
{
    public class SubqueryParameters : QParams
    {
        public SubqueryParameters(System.Type entityType, params string[] projectColumns)
            : base(entityType)
        {
            this.EntityType = entityType;
            this.ProjectionColumns = new List<string>(projectColumns);
        }

        public Type EntityType { get; private set; }
        public List<string> ProjectionColumns { get; private set; }
    }
}
