/*
 * Maps a response plan record to a database table: a GUID key assigned when the object is built,
 * integer width and height, and two strings stored in XML-typed columns for the plan's items and
 * layout.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [TableAttribute]
    [EntityDisplayName("Response Plan", "Response Plans")]
    public class ResponsePlan: IntegritiObject, IWidgetHost
    {
        public ResponsePlan()
        {
            // Every new instance gets a fresh random key before any caller sets one.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [Column]
        public int Width { get; set; }
        
        [Column]
        public int Height { get; set; }
        
        [Column(FieldType = System.Data.DbType.Xml)]
        public string PlanItemsXml { get; set; }
        
        [Column(FieldType = System.Data.DbType.Xml)]
        public string PlanLayout { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }
    }
}
