/*
 * Persistable record of one schema version, with the database version number as primary key.
 * Product version, description and run date are mapped as columns by the attributes.
 */
namespace IXLAVO.ORM
{
	using System;
	using IXLAVO.ORM.Mapping;
	using IXLAVO.ORM.Session;
	using IXLAVO.ORM.Criteria;
	using IXLAVO.ORM.DDL;

	public class SchemaInfoBase : DBObject
	{
		private int _dbVersion;
		private string _productVersion;
		private string _desc;
		private DateTime _dateRun;

		/// <summary>
		/// productVersion must be non-null and is stored as its string form, e.g. new Version(1, 2)
		/// becomes "1.2". DateRun is not set here.
		/// </summary>
		public SchemaInfoBase(int databaseVersion, string description, Version productVersion)
			: this()
		{
			DatabaseVersion = databaseVersion;
			ProductVersion = productVersion.ToString();
			Description = description;
		}

		public SchemaInfoBase()
		{
		}

		[PrimaryKey]
		public int DatabaseVersion
		{
			get { return _dbVersion; }
			set { _dbVersion = value; }
		}

		[Column]
		public string ProductVersion
		{
			get { return _productVersion; }
			set { _productVersion = value; }
		}

		[Column]
		public string Description
		{
			get { return _desc; }
			set { _desc = value; }
		}

		[Column]
		public DateTime DateRun
		{
			get { return _dateRun; }
			set { _dateRun = value; }
		}

		public override string ToString()
		{
			// For example, "Schema:3 Product Version:1.2".
			return string.Format("Schema:{0} Product Version:{1}", DatabaseVersion, ProductVersion);
		}
	}
}
