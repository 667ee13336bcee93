using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    // Small helpers the RequestHandler2 pieces use that exist nowhere else: the predicates of
    // their lambdas (DelegateCache, DateFormatFilter, AllowedNameFilter, ReaderLocationFilter)
    // and the names they read.
    internal partial class RequestHandler2
    {
        /// <summary>The XRef source type of a module's reader slots.</summary>
        private static class FieldTypes { internal const string Reader = nameof(Reader); }

        /// <summary>Query keys of a virtual card read.</summary>
        private static class CardDataValues { internal const string CardType = nameof(CardType); }

        private static class Macros { internal const string WEB_API_RESPONSE_ERROR_OBJECT_EMPTY = "No card data was given, or the card or its card format was not found"; }

        /// <summary>Picks a module's readers by their place at one door: door n's inside reader sits at location 2n-1, its outside reader at 2n.</summary>
        private class ReaderLocationFilter
        {
            internal int LocationIndex;
            internal bool MatchesLowerLocation(Reader reader) => reader != null && (int)reader.Location == LocationIndex * 2 - 1;
            internal bool MatchesUpperLocation(Reader reader) => reader != null && (int)reader.Location == LocationIndex * 2;
        }

        /// <summary>The start and end query keys of a review date range, and the properties they name.</summary>
        private class DateFormatFilter
        {
            internal string FormatPattern;
            internal string AltFormatPattern;
            internal bool MatchesDatePattern(DBObjectPropertyDescriptor property) => string.Equals(property.Name, FormatPattern, StringComparison.OrdinalIgnoreCase);
            internal bool MatchesAltDatePattern(DBObjectPropertyDescriptor property) => string.Equals(property.Name, AltFormatPattern, StringComparison.OrdinalIgnoreCase);
        }

        private class AllowedNameFilter
        {
            internal IEnumerable<string> AllowedNames;
            internal bool ContainsAllowedName(string key) => AllowedNames.Contains(key);
        }

        private sealed class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();
            /// <summary>A start-of-range key (the start prefix that SearchReviews cuts off).</summary>
            internal bool IsValidName(string key) => key != null && key.StartsWith(ResourceStrings.FromMilliseconds(148767), StringComparison.OrdinalIgnoreCase);
            /// <summary>An end-of-range key (the end prefix that SearchReviews cuts off).</summary>
            internal bool IsReservedName(string key) => key != null && key.StartsWith(ResourceStrings.FromMilliseconds(54416), StringComparison.OrdinalIgnoreCase);
            internal string GetPropertyDisplayName(DBObjectPropertyDescriptor property) => property.Name;
            internal string GetPropertyValueText(DBObjectPropertyDescriptor property) => property.Name;
            internal bool IsUnpersistedDateProperty(DBObjectPropertyDescriptor property) => property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTimeOffset);
            internal string GetPropertyName(DBObjectPropertyDescriptor property) => property.Name;
            internal string FormatValue(string name) => name;
            internal string JoinText(string a, string b) => a + ", " + b;
        }
    }
}
