using Microsoft.Owin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class PagedQueryResult : IDocDescriptionProvider
    {
        /// <summary>
        /// This is kept so that serialization and the next page link can reuse the original query
        /// parameters. It is null after the parameterless constructor, so XMLSerialize and
        /// GetNextPageURL need an instance built from a request.
        /// </summary>
        PagedQueryRequest m_pagedQRequest;
        List<PastAndPresentEntities> m_deletedEntities;

        public PagedQueryResult() 
        {
        }

        /// <summary>
        /// Creates a PagedQueryResult for the given paged query request.
        /// </summary>
        /// <param name="pagedQRequest">Request which generated this result which will be stored to aid for generating next page url.</param>
        /// <param name="rows">List of rows available in this page.</param>
        /// <param name="deletedEntities">List of deleted entities with RowVersion greater than the one specified in the request. Only available when IncludeDeletion is set to true and long poll is enabled. Note that this ignores any filter that might be used for the query</param>
        /// <param name="totalRecords">Total number of rows for this query.</param>
        public PagedQueryResult(PagedQueryRequest pagedQRequest, List<DBObject> rows, List<PastAndPresentEntities> deletedEntities, int totalRecords)
        {
            m_deletedEntities = deletedEntities;
            // A null list is treated as zero deleted entities. GetSerializedDeletedEntities then
            // writes an empty element.
            DeletedSize = m_deletedEntities?.Count ?? 0;

            m_pagedQRequest = pagedQRequest;
            TotalRecords = totalRecords;
            Page = pagedQRequest.QueryParams.Page;
            PageSize = pagedQRequest.QueryParams.PageSize;
            // Rounds up so a partial last page counts. For example, 201 records at 25 per page
            // gives 9 pages. A PageSize of 0 gives a double infinity or NaN before the int cast,
            // so callers must send a positive MaxEntitiesToReturn.
            TotalPages = (int)Math.Ceiling((double)TotalRecords / PageSize);
            // A value of -1 means there is no row version. GetQueryParam then leaves out the row
            // version parameter for anything that is a review, is not long polled, or has no
            // versioned rows.
            RowVersion = -1;
            Rows = rows;
            ResultSize = Rows?.Count() ?? 0;
            // Review requests never carry a row version, even when long poll is set.
            if (!pagedQRequest.IsOfTypeReview)
            {
                if (pagedQRequest.QueryParams.LongPoll)
                {
                    if (typeof(IRowVersionedObject).IsAssignableFrom(pagedQRequest.TypeInfo.Type))
                    {
                        // Only the first and last rows are compared, so this is the highest row
                        // version only when the rows are ordered by row version, ascending or
                        // descending. Every row must implement IRowVersionedObject, or the cast
                        // yields null and this line throws.
                        long maxRowVersion = (Rows?.Count ?? 0) > 0 ? Math.Max((Rows[0] as IRowVersionedObject).RowVersion, (Rows[Rows.Count - 1] as IRowVersionedObject).RowVersion) : -1;

                        // Deleted entities count only when IncludeDeletion is set, and they rely
                        // on the same first/last ordering as the rows. A value of -1 means there
                        // is no candidate.
                        long maxRVFromDeleted = pagedQRequest.QueryParams.IncludeDeletion && (m_deletedEntities?.Count ?? 0) > 0 ? Math.Max(m_deletedEntities[0].RowVersion, m_deletedEntities[m_deletedEntities.Count - 1].RowVersion) : -1;

                        RowVersion = Math.Max(maxRowVersion, maxRVFromDeleted);
                    }
                }
            }
            // Without long poll, the link is dropped once Page reaches TotalPages; with long poll
            // there is always a link, because the client keeps polling from page 1 with the new
            // row version.
            NextPageUrl = !pagedQRequest.QueryParams.LongPoll && Page >= TotalPages ? null : GetNextPageURL();
        }

        /// <summary>
        /// Count of total records available.
        /// </summary>
        [IRDescription("The total number of records available.")]
        public int TotalRecords { get; set; }

        /// <summary>
        /// Current page.
        /// </summary>
        [IRDescription("The current page.")]
        public int Page { get; set; }

        /// <summary>
        /// Maximum  number of records a page can contain.
        /// </summary>
        [IRDescription("The max number of records a page can contain.")]
        public int PageSize { get; set; }

        /// <summary>
        /// Total number of pages to traverse before reaching the last page.
        /// </summary>
        [IRDescription("The total number of pages to traverse before reaching the last page.")]
        [VersionAttribute(4)]
        public int TotalPages { get; set; }

        /// <summary>
        /// The number of records in this page.
        /// </summary>
        [IRDescription("The number of records in this page.")]
        [VersionAttribute(4)]
        public int ResultSize { get; set; }

        /// <summary>
        /// The highest Row Version in the result set. Useful for sending the next long poll request.
        /// </summary>
        [IRDescription("The highest Row Version in the result set. Useful for sending the next long poll request.")]
        public long RowVersion { get; set; }

        /// <summary>
        /// url for next page. 
        /// </summary>
        [TitledDoc("Updated in Protocol Version 4:", "Only available when we are not at the last page or long poll is enabled.")]
        [IRDescription("Url for next page.")]
        public string NextPageUrl { get; set; }

        /// <summary>
        /// List of requested DB Object found in the current page.
        /// </summary>
        [IRDescription("List of requested DB Object found in the current page.")]
        public List<DBObject> Rows { get; set; }
        
        /// <summary>
        /// List of deleted entities with RowVersion greater than the one specified in the request. Only available when IncludeDeletion is set to true and long poll is enabled. Note that this ignores any filter that might be used for the query
        /// </summary>
        [IRDescription("List of deleted entities with RowVersion greater than the one specified in the request. Only available when IncludeDeletion is set to true and long poll is enabled. Note that this ignores any filter that might be used for the query")]
        [VersionAttribute(5)]
        public List<DeletedItem> DeletedRows { get; set; }

        /// <summary>
        /// The number of deleted records in this page. Only available when IncludeDeletion is set to true and long poll is enabled.
        /// </summary>
        [VersionAttribute(5)]
        [IRDescription("The number of deleted records in this page. Only available when IncludeDeletion is set to true and long poll is enabled.")]
        public int DeletedSize { get; set; }

        public XElement XMLSerialize(DBObjectXMLSerializer xmlSerializer)
        {
            XElement rootElement = new XElement(SchemaDefinition.PagedResult);
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.TotalResultsElement, TotalRecords));
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.PageElement, Page));
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.PageSizeElement, PageSize));
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.TotalPagesElement, TotalPages));
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.ResultSize, ResultSize));
            // The deleted count and the deleted list are written only when deletion was requested,
            // so older clients see the same shape as before.
            if (m_pagedQRequest.QueryParams.IncludeDeletion)
            {
                rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.DeletedSizeElement, DeletedSize));
            }
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.RowVersionElement, RowVersion));
            rootElement.Add(new XElement(PagedQueryResultReview<DBObject>.NextPageURLElement, NextPageUrl));
            XElement resultElement = new XElement(PagedQueryResultReview<DBObject>.ResultsElement);
            // Rows must not be null here, although the constructor tolerates a null Rows for
            // ResultSize.
            foreach (DBObject row in Rows) resultElement.Add(xmlSerializer.Serialize(row, false));
            rootElement.Add(resultElement);

            if (m_pagedQRequest.QueryParams.IncludeDeletion)
            {
                rootElement.Add(GetSerializedDeletedEntities());
            }

            return rootElement;
        }

        XElement GetSerializedDeletedEntities()
        {
            XElement deletedEntities = new XElement(PagedQueryResultReview<DBObject>.DeletedResultListElement);
            if (m_deletedEntities == null) return deletedEntities;
            foreach (PastAndPresentEntities deletedEntity in m_deletedEntities)
            {
                XElement deletedExtityEle = new XElement(PagedQueryResultReview<DBObject>.DeletedResultListItemElement);
                deletedExtityEle.Add(new XElement(PagedQueryResultReview<DBObject>.DeletedResultListItemIDElement, deletedEntity.ID));
                deletedExtityEle.Add(new XElement(PagedQueryResultReview<DBObject>.RowVersionElement, deletedEntity.RowVersion));
                deletedExtityEle.Add(new XElement(PagedQueryResultReview<DBObject>.TypeInfoElement, deletedEntity.TypeId.ToString()));

                deletedEntities.Add(deletedExtityEle);
            }
            return deletedEntities;
        }

        string GetQueryParam()
        {
            PagedQueryParams queryParams = m_pagedQRequest.QueryParams;
            // A long poll always restarts at page 1 and uses the row version as its cursor instead
            // of the page number.
            long pageNum = queryParams.Page + 1;
            if (queryParams.LongPoll)
            {
                pageNum = 1;
            }
            // generate new query header.
            string anddPagedQH = String.Format("?{0}={1}&{2}={3}&{4}={5}&{6}={7}", PagedQueryParams.queryPagePropertyName, pageNum, PagedQueryParams.queryPageSizePropertyName, queryParams.PageSize, PagedQueryParams.querySortPropertyName, queryParams.SortProperty, PagedQueryParams.querySortOrderPropertyName, queryParams.SortOrder);
            if (queryParams.FullObject) anddPagedQH += String.Format("&{0}={1}", PagedQueryParams.queryFullObjectPropertyName, queryParams.FullObject);
            if (!string.IsNullOrWhiteSpace(queryParams.SortProperty)) anddPagedQH = string.Concat(anddPagedQH, "&", PagedQueryParams.queryCustomSortPropertyName, "=", queryParams.SortProperty);
            if (queryParams.LongPoll) anddPagedQH += String.Format("&{0}={1}", PagedQueryParams.queryLongPollPropertyName, queryParams.LongPoll);
            // When the page has no rows and no deleted entities, no row version is sent, so the
            // next long poll has no lower bound from this result.
            if (RowVersion >= 0) anddPagedQH += String.Format("&{0}={1}", PagedQueryParams.queryLongPollRowVersionPropertyName, RowVersion);
            if (queryParams.IncludeDeletion) anddPagedQH += String.Format("&{0}={1}", PagedQueryParams.queryPgIncDeleted, queryParams.IncludeDeletion);
            // DateTime.MinValue marks an unset generation time, and then the parameter is omitted.
            if (m_pagedQRequest.UTCTimeGenerated != DateTime.MinValue) anddPagedQH = string.Concat(anddPagedQH, "&", PagedQueryRequest.UTCTimeGeneratedPropertyName, "=", HttpUtility.UrlEncode(m_pagedQRequest.UTCTimeGenerated.ToString()));
            // Filter keys and values are URL encoded, so the next request reads back the same filters.
            if (m_pagedQRequest.FilterParams != null) anddPagedQH = string.Concat(anddPagedQH, "&", string.Join("&", m_pagedQRequest.FilterParams.AllKeys.Select(key => HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(m_pagedQRequest.FilterParams[key]))));
            return anddPagedQH;
        }

        /// <summary>
        /// Gets the next page url for traversing pages. eg: http(s)://{host}/QueryApi/{entityType}?page=13&amp;
        /// </summary>
        public string GetNextPageURL()
        {

            // The request URL is rebuilt from scheme, host, port and path, so the original query
            // string is dropped. GetQueryParam regenerates the whole query.
            Uri requestUri = m_pagedQRequest.Request.RequestUri;

            if (requestUri is UriWithFallback customURI)
            {

                // When a fallback URI is supplied, it is used for the next page link instead of
                // the request URL.
                requestUri = customURI.Fallback;
            }

            return string.Format("{0}://{1}:{2}{3}{4}", requestUri.Scheme, requestUri.Host, requestUri.Port, requestUri.AbsolutePath, GetQueryParam());
        }

        /// <summary>
        /// These are fixed sample values for the API documentation only, and they overwrite this
        /// instance's state. With 200 records at 25 per page, the sample would span 8 pages.
        /// </summary>
        public ContentGenerator.DocContent GenerateDescription(string description, Controllers.DocController docController, ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            TotalRecords = 200;
            Page = 2;
            PageSize = 25;
            RowVersion = 1024;
            NextPageUrl = "";
            Rows = new List<DBObject>();
            DeletedRows = new List<DeletedItem>();
            return DocBuilder.CreateObjectDocRaw(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }
}
