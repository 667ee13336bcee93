/*
 * Turns a card into the text the elevator system receives, and builds the HttpClient that talks to
 * the elevator service, both reading the shared serviceSettings. ComputeCardCode logs an access
 * check and an optional codec conversion, then returns the card's serial number as text.
 * CreateHttpClient sets the base address and an Authorization header derived from ClientId.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        /// <summary>
        /// Works out the code sent to the elevator system for a card
        /// </summary>
        private string ComputeCardCode(Card card)
        {
            var log = new AutoLog(
                LogLevel.Debug,
                ResourceStrings.FromMilliseconds(172427),
                new object[] { serviceSettings.Name, card.ToString() });

            // Failures in the access check or the codec are logged at Error level and swallowed,
            // so the method still returns a code.
            try
            {
                // The codec conversion runs only when the card has no access, and its boolean
                // result only decides whether a note is appended.
                if (accessChecker.HasCardAccess(card.CardType, card))
                {
                    log.AppendToMessage(ResourceStrings.FromMilliseconds(172508));
                }
                else if (cardCodec != null)
                {
                    if (cardCodec.ToCardData(card.CardType.Format, card.CardType, card))
                    {
                        log.AppendToMessage(ResourceStrings.FromMilliseconds(172551));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(
                    LogLevel.Error,
                    ex,
                    string.Concat(new string[]
                    {
                        ResourceStrings.FromMilliseconds(167087),
                        serviceSettings.Name,
                        ResourceStrings.FromMilliseconds(172596),
                        card.Name,
                        ResourceStrings.FromMilliseconds(10862)
                    }));
            }

            log.AppendToMessage(ResourceStrings.FromMilliseconds(172641), card.CardNumber);
            // The returned code comes from CardSerialNumber alone, whatever the checks above
            // found; CardNumber is only written to the log.
            var code = card.CardSerialNumber;
            return code.ToString();
        }

        /// <summary>
        /// Creates the HTTP client used to talk to the elevator service
        /// </summary>
        private HttpClient CreateHttpClient()
        {
            var handler = new WebRequestHandler();
            var client = new HttpClient(handler);
            // BaseAddress lets later requests use relative paths; a malformed ACIapi_BaseURL makes
            // the Uri constructor throw here.
            client.BaseAddress = new Uri(serviceSettings.ACIapi_BaseURL);

            if (serviceSettings.ACIapi_DisableSSLCertificateValidation)
            {
                handler.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            }

            // The credential is ClientId placed into a format string, then UTF-8 encoded and
            // Base64 encoded. The scheme name also comes from ResourceStrings, and the header is
            // sent with every request this client makes.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                ResourceStrings.FromMilliseconds(172668),
                Convert.ToBase64String(
                    Encoding.UTF8.GetBytes(
                        string.Format(ResourceStrings.FromMilliseconds(172679), ClientId))));

            return client;
        }
    }
}
