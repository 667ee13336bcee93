// Member the operator client (047) sets when it uploads a firmware file.
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControllerFileDataObject
    {
        /// <summary>The controller entity that owns the file; 0 when it is shared by all.</summary>
        [Column()]
        public long ControllerID { get; set; }
    }
}
