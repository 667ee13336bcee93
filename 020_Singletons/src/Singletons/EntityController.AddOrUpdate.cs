/*
 * Handles an HTTP POST whose body is an XML document describing one database object, and saves it
 * through an operator session. AddOrUpdate reads the body and uses the root element name to pick
 * the object type. It checks write access before any deserialization, then sends the object to a
 * handler chosen by its runtime type. It replies with a serialized result carrying the address,
 * the ID when there is one, and optionally the object. CompressResponse writes a string into a
 * response, gzip-compressing it when the settings, the size and the request allow.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Xml;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
	public partial class EntityController : System.Web.Http.ApiController
	{        

        [System.Web.Http.HttpPost]
        public async Task<IHttpActionResult> AddOrUpdate([FromUri] AddOrUpdateQueryParams QueryParams)
        {
            string xmlString = await Request.Content.ReadAsStringAsync();

            if (string.IsNullOrWhiteSpace(xmlString))
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.BadRequest, "The parameters were passed incorrectly."));

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external entities or DTDs; malformed XML
            // still throws an XmlException, which is not caught here.
            xdoc.XmlResolver = null;
            xdoc.LoadXml(xmlString);

            var typeName = xdoc.DocumentElement?.Name;

            // The root element's name alone selects the type, so a body rooted in an unknown
            // element is rejected before any session is opened.
            var typeInfo = DBObjectTypeInfo.Get(typeName);
            if (typeInfo == null)
            {
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.BadRequest, string.Format("The type '{0}' is not supported by this API.", typeName)));
            }


            if (!CheckAccess(typeInfo.Type, ApiCategories.AccessOperation.Write))
            {
                return ResponseMessage(UnauthorizedResponse(ApiCategories.AccessOperation.Write));
            }

            using (ISession apiSession = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                var serializer = new IntegritiXmlSerializer(apiSession);
                serializer.ReadOnly = true;
                DBObject o = serializer.Deserialize(xmlString);
                AddOrUpdateResult result = new AddOrUpdateResult();

                // The first matching pattern wins; objects that are not User, Entity or Review are
                // saved directly.
                if (o is User u)
                {
                    ImportUser(apiSession, u);
                }
                else if (o is Entity e)
                {
                    SaveEntity(apiSession, e);
                }
                else if (o is Review r)
                {
                    ProcessReview(apiSession, r);
                }
                else
                {
                    apiSession.Save(o);
                }


                result.Address = (o as Entity)?.Address ?? o.ToString();
                if(o is Entity entity)
                {
                    result.ID = entity.ID.ToString();
                }


                // The ID part appears only for entities. For Address "A1" and ID "7", the message
                // reads "Successfully Compiled Object A1 - 7" followed by the resource string.
                result.Message = ("Successfully Compiled Object " + result.Address + (String.IsNullOrWhiteSpace(result.ID) ? "" : " - " + result.ID) + ResourceStrings.FromMilliseconds(295863));

                if(QueryParams != null && QueryParams.IncludeObjectInResult)
                {
                    result.NewOrUpdatedObject = o;
                    // This is set on the serializer that deserialized the body, just before it
                    // serializes the result.
                    serializer.ControllerMode = true;
                }

                // Serialization happens inside the using block, so the session is still open.
                return ResponseMessage(BuildMessageResponse(result.XMLSerialize(serializer).ToString()));
            }
        }

        private async Task CompressResponse(string Content, HttpResponseMessage Response, string Encoding)
        {
            // The threshold is compared against the string's character count, not its UTF-8 byte
            // length.
            if (ServiceSettings.DisableResponseCompression || Content.Length <= compressionThreshold || !FilterBuilder.AcceptsCompression(Request))
            {
                // The Encoding parameter is passed as the media type here and as a header value
                // below.
                Response.Content = new StringContent(Content, System.Text.Encoding.UTF8, Encoding);
                return;
            }

            byte[] byteData = System.Text.Encoding.UTF8.GetBytes(Content);
            using (var buffer = new MemoryStream())
            {
                using (var gzipStream = new GZipStream(buffer, CompressionMode.Compress))
                {
                    await gzipStream.WriteAsync(byteData, 0, byteData.Length);
                    // Closing the gzip stream flushes its final block into the buffer, so ToArray
                    // must come after it or the output would be truncated.
                    gzipStream.Close();
                    byteData = buffer.ToArray();
                    Response.Content = new ByteArrayContent(byteData);
                    Response.Content.Headers.Remove(ResourceStrings.FromMilliseconds(241658));
                    Response.Content.Headers.Add(ResourceStrings.FromMilliseconds(241683), ResourceStrings.FromMilliseconds(135235));
                    Response.Content.Headers.Add(ResourceStrings.FromMilliseconds(241658), Encoding);
                }
            }
        }
    }

}
