/*
 * Adds persisted boolean settings to the intelligent reader module through column-mapping
 * attributes: one auxiliary switch and a set of per-door reed and tongue flags bound to explicitly
 * named columns. The properties only hold values; nothing in this part reads or changes them.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        
        #region Fields


        /// <summary>
        /// Unlike the door flags below, no column name is given here.
        /// </summary>
        [Column()]
        public bool DisableAux { get; set; }
        #endregion Fields
        #region DEPRICATED PROPERTIES

        /// <summary>
        /// The property carries a prefix, while ColumnName keeps the stored column name, so
        /// renaming the property does not change the mapped column.
        /// </summary>
        [Column(ColumnName = "Door1EnableReed")]
        public bool depricated_Door1EnableReed { get; set; }

        [Column(ColumnName = "Door2EnableReed")]
        public bool depricated_Door2EnableReed { get; set; }

        [Column(ColumnName = "Door3EnableReed")]
        public bool depricated_Door3EnableReed { get; set; }

        [Column(ColumnName = "Door4EnableReed")]
        public bool depricated_Door4EnableReed { get; set; }

        [Column(ColumnName = "Door5EnableReed")]
        public bool depricated_Door5EnableReed { get; set; }

        [Column(ColumnName = "Door6EnableReed")]
        public bool depricated_Door6EnableReed { get; set; }

        [Column(ColumnName = "Door7EnableReed")]
        public bool depricated_Door7EnableReed { get; set; }

        [Column(ColumnName = "Door8EnableReed")]
        public bool depricated_Door8EnableReed { get; set; }

        /// <summary>
        /// Tongue flags cover only doors 1 to 3, while the reed flags above cover doors 1 to 8.
        /// </summary>
        [Column(ColumnName = "Door1Tongue")]
        public bool depricated_Door1Tongue { get; set; }

        [Column(ColumnName = "Door2Tongue")]
        public bool depricated_Door2Tongue { get; set; }

        [Column(ColumnName = "Door3Tongue")]
        public bool depricated_Door3Tongue { get; set; }
        #endregion DEPRICATED PROPERTIES
    }
}
