/*
 * Handles HTTP API requests for RequestHandler2 and builds data for virtual card reads.
 * ProcessRequest reads the whole request body and classifies it with RequestHandler. It then sends
 * an action message, applies a query filter, or saves a deserialized database object and replies
 * with an XML Result element. ProcessVirtualCardRead fills an InvokeVirtualCardReadMessage from
 * one of three query-string sources. WriteEmbeddedResource writes a "notify"-prefixed manifest
 * resource to a listener response, and DispatchMessageRequest passes a request to ReportHandler
 * together with the shared response and server connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Xml.Linq;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        /// <summary>
        /// Sources are checked in a fixed order: raw CardData, then a stored card whose ID is under
        /// the CardDataValues.CardType key, then LicencePlate. The first one present decides the
        /// result, and if none is present an exception is thrown.
        /// </summary>
        private static void ProcessVirtualCardRead(RequestHandler apiRequest, InvokeVirtualCardReadMessage invokeMessage, ISession db)
        {
            if (apiRequest.QueryString["CardData"] != null)
            {
                invokeMessage.CardData = Convert.FromBase64String(apiRequest.QueryString["CardData"]);
                string bits = apiRequest.QueryString["Bits"];
                // Without Bits, the count covers every decoded byte, so 4 bytes give 32 bits; a
                // non-numeric Bits value makes int.Parse throw.
                invokeMessage.BitCount = bits == null ? invokeMessage.CardData.Length * 8 : int.Parse(bits);
                return;
            }

            if (apiRequest.QueryString[CardDataValues.CardType] != null)
            {
                var cardSearch = db.CreateLinqQuery<Card>();
                // The query-string value must be a valid Guid string, since it is parsed with
                // Guid.Parse and compared to Card.ID.
                var card = cardSearch.Where(th => th.ID == Guid.Parse(apiRequest.QueryString[CardDataValues.CardType]))
                    .FirstOrDefault();

                // now check for card as null
                if (card == null || card.CardType == null || card.CardType.Format == null)
                {
                    throw new Exception(Macros.WEB_API_RESPONSE_ERROR_OBJECT_EMPTY);
                }

                // The bit count comes from the card type's format, not from the length of the
                // stored data.
                invokeMessage.BitCount = card.CardType.Format.TotalBits;
                invokeMessage.CardData = card.CardData;
                return;
            }

            if (apiRequest.QueryString["LicencePlate"] != null)
            {
                // Of the custom software codec formats using ISO_HID_26, the most recently
                // modified one is used.
                var cardFormat = db.CreateLinqQuery<CardFormat>()
                    .Where(th => th.CardType == CardTypes.CustomSoftwareCodec && th.SoftwareCodecType == SoftwareCodecType.ISO_HID_26 ).OrderByDescending(th => th.ModifiedDate).FirstOrDefault();
                if (cardFormat == null)
                {
                    throw new Exception(Macros.WEB_API_RESPONSE_ERROR_OBJECT_EMPTY);
                }

                var cardDataCodec = new LicencePlateCardDataCodec();
                var card = new Card();
                card.CardNumber = apiRequest.QueryString["LicencePlate"];
                // The codec encodes the plate held in CardNumber into the temporary card's
                // CardData, and only those bytes are passed on.
                cardDataCodec.ToCardData(cardFormat, null, card);

                invokeMessage.CardData = card.CardData;
                invokeMessage.BitCount = cardFormat.TotalBits;
                return;
            }

            throw new Exception(Macros.WEB_API_RESPONSE_ERROR_OBJECT_EMPTY);
        }

        public static bool WriteEmbeddedResource(string message, HttpListenerResponse context)
        {
            // Newlines are turned into literal \r\n text before the resource name is built.
            message = message.Replace(System.Environment.NewLine, "\\r\\n");

            // If no resource named "notify" plus the message exists, the method returns false and
            // leaves the response unwritten.
            System.IO.Stream input = typeof(RequestHandler2).Assembly.GetManifestResourceStream(string.Concat("notify", message));
            try
            {
                if (input == null)
                    return false;

                // The resource is buffered in memory first so that ContentLength64 can be set
                // before any body bytes are written.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    input.CopyTo(ms);

                    context.StatusCode = 200;
                    context.AddHeader("X-Header", "value");
                    // The MIME type is looked up from the file extension in the message.
                    context.ContentType = MimeMapping.GetMimeMapping(message);
                    context.ContentLength64 = ms.Length;
                    context.OutputStream.Write(ms.ToArray(), 0, (int)ms.Length);

                    // Closing here ends the response, so callers that receive true must not write
                    // to it again.
                    context.Close();
                }
            }
            finally
            {
                // The resource stream is disposed on both the found and the not-found paths.
                input?.Dispose();
            }
            return true;
        }

        private void DispatchMessageRequest(RequestHandler apiRequest)
        {
            var dispatcher = new ReportHandler(apiRequest, response, serverConnection);
            dispatcher.ProcessRequest();
        }

        private void ProcessRequest()
        {
            string body;
            // The body is read in full before branching because every branch below uses it.
            using (var reader = new StreamReader(request.InputStream))
            {
                body = reader.ReadToEnd();
            }

            autoLog?.AppendToMessage("Request received: {0}", new object[] { body ?? "(null)" });

            var apiRequest = new RequestHandler(request);
            RequestHandler.RequestTypes requestType = apiRequest.RequestType;
            switch (requestType)
            {
                case RequestHandler.RequestTypes.XML_ControlAsync:
                    // The async variant passes a zero timeout, and XML_Control below passes five
                    // seconds.
                    SendActionMessage(body, TimeSpan.Zero);
                    return;
                case RequestHandler.RequestTypes.XML_Control:
                    SendActionMessage(body, TimeSpan.FromSeconds(5d));
                    return;
                case RequestHandler.RequestTypes.XML_Query:
                    ApplyFilter(body, apiRequest);
                    return;
                default:
                    // Any other request type is treated as a serialized database object to save.
                    DBObject dbObject = GetDbObject(body);
                    var result = new XElement(XName.Get("Result"));
                    // The session runs as the current operator on a new server session.
                    using (ISession session = new OperatorSession(serverConnection.GetSession(), currentOperator))
                    {
                        // Review, User and Entity get their own save routines, and any other type
                        // uses a plain session.Save.
                        if (dbObject is Review review)
                        {
                            ApplyReviewSchedule(session, review);
                        }
                        else if (dbObject is User user)
                        {
                            SaveUser(session, user);
                        }
                        else if (dbObject is Entity entity)
                        {
                            SaveEntity(session, entity);
                        }
                        else
                        {
                            session.Save(dbObject);
                        }

                        // The ID is read after the save, and entities also report their Address.
                        result.Add(new XElement(XName.Get("ID"), dbObject.GetIdentity().ToString()));
                        if (dbObject is Entity)
                        {
                            result.Add(new XElement(XName.Get("Address"), ((Entity)dbObject).Address));
                        }
                    }
                    // The reply is sent only after the session has been disposed.
                    SendResponse(HttpStatusCode.OK, result);
                    return;
            }
        }
    }
}
