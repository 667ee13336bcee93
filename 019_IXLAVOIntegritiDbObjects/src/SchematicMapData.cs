/*
 * Maps a table row keyed by a Guid that stores layer and element XML, a background image as bytes
 * or as SVG text, and an obsolete combined map-data XML column.
 */
using IXLAVO.ORM.Mapping;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class SchematicMapData : ORM.DBObject
    {
        public SchematicMapData()
        {
            // Each new instance gets a fresh Guid, so the key is set before the object is ever
            // saved.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string LayersXML{ get; set; }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string ElementsXML { get; set; }

        [Column(FieldType = System.Data.DbType.Binary, FieldLength = int.MaxValue)]
        public byte[] BackgroundImageData { get; set; }

        [Column(FieldLength = int.MaxValue)]
        public string BackgroundImageSVGXML { get; set; }

        [Obsolete("These properties are now stored in the Schematic Map and Schematic Map Data")]
        [Column(FieldType = System.Data.DbType.Xml)]
        public string MapDataXML { get; set; }
    }
}
