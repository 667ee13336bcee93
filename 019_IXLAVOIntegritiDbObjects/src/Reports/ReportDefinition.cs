using System;
using System.Collections.Generic;

// The report types 019's reports derive from (ReportConfiguration) and the reports part (004) stores and runs.
namespace IXLAVO.Integriti.DbObjects.Reports
{
    /// <summary>
    /// A named value handed to a report layout as a report parameter.
    /// </summary>
    public class ReportGlobalParameter
    {
        public ReportGlobalParameter(string name, object value, string description)
        {
            Name = name;
            Value = value;
            Description = description;
        }

        public string Name { get; set; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// What a report collects: the type of its result rows and the parameters it offers.
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    public abstract class ReportConfiguration : IXLAVO.ORM.DBObject
    {
        protected ReportConfiguration()
        {
            ID = Guid.NewGuid();
        }

        [IXLAVO.ORM.Mapping.PrimaryKey]
        public Guid ID { get; set; }

        public abstract ReportTypes Type { get; }

        /// <summary>A new configuration of the given report type; null for None or a type no configuration class has.</summary>
        public static ReportConfiguration Create(ReportTypes type)
        {
            foreach (System.Type configType in typeof(ReportConfiguration).Assembly.GetTypes())
            {
                if (configType.IsAbstract || !typeof(ReportConfiguration).IsAssignableFrom(configType) || configType.GetConstructor(System.Type.EmptyTypes) == null)
                    continue;
                var configuration = (ReportConfiguration)Activator.CreateInstance(configType);
                if (configuration.Type == type)
                    return configuration;
            }
            return null;
        }

        /// <summary>The isolation a report reads under; the runner starts no transaction for None.</summary>
        public enum DatabaseTransactionLevels
        {
            None,
            ReadUncommitted,
            ReadCommitted,
            Snapshot
        }

        [IXLAVO.ORM.Mapping.Column]
        public DatabaseTransactionLevels DatabaseTransactionLevel { get; set; }

        /// <summary>The most rows a report returns; zero or less is no limit.</summary>
        [IXLAVO.ORM.Mapping.Column]
        public int MaxResultRows { get; set; }

        /// <summary>The rows the runner writes at a time (the runner keeps it within its bounds).</summary>
        [IXLAVO.ORM.Mapping.Column]
        public int ResultBatchSize { get; set; }

        public abstract Type ReportResultDataType { get; }

        public virtual List<ReportGlobalParameter> GetGlobalParameters()
        {
            return new List<ReportGlobalParameter>();
        }
    }

    /// <summary>
    /// Marks a property of a report's result records whose value is a record to resolve on the client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportEntityParameter : Attribute
    {
    }

    /// <summary>
    /// A stored report: its name, its layout XML and the configuration that collects its data.
    /// The client lists, picks and edits stored reports as records (by their ID).
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    public class ReportDefinition : IXLAVO.ORM.DBObject
    {
        public ReportDefinition()
        {
            ID = Guid.NewGuid();
        }

        [IXLAVO.ORM.Mapping.PrimaryKey]
        public Guid ID { get; set; }

        // Names of the report parameters the reports and their runners hand to a layout.
        public const string rp_StartDate = "StartDate";
        public const string rp_EndDate = "EndDate";
        public const string rp_Subject = "Subject";
        public const string rp_ReportRunner = "ReportRunner";

        [IXLAVO.ORM.Mapping.Column]
        public string Name { get; set; }
        [IXLAVO.ORM.Mapping.Column]
        public string ReportLayoutXML { get; set; }
        public ReportConfiguration Configuration { get; set; }

        /// <summary>The type of the report's configuration; setting another type starts a new configuration of that type.</summary>
        public ReportTypes ReportType
        {
            get => Configuration?.Type ?? ReportTypes.None;
            set
            {
                if (value != ReportType)
                    Configuration = ReportConfiguration.Create(value);
            }
        }

        public List<ReportGlobalParameter> GetGlobalParameters()
        {
            return Configuration?.GetGlobalParameters() ?? new List<ReportGlobalParameter>();
        }
    }
}
