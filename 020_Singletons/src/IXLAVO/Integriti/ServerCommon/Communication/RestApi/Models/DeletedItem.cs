/*
 * A REST API model for a deleted entity, holding its ID, RowVersion and Type, each tagged with
 * IRDescription, which DocBuilder.WritePropertyXml requires before it writes a property.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class DeletedItem
    {
        public DeletedItem()
        { }

        [IXLAVO.Util.Translation.IRDescription("The ID of the Deleted Entity")]
        public long ID { get; set; }
        
        [IXLAVO.Util.Translation.IRDescription("The RowVersion of the Deleted Entity")]
        public long RowVersion { get; set; }
        
        [IXLAVO.Util.Translation.IRDescription("The Type of the Deleted Entity")]
        public string Type { get; set; }
    }
}
