using IXLAVO.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System;

namespace IXLAVO.Util.FormatString
{
    /// <summary>
    /// Fills a template from the properties of a source object; all token values are resolved once
    /// in the constructor, so later changes to the source object are not reflected by GetValue.
    /// </summary>
    public class FormatStringConverter
    {
        private string _toFormat;
        private object _sourceObj;
        private List<FormatToken> _tokens;

        public FormatStringConverter(object toFormat, string formatString)
            : this(toFormat, formatString, TS.GetCurrentTranslationLanguage().Name) { }

        private Dictionary<string, string> _tokenValues = new Dictionary<string, string>();

        public FormatStringConverter(object toFormat, string formatString, string langCode)
        {
            var tfs = new TranslatableFormatStrings();
            tfs.Deserialise(formatString);
            // The template variant is picked before tokens are parsed, so each language variant
            // may name different properties.
            _toFormat = tfs.GetLanguageString(langCode);
            _sourceObj = toFormat;
            Tokens = new List<FormatToken>();
            GetTokens();
            ReplaceTokens();
        }

        /// <summary>
        /// Matches a bare {Name} or {Name|...}; because (.*) is greedy, a Name| token can run to
        /// the last } in the text.
        /// </summary>
        private static Regex _regexTokens = new Regex("{(\\w+|\\w+\\|(.*))}", RegexOptions.Compiled);
        /// <summary>
        /// Runs against text with the braces already stripped, so this pass relies on the
        /// lookbehind and lookahead only where braces remain.
        /// </summary>
        private static Regex _regexFormattedTokens = new Regex("({|(?<={))(\\w+\\|(.*?))(?=})", RegexOptions.Compiled);
        /// <summary>
        /// Takes everything from the first bar up to the next brace as the default, bar included;
        /// the token constructor trims the bar afterwards.
        /// </summary>
        private static Regex _regexDefaultTokens = new Regex("(\\|.*?)(?=})", RegexOptions.Compiled);

        internal List<FormatToken> Tokens
        {
            get { return _tokens; }
            private set { _tokens = value; }
        }

        public string GetValue()
        {
            var sb = new StringBuilder(_toFormat);
            // Replacement runs in dictionary order, so a value containing another token's text can
            // itself be replaced by a later entry.
            foreach (var kvp in _tokenValues) sb.Replace(kvp.Key, kvp.Value);
            // Any braces left over, including those of unresolved tokens and literal braces in
            // values, are removed, leaving the bare name in the output.
            sb.Replace("{", "").Replace("}", "");
            return sb.ToString();
        }

        /// <summary>
        /// Replace items from supplied object
        /// </summary>
        /// <param name="LeaveToken">If the object is blank leave the token which was supplied in string</param>
        /// <returns></returns>
        public string GetValue(bool LeaveToken)
        {
            var sb = new StringBuilder(_toFormat);
            foreach (var kvp in _tokenValues)
            {
                // With LeaveToken set, a blank value keeps the original token text, which then
                // loses only its braces on the next line.
                if (!string.IsNullOrWhiteSpace(kvp.Value) || !LeaveToken) sb.Replace(kvp.Key, kvp.Value);
            }
            sb.Replace("{", "").Replace("}", "");
            return sb.ToString();
        }

        // Forms all token values from the list of tokens
        private void GetTokens()
        {
            // Cleared first so that calling again does not duplicate tokens.
            Tokens.Clear();

            if (_toFormat == null)
                return;

            GetGenericTokens();

            //keep the braces, the formatted token regex needs them
            string formatString = _toFormat;

            //add fields with a format
            foreach (Match item in _regexFormattedTokens.Matches(formatString))
            {
                Tokens.Add(new FormatToken(FormatToken.TokenKind.Complex, item.Value + "}"));
            }
        }

        
        /// <summary>
        /// Add tokens which name a valid property of the source object
        /// </summary>
        private void GetGenericTokens()
        {
            if (_toFormat == null)
                return;

            // _toFormat is null when the deserialised strings held no entries; no tokens are
            // produced then.
            Match match = _regexTokens.Match(_toFormat);

            while (match.Success)
            {
                FormatToken token = new FormatToken(FormatToken.TokenKind.Simple, match.Value);
                bool isValid = ReflectionHelper.IsValidProperty(_sourceObj, token.FieldName);

                if (isValid)
                    Tokens.Add(token);

                // On an invalid name the search resumes one character later so a token nested
                // inside it can still match; on a valid one it skips past the whole match. For a
                // match at index 4 with length 6, the next search starts at 10.
                int next = match.Index + (isValid ? match.Length : 1);
                if (next >= _toFormat.Length)
                    break;
                match = _regexTokens.Match(_toFormat, next);
            }
        }

