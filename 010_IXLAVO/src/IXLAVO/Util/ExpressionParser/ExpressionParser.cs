/*
 * Turns a token list into an expression tree. ShuntingYardToPostfix reorders operators into
 * postfix form and flattens bracketed groups, and TokensToExpression rebuilds the tree with an
 * operand stack. OperatorDefinitionCollection supplies the operator set: it keeps insertion order
 * for GetIndexSpan, a copy sorted by text length for enumeration, and the leading characters that
 * end an operand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace IXLAVO.Util.ExpressionParser
{
    public class OperatorDefinitionCollection : IEnumerable<OperatorDefinition>
    {
        List<OperatorDefinition> sortedDefinitions;
        List<OperatorDefinition> operators = new List<OperatorDefinition>();
        HashSet<char> operandTerminators = new HashSet<char>();
        /// <summary>
        /// Makes UpdateSorted rebuild the length-sorted copy after Add.
        /// </summary>
        bool dirtySorted = true;

        public static readonly OperatorDefinitionCollection Default = new OperatorDefinitionCollection(new[] {
            new OperatorDefinition() { Text = ")", OperandTerminator = true },
            new OperatorDefinition() { Text = "(", OperandTerminator = true },
            new OperatorDefinition() { Text = "%", OperandTerminator = true },
            new OperatorDefinition() { Text = "$", OperandTerminator = true }
        });

        public OperatorDefinitionCollection(IEnumerable<OperatorDefinition> definitions)
        {
            AddRange(definitions);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<OperatorDefinition> GetEnumerator()
        {
            UpdateSorted();
            return sortedDefinitions.GetEnumerator();
        }

        /// <summary>
        /// OrderByDescending is stable, so operators of equal text length keep their insertion
        /// order, and "**" would enumerate before "*".
        /// </summary>
        void UpdateSorted()
        {
            if (dirtySorted)
                sortedDefinitions = new List<OperatorDefinition>(operators.OrderByDescending((op) => op.Text.Length));
        }

        public void AddRange(IEnumerable<OperatorDefinition> definitions)
        {
            foreach (var def in definitions)
                Add(def);
        }

        public void Add(OperatorDefinition def)
        {
            dirtySorted = true;
            // Ties the definition to the collection it was last added to.
            def.owner = this;
            operators.Add(def);

            // Only the first character of the text is recorded as a terminator.
            if (def.OperandTerminator)
                operandTerminators.Add(def.Text[0]);
        }

        /// <summary>
        /// Returns the difference of the two texts' insertion positions, using the first match for
        /// each, with a missing text counting as -1. In Default, (")", "%") gives 0 - 2 = -2.
        /// </summary>
        internal int GetIndexSpan(string otext1, string otext2)
        {
            return operators.FindIndex((op) => op.Text.Equals(otext1))
                - operators.FindIndex((op) => op.Text.Equals(otext2));
        }

        internal bool IsOperandTerminator(char c)
        {
            return operandTerminators.Contains(c);
        }
    }

    public class ParseException : Exception
    {
        public ParseException()
            : base()
        {
        }
        public ParseException(string message)
            : base(message)
        {
        }
        public ParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public ParseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
    public class Parser
    {
        public static AbstractExpression TokensToExpression(List<Token> tokens)
        {
            var postfix = ShuntingYardToPostfix(tokens);
            var stack = new Stack<AbstractExpression>();

            foreach (Token t in postfix)
            {
                switch (t)
                {
                    case ValueToken val:
                        stack.Push(new ValueExpression(val));
                        break;
                    case OperatorToken op:
                        // C# evaluates arguments left to right, so the binary expression receives
                        // the top of the stack (the later operand) first. Too few operands make
                        // Pop throw InvalidOperationException.
                        if (op.IsUnary)
                            stack.Push(new UnaryOperatorExpression(op, stack.Pop()));
                        else
                            stack.Push(new BinaryOperatorExpression(op, stack.Pop(), stack.Pop()));
                        break;
                }
            }

            // Leftover operands, such as two adjacent values, raise ParseException. An empty token
            // list leaves the stack empty, and the Pop below throws InvalidOperationException.
            if (stack.Count > 1)
                throw new ParseException("invalid expression");

            return stack.Pop();
        }

        public static List<Token> ShuntingYardToPostfix(List<Token> tokens)
        {
            var postfix = new List<Token>();
            var stack = new Stack<OperatorToken>();

            foreach (var t in tokens)
            {
                switch (t)
                {
                    case BracketedGroup bracketed:
                        // A bracketed group is converted on its own and spliced in whole, so it
                        // acts as one operand.
                        postfix.AddRange(ShuntingYardToPostfix(bracketed.Tokens));
                        break;
                    case ValueToken _:
                        postfix.Add(t);
                        break;
                    case OperatorToken op:
                        // Stacked operators that compare lower than the incoming one are emitted
                        // first. One that compares equal stays, so a run of equal-ranked operators
                        // groups from the right.
                        while (stack.Count > 0 && stack.Peek().CompareTo(op) < 0)
                            postfix.Add(stack.Pop());
                        stack.Push(op);
                        break;
                }
            }

            while (stack.Count > 0)
                postfix.Add(stack.Pop());

            return postfix;
        }
    }
}
