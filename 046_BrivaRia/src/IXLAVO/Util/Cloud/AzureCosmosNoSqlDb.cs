/*
 * Wraps a Cosmos DB client so callers connect to one database, register containers by id, and then
 * save, read, query and delete documents in those containers. The client, the database and a
 * concurrent dictionary of registered containers are shared state. ConnectToDatabase must run
 * before ConnectToContainer, and a container must be registered before any document call can find
 * it. Queries place a checked property path into the SQL text and pass values as parameters, then
 * read the results page by page through iterators.
 */
using Microsoft.Azure.Cosmos;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace IXLAVO.Util.Cloud
{
    public class AzureCosmosNoSqlDb
    {
        /// <summary>
        /// Stays null until ConnectToDatabase runs; the methods that check it throw while it is
        /// null.
        /// </summary>
        private CosmosClient cosmosClient;
        private Database database;
        /// <summary>
        /// Holds containers registered through ConnectToContainer, keyed by container id, so
        /// parallel calls can look them up and add them safely; each id can be registered once per
        /// instance.
        /// </summary>
        private readonly ConcurrentDictionary<string, Container> containersByName = new ConcurrentDictionary<string, Container>();

        public AzureCosmosNoSqlDb()
        {

        }

        /// <summary>
        /// Connect to Cosmos DB database using Connection String
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="databaseId"></param>
        /// <returns></returns>
        public async Task ConnectToDatabase(string connectionString, string databaseId)
        {
            // Each call builds a new client, which replaces the previous client and, on the next
            // line, its database.
            cosmosClient = new CosmosClient(connectionString);
            // Returns the existing database or creates it; the response converts to Database
            // through the SDK's implicit conversion.
            var databaseResponse = await cosmosClient.CreateDatabaseIfNotExistsAsync(databaseId);
            database = databaseResponse;
        }

        /// <summary>
        /// Connect to Cosmos DB container
        /// </summary>
        /// <param name="containerId"></param>
        /// <param name="partitionKeyPath"></param>
        /// <returns></returns>
        public async Task<Container> ConnectToContainer(string containerId, string partitionKeyPath)
        {
            if (cosmosClient == null)
            {
                throw new Exception("You need to connect to Cosmos DB Database first.");
            }

            // A second call for the same id throws instead of returning the cached container.
            if (containersByName.TryGetValue(containerId, out Container? value))
            {
                throw new Exception($"The container {containerId} already exists.");
            }

            // Partition key paths start at the document root, for example "/tenantId".
            if (!partitionKeyPath.StartsWith("/"))
            {
                throw new Exception("The PartitionKeyPath should start with /");
            }

            // An existing container is returned as it is, so the partition key path only matters
            // when the container is created.
            var response = await database.CreateContainerIfNotExistsAsync(containerId, partitionKeyPath);
            var container = (Container)response;
            // TryAdd fails if a concurrent call registered the same id between the lookup above
            // and this point.
            if (!containersByName.TryAdd(containerId, container))
            {
                throw new Exception($"Couldn't add the container {containerId} to the containers by name dictionary.");
            }
            return container;
        }

        public async Task SaveDocument(string containerId, string partitionKey, object document)
        {
            if (!containersByName.TryGetValue(containerId, out Container? container))
            {
                throw new Exception($"You need to connect to Cosmos DB container {containerId} first.");
            }
            // The Cosmos SDK rejects the create with a conflict when an item with the same id
            // already exists in that partition; the key value must match the value stored at the
            // container's partition key path.
            await container.CreateItemAsync(
                document,
                new PartitionKey(partitionKey)
            );
        }

        /// <summary>
        /// Reads one document by id and partition key value. A missing document yields null, and
        /// every other Cosmos error propagates to the caller.
        /// </summary>
        public async Task<T?> GetDocumentById<T>(string containerId, string id, string partitionKey) where T : class
        {
            if (!containersByName.TryGetValue(containerId, out Container? container))
            {
                throw new Exception($"You need to connect to Cosmos DB container {containerId} first.");
            }
            try
            {
                // ItemResponse<T> converts implicitly to the T it carries.
                return await container.ReadItemAsync<T>(
                    id,
                    new PartitionKey(partitionKey));
            }
            catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                // Return null if the document doesn't exist
                return null;
            }

        }

        /// <summary>
        /// returns all documents whose property equals the given value
        /// </summary>
        /// <typeparam name="T1">document type</typeparam>
        /// <typeparam name="T2">property type</typeparam>
        /// <param name="containerId"></param>
        /// <param name="propertyName">use document.id for id searches</param>
        /// <param name="propertyValue"></param>
        /// <returns></returns>
        public async Task<List<T1>> GetDocuments<T1, T2>(string containerId, string propertyName, T2 propertyValue) where T1 : class
        {
            if (cosmosClient == null)
            {
                throw new Exception("You need to connect to Cosmos DB Database first.");
            }
            if (!containersByName.TryGetValue(containerId, out Container? container))
            {
                throw new Exception($"You need to connect to Cosmos DB container {containerId} first.");
            }
            // Only the property path is written into the SQL text, so it is checked before the
            // query is built.
            EnsureValidPropertyPath(propertyName);
            // For example, propertyName "address.city" produces "SELECT * FROM c WHERE
            // c.address.city = @value".
            var queryDefinition = new QueryDefinition($"SELECT * FROM c WHERE c.{propertyName} = @value")
            .WithParameter("@value", propertyValue);

            var iterator = container.GetItemQueryIterator<T1>(queryDefinition);
            var result = new List<T1>();

            // Results arrive in pages, and the loop reads until none remain, so the whole result
            // set is held in memory.
            while (iterator.HasMoreResults)
            {
                var response = await iterator.ReadNextAsync();
                result.AddRange(response);
            }
            return result;
        }

        /// <summary>
        /// deletes all docucments older than a give number for a certain property name.
        /// </summary>
        /// <typeparam name="TDocumentType">document type</typeparam>
        /// <typeparam name="TFilterValueType">property type</typeparam>
        /// <param name="containerId"></param>
        /// <param name="propertyName">ex, DateCreate</param>
        /// <param name="olderThanOrEqualToPropertyValue"></param>
        /// <returns></returns>
        public async Task DeleteOldDocuments<TDocumentType, TFilterValueType>(string containerId, string propertyName, TFilterValueType olderThanOrEqualToPropertyValue)
        {
            if (cosmosClient == null)
            {
                throw new Exception("You need to connect to Cosmos DB Database first.");
            }
            if (!containersByName.TryGetValue(containerId, out Container? container))
            {
                throw new Exception($"You need to connect to Cosmos DB container {containerId} first.");
            }
            EnsureValidPropertyPath(propertyName);
            // For example, with a bound of 100, documents holding 50 or 100 match and a document
            // holding 101 does not.
            var queryDefinition = new QueryDefinition($"SELECT * FROM c WHERE c.{propertyName} <= @value")
            .WithParameter("@value", olderThanOrEqualToPropertyValue);

            // GetProperty matches case-sensitively, so the type needs public properties named
            // exactly "Id" and "partitionKey".
            PropertyInfo? idProperty = typeof(TDocumentType).GetProperty("Id");
            PropertyInfo? partitionKeyProperty = typeof(TDocumentType).GetProperty("partitionKey");
            if (idProperty == null || partitionKeyProperty == null)
            {
                throw new Exception($"Document needs to have a property called Id and another called partitionKey");
            }

            var iterator = container.GetItemQueryIterator<TDocumentType>(queryDefinition);
            while (iterator.HasMoreResults)
            {
                var response = await iterator.ReadNextAsync();
                foreach (var item in response)
                {
                    try
                    {
                        // These casts throw InvalidCastException if either property is not a
                        // string.
                        string? id = (string)idProperty.GetValue(item);
                        string? partitionKey = (string)partitionKeyProperty.GetValue(item);
                        // Each delete is awaited through Result before the next item, so deletions
                        // run one at a time.
                        var deleted = container.DeleteItemAsync<TDocumentType>(id, new PartitionKey(partitionKey)).Result;
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and rethrown, which stops the loop at the first
                        // failure; documents deleted before it stay deleted.
                        Console.WriteLine(ex.ToString());
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Accepts dotted identifier paths such as "a.b_c" or "$x" and rejects spaces, brackets,
        /// quotes and leading digits such as "1a".
        /// </summary>
        private static void EnsureValidPropertyPath(string propertyName)
        {
            // A null or empty name returns without throwing.
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }
            if (!Regex.IsMatch(propertyName, @"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$"))
            {
                throw new ArgumentException("The property name contains invalid characters.", nameof(propertyName));
            }
        }
    }
}
