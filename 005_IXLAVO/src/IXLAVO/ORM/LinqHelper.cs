using System;

namespace IXLAVO.ORM
{
	/// <summary>
	/// Helper methods that can be directly injected into queries using LinqToORM.
	/// Example:
	/// Query{IOrder}()
	///		.Where(o => o.Sender.Contains("xyz"))
	///		.Where(o => LinqHelper.CustomItemField(o, "Network/Category") == "Smith")
	/// </summary>
	public static class LinqHelper
	{
		/// <summary>
		/// Helps perform SQL Like operation on strings.
		/// </summary>
		public static bool Like(string matchExpression, string pattern)
		{
			// Only the translator can turn this call into SQL LIKE, so the pattern uses SQL
			// wildcards rather than .NET rules.
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(string type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>String</returns>
		public static string StringCF(DBObject obj, string sFieldID)
		{
			// Returns a string-typed custom field inside a translated query; obj stands for the
			// queried row and sFieldID names the metadata field.
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(int type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>Int</returns>
		public static int IntCF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps inject the string equivalent of the Unique Identifier custom field on to a
		/// RawSQLExpression when used with Linq ToORM
		/// </summary>
		public static System.Guid UniqueIdentifierCF(DBObject obj, string sFieldID)
		{
			// Returns the custom field as a Guid so it can be compared with other identifiers
			// inside a query.
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrieve dynamically typed custom field 
		/// </summary>
		public static object CustomItemField(DBObject obj, string sFieldID)
		{
			// The field type is not fixed, so comparisons against it rely on the translator to
			// supply the SQL type.
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}
		/// <summary>
		/// Returns a double-typed custom field inside a translated query.
		/// </summary>
		public static double DoubleCIF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(string type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>String</returns>
		public static string StringCIF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(DateTime type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>DateTime</returns>
		public static DateTime DateTimeCIF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(bool type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>Boolean</returns>
		public static bool BoolCIF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps to retrive value of a custom field(int type) of an object.
		/// </summary>
		/// <param name="obj">The object which we wish to query on.</param>
		/// <param name="sFieldID">
		/// The metadata field id for which we wish to retrieve the custom value of the object.
		/// </param>
		/// <returns>int</returns>
		public static int IntCIF(DBObject obj, string sFieldID)
		{
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}

		/// <summary>
		/// Helps inject raw sql in a linq expression
		/// </summary>
		public static bool RawSQL(string sql)
		{
			// The string is spliced into the generated SQL as a condition, so it must be valid SQL
			// on its own and must not contain user input.
			throw new NotSupportedException("Method is only supported for LinqToORM queries");
		}
	}
}
