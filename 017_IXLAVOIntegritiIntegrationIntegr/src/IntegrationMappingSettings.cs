/*
 * Base settings shared by every mapping-based import: the column mappings, the lookup mode,
 * blank-value handling, and a default navigation group. The live NavigationGroup is excluded from
 * XML and is stored instead as a TypedIdentifier, which the property setter keeps in sync. The
 * XmlInclude attribute lets the XML serializer write and read the derived import settings through
 * this abstract base type.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System.Collections.Generic;
using System.Linq;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    [System.Xml.Serialization.XmlInclude(typeof(IntegrationMappingImportSettings))]
    public abstract class IntegrationMappingSettings
    {
        #region Configuration
        
        /// <summary>
        /// Backing field for NavigationGroup, so that every assignment goes through the setter that
        /// refreshes NavigationGroupSerialized.
        /// </summary>
        NavigationGroup _navigationGroup;

        public IntegrationMappingSettings()
        {
            ColumnMappings = new List<IntegrationImportColumnMapping>();
        }

        /// <summary>
        /// Virtual so that a subclass can fix the type name, as the Active Directory settings do
        /// with "User".
        /// </summary>
        public virtual string TypeName { get; set; }

        /// <summary>
        /// These are the mappings that link columns from a file to properties of an entity
        /// </summary>
        public List<IntegrationImportColumnMapping> ColumnMappings { get; set; }
        /// <summary>
        /// Recomputed on each read from ColumnMappings. For example, mappings for "Name" and
        /// "CardNumber" where only CardNumber has KeyLookupSet give ["CardNumber"], and no flagged
        /// mappings give an empty list.
        /// </summary>
        public List<string> LookupProperties
        {
            get
            {
                return ColumnMappings.Where(cm => cm.KeyLookupSet).Select(cm => cm.PropertyName).ToList();
            }
        }

        [Translation.IRDescriptionAttribute("Select to prevent changes being made to a property if it has been emptied. This prevents values being overwritten by blank values")]
        [Translation.IRDisplayNameAttribute("Skip Blank Values")]
        [Translation.IRCategoryAttribute("Configuration")]
        public bool SkipBlankColumns { get; set; }

        [Translation.IRDescriptionAttribute("Specify where to look for matching existing entities when importing an Entity. This determines whether the changes made by the import should be restricted to only a specified site or can effect entity in other sites in the system the system.")]
        [Translation.IRCategoryAttribute("Configuration")]
        [Translation.IRDisplayNameAttribute("Existing Entity Lookup Mode")]
        public IntegrationExistingEntityLookupMode ExistingEntityLookupMode { get; set; }

        /// <summary>
        /// The serialized form of NavigationGroup. Assigning it directly does not change the
        /// _navigationGroup field.
        /// </summary>
        public TypedIdentifier NavigationGroupSerialized { get; set; }

        [Translation.IRCategoryAttribute("Configuration")]
        [Translation.IRDescriptionAttribute("Select the site to synchronise Users to/from. Customise existing Entity lookup settings through 'Existing Entity Lookup Mode' to specify which Sites to lookup entities in.\r\nNOTE: Only newly created entities will be created into this site - When an existing entity is found in another Site, it will remain in that site unless an explicit mapping is added to the Import Mappings.")]
        [Translation.IRDisplayNameAttribute("Default Navigation Group")]
        [TypeFilter(typeof(SiteKeyword),typeof(LabelKeyword))]
        [System.Xml.Serialization.XmlIgnore]
        public NavigationGroup NavigationGroup
        {
            get { return _navigationGroup; }
            // Assigning null clears both the field and the serialized identifier. Otherwise the
            // identifier records the runtime type and identity of the group.
            set
            {
                _navigationGroup = value;
                NavigationGroupSerialized = _navigationGroup == null ? null : new TypedIdentifier(_navigationGroup.GetType(), _navigationGroup.GetIdentity());
            }
        }
        #endregion Configuration

    }
}
