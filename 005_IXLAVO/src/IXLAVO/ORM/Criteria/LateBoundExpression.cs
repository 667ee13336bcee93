using IXLAVO.Util;
using System;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// An expression that is used to defer yet-to-be determined expressions, generally bounding the expression based
    /// upon user interaction.
    /// 
    /// For example, a LateBoundExpression with an underlying property expression can be used to pre-define that a filter
    /// contains a date range. 
    /// </summary>
    public class LateBoundExpression : FilterExpression
    {
        public LateBoundExpression(FilterExpression encapsulated, Type uiType, Type entityType) : this()
        {
            DefaultExpression = encapsulated;
            // Both types are converted to SerializableType so the expression can be written out as
            // XML.
            UIType = (SerializableType)uiType;
            EntityType = (SerializableType)entityType;            
        }

        public LateBoundExpression()
        {
        }

        /// <summary>
        /// The pre-defined expression
        /// </summary>
        public FilterExpression DefaultExpression
        {
            get;            
            set;
        }

        /// <summary>
        /// The user-supplied bounded expression. This takes precedence over the 
        /// default expression.
        /// </summary>
        public FilterExpression OverriddenExpression
        {
            get;
            set;
        }

        /// <summary>
        /// The system type in which the interface element is asking for
        /// the most limiting property name, type entity name, etc.
        /// </summary>
        public SerializableType UIType
        {
            get;
            set;
        }

        /// <summary>
        /// The most accurate, defined entity type (in the presence of an inheritance chain)
        /// </summary>
        public SerializableType EntityType
        {
            get;
            set;
        }

        /// <summary>
        /// UI hint for what to ask an interactive user for the parameter value
        /// </summary>
        public string PromptText
        { 
            get;
            set;
        }

        /// <summary>
        /// True when either expression has a value, even if the override is set but empty.
        /// </summary>
        public override bool HasValue()
        {            
            return (DefaultExpression != null && DefaultExpression.HasValue()) ||
                (OverriddenExpression != null && OverriddenExpression.HasValue());
        }

        /// <summary>
        /// Retrieves the overridden expression if it exists and has a value, 
        /// otherwise returns the defualt expression
        /// </summary>
        /// <returns></returns>
        public FilterExpression GetEffectiveExpression()
        {
            if (OverriddenExpression != null && OverriddenExpression.HasValue())
                return OverriddenExpression;

            return DefaultExpression;
        }

        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitLateBoundExpression(this);
        }
    }
}