        private void ReplaceTokens()
        {
            // Distinct uses Equals and GetHashCode below, so identical tokens are resolved only
            // once.
            foreach (var token in Tokens.Distinct())
            {
                // Find matching properties and replace each one with its value from the source object
                if (ReflectionHelper.TryGetPropertyValue(_sourceObj, token.FieldName, out var value) && value != null)
                {
                    var result = token.FormatValue(value);
                    // The indexer overwrites, while Add on the default path throws if two distinct
                    // tokens share the same FormatParameter.
                    _tokenValues[token.FormatParameter] = result;
                }
                else
                {
                    _tokenValues.Add(token.FormatParameter, string.IsNullOrEmpty(token.DefaultValue)? "" : token.DefaultValue);
                }
            }
        }

        // This section looks at the generic tokens with given formats for dates and numbers
        internal class FormatToken : IEquatable<FormatToken>
        {           
            private string _formatParameter; // Used to sum the complete token {XXXXX}
            private string _fieldName;
            private string _format;
            private string _defaultValue;

            public FormatToken(TokenKind type, string value)
            {
                // Token with no format
                if (type == TokenKind.Simple)
                {
                    FormatParameter = value;
                    // Simple tokens come from the brace-matching regex: the braces (and any %) are trimmed.
                    FieldName = value.Trim('%', '{', '}');
                    return;
                }
                    
                FormatParameter = value;

                // Remove any found default value from the string being validated
                DefaultValue = _regexDefaultTokens.Match(value)?.Value;
                // The default is cut out before the colon split so that a colon inside the default
                // is not read as a format separator.
                var strippedValue = string.IsNullOrWhiteSpace(DefaultValue)? value : value.Replace(DefaultValue, "");

                // The property name should have no spaces and come immediately after the {
                var bits = strippedValue.Substring(1).Trim('}').Split(':');

                FieldName = bits[0];
                // If a format is present split it out
                if (bits.Length >= 2)
                    Format = strippedValue.Substring(FieldName.Length + 2).TrimEnd('}');

                // Strip the bar from the default value
                DefaultValue = DefaultValue?.Trim('|');
            }

            /// <summary>
            /// Includes brackets
            /// </summary>
            public string FormatParameter
            {
                get { return _formatParameter; }
                set { _formatParameter = value; }
            }

            /// <summary>
            /// Excludes brackets
            /// </summary>
            public string FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            public string Format
            {
                get { return _format; }
                set { _format = value; }
            }

            public string DefaultValue
            {
                get { return _defaultValue; }
                set { _defaultValue = value; }
            }

            //Apply a custom format if present
            internal string FormatValue(object value)
            {
                string result = value?.ToString();

                try
                {
                    // Handles custom TimeSpan format usage
                    if (!string.IsNullOrWhiteSpace(Format))
                    {
                        // Timespan.ToString with a defined DateTime style format causes DateTime time and values to be displayed
                        if (value is TimeSpan || value is TimeSpan?)
                        {
                            // TimeSpan is IFormattable too, so the IFormattable branch below runs
                            // as well and its result replaces this one.
                            var ts = (TimeSpan)value;
                            result = ts.ToString(Format);
                        }
                        if (value is IFormattable formattable)
                        {
                            result = formattable.ToString(Format, null);
                        }
                        else if (value != null)
                        {
                            // Formats a value that does not implement IFormattable with a
                            // composite format; a format containing braces can make this throw.
                            result = String.Format("{0:" + Format + "}", value);
                        }
                    }
                    else
                    {
                        // Handle enum descriptions automatically
                        if (value is Enum valueEnum)
                        {
                            // Enum descriptions are used only when no format is given; with a
                            // format, the enum is formatted through IFormattable instead.
                            result = EnumDescriptionTypeConverter.GetEnumDescription(valueEnum);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "Could not apply format {0} to {1}", new object[]
                    {
                        this.Format,
                        value?.GetType()?.Name,
                    });
                    // On a format failure the raw token text is returned in place of a value.
                    return FormatParameter;
                }

                if (result == null)
                {
                    if (!string.IsNullOrEmpty(DefaultValue))
                        return DefaultValue;

                    // A null result with no default shows the literal <NULL>, unlike an empty
                    // result, which stays empty.
                    return "<NULL>";
                }
                else if (result == "")
                {
                    if (!string.IsNullOrEmpty(DefaultValue))
                        return DefaultValue;

                    return "";
                }

                return result;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as FormatToken);
            }

            public bool Equals(FormatToken other)
            {
                if (other != null
                    && Misc.NullSafeEquals(other.FieldName, this.FieldName)
                    && Misc.NullSafeEquals(other.FormatParameter, this.FormatParameter)
                    && Misc.NullSafeEquals(other.Format, this.Format))
                    return true;

                return false;
            }

            public override int GetHashCode()
            {
                // The hash uses FieldName alone; this stays consistent with Equals, which also
                // compares FieldName.
                return this.FieldName.GetHashCode();
            }

            internal enum TokenKind
            {
                Simple = 0,
                Complex = 1
            }
        }

    }
}
