using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

/// <summary>
/// Reads and writes documents of one type in a document database.
/// </summary>
public interface IDocumentDBRepository<T> where T : class
{
    Task<T> CreateOrUpdateDocumentAsync(T document);
    Task<T> GetDocumentAsync(string id, string partitionKeyProperty = null, string partitionKeyValue = null);
    Task<IEnumerable<T>> GetDocumentsAsync(string continuationToken, uint numberOfItems);
    Task DeleteDocumentAsync(string id, string partitionKeyProperty, string partitionKeyValue);
    Task<IEnumerable<T>> GetDocumentsAsync(Expression<Func<T, bool>> predicate, string continuationToken);
}
