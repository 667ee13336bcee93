namespace IXLAVO.ORM
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.Data;
	using System.Reflection;
	using Driver;
	using Engine;
	using DDL;
	using IXLAVO.Util;
	using Mapping;
	using App.Persistence;

	/// <summary>
	/// Entry point for setting up the mapping layer: holds the driver configuration and the
	/// registry of mapped entity types that scripts and connection managers are built from.
	/// </summary>
	public class ORMConfiguration
	{
		private MappingManager mapping;
		private DriverConfiguration _driverConfig;

		public ORMConfiguration(DriverConfiguration driverConfig)
		{
			this.DriverConfiguration = driverConfig;
			// The mapping manager gets the same driver configuration, so registered types are
			// mapped against the driver this instance reports.
			this.mapping = new MappingManager(driverConfig);
		}

		public DriverConfiguration DriverConfiguration
		{
			get { return _driverConfig; }
			private set { _driverConfig = value; }
		}

		public IDBDriver Driver
		{ get { return DriverConfiguration.Driver; } }

		public void AddTypeMapping(Type entityType)
		{
			mapping.RegisterEntityType(entityType);
		}

		public void AddAssemblyMapping(Assembly assembly)
		{
			Type[] types = assembly.GetTypes();
			// Only concrete types can be derived types here, so abstract mapped subclasses never
			// suppress registration of their base.
			List<Type> derivedOneToManyTypes = types
				.Where(t => !t.IsAbstract).ToList();
			foreach (var t in types)
			{
				// A type with ClassMapping (inherited attributes count) is registered only when no
				// concrete derived type in the assembly carries ClassMapping itself, so the most
				// derived mapped classes are registered and their mapped bases skipped.
				if (ReflectionHelper.GetDerivedTypes(t, derivedOneToManyTypes)
					.Exists(delegate(Type x) { return x.GetCustomAttributes(typeof(ClassMappingAttribute), false).Length > 0; }) == false && 
					t.GetCustomAttributes(typeof(ClassMappingAttribute), true).Length > 0)
				{
					this.mapping.RegisterEntityType(t);
				}
			}
		}

		public List<string> GetSchemaCreateScript()
		{
			// The schema is rebuilt from the registered mappings on every call, so types added
			// later show up in the next script.
			return this.DriverConfiguration.Driver.DDLCreateDatabase(GetModelSchema());
		}

		/// <summary>
		/// Returns the definition of the schema based on the Model objects given.
		/// </summary>
		/// <returns>A schema definition.</returns>
		public DDLSchema GetModelSchema()
		{
			return this.mapping.GetSchema();
		}

		/// <summary>
		/// Get's all queries to update the existing schema to match the model.
		/// </summary>
		/// <param name="dbConnection">The connection for the database that will be updated.</param>
		/// <returns>A list of update statements that will update the schema</returns>
		public List<string> GetSchemaUpdateScript(IDbConnection dbConnection)
		{
			return this.DriverConfiguration.Driver.DDLUpdateDatabase(GetModelSchema(), dbConnection);
		}

		public ConnectionManager CreateConnectionManager()
		{
			return new ConnectionManager(this.DriverConfiguration, this.mapping);
		}

		public void ExcludeProjectedPropertyFromORMQueries(Type type, string sPropertyName)
		{
			// The property must be mapped as a ProjectedColumnMapping2; any other mapping kind
			// gives null from the cast and the next line throws.
			ProjectedColumnMapping2 oppi = this.mapping.GetEntityMapping(type).GetProperty(sPropertyName) as ProjectedColumnMapping2;
			oppi.ExcludeFromSelectResultSet = true;
		}
	}
}
