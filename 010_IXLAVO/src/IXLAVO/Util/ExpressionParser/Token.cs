/*
 * Defines the tokens the parser consumes: values that carry text plus optional error or warning
 * state, operators that wrap a definition and are ordered by it, and bracketed groups that hold
 * nested token lists.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.Util.ExpressionParser
{
    public abstract class Token
    {
        protected Token() {}
    }

    public class BracketedGroup : Token
    {
        public BracketedGroup() => Tokens = new List<Token>();

        /// <summary>
        /// Uses the given list itself, so later changes to that list show in the group.
        /// </summary>
        internal BracketedGroup(List<Token> tokens) => Tokens = tokens;

        public List<Token> Tokens { get; set; }
    }

    public abstract class ValueToken : Token
    {
        public ValueToken(string text) => Text = text;

        public string Text { get; private set; }

        public string ErrorText { get; protected set; }
        public bool IsError { get; protected set; }
        public bool IsWarning { get; protected set; }

        /// <summary>
        /// SetError and SetWarning share ErrorText, so a later call replaces the message, and both
        /// flags may end up set.
        /// </summary>
        protected void SetError(string errorText)
        {
            ErrorText = errorText;
            IsError = true;
        }

        protected void SetWarning(string errorText)
        {
            ErrorText = errorText;
            IsWarning = true;
        }
    }

    public class StringValueToken : ValueToken
    {
        public StringValueToken(string text)
            : base(text)
        {
            Value = text;
        }

        public string Value { get; private set; }
    }

    public class OperatorToken : Token, IComparable<OperatorToken>
    {
        public OperatorToken(OperatorDefinition opDef)
        {
            Operator = opDef;
            // A null definition leaves IsUnary false, and CompareTo then throws
            // NullReferenceException.
            if (opDef != null)
                IsUnary = opDef.IsUnary;
        }

        public OperatorDefinition Operator { get; private set; }

        public bool IsUnary { get; set; }

        public virtual int CompareTo(OperatorToken other)
        {
            return Operator.CompareTo(other.Operator);
        }
    }
}
