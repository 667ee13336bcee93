/*
 * Defines expression items for messages and operators. MessageBase fixes its text at construction
 * and lets subclasses mark it as an error or a warning, with a message. ValueMessage also exposes
 * that same text as Value. OperatorEntry wraps a Token and orders entries by comparing their
 * tokens.
 */
namespace Utilities {
    public abstract class MessageBase :
        ExpressionItem
    {
        private string text;
        private string errorText;
        private bool isError;
        private bool isWarning;

        public MessageBase(string text)
        {
            Text = text;
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            private set
            {
                this.text = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.errorText;
            }
            protected set
            {
                this.errorText = value;
            }
        }

        public bool IsError
        {
            get
            {
                return this.isError;
            }
            protected set
            {
                this.isError = value;
            }
        }

        public bool IsWarning
        {
            get
            {
                return this.isWarning;
            }
            protected set
            {
                this.isWarning = value;
            }
        }

        /// <summary>
        /// SetError and SetWarning write the same ErrorText, so the later call's message wins;
        /// neither clears the other flag, so both flags can end up true.
        /// </summary>
        protected void SetError(string message)
        {
            ErrorText = message;
            IsError = true;
        }

        protected void SetWarning(string message)
        {
            ErrorText = message;
            IsWarning = true;
        }
    }

    public class ValueMessage : MessageBase
    {
        private string value;

        public ValueMessage(string text)
            : base(text)
        {
            // Value gets the same string as Text and cannot change afterwards.
            Value = text;
        }

        public string Value
        {
            get
            {
                return this.value;
            }

            private set
            {
                this.value = value;
            }
        }
    }

    public class OperatorEntry : ExpressionItem, System.IComparable<OperatorEntry>
    {
        private Token op;
        private bool isUnary;

        public OperatorEntry(Token token)
        {
            Operator = token;
            // A null token leaves IsUnary false; otherwise the flag is copied once, and later
            // changes to it do not touch the token.
            if (token != null)
            {
                IsUnary = token.IsUnary;
            }
        }

        public Token Operator
        {
            get
            {
                return this.op;
            }

            private set
            {
                this.op = value;
            }
        }

        public bool IsUnary
        {
            get
            {
                return this.isUnary;
            }
            set
            {
                this.isUnary = value;
            }
        }

        /// <summary>
        /// Ordering follows Token.CompareTo; a null Operator or a null other throws
        /// NullReferenceException.
        /// </summary>
        public virtual int CompareTo(OperatorEntry other)
        {
            return Operator.CompareTo(other.Operator);
        }
    }
}
