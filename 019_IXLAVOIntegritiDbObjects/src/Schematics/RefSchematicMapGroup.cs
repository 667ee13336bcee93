using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects.Schematics
{
    /// <summary>
    /// Represents a Reference Group of a Schematic.
    /// </summary>
    [Table]
    public class RefSchematicMapGroup : DBObject
    {
        /// <summary>
        /// Parameterless constructor left for the mapper to materialize rows.
        /// </summary>
        public RefSchematicMapGroup() { }

        /// <summary>
        /// Group name stays null until set.
        /// </summary>
        public RefSchematicMapGroup(SchematicMap schematicMap)
        {
            this.SchematicMap = schematicMap;
        }

        /// <summary>
        /// The Unique ID of this Schematic Map Group.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }        
    
        /// <summary>
        /// The parent Schematic Map that this group belongs to.
        /// </summary>
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public SchematicMap SchematicMap { get; set; }

        /// <summary>
        /// A readable name for this Schematic Map Group.
        /// </summary>
        [Column]
        public string GroupName { get; set; }
    }
}
