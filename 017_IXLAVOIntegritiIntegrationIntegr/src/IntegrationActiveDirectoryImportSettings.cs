/*
 * Settings for importing Active Directory entries as Users: the type name is fixed to "User", and
 * ToString gives a one-line summary of the inherited options, which the attached type converter
 * can show when the object is expanded.
 */
namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    [System.ComponentModel.TypeConverter(typeof(DbObjects.DisplayNameExpandableObjectConverter))]
    public class IntegrationActiveDirectoryImportSettings : IntegrationMappingImportSettings
    {
        public IntegrationActiveDirectoryImportSettings()
        {
            
        }

        #region Configuration
        public override string TypeName
        {
            get { return "User"; }
            // The setter discards its value, so assigning TypeName, for example during
            // deserialization, leaves it "User".
            set { }
        }
        public override string ToString()
        {
            return $"{ColumnMappings.Count} Column Mappings," +
                $"{(ResynchroniseNavigationGroup ? "" : " Not")} Resynchronizing Navigation Group," +
                $"{(SkipBlankColumns ? "" : " Not")} Skipping Blank Values";
        }
        #endregion Configuration
    }
}
