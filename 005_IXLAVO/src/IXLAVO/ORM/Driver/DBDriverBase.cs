/*
 * Runs a list of insert, update and delete statements against a connection, with the SQL text
 * supplied by subclasses per statement type. RunUpdateStatements turns statements into commands
 * inside the given transaction and hands each command to RunUpdateStatmentBatch. When a command
 * ends with an insert that has a surrogate identity, the batch runner reads back the generated key
 * and records it in the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using IXLAVO.ORM.Query;
using System.Data.Common;
using IXLAVO.ORM.DDL;

namespace IXLAVO.ORM.Driver
{
	public abstract class DBDriverBase : DBHelperBase
	{

		#region Methods

		#region Abstract

		protected abstract string BuildInsertStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement);

		protected abstract string BuildInsertOrUpdateStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement);
		
		protected abstract string BuildDeleteStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement);
		
		protected abstract string BuildUpdateStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement);

		protected abstract IParameterManager GetParameterManager(DDLSchema schema, IDbConnection dbConnection);

		#endregion

		#region Other

		/// <summary>
		/// True for a new insert with a surrogate identity, whose generated key must be read with
		/// ExecuteScalar. Such a statement ends its command.
		/// </summary>
		protected bool MustBeLast(UpdateStatement statement)
		{
			return statement.Type == UpdateType.InsertNew && statement .SurrogateIdentity != null;
		}

		/// <summary>
		/// If the last statement needs its key and retVal is given, the scalar result becomes the
		/// identity's ID and is added to retVal. Otherwise the command runs without reading
		/// results. Failures are reported to the watcher and rethrown.
		/// </summary>
		protected void RunUpdateStatmentBatch(IDbCommand dbCommand, UpdateStatement lastStatment, List<Entity.Changes.SurrogateIdentity> retVal)
		{
			using (var wath = new IXLAVO.Util.SqDebuglWatcher(dbCommand, "Update"))
			{

 				try
				{
					if (MustBeLast(lastStatment) && retVal != null)
					{
						wath.From += "(insert new)";
						lastStatment.SurrogateIdentity.ID = dbCommand.ExecuteScalar();
						retVal.Add(lastStatment.SurrogateIdentity);
					}
					else
					{
						dbCommand.ExecuteNonQuery();
					}
				}
				catch (Exception e)
				{
					wath.OperationFailed(e);
					throw;
				}
			}
		}

		#endregion

		#region Virtual

		public virtual void RunUpdateStatements(DDLSchema schema, List<UpdateStatement> o_statements, IDbTransaction transaction, IDbConnection connection, List<Entity.Changes.SurrogateIdentity> retVal)
		{
			// Works on a copy, so the caller's list is not emptied.
			List<UpdateStatement> statements = o_statements.ToList();
			while (statements.Any())
			{
				
				// Each command gets its own parameter manager.
				var parameterManager = GetParameterManager(schema, connection);

				IDbCommand dbCommand = connection.CreateCommand();
				StringBuilder sbCommandText = new StringBuilder();
				UpdateStatement lastStmnt = null;
				List<UpdateStatement> currLine = new List<UpdateStatement>();
				// A batch would end at 1000 parameters, at the end of the list or after an insert
				// that must be last. However, currLine holds a statement after the first pass, so
				// currLine.Count < 1 is false and each command carries exactly one statement.
				do
				{
					lastStmnt = statements.First();
					currLine.Add(lastStmnt);

					statements.RemoveAt(0);

					// An unrecognised statement type leaves this empty, adding only a blank line.
					string stmnt = ""; ;
					switch (lastStmnt.Type)
					{
						case UpdateType.InsertNew:
							stmnt = BuildInsertStatement(schema, dbCommand, parameterManager, lastStmnt);
							break;
						case UpdateType.InsertOrUpdate:
							stmnt = BuildInsertOrUpdateStatement(schema, dbCommand, parameterManager, lastStmnt);
							break;
						case UpdateType.Update:
							stmnt = BuildUpdateStatement(schema, dbCommand, parameterManager, lastStmnt);
							break;
						case UpdateType.Delete:
							stmnt = BuildDeleteStatement(schema, dbCommand, parameterManager, lastStmnt);
							break;
					}

					sbCommandText.Append(stmnt);
					sbCommandText.AppendLine();

				} while (dbCommand.Parameters.Count < 1000 && statements.Any() && !MustBeLast(lastStmnt) && currLine.Count < 1);
				

				dbCommand.CommandText = sbCommandText.ToString();
				// CommandTimeout is in seconds, so this allows ten minutes.
				dbCommand.CommandTimeout = 600;
				dbCommand.Transaction = transaction;

				// The last statement of the batch decides between ExecuteScalar and
				// ExecuteNonQuery.
				RunUpdateStatmentBatch(dbCommand,currLine.Last(), retVal);

			}
		}


		#endregion

		#endregion

	}
}
