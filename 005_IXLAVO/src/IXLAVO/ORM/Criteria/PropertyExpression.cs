/*
 * Compares one named property against zero, one or two argument values using an OperatorType; it
 * is the leaf node of the filter tree. The constructors turn the arguments into a
 * ParameterCollection and then check the count against the operator's arity, throwing
 * InvalidFilterException on a mismatch. Args2 stands in for Args during XML serialization. A
 * per-instance list of interceptor names lets a criteria interceptor mark the expression as
 * handled so that it is not applied twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Util;

namespace IXLAVO.ORM.Criteria
{
    [Serializable]
    public class PropertyExpression : FilterExpression
    {
        /// <summary>
        /// Holds the short type names of interceptors already applied, so matching is by class name
        /// alone, not by instance or namespace.
        /// </summary>
        private List<string> m_processedInterceptors = new List<string>();

        public PropertyExpression()
        {
            // Starts with an empty collection, so an instance that XmlSerializer creates already
            // has an Args for the Args2 setter to pass along.
            Args = new ParameterCollection();
        }

        public PropertyExpression(String property, OperatorType opType, String arg)
            : this(property, opType, new object[] { arg })
        {
        }

        /// <summary>
        /// The cast selects the IEnumerable overload; the string overload above reaches this one by
        /// wrapping its single argument in an array.
        /// </summary>
        public PropertyExpression(String property, OperatorType opType, params object[] args)
            : this(property, opType, (IEnumerable)args)
        {
        }

        public PropertyExpression(string property, OperatorType opType, IEnumerable args)
        {
            PropertyName = property;
            OperatorType = opType;
            // Arity is checked after the conversion, against the count of the collection that is
            // actually stored.
            Args = TransformArguments(args);

            ValidateArguments(opType, Args.Count);
        }

        /// <summary>
        /// Must match the Name of the property in the ClassDefinition.
        /// </summary>
        public String PropertyName { get; set; }

        /// <summary>
        /// The comparison operator to apply.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        /// <summary>
        /// The collection of parameter values to compare against.
        /// </summary>
        /// <remarks>
        /// Note that when serialized, this collection needs to be converted to
        /// and from an XmlParameterCollection in the getter and setter.
        /// </remarks>
        [XmlIgnore]
        public ParameterCollection Args { get; set; }

        [XmlArray("Args")]
        public XmlParameterCollection Args2
        {
            // Each read builds a fresh XmlParameterCollection around Args. The setter does not
            // assign Args; it passes the current Args to Wrap on the incoming value.
            get { return new XmlParameterCollection().Wrap(Args); }
            set { value.Wrap(Args); }
        }

        public override Object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitPropertyExpression(this);
        }

        public override string ToString()
        {
            // Lists at most three arguments and appends ,... when there are more, so five
            // arguments print as Name op a,b,c,... where op is the operator's enum description.
            return String.Format("{0} {1} {2}", PropertyName, IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(this.OperatorType), Args != null ? String.Join(",", Args.OfType<object>().Take(3)) + ((Args.Count > 3) ? ",..."  : ""): "");
        }

        /// <summary>
        /// Unary operators have a value without arguments. Every other operator needs at least one
        /// argument, and the exact count is left to ValidateArguments.
        /// </summary>
        public override bool HasValue()
        {
            if (String.IsNullOrEmpty(PropertyName))
            {
                return false;
            }
            else if (IsUnaryOperator(OperatorType))
            {
                return true;
            }
            else
            {
                return Args != null && Args.Count > 0;
            }
        }

        #region Static members

        private static ParameterCollection TransformArguments(IEnumerable arguments)
        {
            // An existing ParameterCollection is kept as the same instance, so later edits through
            // either reference are seen by both.
            if (arguments is ParameterCollection)
            {
                return arguments as ParameterCollection;
            }
            else
            {
                return new ParameterCollection(arguments);
            }
        }

        /// <summary>
        /// Operators that belong to none of the three groups pass without a count check.
        /// </summary>
        private static void ValidateArguments(OperatorType opType, int argCount)
        {
            if (IsUnaryOperator(opType) && argCount != 0)
            {
                throw new InvalidFilterException(String.Format("The operator '{0}' cannot have any arguments", opType));
            }
            if (IsBinaryOperator(opType) && argCount != 1)
            {
                throw new InvalidFilterException(String.Format("The operator '{0}' must have exactly 1 argument", opType));
            }
            // Between with a single argument, for example, throws here.
            if (IsTernaryOperator(opType) && argCount != 2)
            {
                throw new InvalidFilterException(String.Format("The operator '{0}' must have exactly 2 arguments", opType));
            }
        }

        /// <summary>
        /// Checks if the specified operatorType is a unary operator
        /// </summary>
        /// <param name="operatorType">the operator type.</param>
        /// <returns></returns>
        static public bool IsUnaryOperator(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.IsNull:
                case OperatorType.IsNotNull:
                // Today takes no arguments, like the null checks.
                case OperatorType.Today:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks if the specified operatorType is a binary operator
        /// </summary>
        /// <param name="operatorType">the operator type.</param>
        /// <returns></returns>
        static public bool IsBinaryOperator(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.Equals:
                case OperatorType.DoesNotEqual:
                case OperatorType.Greater:
                case OperatorType.GreaterOrEqual:
                case OperatorType.Less:
                case OperatorType.LessOrEqual:
                case OperatorType.Like:
                case OperatorType.NotLike:
                case OperatorType.EqualIgnoreCase:
                // Each relative-time operator takes one argument.
                case OperatorType.RecentTime:
                case OperatorType.PreviousTime:
                case OperatorType.SubsequentTime:
                case OperatorType.StringContains:
                case OperatorType.StringDoesNotContain:
                case OperatorType.StartsWith:
                case OperatorType.NotStartsWith:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks if the specified operatorType is a ternary operator
        /// </summary>
        /// <param name="operatorType">the operator type.</param>
        /// <returns></returns>
        static public bool IsTernaryOperator(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.Between:
                case OperatorType.NotBetween:
                    return true;
                default:
                    break;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns false once InterceptionComplete has been called for an interceptor of the same
        /// class name, so calling that after applying an interceptor makes a later pass skip it.
        /// </summary>
        public bool InterceptPermitted(ICriteriaInterceptor interceptor)
        {
            return !m_processedInterceptors.Contains(interceptor.GetType().Name);
        }

        public void InterceptionComplete(ICriteriaInterceptor interceptor)
        {
            // Repeated calls add the name again, which does not change what InterceptPermitted
            // returns.
            m_processedInterceptors.Add(interceptor.GetType().Name);
        }
    }
}
