/*
 * Turns a user's active cards into export entries holding a code, the card type and the card id.
 * GetCardEntries decides per card whether it is exported, then takes the code from one of two
 * sources. If cardCodec is set, the code is the decoded card number passed through
 * ApplyCustomEnhancement, and for one card type it is converted from hex to decimal. Otherwise
 * BuildCardCode packs the raw card data into a fixed 9-byte code, or a trimmed number when the
 * settings select the raw format. Both helpers read reviewService.ServiceSettings, and export
 * failures are recorded through reviewService as critical review entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        /// <summary>
        /// Each tuple is (code, card type, card id as text). A card that throws during export is
        /// logged and reported, and the loop moves on, so one bad card does not stop the rest.
        /// </summary>
        private List<(string, string, string)> GetCardEntries(User user)
        {
            List<(string, string, string)> entries = new List<(string, string, string)>();
            List<Card> cards = DualInstanceHolderC.GetCards(user);
            // Only cards passing the IsCredentialActive filter are looked at. A user with no such
            // cards yields an empty list, not null.
            foreach (Card card in cards.Where(DelegateCache.Instance.IsCredentialActive))
            {
                string cardType = codeFormatter.GetCustomFieldText(SingletonHolder1198.GetTemplate(card), ResourceStrings.FromMilliseconds(199777));
                // The placeholder is only used in log text. The empty-type check below still uses
                // cardType.
                string displayType = string.IsNullOrEmpty(cardType) ? ResourceStrings.FromMilliseconds(199826) : cardType;
                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(199903), new object[] { ValueHolder09.GetId(card), displayType, SingletonHolder1198.GetTemplate(card), CardCredentialAccessor.GetCredential(SingletonHolder1198.GetTemplate(card)) }), Array.Empty<object>());
                // A card with no type, or with the one type compared against here, skips every
                // branch and reaches the warning at the bottom of the loop. Every exported or
                // failed card leaves through a continue before that point.
                if (!string.IsNullOrEmpty(cardType))
                {
                    if (!string.Equals(cardType, ResourceStrings.FromMilliseconds(118102), StringComparison.OrdinalIgnoreCase))
                    {
                        string code = string.Empty;

                        try
                        {
                            // Returning false skips the card silently, with no entry and no
                            // warning.
                            if (!ShouldProcessCard())
                            {
                                continue;
                            }

                            // Having a codec decides which source the code comes from: the decoded
                            // number, or BuildCardCode working on the raw card data.
                            if (cardCodec != null)
                            {
                                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(200113), Array.Empty<object>());
                                // A failed decode logs the card and skips it. The number is read
                                // from the card only after decoding succeeds.
                                if (!CardDataDecoder.Decode(cardCodec, CardCredentialAccessor.GetCredential(SingletonHolder1198.GetTemplate(card)), SingletonHolder1198.GetTemplate(card), card))
                                {
                                    SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(200212), new object[] { ValueHolder09.GetId(card), displayType, SingletonHolder1198.GetTemplate(card), CardCredentialAccessor.GetCredential(SingletonHolder1198.GetTemplate(card)) }), Array.Empty<object>());

                                    continue;
                                }
                                code = ValueHolder63.GetCardNumber(card);
                                // The enhancement may strip a two-character prefix. It runs before
                                // the hex conversion, so the conversion sees the stripped text.
                                code = ApplyCustomEnhancement(card, code);
                                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(200536) + InstanceHolder097.Describe(card), Array.Empty<object>());
                                try
                                {
                                    if (string.Equals(cardType, ResourceStrings.FromMilliseconds(199074), StringComparison.OrdinalIgnoreCase))
                                    {
                                        // For this type the code is read as hexadecimal, so "1A2F"
                                        // is stored as "6703". The continue keeps the hex form
                                        // from also being added below.
                                        long numericCode = Convert.ToInt64(code, 16);
                                        string decimalCode = numericCode.ToString();
                                        entries.Add(new ValueTuple<string, string, string>(decimalCode, cardType, ValueHolder09.GetId(card).ToString()));
                                        continue;
                                    }
                                }
                                catch (Exception conversionError)
                                {
                                    // A code that is not valid hex, or is out of range for Int64,
                                    // only triggers a warning. Execution falls through and the
                                    // unconverted code is added.
                                    TabStrip.Log(LogLevel.WARNING, ResourceStrings.FromMilliseconds(1571), conversionError, ResourceStrings.FromMilliseconds(200597) + InstanceHolder097.Describe(card) + ResourceStrings.FromMilliseconds(200712), Array.Empty<object>());
                                }
                                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(200763) + ValueHolder09.GetId(card) + ResourceStrings.FromMilliseconds(200876) + ValueHolder63.GetCardNumber(card) + ResourceStrings.FromMilliseconds(126676), Array.Empty<object>());
                                entries.Add(new ValueTuple<string, string, string>(code, cardType, ValueHolder09.GetId(card).ToString()));
                            }
                            else
                            {
                                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(200893), Array.Empty<object>());
                                // This branch exports BuildCardCode's output without applying
                                // ApplyCustomEnhancement.
                                code = BuildCardCode(card);
                                SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(201035) + ValueHolder09.GetId(card) + ResourceStrings.FromMilliseconds(200876) + ValueHolder63.GetCardNumber(card) + ResourceStrings.FromMilliseconds(126676), Array.Empty<object>());
                                entries.Add(new ValueTuple<string, string, string>(code, cardType, ValueHolder09.GetId(card).ToString()));
                            }
                            continue;
                        }
                        catch (Exception error)
                        {
                            TabStrip.Log(LogLevel.ERROR, ResourceStrings.FromMilliseconds(1571), error, ResourceStrings.FromMilliseconds(201102) + InstanceHolder097.Describe(user) + ResourceStrings.FromMilliseconds(201143) + ValueHolder63.GetCardNumber(card) + ResourceStrings.FromMilliseconds(201170), Array.Empty<object>());
                            // Alongside the log, the failure is recorded as a critical card-export
                            // review entry naming the user and card number.
                            reviewService.AddReviewEntry(ReviewBase.Levels.CRITICAL, ReviewBase.Transitions.CardExportError, string.Format(ResourceStrings.FromMilliseconds(201257), new object[] { InstanceHolder097.Describe(user), ValueHolder63.GetCardNumber(card) }));
                            continue;
                        }
                    }
                }
                SingletonHolder12811.Log(LogLevel.WARNING, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(201427) + ValueHolder09.GetId(card) + ResourceStrings.FromMilliseconds(201577) + InstanceHolder097.Describe(CardCredentialAccessor.GetCredential(SingletonHolder1198.GetTemplate(card))), Array.Empty<object>());
            }
            return entries;
        }

        /// <summary>
        /// Gate consulted before each card is decoded. Returning false drops the card with no entry
        /// and no warning.
        /// </summary>
        private bool ShouldProcessCard()
        {
            return true;
        }

        private string BuildCardCode(Card card)
        {
            // In the raw format only the last 16 characters are kept. A 20-character number starts
            // at index 4; shorter numbers are returned whole.
            if (SingletonHolder149.IsRawFormat(reviewService.ServiceSettings))
            {
                string cardNumber = ValueHolder63.GetCardNumber(card);
                if (cardNumber.Length > 16)
                {
                    int length = cardNumber.Length;
                    int start = length - 16;
                    return cardNumber.Substring(start, length - start);
                }
                return cardNumber;
            }
            // Layout: byte 0 holds the format from the settings, bytes 1 to 7 the high bytes of
            // the left-aligned value, and byte 8 the bit length.
            byte[] code = new byte[9];
            code[0] = SelfInstanceHolder113.GetCardFormat(reviewService.ServiceSettings);
            // The first byte of the card data is the bit length. When it is zero, the length comes
            // from the credential instead.
            byte bitLength = SingletonHolder068.GetCardData(card)[0] == 0 ? MarkerDd.GetBitLength(CardCredentialAccessor.GetCredential(SingletonHolder1198.GetTemplate(card))) : SingletonHolder068.GetCardData(card)[0];
            byte[] data = new byte[SingletonHolder068.GetCardData(card).Length];
            Array.Copy(SingletonHolder068.GetCardData(card), data, data.Length);
            // The length byte is zeroed before reversing, so it never becomes part of the numeric
            // value. Reversing puts the card bytes in the little-endian order that BitConverter
            // reads on a little-endian machine.
            data[0] = 0;
            Array.Reverse(data);
            // Only 8 bytes fit a ulong. Any nonzero byte past them is dropped, with only an info
            // log noting it.
            if (data.Skip(8).Any(value => value != 0))
            {
                SingletonHolder12811.Log(LogLevel.INFO, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(161324) + ValueHolder63.GetCardNumber(card) + ResourceStrings.FromMilliseconds(161419), Array.Empty<object>());
            }
            Span<byte> coreBytes = data.AsSpan(0, 8);
            data = coreBytes.ToArray();
            // The shift left-aligns the value in 64 bits. With bitLength 10, 0x3FF shifted by 54
            // becomes 0xFFC0000000000000. C# takes ulong shift counts modulo 64, so a bitLength of
            // 0 leaves the value unshifted.
            byte[] shifted = BitConverter.GetBytes(BitConverter.ToUInt64(data, 0) << (64 - bitLength));
            // Reversing gives big-endian order on a little-endian machine, most significant byte
            // first into code[1].
            Array.Reverse(shifted);
            Buffer.BlockCopy(shifted, 0, code, 1, shifted.Length);
            // This overwrites the lowest byte of the shifted value, which is zero whenever
            // bitLength is 56 or less.
            code[8] = bitLength;
            return InstanceHolder05511.ToCodeString(code);
        }

        /// <summary>
        /// Returns cardCode unchanged whenever the enhancement, its definition, the card's format
        /// or the parsed XML is missing. Otherwise the XML picks a flag that can strip the first
        /// two characters.
        /// </summary>
        private string ApplyCustomEnhancement(Card card, string cardCode)
        {
            SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(201650), Array.Empty<object>());

            CustomEnhancement enhancement = Holder0452.GetCustomEnhancement(reviewService.ServiceSettings);
            if (enhancement == null || string.IsNullOrWhiteSpace(Sentinel41.GetDefinition(enhancement)))
            {
                return cardCode;
            }
            CardTemplate template = SingletonHolder1198.GetTemplate(card);
            CardFormat format = template != null ? CardCredentialAccessor.GetFormat(template) : null;
            if (format == null)
            {
                return cardCode;
            }
            string formatName = InstanceHolder1342.GetName(format);
            SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(201717) + formatName, Array.Empty<object>());
            // The definition is normalized before parsing, and a null parse result ends the method
            // with the code untouched.
            XElement definition = ServiceHolder024.ParseXml(InstanceHolder10813.Normalize(Sentinel41.GetDefinition(enhancement)));
            if (definition == null)
            {
                return cardCode;
            }
            XElement selected = null;
            // The first filtered element whose cleaned value equals the format name, ignoring
            // case, wins. Its key, with one substring removed, names the section to use.
            foreach (XElement element in SingletonHolder06512.GetElements(definition).Where(DelegateCache.Instance.ParseFlagElement))
            {
                string elementValue = SelfInstanceHolder137.GetValue(element);
                string cleanedValue = elementValue == null ? null : LiftHolder34.Clean(elementValue);
                if (string.Equals(cleanedValue, formatName, StringComparison.OrdinalIgnoreCase))
                {
                    string key = StateHolder040.GetText(SingletonHolder04611.GetKey(element)).Replace(ResourceStrings.FromMilliseconds(201742), "");

                    selected = InstanceHolder0427.FindElement(definition, ResourceStrings.FromMilliseconds(201763) + key);
                    break;
                }
            }
            // When no element matches the format, or the keyed lookup finds nothing, a fixed
            // fallback section is tried.
            if (selected == null)
            {
                selected = InstanceHolder0427.FindElement(definition, ResourceStrings.FromMilliseconds(201780));
            }
            string flag = null;
            if (selected != null)
            {
                XElement flagElement = InstanceHolder0427.FindChild(selected, ResourceStrings.FromMilliseconds(201813));
                if (flagElement != null)
                {
                    string flagText = SelfInstanceHolder137.GetText(flagElement);
                    if (flagText != null)
                    {
                        flag = LiftHolder34.Clean(flagText);
                    }
                }
            }
            SingletonHolder12811.Log(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(201848) + cardCode, Array.Empty<object>());
            // A missing section or flag leaves flag null, and the code is then returned as given.
            if (SingletonHolder0932.Matches(flag, ResourceStrings.FromMilliseconds(9954)))
            {
                if (!string.IsNullOrEmpty(cardCode))
                {
                    // The prefix is removed only when something remains, so "0A1B2C" becomes
                    // "1A2C" minus nothing else: "1B2C", while a code of length 2 or less is
                    // returned as is.
                    if (cardCode.Length > 2)
                    {
                        return cardCode.Substring(2);
                    }
                }
            }
            return cardCode;
        }
    }
}
