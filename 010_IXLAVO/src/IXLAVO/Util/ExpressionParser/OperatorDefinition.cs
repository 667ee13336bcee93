using System;

namespace IXLAVO.Util.ExpressionParser
{
    /// <summary>
    /// Definition of an operator
    /// </summary>
    public class OperatorDefinition : IComparable<OperatorDefinition>
    {
        internal OperatorDefinitionCollection owner;
        private string nodeText;
        private bool isOperandTerminator;
        private bool isUnaryOperator;

        /// <summary>
        /// Constructor
        /// </summary>
        public OperatorDefinition()
        {
        }

        /// <summary>
        /// The code to look for in an expression
        /// </summary>
        public string Text
        {
            get { return nodeText; }
            set { nodeText = value; }
        }

        public bool OperandTerminator
        {
            get { return isOperandTerminator; }
            set { isOperandTerminator = value; }
        }

        /// <summary>
        /// Is this a unary operator?
        /// </summary>
        public bool IsUnary
        {
            get { return isUnaryOperator; }
            set { isUnaryOperator = value; }
        }

        /// <summary>
        /// Implements CompareTo for OperatorDefinition
        /// </summary>
        public int CompareTo(OperatorDefinition other)
        {
            // Ordering is delegated to the owning collection, so owner must be set before
            // comparing.
            return owner.GetIndexSpan(Text, other.Text);
        }
    }
}
