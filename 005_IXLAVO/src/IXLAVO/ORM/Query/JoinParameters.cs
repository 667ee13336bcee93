/*
 * Holds the settings of one join in a select query: the join type, the table joined to, the ON
 * filter expression and an optional alias. All four values are set only in the constructors and
 * exposed through properties with private setters, so an instance does not change after it is
 * created. SelectQuery keeps a list of these in its Joins property.
 */
using System;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Query
{
    public class JoinParameters
    {
        JoinType            m_JoinType;
        String              m_TableTo;
        String              m_Alias;
        FilterExpression    m_OnExpression;

        /// <summary>
        /// The alias is null when this overload is used.
        /// </summary>
        public JoinParameters(JoinType joinType,
                                String toTable,
                                FilterExpression onExpression)
            : this(joinType, toTable, onExpression, null)
        {
        }

        public JoinParameters(JoinType joinType,
                                String toTable,
                                FilterExpression onExpression,
                                string alias)
        {
            // No argument is checked here; a null table or ON expression is stored as given.
            JoinType = joinType;
            TableTo = toTable;
            OnExpression = onExpression;
            Alias = alias;
        }

        public JoinType JoinType
        {
            get
            {
                return m_JoinType;
            }
            private set
            {
                m_JoinType = value;
            }
        }

        public String TableTo
        {
            get
            {
                return m_TableTo;
            }
            private set
            {
                m_TableTo = value;
            }
        }

        public String Alias
        {
            get
            {
                return m_Alias;
            }
            private set
            {
                m_Alias = value;
            }
        }

        public FilterExpression OnExpression
        {
            get
            {
                return m_OnExpression;
            }
            private set
            {
                m_OnExpression = value;
            }
        }
    }
}
