using Microsoft.Azure.Cosmos;

/// <summary>
/// The Cosmos DB database that repositories open their containers in.
/// </summary>
public class CosmosConfiguration
{
    public CosmosConfiguration(Database database)
    {
        Database = database;
    }

    public Database Database { get; }
}
