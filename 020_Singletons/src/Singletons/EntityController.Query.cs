/*
 * Exposes Web API endpoints that query entities through a filter: `Query` loads a stored
 * `DBObjectFilter` by key, and `FilterPostRaw` deserializes a `FilterExpression` from the request
 * body. Both resolve the target entity type, check the caller's access and pass the filter to
 * `BuildEntityXmlAsync`, which returns the XML sent back as the response.
 * `ParsePropertyNamesFromXml` separately reads an XML document and lists the ORM properties its
 * root element names through attributes and direct child elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Xml;

using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

using ORMTypeInfo = IXLAVO.ORM.Engine.ORMTypeInfo;

namespace Singletons
{
    public partial class EntityController : ApiController
    {
        // POST /api/DBObject/{type}
        [HttpPost, Route( "{type?}" )]
        public async Task<IHttpActionResult> Query( string type, PagedQueryParams queryParams )
        {
            var filterTypeInfo = DBObjectTypeInfo.Get( typeof( DBObjectFilter ) );
            // The route segment is text, so it is converted to whatever type the filter's primary
            // key property has, using invariant culture, before it can be used as a lookup key.
            var filterKey = TypeDescriptor.GetConverter( filterTypeInfo.ORMTypeInfo.PrimaryKey.PropertyInfo.PropertyType ).ConvertFromInvariantString( type );

            DBObjectFilter filter;
            // The lookup session is disposed once the filter is loaded. Only `TargetType` and
            // `FilterExpression` are read from the filter afterwards, under a session opened for
            // the target type.
            using ( ISession lookup = new OperatorSession( ApiContext.GetSession(), Operator ) )
            {
                filter = lookup.GetObject<DBObjectFilter>( filterKey );
                if ( filter == null )
                    return ResponseMessage( Request.CreateErrorResponse( HttpStatusCode.NotFound, string.Format( ResourceStrings.FromMilliseconds( 294723 ), type ) ) );
            }

            var dboType = DBObjectTypeInfo.Get( filter.TargetType );
            if ( dboType == null )
                return ResponseMessage( Request.CreateErrorResponse( HttpStatusCode.NotFound, string.Format( ResourceStrings.FromMilliseconds( 294788 ), filter.TargetType.FullName ) ) );

            // A request for full objects is checked as `Detail` access. Any other request is
            // checked as `Summary`, so summary-only callers can still page through results.
            var operation = !queryParams.FullObject ? ApiCategories.AccessOperation.Summary : ApiCategories.AccessOperation.Detail;
            if ( !CheckAccess( filter.TargetType, operation ) )
                return ResponseMessage( UnauthorizedResponse( operation ) );

            using ( var orm = GetSession( dboType.Type ) )
            {
                var xml = await BuildEntityXmlAsync( orm, new PagedQueryRequest( dboType, Request, queryParams ), filter.FilterExpression );

                return ResponseMessage( BuildMessageResponse( xml.ToString() ) );
            }
        }

        // POST /api/DBObject/{type}/RawFilter
        [HttpPost, Route( "{type}/RawFilter" )]
        public async Task<IHttpActionResult> FilterPostRaw( string type, PagedQueryParams queryParams )
        {
            var dboType = DBObjectTypeInfo.Get( type );
            if ( dboType == null )
                return ResponseMessage( Request.CreateErrorResponse( HttpStatusCode.NotFound, string.Format( @"Unknown type {0}", type ) ) );

            var operation = !queryParams.FullObject ? ApiCategories.AccessOperation.Summary : ApiCategories.AccessOperation.Detail;
            if ( !CheckAccess( dboType.Type, operation ) )
                return ResponseMessage( UnauthorizedResponse( operation ) );

            // The whole request body is the filter definition. An empty body yields 400 before any
            // session is opened.
            var filterStr = await Request.Content.ReadAsStringAsync();
            if ( string.IsNullOrEmpty( filterStr ) )
                return ResponseMessage( Request.CreateErrorResponse( HttpStatusCode.BadRequest, "Unable to read filter definition from request" ) );

            var filter = SerializeHelper.DeserializeItem<FilterExpression>( filterStr );
            using ( var orm = GetSession( dboType.Type ) )
            {
                var xml = await BuildEntityXmlAsync( orm, new PagedQueryRequest( dboType, Request, queryParams ), filter );

                return ResponseMessage( BuildMessageResponse( xml.ToString() ) );
            }
        }

        public static async Task<List<ORMPropertyInfo>> ParsePropertyNamesFromXml( string xml, Type expectedDerivedType )
        {
            var parsed = new List<ORMPropertyInfo>();

            using ( var stringReader = new StringReader( xml ) )
            {
                var readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreWhitespace = true;
                readerSettings.IgnoreComments = true;
                readerSettings.Async = true;
                using ( XmlReader reader = XmlReader.Create( stringReader, readerSettings ) )
                {
                    // Moves to the first node. Whitespace and comments are skipped by the settings
                    // above, so for typical input this is the root element.
                    reader.Read();

                    ORMTypeInfo reqType = ORMTypeInfo.Get( reader.LocalName );
                    // Rejects the document unless the root name maps to an ORM type whose full
                    // name equals the expected type's, so a document for another type yields 400.
                    if ( reqType == null || reqType.Type.FullName != expectedDerivedType.FullName )
                        throw new HttpStatusException( reader.LocalName + ResourceStrings.FromMilliseconds( 294914 ), HttpStatusCode.BadRequest );

                    if ( reader.NodeType == XmlNodeType.Element )
                    {
                        for ( int i = 0; i < reader.AttributeCount; ++i )
                        {
                            reader.MoveToAttribute( i );
                            // Attribute names that are not properties of the type are skipped
                            // silently, and a repeated name is added again.
                            var pii = reqType.GetPropertyInfo( reader.LocalName );
                            if ( pii != null )
                            {
                                parsed.Add( pii );
                            }
                        }
                        // `MoveToAttribute` leaves the reader on an attribute. Returning to the
                        // element is needed before `IsEmptyElement` and `Depth` below report on
                        // the root.
                        reader.MoveToElement();
                    }
                    // A self-closing root such as <X/> has no children, so only its attributes
                    // name fields.
                    if ( reader.IsEmptyElement )
                        return parsed;

                    // Only direct children of the root count. For `<Foo
                    // A="1"><B/><C><D/></C></Foo>` the root is at depth 0, so B and C at depth 1
                    // are collected, D at depth 2 is not, and the result is A, B, C.
                    var depth = reader.Depth;
                    ++depth;

                    while ( await reader.ReadAsync() )
                    {
                        if ( reader.Depth == depth && reader.NodeType == XmlNodeType.Element )
                        {
                            var pii = reqType.GetPropertyInfo( reader.LocalName );
                            if ( pii != null )
                            {
                                parsed.Add( pii );
                            }
                        }
                    }
                }
            }

            // Contains the attribute properties first, in attribute order, followed by
            // child-element properties in document order.
            return parsed;
        }
    }
}
