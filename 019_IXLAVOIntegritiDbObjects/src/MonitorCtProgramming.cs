using IXLAVO.Util.Translation;
using System;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [TypeId(CommsTask.CommsTaskType.Monitor)]
    [Log(AttributeExclude = true)]
    public partial class MonitorCTProgramming : CommsTaskProgramming
    {
        [ManyToOne(ColumnName = "SerialInterface")]
        [IRDisplayName("RS-232 Serial Interface")]
        [Composition]
#if !NETSTANDARD1_6
        [NotifyPropertyChanged(OverrideTypePropertyHandling = true, NotifyDescendants = true)]
#endif
        public Rs232 Rs232 { get; set; }

        public MonitorCTProgramming() { }

        public override CommsTask.CommsTaskType Type
        {
            get
            {
                return CommsTask.CommsTaskType.Monitor;
            }
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();

            Rs232 = new Rs232();
        }
    }
}
