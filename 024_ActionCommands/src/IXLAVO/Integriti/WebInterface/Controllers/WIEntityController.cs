/*
 * Serves entity data over HTTP: JSON schemas, stored photographs, single entities or blank
 * templates, deletes, inserts or updates, and paged grid rows. Most handlers resolve the entity
 * type from its name through DBObjectTypeInfo, then open their own session, which is disposed
 * before returning. Reads use the same Json.NET settings, so enums appear as names and reference
 * cycles are skipped. Writes convert keys through the primary key's type converter, or go through
 * DBObjectPersister inside a transaction.
 */
namespace IXLAVO.Integriti.WebInterface.Controllers
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using System.Web.Http;
    using ActionCommands;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.WebInterface.Models;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;



    /// <summary>
    /// Entity controller
    /// </summary>
    [RoutePrefix("api/entity")]
    [ActionLoggingFilter]
    public class WIEntityController : WebInterfaceControllerBase
    {
        /// <summary>
        /// Gets the schema of an entity type.
        /// </summary>
        /// <param name="entityTypeName">Name of the entity type.</param>
        /// <returns></returns>
        [Route("schema/{entityTypeName}")]
        [HttpGet]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetSchema(string entityTypeName)
        {
            // SchemaBuilder receives the controller itself, and a null root schema for the name
            // becomes 404.
            SchemaBuilder jg =new SchemaBuilder(this);

            var obj = jg.BuildRootSchema(entityTypeName);
            if (obj == null)
                return NotFound();
            return Ok(obj);

           
        }

        /// <summary>
        /// Photographs the specified photograph GUID.
        /// </summary>
        /// <param name="strId">The photograph GUID.</param>
        /// <returns>Returns a photo.</returns>
        [Route("photograph/{strId}")]
        [HttpGet]
        [ControllerAuthorizationFilter]
        public IHttpActionResult Photograph(string strId)
        {
            HttpResponseMessage response = Request.CreateResponse();
            using (ISession session = CreateSession())
            {
                Guid photoGuid;
                // A malformed GUID string gives 404 rather than an error, before any query runs.
                if (!Guid.TryParse(strId, out photoGuid))
                {
                    return NotFound();
                }

                Photograph dbPhoto =
                    session
                        .CreateQuery<Photograph>()
                        .Where(Filter.Equal("ID", photoGuid))
                        .FirstResult();
                // A missing row, null image data or zero-length image data all give 404, so this
                // path never returns an empty image body.
                if (dbPhoto == null|| dbPhoto.ImageData == null 
                    || dbPhoto.ImageData.Length == 0)
                { 
                    return NotFound();
                }

                // The stored bytes are streamed back unchanged and are always labelled image/jpeg.
                MemoryStream resultStream = new MemoryStream(dbPhoto.ImageData);
                response.Content = new StreamContent(resultStream);
                response.Content.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
                return ResponseMessage(response);
            }
        }

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="entityId">The entity identifier.</param>
        /// <returns></returns>
        [Route("{entityType}/{entityId?}")]
        [HttpGet]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetEntity(string entityType, string entityId = null)
        {
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(entityType);
            if (typeInfo == null)
                return NotFound();

            // The response is created up front, and each branch only fills in its JSON content.
            var response = Request.CreateResponse();
            Log.Write(LogLevel.DEBUG, "GetEntity: {0} {1}", entityType, entityId);

            // Enums are written as names, repeated references are skipped instead of throwing, and
            // DbObjectContractResolver decides which members appear.
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Converters.Add(new StringEnumConverter());
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            settings.Formatting = Formatting.Indented;
            settings.ContractResolver = new DbObjectContractResolver(true);

            // With no ID, the response is a newly constructed instance of the type, serialized as
            // a template with its default values.
            if (string.IsNullOrEmpty(entityId))
            {
                var jsonString =
                    JsonConvert.SerializeObject((DBObject)Activator.CreateInstance(typeInfo.Type), settings);

                response.Content = new StringContent(jsonString, Encoding.UTF8, "application/json");
                return ResponseMessage(response);
            }
            else
            {

                using (ISession session = CreateSession())
                {
                    // The ID text is converted to the primary key's own type using the invariant
                    // culture. For example, "42" becomes the int 42 for an integer key, and a GUID
                    // string becomes a Guid for a Guid key.
                    var actualId =
                        TypeDescriptor
                            .GetConverter(typeInfo.ORMTypeInfo.PrimaryKey.TargetType)
                            .ConvertFromInvariantString(entityId);

                    // GetObject looks the row up by type and converted key, and a missing row
                    // gives 404.
                    var obj = session.GetObject(typeInfo.Type, actualId);
                    if (obj == null)
                        return NotFound();

                    var jsonString2 = JsonConvert.SerializeObject((DBObject)obj, settings);
                    
                    response.Content = new StringContent(jsonString2, Encoding.UTF8, "application/json");

                    return ResponseMessage(response);
                }
            }
        }

        /// <summary>
        /// Deletes the entity.
        /// </summary>
        /// <returns>Returns 200 ok</returns>
        [Route("delete")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult DeleteEntity([FromBody]TypedId typedId)
        { 

            // The posted TypedId supplies both the type name and the key text, which are converted
            // as in GetEntity before Delete is called.
            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(typedId.Type);
            using (ISession session = CreateSession())
            {
                var entityId =
                    TypeDescriptor
                        .GetConverter(typeInfo.ORMTypeInfo.PrimaryKey.TargetType)
                        .ConvertFromInvariantString(typedId.Id);

                // The session is disposed right after Delete, and this method opens no transaction
                // around it.
                session.Delete(typeInfo.Type, entityId);
            }
            return Ok();
        }

        /// <summary>
        /// Update/insert entity.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="entityId">The entity identifier.</param>
        /// <returns></returns>
        [Route("{entityType}/{entityId?}")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public async Task<IHttpActionResult> PersistsEntity(string entityType, string entityId = null)
        {
            WebSession identity = GetSession();

            string payload = await Request.Content.ReadAsStringAsync();

            // An empty ID becomes Guid.Empty, which is what the persister receives when no ID is
            // given. Any non-empty ID must parse as a GUID, or Guid.Parse throws before a session
            // is opened.
            var entityGuid =
                string.IsNullOrEmpty(entityId)
                    ? Guid.Empty
                    : Guid.Parse(entityId);

            using (ISession session = CreateSession())
            {
                // The transaction begins before persisting and is committed only after
                // PersistDBObject returns, so an exception there skips the commit.
                session.BeginTransaction();
                DBObjectPersister.PersistDBObject(
                    identity.Operator, entityType, entityGuid, payload, session);
                
                session.Transaction.Commit();
                //standard response stuff
                return Ok();

            }
        }

        /// <summary>
        /// Gets a grid's data.
        /// </summary>
        /// <param name="filter">Filter parameters.</param>
        /// <returns>Returns a list of entity data.</returns>
        [Route("gridData")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetGridData([FromBody] GridRequestFilter filter)
        {
            Console.WriteLine(@"Get Grid Data: "+ filter.TypeName);
            var response = Request.CreateResponse();
            GridQuery gh = new GridQuery(filter);

            using (ISession session = CreateSession())
            {
                // Both calls share this session and the same GridQuery instance, with LoadIds
                // always called before GetPage.
                gh.LoadIds(session);
                GridRequestResult data = gh.GetPage(session);
                
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                settings.Converters.Add(new StringEnumConverter());
                settings.Formatting = Formatting.Indented;
                // No $type metadata is emitted, and navigation-group properties are kept only when
                // the grid's type is NavigationGroup.
                settings.TypeNameHandling = TypeNameHandling.None;
                settings.ContractResolver = new DbObjectContractResolver(true)
                {
                    KeepNavigationGroupProperties = gh.TypeInfo.Type == typeof (NavigationGroup)
                };


                // The whole page result is serialized once and sent as indented UTF-8 JSON.
                var jsonString =JsonConvert.SerializeObject(data,settings);
                response.Content = new StringContent(jsonString, Encoding.UTF8, "application/json");

                return ResponseMessage(response);
            }
        }
    }
}
