using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Common.ImportExport
{
    /// <summary>Column mappings and the blank-column rule shared by the mapping summaries and settings.</summary>
    public class ColumnMappingBase
    {
        public ColumnMappingBase()
        {
            ColumnMappings = new List<ImportColumnMapping>();
        }

        public virtual string TypeName { get; set; }
        public List<ImportColumnMapping> ColumnMappings { get; set; }
        public bool SkipBlankColumns { get; set; }
        /// <summary>Value exported for an enabled account (Active Directory export).</summary>
        public string EnabledAccountOutputValue { get; set; }

        NavigationGroup _navigationGroup;

        /// <summary>The serialized form of NavigationGroup, kept in step by its setter (as CSVImportSettings does).</summary>
        public IXLAVO.ORM.TypedIdentifier NavigationGroupSerialized { get; set; }

        /// <summary>The site or keyword synchronised: new objects that have no site are put in it.</summary>
        public NavigationGroup NavigationGroup
        {
            get { return _navigationGroup; }
            set
            {
                _navigationGroup = value;
                NavigationGroupSerialized = _navigationGroup == null ? null : new IXLAVO.ORM.TypedIdentifier(_navigationGroup.GetType(), _navigationGroup.GetIdentity());
            }
        }
    }

    /// <summary>How an integration's records are mapped onto Integriti entities.</summary>
    public class IntegritiMappingSettings : ColumnMappingBase
    {
        public CredentialClashBehaviour CredentialClashBehaviour { get; set; }
        public ExistingEntityLookupMode ExistingEntityLookupMode { get; set; }
        public bool ResynchroniseNavigationGroup { get; set; }
    }

    public class IntegritiImportSettings : IntegritiMappingSettings
    {
    }

    /// <summary>A source column mapped to a property of ParentTypeName (see CSVColumnMapping).</summary>
    public class ImportColumnMapping
    {
        public ImportColumnMapping()
        {
            NestedColumns = new List<ImportColumnMapping>();
        }

        public string ParentTypeName { get; set; }
        public string PropertyTypeName { get; set; }
        public string PropertyName { get; set; }
        public string ColumnName { get; set; }
        public CSVImportTransform Transformation { get; set; }
        public List<ImportColumnMapping> NestedColumns { get; set; }
        public bool KeyLookupSet { get; set; }
    }

    /// <summary>The values read for one entity of TypeName, column by column.</summary>
    public class IntegritiPropertyMappingEntry
    {
        public string TypeName { get; set; }
        public List<IntegritiColumnValueMapping> Mappings { get; set; }
    }

    /// <summary>An entry for the third-party record ThirdPartyID.</summary>
    public class IntegritiEntityPropertyMapping : IntegritiPropertyMappingEntry
    {
        public string ThirdPartyID { get; set; }
    }

    /// <summary>A column's values (several for a multi-valued source) and the mapping they follow.</summary>
    public class IntegritiColumnValueMapping
    {
        public List<string> Values { get; set; }
        public ImportColumnMapping mapping { get; set; }
        public IntegritiEntityPropertyMapping NestedMappings { get; set; }
    }
}
