/*
 * Generic repository that stores documents of type T in an Azure Cosmos DB container named after
 * T's class name, resolved once in the constructor and shared by every call. Each method makes a
 * single SDK call: upsert, point read, delete, or one page of a query. Reads and deletes address
 * an item by id plus a partition key value. Queries come as plain SQL over the whole container or
 * as a LINQ predicate, resuming from a caller-supplied continuation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Azure.Cosmos;
using Microsoft.Azure.Cosmos.Fluent;
using Microsoft.Azure.Cosmos.Linq;

public class CosmosDBRepository<T> : IDocumentDBRepository<T> where T : class
{
    private readonly Container container;

    public CosmosDBRepository(CosmosConfiguration configuration)
    {
        // For example, T = Customer uses the container "Customer".
        this.container = configuration.Database.GetContainer(typeof(T).Name);
    }

    public async Task<T> CreateOrUpdateDocumentAsync(T document)
    {
        var response = await container.UpsertItemAsync(document);
        return response.Resource;
    }

    public async Task<T> GetDocumentAsync(string id, string partitionKeyProperty = null, string partitionKeyValue = null)
    {
        try
        {
            // Only partitionKeyValue builds the key.
            var response = await container.ReadItemAsync<T>(id, new PartitionKey(partitionKeyValue));
            return response.Resource;
        }
        catch (CosmosException excpt) 
        {
            // A missing item comes back as null, so callers test the result instead of catching.
            // Any other status is rethrown with its original stack.
            if (excpt.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
            else
            {
                throw;
            }
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public async Task<IEnumerable<T>> GetDocumentsAsync(string continuationToken, uint numberOfItems)
    {
        var queryDefinition = new QueryDefinition("select * from c");
        var iterator = container.GetItemQueryIterator<T>(queryDefinition: queryDefinition, continuationToken: continuationToken);

        // Only one page is read per call. A null continuation token starts from the first result.
        FeedResponse<T> fr = await iterator.ReadNextAsync();
        if (fr.Resource == null)
        {
            return null;
        }
        else 
        {
            return fr.Resource;
        }
    }

    public async Task DeleteDocumentAsync(string id, string partitionKeyProperty, string partitionKeyValue)
    {
        // Unlike GetDocumentAsync, a missing item is not caught here and surfaces as a
        // CosmosException.
        await this.container.DeleteItemAsync<T>(id, new PartitionKey(partitionKeyValue));
    }

    public async Task<IEnumerable<T>> GetDocumentsAsync(Expression<Func<T, bool>> predicate, string continuationToken)
    {
        // The SDK turns the predicate into a server-side SQL filter, so it may use only
        // expressions that the provider can translate.
        var iterator = container.GetItemLinqQueryable<T>(requestOptions: null, continuationToken: continuationToken)
            .Where(predicate)
            .ToFeedIterator();

        FeedResponse<T> fr = await iterator.ReadNextAsync();
        if (fr.Resource == null)
        {
            return null;
        } else
        {
            return fr.Resource;
        }
    }
}
