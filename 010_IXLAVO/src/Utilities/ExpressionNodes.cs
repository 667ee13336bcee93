/*
 * Models a parsed expression as a tree whose leaves wrap MessageBase values and whose inner nodes
 * carry an OperatorEntry with one or two operand nodes. Each node exposes its token through Token
 * and passes itself to an IValueEncoder through Accept, where the static type of this picks the
 * matching Evaluate overload. Flatten walks the tree depth-first, emitting children before their
 * operator, which turns the tree into postfix token order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Utilities
{
    public abstract class ExpressionNode
    {
        public abstract ExpressionItem Token
        {
            get;
        }

        public abstract Object Accept(IValueEncoder visitor);

        protected ExpressionNode()
        {
        }

        /// <summary>
        /// Example: a binary node for + with Arg1 = a and Arg2 = b yields [a, b, +]. Recursion
        /// depth equals tree depth, and a null node or child throws NullReferenceException when its
        /// Token is read.
        /// </summary>
        public static List<ExpressionItem> Flatten(ExpressionNode node)
        {
            var result = new List<ExpressionItem>();
            AddTokens(node, result);
            return result;
        }

        private static void AddTokens(ExpressionNode node, List<ExpressionItem> result)
        {
            // Only operator nodes have children; value nodes fall straight through to add their
            // own token.
            var operatorNode = node as OperatorNode;
            if (operatorNode != null)
            {
                foreach (var child in operatorNode.Children)
                {
                    AddTokens(child, result);
                }
            }

            result.Add(node.Token);
        }
    }

    public class ValueNode : ExpressionNode
    {
        private readonly MessageBase _Token;
        public ValueNode(MessageBase value)
        {
            _Token = value;
        }

        public override ExpressionItem Token
        {
            get
            {
                return ValueToken;
            }
        }

        public MessageBase ValueToken
        {
            get
            {
                return _Token;
            }
        }

        /// <summary>
        /// Overload resolution on the static type ValueNode selects the visitor's matching
        /// overload; each concrete node repeats this so every node type reaches its own overload.
        /// </summary>
        public override Object Accept(IValueEncoder visitor)
        {
            return visitor.Evaluate(this);
        }
    }

    public abstract class OperatorNode : ExpressionNode
    {
        private readonly OperatorEntry _operator;

        public abstract IEnumerable<ExpressionNode> Children
        {
            get;
        }

        public OperatorNode(OperatorEntry o)
        {
            _operator = o;
        }

        public override ExpressionItem Token
        {
            get
            {
                return OperatorToken;
            }
        }

        public OperatorEntry OperatorToken
        {
            get
            {
                return _operator;
            }
        }
    }

    public class BinaryOperatorNode : OperatorNode
    {
        private ExpressionNode _Arg1;
        private ExpressionNode _Arg2;
        /// <summary>
        /// Operands arrive second-first: arg2 precedes arg1 in the parameter list, so callers must
        /// pass the second operand before the first.
        /// </summary>
        public BinaryOperatorNode(OperatorEntry o, ExpressionNode arg2, ExpressionNode arg1) : base(o)
        {
            Arg1 = arg1;
            Arg2 = arg2;
        }
        public ExpressionNode Arg1
        {
            get
            {
                return _Arg1;
            }
            set
            {
                _Arg1 = value;
            }
        }
        public ExpressionNode Arg2
        {
            get
            {
                return _Arg2;
            }
            set
            {
                _Arg2 = value;
            }
        }

        /// <summary>
        /// Arg1 before Arg2 fixes the order in which Flatten emits operands; a new array is built
        /// on every read.
        /// </summary>
        public override IEnumerable<ExpressionNode> Children
        {
            get
            {
                return new ExpressionNode[] { Arg1, Arg2 };
            }
        }

        public override Object Accept(IValueEncoder visitor)
        {
            return visitor.Evaluate(this);
        }
    }

    public class UnaryOperatorNode : OperatorNode
    {
        private ExpressionNode _Arg;
        public UnaryOperatorNode(OperatorEntry o, ExpressionNode arg) : base(o)
        {
            Arg = arg;
        }
        /// <summary>
        /// The setter lets the tree be rewritten after construction; Children and Flatten read the
        /// current value.
        /// </summary>
        public ExpressionNode Arg
        {
            get
            {
                return _Arg;
            }
            set
            {
                _Arg = value;
            }
        }

        public override IEnumerable<ExpressionNode> Children
        {
            get
            {
                return new ExpressionNode[] { Arg };
            }
        }

        public override Object Accept(IValueEncoder visitor)
        {
            return visitor.Evaluate(this);
        }
    }
}
