using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// An Input assigned to an Area, with the Process Group that handles it there (Area.Inputs).
    /// </summary>
    [Serializable]
    [Table]
    public class RefInputArea : DBObject
    {
        public RefInputArea() : base()
        {
            this.ID = Guid.NewGuid();
        }

        public RefInputArea(Area area, Input input, ProcessGroup processGroup) : this()
        {
            Area = area;
            Input = input;
            ProcessGroup = processGroup;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [IRDisplayName("Area")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, ColumnName = "Area_ID")]
        public Area Area { get; set; }

        [IRDisplayName("Input")]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, ColumnName = "Input_ID")]
        public Input Input { get; set; }

        [IRDisplayName("Process Group")]
        [ManyToOne(ColumnName = "ProcessGroup_ID")]
        public ProcessGroup ProcessGroup { get; set; }
    }
}
