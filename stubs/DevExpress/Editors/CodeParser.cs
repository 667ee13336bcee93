// Stand-in for the DevExpress library (DevExpress.CodeParser): splits C# source text into categorised
// tokens (comments, XML doc comments, strings, keywords, plain text) with 1-based line/offset ranges, as
// a code editor's syntax highlighter reads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DevExpress.CodeParser
{
    public enum ParserLanguageID { None, CSharp, Basic, JavaScript, Html, Xml, Css }

    public enum TokenCategory { Unknown, Text, Keyword, Operator, PreprocessorKeyword, String, Comment, XmlComment, Number, Identifier, CssComment, HtmlAttributeName, HtmlAttributeValue, HtmlElementName, HtmlEntity, HtmlOperator, HtmlComment, HtmlString, HtmlServerSideScript, HtmlTagDelimiter }

    /// <summary>A position in source text: 1-based line and 1-based offset within that line.</summary>
    public struct SourcePoint
    {
        public SourcePoint(int line, int offset) { Line = line; Offset = offset; }
        public int Line { get; }
        public int Offset { get; }
    }

    /// <summary>A span of source text; End is the position just after its last character.</summary>
    public struct SourceRange
    {
        public SourceRange(SourcePoint start, SourcePoint end) { Start = start; End = end; }
        public SourcePoint Start { get; }
        public SourcePoint End { get; }
    }

    public class Token
    {
        public Token(string value, SourceRange range) { Value = value; Range = range; }
        public string Value { get; }
        public SourceRange Range { get; }
        public override string ToString() => Value;
    }

    public class CategorizedToken : Token
    {
        public CategorizedToken(string value, SourceRange range, TokenCategory category) : base(value, range) { Category = category; }
        public TokenCategory Category { get; }
    }

    public class TokenCollection : IEnumerable<Token>
    {
        readonly List<Token> tokens = new List<Token>();
        public int Count => tokens.Count;
        public Token this[int index] => tokens[index];
        public void Add(Token token) => tokens.Add(token);
        public IEnumerator<Token> GetEnumerator() => tokens.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => tokens.GetEnumerator();
    }

    public interface ITokenCategoryHelper
    {
        TokenCollection GetTokens(string code);
    }

    public static class TokenCategoryHelperFactory
    {
        public static ITokenCategoryHelper CreateHelper(ParserLanguageID language)
        {
            if (language != ParserLanguageID.CSharp)
                throw new NotSupportedException(language + " is not supported");
            return new CSharpTokenHelper();
        }
    }

    /// <summary>A C# tokeniser: enough for colouring, not for compiling.</summary>
    class CSharpTokenHelper : ITokenCategoryHelper
    {
        static readonly HashSet<string> Keywords = new HashSet<string>(("abstract as base bool break byte case catch char checked class const continue decimal default delegate do double else enum event explicit extern false finally fixed float for foreach goto if implicit in int interface internal is lock long namespace new null object operator out override params private protected public readonly ref return sbyte sealed short sizeof stackalloc static string struct switch this throw true try typeof uint ulong unchecked unsafe ushort using virtual void volatile while var get set value partial yield async await where dynamic nameof").Split(' '));

        public TokenCollection GetTokens(string code)
        {
            var result = new TokenCollection();
            code = code ?? "";
            int i = 0, line = 1, col = 1;
            while (i < code.Length)
            {
                int start = i, startLine = line, startCol = col;
                char c = code[i];
                TokenCategory category;
                if (c == '/' && i + 2 < code.Length && code[i + 1] == '/' && code[i + 2] == '/')
                { category = TokenCategory.XmlComment; while (i < code.Length && code[i] != '\n') i++; }
                else if (c == '/' && i + 1 < code.Length && code[i + 1] == '/')
                { category = TokenCategory.Comment; while (i < code.Length && code[i] != '\n') i++; }
                else if (c == '/' && i + 1 < code.Length && code[i + 1] == '*')
                { category = TokenCategory.Comment; int e = code.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? code.Length : e + 2; }
                else if (c == '@' && i + 1 < code.Length && code[i + 1] == '"')
                {
                    category = TokenCategory.String; i += 2;
                    while (i < code.Length) { if (code[i] == '"') { if (i + 1 < code.Length && code[i + 1] == '"') i += 2; else { i++; break; } } else i++; }
                }
                else if (c == '"' || c == '\'')
                {
                    category = TokenCategory.String; i++;
                    while (i < code.Length && code[i] != c && code[i] != '\n') { if (code[i] == '\\') i++; i++; }
                    if (i < code.Length && code[i] == c) i++;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < code.Length && (char.IsLetterOrDigit(code[i]) || code[i] == '_')) i++;
                    category = Keywords.Contains(code.Substring(start, i - start)) ? TokenCategory.Keyword : TokenCategory.Identifier;
                }
                else if (char.IsDigit(c))
                { category = TokenCategory.Number; while (i < code.Length && (char.IsLetterOrDigit(code[i]) || code[i] == '.')) i++; }
                else if (char.IsWhiteSpace(c))
                { category = TokenCategory.Text; while (i < code.Length && char.IsWhiteSpace(code[i])) i++; }
                else
                { category = TokenCategory.Operator; i++; }
                if (i > code.Length) i = code.Length;
                // Advance the line/column counters over the token's text.
                for (int k = start; k < i; k++)
                {
                    if (code[k] == '\n') { line++; col = 1; } else col++;
                }
                if (category != TokenCategory.Text)
                    result.Add(new CategorizedToken(code.Substring(start, i - start), new SourceRange(new SourcePoint(startLine, startCol), new SourcePoint(line, col)), category));
            }
            return result;
        }
    }
}
