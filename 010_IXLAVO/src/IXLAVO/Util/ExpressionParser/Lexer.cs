using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Util.ExpressionParser
{
    /// <summary>
    /// Lexical analyer. Converts a string to a list of tokens.
    /// </summary>
    public class Lexer
    {
        OperatorDefinitionCollection operatorDefinitions;
        Func<string, ValueToken> valueTokenFactory;
        Func<OperatorDefinition, OperatorToken> operatorTokenFactory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operatorDefinition">A collection defining what operators are accepted</param>
        /// <param name="valueFactory">Callback function to create value tokens</param>
        /// <param name="operatorFactory">Callback function to create operator tokens</param>
        public Lexer(
            OperatorDefinitionCollection operatorDefinition,
            Func<string, ValueToken> valueFactory,
            Func<OperatorDefinition, OperatorToken> operatorFactory
            )
        {
            operatorDefinitions = operatorDefinition;
            valueTokenFactory = valueFactory;
            operatorTokenFactory = operatorFactory;
        }

        /// <summary>
        /// Constructor using the default OperatorDefinitionCollection 
        /// and tokenise into StringValueToken and OperatorToken tokens.
        /// </summary>
        public Lexer()
            : this(OperatorDefinitionCollection.Default,
                new Func<string, ValueToken>(x => new StringValueToken(x)),
                new Func<OperatorDefinition, OperatorToken>(x => new OperatorToken(x)))
        {
        }

        /// <summary>
        /// Tokenize a string into StringValueTokens and OperatorTokens using default operators
        /// </summary>
        /// <param name="str">Input string to tokenize</param>
        /// <returns>List of tokenized elements</returns>
        public static List<Token> TokenizeDefault(string str)
        {
            var lexer = new Lexer();
            return lexer.Tokenize(str);
        }

        /// <summary>
        /// Tokenize an input string
        /// </summary>
        /// <param name="str">Input string to tokenize</param>
        /// <returns>List of tokenized elements</returns>
        public List<Token> Tokenize(string str)
        {
            return _Tokenize(str, 0, str.Length);
        }

        List<Token> _Tokenize(string input, int begin, int end)
        {
            List<Token> retList = new List<Token>();

            // Whitespace is skipped; each other char begins a group, an operator or a value.
            for (int ptrInput = begin; ptrInput < end; ptrInput++)
            {
                if (!Char.IsWhiteSpace(input[ptrInput]))
                {
                    int tokenLength;

                    // Is current char the start of a group, signified by a starting bracket?
                    if (input[ptrInput].Equals('('))
                    {
                        // Find corresponding close bracket. If *not* found, throw exception
                        var endBracketPos = FindBracket(input, ptrInput + 1, end);
                        // FindBracket returns -1 when nothing matches, which is always less than
                        // ptrInput.
                        if (endBracketPos < ptrInput)
                        {
                            throw new ParseException("Could not find closing bracket");
                        }

                        // Group is all tokens between ( and ), recursively call _Tokenize()
                        retList.Add(new BracketedGroup(_Tokenize(input, ptrInput + 1, endBracketPos)));

                        // Move ptrInput to end bracket so that loop can continue
                        ptrInput = endBracketPos;
                    }
                    else
                    {
                        // A closing bracket here has no opening one
                        if (input[ptrInput].Equals(')'))
                        {
                            throw new ParseException("Found closing bracket without an opening one");
                        }

                        // Is this an operator?
                        OperatorToken opToken;
                        if (IsOperator(input, ptrInput, end, out opToken, out tokenLength))
                        {
                            retList.Add(opToken);
                        }
                        else
                        {
                            // Is this a stringValue value?
                            ValueToken test;
                            if (IsValue(input, ptrInput, end, out test, out tokenLength))
                            {
                                retList.Add(test);
                            }
                        }

                        // Move input pointer past the current token
                        if (tokenLength > 0)
                        {
                            // Minus one because the loop's own increment takes the last step; e.g.
                            // a 3-char value at 5 moves on to 8.
                            ptrInput += tokenLength - 1;
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Operators are tried in collection order and the first match wins, so for a longer
        /// operator to win over a shorter one with the same start it must come first.
        /// </summary>
        bool IsOperator(string input, int begin, int end, out OperatorToken foundToken, out int tokenLength)
        {
            foreach (var op in operatorDefinitions)
            {
                string opText = op.Text;

                // Given begin, is there a match for this operator?
                if (begin == input.IndexOf(opText, begin, Math.Min(opText.Length, (end - begin)), StringComparison.CurrentCultureIgnoreCase))
                {
                    foundToken = operatorTokenFactory(op);
                    tokenLength = opText.Length;
                    return true;
                }
            }

            foundToken = null;
            tokenLength = -1;
            return false;
        }

        bool IsValue(string input, int begin, int end, out ValueToken foundToken, out int tokenLength)
        {
            tokenLength = 0;
            foundToken = null;

            // Move forward through the input until we reach the end of string or "hit" an operator (stop at white space)
            for (int ptr = begin; ptr < end; ptr++)
            {
                if (Char.IsWhiteSpace(input[ptr]))
                    break;

                // A value ends at whitespace or at a char the collection marks as an operand
                // terminator, so "12+3" gives "12", "+", "3".
                if (operatorDefinitions.IsOperandTerminator(input[ptr]))
                    break;

                tokenLength++;
            }

            if (tokenLength > 0)
            {
                foundToken = valueTokenFactory(input.Substring(begin, tokenLength));
            }

            // return true if a stringValue was found
            return (tokenLength > 0);
        }

        /// <summary>
        /// Scans from just past an opening bracket and returns the index of its matching ')',
        /// counting nested pairs; e.g. in "(a(b)c)" from 1 it returns 6.
        /// </summary>
        static int FindBracket(string input, int begin, int end)
        {
            int bracketLevel = 0;
            for (int ptrInput = begin; ptrInput < end; ptrInput++)
            {
                if (input[ptrInput].Equals('('))
                {
                    bracketLevel++;
                }
                if (input[ptrInput].Equals(')'))
                {
                    if (bracketLevel == 0)
                    {
                        return ptrInput;
                    }
                    --bracketLevel;
                }
            }

            return -1;
        }
    }
}
