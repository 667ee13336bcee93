/*
 * Maps one photo ID card design to a database table through the ORM attributes, holding front and
 * back template XML with print and size settings. The constructor gives each instance a new key,
 * and Preconstructor supplies the default card settings.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using System.ComponentModel.DataAnnotations;


    [Table]
    public class PhotoIDDesignData : DBObject
    {
        public PhotoIDDesignData() : base()
        {
            // Each new instance gets its own random Guid as primary key.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Both template strings are mapped to the XML database type, not plain text.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Xml)]
        public string FrontTemplateDataXML { get; set; }
        [Column(FieldType = System.Data.DbType.Xml)]
        public string BackTemplateDataXML { get; set; }
        [Column]
        public int DPI { get; set; }
        [Column]
        public bool DoubleSided { get; set; }
        [Column]
        public CardSizeType CardSize { get; set; }
        [Column]
        public double CustomCardWidth { get; set; }
        [Column]
        public double CustomCardHeight { get; set; }
        [Column]
        public UnitsType Units { get; set; }
        [Column]
        public CardOrientation Orientation { get; set; }


        /// <summary>
        /// Runs the base setup first, then defaults to a 300 DPI, double-sided, landscape CR80 card
        /// measured in millimetres.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            DPI = 300;
            DoubleSided = true;
            CardSize = CardSizeType.CR80;
            Units = UnitsType.Millimetres;
            Orientation = CardOrientation.Landscape;
        }

    }
}
