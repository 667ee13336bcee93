/*
 * Turns Integriti database objects into Message2 packets for the Schindler lift integration.
 * TryBuildCardRequest is the entry point: a deleted entity becomes a Pong packet carrying only the
 * formatted user id, a valid user goes through BuildPacket, and anything else leaves an
 * Unknown-type packet from CreateInactiveCard. BuildPacket appends positional string parameters:
 * names, organisation fields, three card slots, dates, and then, depending on the configured
 * version, a time profile and floors. The order of its Add calls is therefore the message layout.
 * Card values come from GetCards, which uses either a code-snippet codec built from the settings
 * or SerialAsHex.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    /// <summary>
    /// Holds the lift settings and service; the only other state is the optional codec, set once in
    /// the constructor.
    /// </summary>
    public class SchindlerLiftCardSync
    {
        private readonly SchindlerLiftIntegrationServiceSettings _schindlerLiftSettings;
        private readonly SchindlerLiftService2 _liftService;
        /// <summary>
        /// Stays null when no custom codec is configured, and GetCards then falls back to
        /// SerialAsHex.
        /// </summary>
        private CodeSnippetCardCodec _codeSnippetCardCodec;

        public SchindlerLiftCardSync(
            SchindlerLiftIntegrationServiceSettings schindlerLiftSettings,
            SchindlerLiftService2 liftService)
        {
            _schindlerLiftSettings = schindlerLiftSettings;
            _liftService = liftService;

            if (_schindlerLiftSettings.SDLdb_CustomCardCodec != null)
            {
                _codeSnippetCardCodec = new CodeSnippetCardCodec(_schindlerLiftSettings.SDLdb_CustomCardCodec);
            }
        }

        /// <summary>
        /// Always yields a packet, which starts as the Unknown-type inactive one; a user failing
        /// validation, or an object that is neither DeletedEntity nor User, keeps it and still
        /// returns true. False comes only when building throws; the error is logged and the packet
        /// is reset to inactive so no half-built message is returned.
        /// </summary>
        internal bool TryBuildCardRequest(DBObject dbObject, out Message2 packet)
        {
            try
            {
                packet = CreateInactiveCard();

                if (dbObject is DeletedEntity deletedEntity)
                {
                    packet = BuildDeleteUserPacket(deletedEntity.ID);
                }
                else if (dbObject is User user)
                {
                    if (ValidateUser(user))
                    {
                        packet = BuildPacket(user);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // The message carries the object's identity, or nothing when dbObject is null.
                Log.WriteException(LogLevel.ERROR, ex, $"{nameof(ex.StackTrace)} {(dbObject != null ? dbObject.GetIdentity() : null)}");
                packet = CreateInactiveCard();
                return false;
            }
        }

        /// <summary>
        /// Null users and users with any error from SchindlerLiftExtensions fail; the error case
        /// logs the name, the address and every reason joined by commas.
        /// </summary>
        private bool ValidateUser(User user)
        {
            if (user == null)
            {
                return false;
            }

            var cardErrorCollection = SchindlerLiftExtensions.GetUserValidationErrors(_schindlerLiftSettings, user);
            if (cardErrorCollection.Any())
            {
                Log.Write(LogLevel.ERROR, string.Format("ValidateUser(): User {0}. User Id:{1}. Invalid Reasons:{2}", user.Name, user.Address, string.Join(", ", cardErrorCollection)));
                return false;
            }

            return true;
        }

        /// <summary>
        /// A delete request is a Pong-type packet whose only parameter is the id from
        /// SchindlerLiftService2.FormatUserId; BuildPacket also sends it for users not flagged for
        /// the lift system.
        /// </summary>
        private Message2 BuildDeleteUserPacket(long id)
        {
            Message2 packet = new Message2();
            packet.FType = Message2.MessageType.Pong;
            packet.Params.Add(SchindlerLiftService2.FormatUserId(_schindlerLiftSettings, id));

            return packet;
        }

        /// <summary>
        /// After the id, parameters go in this order: last name, first name, company, department,
        /// position, note, three card slots, start date, expiry date, then a time profile and a
        /// floors field when the version allows. Each unconfigured optional field still adds an
        /// empty string so later fields keep their index; only the trailing floors field may be
        /// left out.
        /// </summary>
        private Message2 BuildPacket(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            var settings = _schindlerLiftSettings;
            if (settings == null)
            {
                throw new ArgumentNullException($"{nameof(_schindlerLiftSettings)}.{nameof(SchindlerLiftIntegrationServiceSettings)}");
            }

            var customValues = user.CustomFieldAccessor;
            var enabledValueName = settings?.SDLdb_IsSchindlerUser ?? "";

            // Only a custom field value that is a boolean true keeps the user; false, null, a
            // missing field or a non-boolean value turns the user into a delete request.
            if (customValues.GetValue(enabledValueName) as bool? != true)
            {
                return BuildDeleteUserPacket(user.ID);
            }

            Message2 packet = new Message2();
            packet.FType = Message2.MessageType.Event;
            packet.Params.Add(SchindlerLiftService2.FormatUserId(_schindlerLiftSettings, user.ID));

            // Names are blanked when the hide-names field is configured and that custom field
            // holds true; a null value counts as false.
            var firstName = !string.IsNullOrEmpty(settings.SDLdb_bHideUserNames)
                            && ((bool?)user.CustomFieldAccessor.GetValue(settings.SDLdb_bHideUserNames)).GetValueOrDefault()
                ? ""
                : user.FirstName;

            var lastName = !string.IsNullOrEmpty(settings.SDLdb_bHideUserNames)
                           && ((bool?)user.CustomFieldAccessor.GetValue(settings.SDLdb_bHideUserNames)).GetValueOrDefault()
                ? ""
                : user.SecondName;

            // With substitution on, an empty or hidden name is sent as "-" instead of an empty
            // string.
            if (string.IsNullOrEmpty(lastName) && _schindlerLiftSettings.SDLdb_SubstituteNullNameFieldsWithPeriod)
            {
                packet.Params.Add("-");
            }
            else
            {
                packet.Params.Add(lastName);
            }

            if (string.IsNullOrEmpty(firstName) && _schindlerLiftSettings.SDLdb_SubstituteNullNameFieldsWithPeriod)
            {
                packet.Params.Add("-");
            }
            else
            {
                packet.Params.Add(firstName);
            }

            if (!string.IsNullOrEmpty(settings.SDLdb_Company))
            {
                packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_Company) as string ?? "");
            }
            else
            {
                packet.Params.Add(string.Empty);
            }
            if (!string.IsNullOrEmpty(settings.SDLdb_Department))
            {
                packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_Department) as string ?? "");
            }
            else
            {
                packet.Params.Add(string.Empty);
            }
            if (!string.IsNullOrEmpty(settings.PositionValueName))
            {
                packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.PositionValueName) as string ?? "");
            }
            else
            {
                packet.Params.Add(string.Empty);
            }
            if (!string.IsNullOrEmpty(settings.NoteValueName))
            {
                packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.NoteValueName) as string ?? "");
            }
            else
            {
                packet.Params.Add(string.Empty);
            }

            // In associated-card mode the slots hold up to the first three values from GetCards;
            // otherwise each slot reads its configured badge custom field.
            if (_schindlerLiftSettings.SDLdb_Mode == UserCardSyncMode.UseAssociatedCardData)
            {
                var cardList = GetCards(user).Take(3);
                if (cardList == null || !cardList.Any())
                {
                    packet.Params.AddRange(Enumerable.Repeat(string.Empty, 3));
                }
                else
                {
                    packet.Params.AddRange(cardList);
                    // Pads to exactly three card fields, e.g. one card value gives that value
                    // followed by two empty strings.
                    packet.Params.AddRange(Enumerable.Repeat("", 3 - cardList.Count()));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(settings.SDLdb_Badge1))
                {
                    packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_Badge1) as string ?? "");
                }
                else
                {
                    packet.Params.Add(string.Empty);
                }

                if (!string.IsNullOrEmpty(settings.SDLdb_Badge2))
                {
                    packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_Badge2) as string ?? "");
                }
                else
                {
                    packet.Params.Add(string.Empty);
                }

                if (!string.IsNullOrEmpty(settings.SDLdb_Badge3))
                {
                    packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_Badge3) as string ?? "");
                }
                else
                {
                    packet.Params.Add(string.Empty);
                }
            }

            // Dates are sent as yyyy-MM-dd; a missing start date becomes an empty field.
            if (user.StartDateTime.HasValue)
            {
                packet.Params.Add(user.StartDateTime.Value.ToString("yyyy-MM-dd"));
            }
            else
            {
                packet.Params.Add(string.Empty);
            }

            if (user.ExpiryDateTime.HasValue)
            {
                packet.Params.Add(user.ExpiryDateTime.Value.ToString("yyyy-MM-dd"));
            }
            else
            {
                // A user without an expiry gets one thirty years after the current local time.
                packet.Params.Add(DateTimeOffset.Now.AddYears(30).ToString("yyyy-MM-dd"));
            }

            // Versions below 1 end the packet after the expiry date, with no time profile or
            // floors.
            if (!IncludeTimeProfile())
            {
                return packet;
            }

            if (!string.IsNullOrEmpty(settings.SDLdb_ProfileName))
            {
                packet.Params.Add(user.CustomFieldAccessor.GetValue(settings.SDLdb_ProfileName) as string ?? "");
            }
            else
            {
                packet.Params.Add(string.Empty);
            }

            if (!IncludeFloors())
            {
                return packet;
            }

            // Auto-destination data takes precedence: when that field holds a non-empty string,
            // the floor, optional zone, optional boarding floor and optional boarding zone are
            // joined by commas, e.g. 5, A, 1 and B give "5,A,1,B", and the method returns. The
            // boarding zone is read only when a boarding floor is present.
            var floors = "";
            if (!string.IsNullOrEmpty(settings.SDLdb_AutoDestinationFloorID))
            {
                if (user.CustomFieldAccessor.GetValue(settings.SDLdb_AutoDestinationFloorID) is string floor && !string.IsNullOrEmpty(floor))
                {
                    floors = floor;
                    if (!string.IsNullOrEmpty(settings.SDLdb_AutoDestinationZoneID))
                    {
                        if (user.CustomFieldAccessor.GetValue(settings.SDLdb_AutoDestinationZoneID) is string floorSuffix && !string.IsNullOrEmpty(floorSuffix))
                        {
                            floors = string.Concat(floor, ",", floorSuffix);
                        }
                    }
                    if (!string.IsNullOrEmpty(settings.SDLdb_AutoDestinationBoardingFloorID))
                    {
                        if (user.CustomFieldAccessor.GetValue(settings.SDLdb_AutoDestinationBoardingFloorID) is string allowedFloors && !string.IsNullOrEmpty(allowedFloors))
                        {
                            var allowed = allowedFloors;
                            if (!string.IsNullOrEmpty(settings.SDLdb_AutoDestinationBoardingZoneID))
                            {
                                if (user.CustomFieldAccessor.GetValue(settings.SDLdb_AutoDestinationBoardingZoneID) is string allowedSuffix && !string.IsNullOrEmpty(allowedSuffix))
                                {
                                    allowed = string.Concat(allowedFloors, ",", allowedSuffix);
                                }
                            }
                            floors = string.Concat(floors, ",", allowed);
                        }
                    }
                    packet.Params.Add(floors);
                    return packet;
                }
            }

            // Otherwise the home floor comes from the default-floor custom field and is reloaded
            // through a session by its ID, with 0 when the field holds no LiftFloor; its name and
            // SDLPort_FloorID code form "name,code".
            var homeFloor = user.CustomFieldAccessor.GetValue(settings.SDLdb_DefaultFloor) as LiftFloor;
            using (var session = _liftService.Host.GetSession())
                homeFloor = session.GetObject<LiftFloor>(homeFloor != null ? homeFloor.ID : 0L);
            if (!string.IsNullOrEmpty(homeFloor?.Name))
            {
                if (homeFloor?.CustomFieldAccessor?.GetValue(settings.SDLPort_FloorID) is string homeFloorCode)
                {
                    floors = string.Concat(homeFloor.Name, ",", homeFloorCode);
                }
            }

            // The configured boarding floor's name and code are appended after a comma when its
            // code field is a string, e.g. home "L5,05" and boarding "L1,01" give "L5,05,L1,01".
            if (!string.IsNullOrEmpty(settings.BoardingFloor?.Name))
            {
                if (settings.BoardingFloor?.CustomFieldAccessor?.GetValue(settings.SDLPort_FloorID) is string defaultFloorCode)
                {
                    floors = string.Concat(new[] { floors, ",", settings.BoardingFloor.Name, ",", defaultFloorCode });
                }
            }

            // When neither floor yields a value the floors field is not added at all.
            if (!string.IsNullOrEmpty(floors))
            {
                packet.Params.Add(floors);
            }

            return packet;
        }

        /// <summary>
        /// Same threshold as IncludeTimeProfile: the version's numeric value must be at least 1.
        /// </summary>
        private bool IncludeFloors()
        {
            return (int)_schindlerLiftSettings.SDLdb_schindlerVersion >= 1;
        }

        private bool IncludeTimeProfile()
        {
            return (int)_schindlerLiftSettings.SDLdb_schindlerVersion >= 1;
        }

        /// <summary>
        /// Lazy iterator over the user's cards whose state is in
        /// CredentialBase.ActiveCredentialStates, yielding one string per accepted card. With a
        /// codec, a card is yielded as its CardNumber only after ToCardData returns true; without
        /// one, SerialAsHex converts it.
        /// </summary>
        private IEnumerable<string> GetCards(User user)
        {
            var activeCards = user
                    .Cards
                    .Where(c => CredentialBase.ActiveCredentialStates.Contains(c.State));

            foreach (var card in activeCards)
            {
                var valueToMap = string.Empty;

                try
                {
                    if (!ValidateCard(user, card))
                    {
                        continue;
                    }

                    if (_codeSnippetCardCodec != null)
                    {
                        if (!_codeSnippetCardCodec.ToCardData(card.CardType.Format, card.CardType, card))
                        {
                            continue;
                        }

                        valueToMap = card.CardNumber;
                    }
                    else
                    {
                        valueToMap = SerialAsHex(card);
                    }
                }
                catch (Exception ex)
                {
                    // A failing card is logged, recorded as an error review event for the user
                    // download transition and skipped, so the remaining cards are still yielded.
                    Log.WriteException(LogLevel.ERROR, ex, string.Concat(
                         $"{nameof(GetCards)}(): User ",
                         user.Name,
                         " , Card ",
                         card.CardNumber,
                         " could not be processed."
                        ));

                    _liftService.RecordReviewEvent(
                        Levels.ERROR,
                        Transitions.User_Download,
                        string.Format("GetCards(): Card. User: {0}, Card: {1}", user.Name, card.CardNumber));
                    continue;
                }
                yield return valueToMap;
            }
        }

        private bool ValidateCard(User user, Card card)
        {
            return true;
        }

        /// <summary>
        /// For DesFire settings the value is the last 16 characters of CardNumber, or all of it
        /// when shorter. Otherwise nine bytes are built: the configured card-type byte, the card
        /// number left-aligned in 64 bits and written big-endian, and the bit count in the last
        /// byte, which overwrites the lowest byte of the shifted number.
        /// </summary>
        private string SerialAsHex(Card card)
        {
            byte[] outputBytes;
            byte bitCount;
            if (_schindlerLiftSettings.ForDesFire())
            {
                var credential = card.CardNumber;
                return credential.Substring(Math.Max(0, credential.Length - 16));
            }
            else
            {
                outputBytes = new byte[9];
                outputBytes[0] = _schindlerLiftSettings.SDLdb_CardTypeByte;
                // CardData[0] holds the bit count; zero falls back to the card format's TotalBits.
                bitCount = card.CardData[0] == 0
                              ? card.CardType.Format.TotalBits
                              : card.CardData[0];
            }

            // The first byte is cleared because it holds the bit count, not part of the number;
            // reversing puts the remaining big-endian bytes into little-endian order for
            // BitConverter on a little-endian machine.
            var cardNumber = new byte[card.CardData.Length];
            Array.Copy(card.CardData, cardNumber, cardNumber.Length);
            cardNumber[0] = 0;
            Array.Reverse(cardNumber);

            // Non-zero bytes beyond the lowest eight would be dropped by the Take below, so they
            // are logged as a truncation warning.
            if (cardNumber.Skip(8).Any(b => b != 0))
            {
                Log.Write(LogLevel.WARNING, string.Concat($"{nameof(SerialAsHex)} : Card Number is larger than 8 bytes (", card.CardNumber, "). Truncating."));
            }

            // ToUInt64 needs eight bytes, so CardData shorter than eight bytes throws below and
            // GetCards skips that card.
            cardNumber = cardNumber.Take(8).ToArray();

            // Shifting by 64 minus the bit count moves the number into the top bits, e.g. CardData
            // 32,0,0,0,0,1,2,3,4 reads as 0x01020304 and becomes 0x0102030400000000.
            var shiftedNumber = BitConverter.GetBytes(BitConverter.ToUInt64(cardNumber, 0) << (64 - bitCount));

            Array.Reverse(shiftedNumber);

            Array.Copy(shiftedNumber, 0, outputBytes, 1, shiftedNumber.Length);
            outputBytes[8] = bitCount;

            // Yields hyphen-separated hex pairs; continuing the example with type byte 0x05, the
            // result is "05-01-02-03-04-00-00-00-20".
            return BitConverter.ToString(outputBytes);
        }

        /// <summary>
        /// An Unknown-type packet with no parameters, used as the default and failure result of
        /// TryBuildCardRequest.
        /// </summary>
        internal Message2 CreateInactiveCard()
        {
            var pack = new Message2();
            pack.FType = Message2.MessageType.Unknown;

            return pack;
        }
    }
}
