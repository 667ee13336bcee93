/*
 * Builds a summary of one card badge event and stores it in a static cache shared by all
 * instances. Execute resolves the reader module into the review result, then BuildBadgeInfo copies
 * either the site, card and issue numbers or the raw card bits, based on the result's transition.
 * It then looks up a matching stored card through an ObjectCache session, or decodes the raw bits
 * with the reader's card format, and fills in the number and description strings. The summary is
 * written to the cache under its Key, and the result's Object_1, Object_2 and Text are filled from
 * it. The Transitions property sorts the card type into formatted or raw, and accredited or not,
 * and CreateCardAccessCacheId checks it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    /// <summary>
    /// Handles one card review record; the constructor keeps the context and its card info struct,
    /// which every member reads from then on.
    /// </summary>
    public sealed class CardBadgeReview : ReviewProcessor
    {
        private ReviewContext context;
        private CINFO_REV_T cardInfo;

        public CardBadgeReview(ReviewContext e)
            : base()
        {
            context = e;
            cardInfo = e.Record.m_rdata.m_cinfo_rev;
        }

        /// <summary>
        /// Static, so every instance and thread shares it; Execute overwrites the entry for a key
        /// with each new badge, leaving the latest badge per key.
        /// </summary>
        internal static ConcurrentDictionary<string, RecentCardBadgeCacheItem> badgeCache = new ConcurrentDictionary<string, RecentCardBadgeCacheItem>();

        private RecentCardBadgeCacheItem BuildBadgeInfo()
        {
            var badgeInfo = new RecentCardBadgeCacheItem();

            // Execute sets Entity_1_ID before calling this method, so the resolved module id is
            // copied here.
            badgeInfo.ReaderModuleNK = this.Result.Entity_1_ID;
            badgeInfo.ReaderHeadNumber = Convert.ToInt32(cardInfo.m_rdr_num);
            badgeInfo.BadgeTimeUTC = this.Result.UTCTimeGenerated;

            // Only these four transitions fill identifiers; any other transition leaves the
            // numbers at zero and CardData null, so neither lookup below runs and no card is
            // found.
            switch (this.Result.Transition)
            {
                case ReviewBase.Transitions.Card_FormattedCardUnaccred:
                case ReviewBase.Transitions.Card_FormattedCardAccred:
                    badgeInfo.CardNumber = cardInfo.m_card.m_site.m_card_num;
                    badgeInfo.SiteCode = cardInfo.m_card.m_site.m_site_num;
                    badgeInfo.IssueNumber = cardInfo.m_card.m_site.m_issue;
                    break;
                case ReviewBase.Transitions.Card_RawDataCardUnaccred:
                case ReviewBase.Transitions.Card_RawDataCardAccred:
                    badgeInfo.CardData = StructConverter.ToBytes(cardInfo.m_card.m_raw);
                    break;
            }

            // With no ObjectCache there is no session, and badgeInfo keeps only the fields copied
            // above.
            var connection = this.ObjectCache?.OpenSession();
            try
            {
                if (connection != null)
                {
                    List<Card> cards = null;
                    // The number lookup runs when either value is non-zero, so site 0 with card
                    // 1234 still queries; raw data is tried only when both are zero.
                    if (badgeInfo.SiteCode != 0 || badgeInfo.CardNumber != 0)
                    {
                        cards = ControllerConfigWriter.QueryCards(connection, badgeInfo.SiteCode, badgeInfo.CardNumber, (short)badgeInfo.IssueNumber, this.Controller.PartitionID);
                    }
                    else if (badgeInfo.CardData != null && badgeInfo.CardData.Length > 0)
                    {
                        cards = connection.CreateLinqQuery<Card>().Where<Card>(d => d.CardData == badgeInfo.CardData).ToList();
                        // Cards for which MatchesSite returns true for the controller's partition
                        // are dropped from the raw-data matches.
                        cards.RemoveAll(c => c.MatchesSite(this.Controller.PartitionID));
                    }

                    // Cards in an active credential state sort first, then cards with a Site come
                    // before those without. For an inactive card with a site and an active card
                    // without one, the active card is chosen.
                    Card card = cards?.OrderBy(c => CredentialBase.ActiveCredentialStates.Contains(c.State) ? 0 : 1).ThenBy(c => c.Site == null ? 1 : 0).FirstOrDefault();
                    badgeInfo.FoundCard = this.RefreshCardTemplate(card);

                    // With no stored card, a card is decoded from the raw bits; GetCardFromBadge
                    // returns null when CardData is null, so formatted badges get no decoded card.
                    var cardTypeAsset = badgeInfo.FoundCard ?? this.GetCardFromBadge(badgeInfo);

                    if (cardTypeAsset != null)
                    {
                        if (cardTypeAsset.CardType != null)
                        {
                            badgeInfo.CardNumberString = cardTypeAsset.CardNumber;
                            badgeInfo.CardShortDescription = string.Format(ResourceStrings.GetString(15254), EnumDescriptionTypeConverter.GetEnumDescription(cardTypeAsset.CardType.CredType), cardTypeAsset.CardNumber);
                            // The detailed description starts from the current field value, and
                            // the site and number parts are appended to it.
                            badgeInfo.CardDetailedDescription = this.CreateCardAccessCacheId(cardTypeAsset, badgeInfo.CardDetailedDescription);
                        }
                    }
                }
            }
            finally
            {
                // The session is disposed even when a query throws.
                connection?.Dispose();
            }

            return badgeInfo;
        }

        /// <summary>
        /// Appends a site code part and a card number part to s, each preceded by separator 14994.
        /// This happens only when the template has a format, the Transitions property is a card
        /// transition, the format is not raw, and the credential type is Card. A zero value skips
        /// its part, so site 0 with number 55 adds only the number.
        /// </summary>
        private string CreateCardAccessCacheId(Card card, string s)
        {
            string id = s;
            if (card.CardType.Format != null)
            {
                if (ReviewBase.IsCardTransition(this.Transitions))
                {
                    if (!CardFormat.RAW_DATA_FORMATS.Contains(card.CardType.Format.CardType))
                    {
                        if (card.CardType.CredType == CredentialType.Card)
                        {
                            if (card.CardType.SiteCodeNumber != 0)
                            {
                                id = string.Concat(id, ResourceStrings.GetString(14994), string.Format(ResourceStrings.GetString(15269), card.CardType.SiteCodeNumber));
                            }
                        }

                        if (card.CardType.CredType == CredentialType.Card)
                        {
                            if (card.CardNumberNumeric != 0)
                            {
                                id = string.Concat(id, ResourceStrings.GetString(14994), string.Format(ResourceStrings.GetString(15294), card.CardNumber));
                            }
                        }
                    }
                }
            }

            return id;
        }

        /// <summary>
        /// Builds a temporary Card from the raw bits, with no database record, using the codec of
        /// the reader's card format; returns null when any step fails.
        /// </summary>
        private Card GetCardFromBadge(RecentCardBadgeCacheItem badgeInfo)
        {
            if (badgeInfo.CardData == null)
            {
                return null;
            }

            CardFormat cardFormatRef;
            CardDataCodec codec;
            CardTemplate template;
            // Stays 0 unless SiteCodeFromRawData returns true, and is only copied into the
            // template in that case.
            long ManufacturerKey = default;
            try
            {
                cardFormatRef = this.GetCardFormatFromReader(cardInfo.m_card.m_raw.m_num_bits, ReviewProcessor.ResolveModuleId(this.Controller, cardInfo.m_mod_type, cardInfo.m_mod_num));

                if (cardFormatRef == null)
                {
                    return null;
                }

                // Raw-data formats are not decoded, so they give null.
                if (!CardFormat.RAW_DATA_FORMATS.Contains(cardFormatRef.CardType))
                {
                    codec = cardFormatRef.Codec;
                }
                else
                {
                    return null;
                }

                if (codec == null)
                {
                    return null;
                }

                template = new CardTemplate();
                template.Format = cardFormatRef;

                // A 34-bit H10302 format decoded by the HID_H10302 software codec marks the
                // template as a Raw credential.
                if (cardFormatRef.CardType == CardTypes.HID_H10302_34_BIT_WIEGAND || cardFormatRef.CardType == CardTypes.HID_H10302_34_BIT_WIEGAND_BCD)
                {
                    if (cardFormatRef.SoftwareCodecType == SoftwareCodecType.HID_H10302)
                    {
                        template.CredType = CredentialType.Raw;
                    }
                }

                if (codec.SiteCodeFromRawData(cardFormatRef, badgeInfo.CardData, out ManufacturerKey))
                {
                    template.SiteCodeNumber = ManufacturerKey;
                }

                var card = new Card();
                card.CardType = template;
                Card template_card = card;

                template_card.CardData = badgeInfo.CardData;

                // The card is returned only when FromCardData reports success; otherwise control
                // falls through to null.
                if (codec.FromCardData(cardFormatRef, template, template_card))
                {
                    return template_card;
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and null is returned, so BuildBadgeInfo carries on without a
                // decoded card.
                MicroLogger.Log(LogLevel.ERROR, ex, ResourceStrings.GetString(15327), Array.Empty<object>());
            }

            return null;
        }

        /// <summary>
        /// Prefers the card format set on the reader that was badged, and falls back to a format
        /// matching the total bit count.
        /// </summary>
        private CardFormat GetCardFormatFromReader(byte numBits, long moduleId)
        {
            var controller = this.ObjectCache.GetLanModule(moduleId) as IDoorAccessModule;
            if (controller != null)
            {
                // The reader number is used as 1-based: with NumReaders 4 and reader 2, Readers[1]
                // is read.
                if (controller.NumReaders > Convert.ToInt32(cardInfo.m_rdr_num))
                {
                    var reader = controller.Readers[Convert.ToInt32(cardInfo.m_rdr_num) - 1];
                    if (reader.CardFormat != null)
                    {
                        // A format ID of 0 is treated as no format set, so the lookup falls back
                        // to the bit count.
                        if (reader.CardFormat.ID != 0)
                        {
                            var cardFormat = this.ObjectCache.GetCardFormat(reader.CardFormat.ID);
                            if (cardFormat != null)
                            {
                                return cardFormat;
                            }
                        }
                    }
                }
            }

            return this.ObjectCache.FindCardFormatByTotalBits(numBits);
        }

        /// <summary>
        /// Replaces the card's template with the ObjectCache copy for the same ID; a null card or
        /// template is returned unchanged.
        /// </summary>
        private Card RefreshCardTemplate(Card card)
        {
            if (card == null || card.CardType == null)
            {
                return card;
            }

            card.CardType = this.ObjectCache.GetCardTemplate(card.CardType.ID);

            return card;
        }

        public override void Execute()
        {
            this.Result.Entity_1_ID = ReviewProcessor.ResolveModuleId(this.Controller, cardInfo.m_mod_type, cardInfo.m_mod_num);
            var badgeInfo = this.BuildBadgeInfo();

            this.Result.m_cardBadgeInfo = badgeInfo;
            // Both factories return the new badgeInfo, so cachedInfo is always this badgeInfo, and
            // it replaces any earlier entry for the key.
            var cachedInfo = badgeCache.AddOrUpdate(badgeInfo.Key, _badgeCacheId => badgeInfo, (_badgeCacheId, _cachedInfo) => badgeInfo);

            this.Result.Object_1 = cachedInfo.CardNumberString;

            // Direct entry transitions show the short description; all others show the detailed
            // one.
            if (ReviewBase.DirectEntry_Transitions.Contains(this.Result.Transition))
            {
                this.Result.Object_2 = cachedInfo.CardShortDescription;
            }
            else
            {
                this.Result.Object_2 = cachedInfo.CardDetailedDescription;
            }

            // A found card's facility code is appended to the review text after separator 14994.
            if (!string.IsNullOrEmpty(cachedInfo.FoundCard?.FacilityCode))
            {
                var review = this.Result;
                review.Text = string.Concat(review.Text, ResourceStrings.GetString(14994), cachedInfo.FoundCard.FacilityCode);
            }
        }

        public override ReviewBase.Transitions Transitions
        {
            get
            {
                // A card type that does not convert to CardTypes is reported as unsupported;
                // otherwise raw-data membership and the accredited flag pick one of four
                // transitions.
                if (!EnumMapper.TryConvertEnum<CardTypes>(cardInfo.m_type.GetCardType(), out var ctype))
                {
                    return ReviewBase.Transitions.Card_UnsupportedCardType;
                }
                else if (!CardFormat.RAW_DATA_FORMATS.Contains(ctype))
                {
                    if (cardInfo.m_type.IsAccredited())
                    {
                        return ReviewBase.Transitions.Card_FormattedCardAccred;
                    }
                    else
                    {
                        return ReviewBase.Transitions.Card_FormattedCardUnaccred;
                    }
                }
                else
                {
                    if (cardInfo.m_type.IsAccredited())
                    {
                        return ReviewBase.Transitions.Card_RawDataCardAccred;
                    }
                    else
                    {
                        return ReviewBase.Transitions.Card_RawDataCardUnaccred;
                    }
                }
            }
        }
    }
}
