/*
 * Database-specific operations: opening connections, producing DDL statement lists for a schema,
 * building select and generic commands and their parameters, running update statements that fill a
 * list of surrogate identities, and creating messaging services from a connection string.
 */
using System.Data;
using System.Collections;
using System.Collections.Generic;

using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Driver
{
public interface IDBDriver
{
	IDbConnection CreateConnection(string strConnectionString);

	List<string> DDLCreateDatabase(DDLSchema schema);
	/// <summary>
	/// Unlike DDLCreateDatabase, this takes a connection as well as the schema.
	/// </summary>
	List<string> DDLUpdateDatabase(DDLSchema schema, IDbConnection connection);

	IDbCommand CreateSelectCommand(DDLSchema schema, IDbConnection dbConnection, SelectQuery query);
	/// <summary>
	/// Overload that builds one command from a sequence of select queries instead of a single one.
	/// </summary>
	IDbCommand CreateSelectCommand(DDLSchema schema, IDbConnection dbConnection, IEnumerable<SelectQuery> selectQueries);

    /// <summary>
    /// Executes the given update statments.
    /// </summary>
    void RunUpdateStatements(DDLSchema schema, List<UpdateStatement> statements, IDbTransaction transaction, IDbConnection connection, List<SurrogateIdentity> retVal);

	IDbCommand CreateCommand(IDbConnection dbConnection);
	/// <summary>
	/// Receives the parameter list and a parameter name and returns a single data parameter.
	/// </summary>
	IDbDataParameter CreateCommandParameter(IList listOfParameters, string sParamName);
		
	IMessagingServices CreateMessagingServices(string connectionString);
}
}
