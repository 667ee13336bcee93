/*
 * Turns a macro trigger expression string into an expression tree and then checks the operand
 * types of that tree. Parse builds a Lexer from the static operator table and two token factories:
 * entity tokens are resolved against Controller, and numbers and operators get their own token
 * types. It then marks unary minuses and builds the tree with Parser.TokensToExpression. Last, it
 * visits the tree as an IExpressionVisitor. The visit records type mismatches in Warnings rather
 * than throwing, so callers read Warnings after Parse returns. Only the most recent Parse call's
 * warnings are kept.
 */
using IXLAVO.Util.ExpressionParser;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A parser that can read expressions that trigger to validate which entity, categories or zones potentially need
    /// <para>Re-evaulating in response to the state of an entity changing</para>
    /// </summary>
    public class MacroExpressionParser : IExpressionVisitor
    {
        /// <summary>
        /// The collection of supported operators that should be recognised by the lexer
        /// </summary>
        private static OperatorDefinitionCollection m_operators = new OperatorDefinitionCollection(new OperatorDefinition[]
            {
                new MacroOperator(){Text= "!", Value= MacroExpressionOperator.Not, ResultType = MacroExpressionResultType.Boolean, IsUnary = true},
                new MacroOperator() { Text= "*", Value= MacroExpressionOperator.Multiply, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "/", Value= MacroExpressionOperator.Divide, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "+", Value= MacroExpressionOperator.Plus, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "-", Value= MacroExpressionOperator.Minus, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "<<", Value= MacroExpressionOperator.ShiftLeft, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= ">>", Value= MacroExpressionOperator.ShiftRight, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "&", Value= MacroExpressionOperator.BitwiseAnd, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "^", Value= MacroExpressionOperator.BitwiseXOr, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "|", Value= MacroExpressionOperator.BitwiseOr, ResultType = MacroExpressionResultType.Numeric},
                new MacroOperator() { Text= "<", Value= MacroExpressionOperator.LessThan, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "<=", Value= MacroExpressionOperator.LessOrEqual, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= ">", Value= MacroExpressionOperator.GreaterThan, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= ">=", Value= MacroExpressionOperator.GreaterOrEqual, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "==", Value= MacroExpressionOperator.Equal, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "!=", Value= MacroExpressionOperator.NotEqual, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "&&", Value= MacroExpressionOperator.And, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "||", Value= MacroExpressionOperator.Or, ResultType = MacroExpressionResultType.Boolean},
                new MacroOperator() { Text= "^^", Value= MacroExpressionOperator.XOr, ResultType = MacroExpressionResultType.Boolean},
            });

        /// <summary>
        /// Stays null when the parameterless constructor is used; entity tokens are then built with
        /// a null controller and fall back to controller ID and partition 0.
        /// </summary>
        private Controller m_controller;
        /// <summary>
        /// The controller the parser will look for entities on
        /// </summary>
        public Controller Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        /// <summary>
        /// Null until the first Parse call; each Parse assigns a fresh list.
        /// </summary>
        private List<MacroParserWarning> m_warnings;
        /// <summary>
        /// Any warnings about improper expression parsing detected
        /// </summary>
        public List<MacroParserWarning> Warnings
        {
            get { return m_warnings; }
            private set { m_warnings = value; }
        }

        public MacroExpressionParser(Controller controller)
        {
            Controller = controller;
        }

        public MacroExpressionParser()
        {
        }

        /// <summary>
        /// Parses the expression and returns a tree of operations that can be tested against
        /// </summary>
        public AbstractExpression Parse(string expression)
        {
            // A word made only of digits, e.g. "42", becomes a MacroNumericToken; any other word,
            // e.g. "@Z1" or "5a", becomes a MacroEntityToken. The operator factory's cast to
            // MacroOperator holds because every entry in m_operators is one.
            Lexer lexer = new Lexer(m_operators, (tokenText) => tokenText.All(ch => char.IsDigit(ch)) ? (ValueToken)new MacroNumericToken(tokenText) : new MacroEntityToken(Controller, tokenText), (opDef) => new MacroOperatorToken((MacroOperator)opDef));
            var exprRaw = lexer.Tokenize(expression);
            // Runs before the tree is built so that leading minuses already carry IsUnary when
            // operator tokens are compared.
            SetUnaryOperators(exprRaw);

            var exprOob = Parser.TokensToExpression(exprRaw);
            // Reset here so warnings from an earlier expression don't carry over.
            Warnings = new List<MacroParserWarning>();
            // The visit only collects warnings; the tree is returned unchanged.
            exprOob.Accept(this);
            return exprOob;
        }

        /// <summary>
        /// Recursively sets the unary minus operators so it can be distinguished from binary minuses
        /// </summary>
        private void SetUnaryOperators(List<Token> tokens)
        {
            // Handles one token level; a bracketed group is recursed into, so its first token is
            // judged with no previous token.
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i] is BracketedGroup)
                {
                    SetUnaryOperators(((BracketedGroup)tokens[i]).Tokens);
                    continue;
                }

                OperatorToken opToken = tokens[i] as OperatorToken;
                // Null at the start of a list, including the start of a bracketed group's inner
                // list.
                Token previous = i > 0 ? tokens[i - 1] : null;

                if (opToken != null && ((MacroOperator)opToken.Operator).Value == MacroExpressionOperator.Minus)
                {
                    // A minus is unary when it is first or follows another operator. In "2*-3" it
                    // follows "*"; in "a-3" or "(a)-3" it follows a value or group and stays
                    // binary.
                    if (previous == null || previous is OperatorToken)
                        opToken.IsUnary = true;
                }
            }
        }

        /// <summary>
        /// Linear search of the static table; returns null if no entry has that value.
        /// </summary>
        public static MacroOperator GetOperatorForValue(MacroExpressionOperator oper)
        {
            return m_operators.OfType<MacroOperator>().FirstOrDefault(v => v.Value == oper);
        }

        /// <summary>
        /// Leaves carry no operator, so there is nothing to check.
        /// </summary>
        object IExpressionVisitor.Visit(ValueExpression exprValue)
        {
            return exprValue;
        }

        /// <summary>
        /// A unary node is returned as-is and its operand is not visited, so binary operations
        /// under "!" or a unary minus are not type-checked.
        /// </summary>
        object IExpressionVisitor.Visit(UnaryOperatorExpression exprOperator)
        {
            return exprOperator;
        }

        object IExpressionVisitor.Visit(BinaryOperatorExpression exprOperator)
        {
            // Children are visited first so nested binary operations are checked depth-first;
            // their return values are ignored.
            exprOperator.Arg1.Accept(this);
            exprOperator.Arg2.Accept(this);

            // An operand's type comes from its root token: a value token's own type, or for a
            // nested operation its operator's ResultType, so "(a<3)" counts as Boolean. The casts
            // rely on every token implementing IMacroResultProvider, as all three token types made
            // in Parse do.
            MacroExpressionResultType arg1Type = ((IMacroResultProvider)exprOperator.Arg1.Token).ResultType;
            MacroExpressionResultType arg2Type = ((IMacroResultProvider)exprOperator.Arg2.Token).ResultType;
            MacroOperator oper = (MacroOperator)exprOperator.OperatorToken.Operator;

            switch (oper.Value)
            {
                // Arithmetic, bitwise and ordering operators expect numeric operands; "Z1+1" warns
                // because a plain entity reference is Boolean, while "@Z1+1" does not.
                case MacroExpressionOperator.Multiply:
                case MacroExpressionOperator.Divide:
                case MacroExpressionOperator.Plus:
                case MacroExpressionOperator.Minus:
                case MacroExpressionOperator.ShiftLeft:
                case MacroExpressionOperator.ShiftRight:
                case MacroExpressionOperator.BitwiseAnd:
                case MacroExpressionOperator.BitwiseXOr:
                case MacroExpressionOperator.BitwiseOr:
                case MacroExpressionOperator.LessThan:
                case MacroExpressionOperator.LessOrEqual:
                case MacroExpressionOperator.GreaterThan:
                case MacroExpressionOperator.GreaterOrEqual:
                    if (arg1Type == MacroExpressionResultType.Boolean || arg2Type == MacroExpressionResultType.Boolean)
                        Warnings.Add(new MacroParserWarning(TS.TranslateFS("The Operator {0} should only be used with entities or numeric values", oper.Value)));
                    break;
                // Only Equal requires matching types; NotEqual matches no case here and never
                // warns.
                case MacroExpressionOperator.Equal:
                    if (arg1Type != arg2Type)
                        Warnings.Add(new MacroParserWarning(TS.TranslateFS("The Operator {0} should only be used with values of the same type", oper.Value)));
                    break;
                // Logical operators expect Boolean operands; "@Z1 && 1" warns because both sides
                // are numeric.
                case MacroExpressionOperator.And:
                case MacroExpressionOperator.Or:
                case MacroExpressionOperator.XOr:
                    if (arg1Type == MacroExpressionResultType.Numeric || arg2Type == MacroExpressionResultType.Numeric)
                        Warnings.Add(new MacroParserWarning(TS.TranslateFS("The Operator {0} should only be used with values that are either true or false", oper.Value)));
                    break;
            }

            return exprOperator;
        }
    }
}
