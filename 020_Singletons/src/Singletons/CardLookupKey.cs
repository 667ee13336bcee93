using System;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// Lookup value for a card collection: its first card's facility code and number. Equal keys
    /// make ObjectLookupKeys equal, so two users holding the same card share one link entry.
    /// </summary>
    internal sealed class CardLookupKey : IEquatable<CardLookupKey>
    {
        public CardLookupKey(Card card)
        {
            FacilityCode = card.FacilityCode;
            CardNumber = card.CardNumber;
        }

        public string FacilityCode { get; }

        public string CardNumber { get; }

        public bool Equals(CardLookupKey other) => other != null && other.FacilityCode == FacilityCode && other.CardNumber == CardNumber;

        public override bool Equals(object obj) => Equals(obj as CardLookupKey);

        public override int GetHashCode() => (FacilityCode?.GetHashCode() ?? 0) * 31 ^ (CardNumber?.GetHashCode() ?? 0);
    }
}
