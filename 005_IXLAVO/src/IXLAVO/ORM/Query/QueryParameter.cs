using System;
using System.Data;

namespace IXLAVO.ORM.Query
{
    /// <summary>
    /// A parameter to a SQLExpression.
    /// </summary>
    public class QueryParameter
    {
        /// <summary>
        /// All fields are readonly: a parameter's name, type and value are fixed at construction.
        /// </summary>
        private readonly String m_ParameterName;
        private readonly DbType m_DbType;
        private readonly Object m_Value;

        /// <summary>
        /// Creates a query paratmer with the specified value.
        /// </summary>
        /// <param name="paramName">The query parameter name.</param>
        /// <param name="dbType">The SQL DbType of the parameter.</param>
        /// <param name="value">The query parameter value.</param>
        public QueryParameter(String paramName, DbType dbType, Object value)
        {
            m_ParameterName = paramName;
            m_DbType = dbType;
            m_Value = value;
        }

        /// <summary>
        /// Gets a parameter name.
        /// </summary>
        public String ParameterName
        {
            get { return m_ParameterName; }
        }

        /// <summary>
        /// Gets the SQL DbType.
        /// </summary>
        public DbType DbType
        {
            get { return m_DbType; }
        }

        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        public Object Value
        {
            get { return m_Value; }
        }
    }
}
