/*
 * Turns virtual card badge events from the Veldadex elevator service into swipe requests for a
 * lift car. The constructor subscribes to the service's event and builds a custom card codec when
 * the settings supply one, and UnsubscribeBadgeEvents detaches the handler again. For each event
 * the reader is reloaded from the database and must be related to a controller group. The lift car
 * is then picked by subnet ID, and its sort order, terminal number, home floor and a PIN derived
 * from the card are gathered before the swipe is sent synchronously. Any failure is logged rather
 * than rethrown.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Linq;

namespace Singletons
{
    public class CardBadgeHandler
    {
        private VeldadexElevatorService2 m_veldadexService;
        /// <summary>
        /// Stays null when the settings give no codec, and then every PIN is built from the raw
        /// card ID.
        /// </summary>
        private CodeSnippetCardCodec m_customCardCodec;
        public CardBadgeHandler(VeldadexElevatorService2 veldadexService)
        {
            this.m_veldadexService = veldadexService;

            // The service keeps a reference to this instance through the subscription until
            // UnsubscribeBadgeEvents removes it.
            this.m_veldadexService.VirtualCardBadgeReceived += OnVirtualCardBadgeReceived;
            if (this.m_veldadexService.ServiceSettings.UserSync_CardCodec != null)
            {
                this.m_customCardCodec = new CodeSnippetCardCodec(this.m_veldadexService.ServiceSettings.UserSync_CardCodec);
            }
        }

        /// <summary>
        /// Every exception thrown inside, including the deliberate NotSupportedException and
        /// FormatException throws, ends in the catch below and is logged with the reader name and
        /// subnet ID.
        /// </summary>
        private void OnVirtualCardBadgeReceived(object veldadexControllerClient, VirtualCardBadgeMessageEventArgs e)
        {
            try
            {
                InvokeVirtualCardReadMessage message = e.Message;

                LANModuleBase llModuleBase = message.VeldadexIntelligentReaderModule;
                IntelligentReaderModule veldadexIntelligentReader =
                    llModuleBase as IntelligentReaderModule;

                if (veldadexIntelligentReader == null)
                    throw new NotSupportedException(
                        "Virtual Card Badge message does not contain a Veldadex Intelligent Reader");
                using (ISession session = m_veldadexService.OrmSession.GetSession())
                {
                    // Reloads the reader by ID in this session, and the lift cars and custom
                    // fields used below are read from this copy.
                    IntelligentReaderModule modul = session.CreateLinqQuery<IntelligentReaderModule>().Where(s => s.ID == veldadexIntelligentReader.ID).FirstOrDefault();
                    // A reader is processed only when it is the lift car of some controller group
                    // relationship; any other reader returns quietly after a trace log.
                    if (!this.m_veldadexService.ServiceSettings.ControllerVELDADEXGroupRelationships.Select(s => (object)s.IntegritiLiftCar.ID).Contains(modul.ID))
                    {
                        IXLAVO.Logging.Log.Write(LogLevel.Trace, $"LIFT READER: {modul?.Name} has not relationship with any controllers, i am aborting the lift calcs");
                        return;
                    }

                    // The subnet ID selects one of the reader's eight car slots; an ID outside 1
                    // to 8 or an empty slot gives null.
                    LiftCar targetCar = GetLiftCar(modul, message.VeldadexSubNetID);
                    if (targetCar == null)
                    {
                        throw new NotSupportedException(
                            $"It is not possible to send virtual card data to the car for reader {modul.Name} (subnetid {message.VeldadexSubNetID}).");
                    }


                    bool iflrContactless = false;
                    // The swipe is flagged contactless only when the registry has a virtual card
                    // codec for this car's GID.
                    if (m_veldadexService.CardCodecRegistry.HasVirtualCardCodecDefined(targetCar.GID))
                    {
                        iflrContactless = true;
                    }

                    int orderingInt = 0;
                    // With a sort order field configured, its value must parse as an integer; "3"
                    // gives 3, while "abc" is logged and leaves 0.
                    if (!String.IsNullOrWhiteSpace(m_veldadexService.ServiceSettings.LiftSortOrderField))
                    {
                        string construct = targetCar.CustomFieldAccessor.GetValue(m_veldadexService.ServiceSettings.LiftSortOrderField) as string;
                        if (!Int32.TryParse(construct, out orderingInt))
                        {
                            IXLAVO.Logging.Log.Write(LogLevel.Error, $"VeldadexLive Service errored whilst trying to parse order for {targetCar.Name} parsed string: {construct}.");
                        }
                    }

                    // A zero from any source, including a parsed "0", falls back to the smallest
                    // tree order among the relationships for this car.
                    if (orderingInt == 0)
                    {
                        orderingInt = m_veldadexService.ServiceSettings.ControllerVELDADEXGroupRelationships.Where(r => (int)r.IntegritiLiftCar.ID == targetCar.ID).OrderBy(r => r.m_groupControllerReaderTreeOrder).FirstOrDefault().m_groupControllerReaderTreeOrder;
                    }

                    string terminalValue = targetCar.CustomFieldAccessor.GetValue(m_veldadexService.ServiceSettings.VeldadexCF_TerminalId) as string;
                    LiftFloor homeFloor = targetCar.EMSFloor;
                    if (terminalValue == null)
                    {
                        throw new NotSupportedException("The target lift car does not define a terminal number.");
                    }
                    if (homeFloor == null)
                    {
                        throw new NotSupportedException("The target lift car does not define a home floor.");
                    }

                    int terminalId = 0;
                    try
                    {
                        // A bad terminal number is rethrown as a FormatException that keeps the
                        // parse error as its inner exception.
                        terminalId = Int32.Parse(terminalValue);
                    }
                    catch (Exception parseException)
                    {
                        throw new FormatException($"Unable to parse lift car terminal number \"{terminalValue}\".", parseException);
                    }

                    string cardId = message.CardId;

                    // The first card whose stored card data equals the message's card data decides
                    // how the PIN is built.
                    Card cardData = session.CreateLinqQuery<Card>().Where(n =>
                            n.CardData == message.CardData)
                        .FirstOrDefault();
                    string pin = null;
                    string pinWithoutBadge = null;

                    if (cardData != null)
                    {
                        if (cardData.CardType != null)
                        {
                            // The card type's company code custom field is sent as its own swipe
                            // argument and also serves as a prefix to strip from the PIN.
                            pinWithoutBadge = cardData.CardType.CustomFieldAccessor.GetValue(m_veldadexService.ServiceSettings.VeldadexCF_CompanyCode) as string;
                            // Without a card format or a custom codec the PIN is just the
                            // normalised numeric card ID.
                            if (cardData.CardType.Format == null || m_customCardCodec == null)
                            {
                                pin = AccessProfileSync.NormalisePin(Convert.ToUInt64(cardId));
                                IXLAVO.Logging.Log.Write(LogLevel.Debug, "Card is not subject to having any customized card codecs.");
                            }
                            else
                            {
                                pin = AccessProfileSync.GetCardValue(cardData, pinWithoutBadge, m_customCardCodec);
                                if (!String.IsNullOrWhiteSpace(pinWithoutBadge))
                                {
                                    // Strips a leading company code, so a decoded "12345678" with
                                    // code "123" becomes "45678".
                                    if (pin.StartsWith(pinWithoutBadge))
                                    {
                                        pin = pin.Substring(pinWithoutBadge.Length);
                                    }
                                }
                                IXLAVO.Logging.Log.Write(LogLevel.Debug, "Card number decoded using the customized card codec.");
                            }
                        }
                    }

                    if (String.IsNullOrWhiteSpace(pin))
                    {
                        // An unknown card, or one whose decoding gave an empty PIN, falls back to
                        // the raw card ID; a non-numeric ID throws here and is logged by the
                        // catch.
                        pin = AccessProfileSync.NormalisePin(Convert.ToUInt64(cardId));
                        IXLAVO.Logging.Log.Write(LogLevel.Debug, "[LIFT READER]: Card number could not be decoded, using the raw credential.");
                    }
                    else if (pin.Length < 4)
                    {
                        // A PIN shorter than four characters is replaced by the card ID in plain
                        // decimal form, without normalising.
                        pin = Convert.ToUInt64(cardId).ToString();
                    }

                    // GetAwaiter().GetResult() blocks the event thread until the send completes,
                    // so send failures reach the catch below. The home floor address is converted
                    // to an int for the floor argument.
                    m_veldadexService.VeldadexApi.SendSwipeAsync(
                        "Virtual Card Badge", pinWithoutBadge, pin, Convert.ToInt32(homeFloor.Address), terminalId, orderingInt, iflrContactless).GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                // The reader name is read with ?. because the message's reader module may be null.
                LANModuleBase reader = e.Message.VeldadexIntelligentReaderModule;
                IXLAVO.Logging.Log.WriteException(LogLevel.Error,
                    ex, string.Format("Error while processing virtual card badge swipping from reader {0} (subnetid {1}): {2}", reader?.Name, e.Message.VeldadexSubNetID, ex.Message));
            }
        }

        /// <summary>
        /// Maps subnet IDs 1 to 8 onto the reader's matching car property; the parameter named
        /// targetCar is the reader module, and any other value returns null.
        /// </summary>
        public LiftCar GetLiftCar(IntelligentReaderModule targetCar, int v)
        {
            switch (v)
            {
                case 1:
                    return targetCar.Lift_SubNet_1_Car;
                case 2:
                    return targetCar.Lift_SubNet_2_Car;
                case 3:
                    return targetCar.Lift_SubNet_3_Car;
                case 4:
                    return targetCar.Lift_SubNet_4_Car;
                case 5:
                    return targetCar.Lift_SubNet_5_Car;
                case 6:
                    return targetCar.Lift_SubNet_6_Car;
                case 7:
                    return targetCar.Lift_SubNet_7_Car;
                case 8:
                    return targetCar.Lift_SubNet_8_Car;
            }

            return null;
        }
        public void UnsubscribeBadgeEvents()
        {
            // Detaches the handler that the constructor attached, so this instance no longer
            // receives badge events.
            this.m_veldadexService.VirtualCardBadgeReceived -= OnVirtualCardBadgeReceived;
        }
    }
}
