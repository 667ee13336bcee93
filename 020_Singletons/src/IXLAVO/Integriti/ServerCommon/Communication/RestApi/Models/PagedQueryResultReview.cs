using System.Xml.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>
    /// The element names of a paged result (PagedQueryResult.XMLSerialize): each element is named after the model
    /// property it carries, as the result's documentation lists them.
    /// </summary>
    public static class PagedQueryResultReview<T>
    {
        public static readonly XName TotalResultsElement = nameof(PagedQueryResult.TotalRecords);
        public static readonly XName PageElement = nameof(PagedQueryResult.Page);
        public static readonly XName PageSizeElement = nameof(PagedQueryResult.PageSize);
        public static readonly XName TotalPagesElement = nameof(PagedQueryResult.TotalPages);
        public static readonly XName ResultSize = nameof(PagedQueryResult.ResultSize);
        public static readonly XName DeletedSizeElement = nameof(PagedQueryResult.DeletedSize);
        public static readonly XName RowVersionElement = nameof(PagedQueryResult.RowVersion);
        public static readonly XName NextPageURLElement = nameof(PagedQueryResult.NextPageUrl);
        public static readonly XName ResultsElement = nameof(PagedQueryResult.Rows);
        public static readonly XName DeletedResultListElement = nameof(PagedQueryResult.DeletedRows);
        public static readonly XName DeletedResultListItemElement = nameof(DeletedItem);
        public static readonly XName DeletedResultListItemIDElement = nameof(DeletedItem.ID);
        public static readonly XName TypeInfoElement = nameof(DeletedItem.Type);
    }

    /// <summary>The root element names of the REST API's results.</summary>
    public static class SchemaDefinition
    {
        public static readonly XName PagedResult = nameof(PagedQueryResult);
    }
}
