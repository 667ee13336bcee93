/*
 * Extends ProcessGroup with setup and mapped properties. Preconstructor gives every ZoneStates
 * composite, plus the CommsTaskGroups and MessageCategories values, a new instance.
 * InputProcessing is a read-only column that the database computes and that only shows in grids.
 * The AreaAction properties pair Assert and De Assert input states for action slots 1 to 8, and
 * each is stored through a ManyToOne column of the same name.
 */
using System;

using PostSharp.Aspects;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup : GlobalEntity
    {
        protected override void Preconstructor()
        {
            // The base setup runs first, and the assignments below follow it.
            base.Preconstructor();
            // Each property gets its own new instance. None is left null, and no two properties
            // share one object.
            ProcessEnableStates = new ZoneStates();
            MessageEnableStates = new ZoneStates();
            ReportingStates = new ZoneStates();

            CommsTaskGroups = new CommsTaskGroup();
            MessageCategories = new MessageCategory();

            SwingerStates = new ZoneStates();
            ExternalSirenStates = new ZoneStates();
            InternalSirenStates = new ZoneStates();
            ExternalSirenStates24h = new ZoneStates();
            InternalSirenStates24h = new ZoneStates();
            AreaActionAssertStates1 = new ZoneStates();
            AreaActionAssertStates2 = new ZoneStates();
            AreaActionAssertStates3 = new ZoneStates();
            AreaActionAssertStates4 = new ZoneStates();
            AreaActionAssertStates5 = new ZoneStates();
            AreaActionAssertStates6 = new ZoneStates();
            AreaActionAssertStates7 = new ZoneStates();
            // Assert slots 1 to 8 here match De Assert slots 1 to 8 below, so both sides of every
            // action are initialised.
            AreaActionAssertStates8 = new ZoneStates();
            
            AreaActionDeAssertStates1 = new ZoneStates();
            AreaActionDeAssertStates2 = new ZoneStates();
            AreaActionDeAssertStates3 = new ZoneStates();
            AreaActionDeAssertStates4 = new ZoneStates();
            AreaActionDeAssertStates5 = new ZoneStates();
            AreaActionDeAssertStates6 = new ZoneStates();
            AreaActionDeAssertStates7 = new ZoneStates();
            AreaActionDeAssertStates8 = new ZoneStates();
        }

        /// <summary>
        /// Both SQL variants join RefInputArea rows to entity names and list them as "Area
        /// (Input)", using '[BLANK]' where a name or entity is missing. SQL Server prefixes each
        /// item with ', ' via FOR XML PATH, then Stuff removes the first two characters. For
        /// example, ", North (Door), [BLANK] (PIR)" becomes "North (Door), [BLANK] (PIR)".
        /// PostgreSQL builds the same list with string_agg. In both variants, a group with no rows
        /// yields NULL.
        /// </summary>
        [ProjectedColumn(Alias = "InputProcessing", RawSQL = "Stuff (( Select ', ' + IsNull(ea.Name, '[BLANK]') + ' (' + IsNull(ei.Name, '[BLANK]') + ')' From RefInputArea ria left join entity ea on ea.id = ria.Area_ID left join entity ei on ei.id = ria.Input_ID Where ria.ProcessGroup_ID = entity.id For XML Path('') ,TYPE).value('(./text())[1]','NVARCHAR(MAX)' ), 1, 2, '')",
            RawSQLPostgresql = "(Select string_agg(( coalesce(ea.Name, '[BLANK]') || ' (' || coalesce(ei.Name, '[BLANK]') || ')' ), ', ') From dbo.RefInputArea ria left join dbo.entity ea on ea.id = ria.Area_ID left join dbo.entity ei on ei.id = ria.Input_ID Where ria.ProcessGroup_ID = entity.id group by ria.ProcessGroup_ID)"), Visibility(Level = VisLevel.InGrid), System.ComponentModel.ReadOnly(true)]
        [IRDisplayName("Input Processing")]
        public string InputProcessing { get; set; }

        /// <summary>
        /// Each action slot is a composed ZoneStates. Its ColumnName matches the property name, so
        /// renaming the property would not move the column.
        /// </summary>
        [IRCategory("Actions"), IRDisplayName("Action 6 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [Composition, ManyToOne(ColumnName = "AreaActionDeAssertStates6")]
        public ZoneStates AreaActionDeAssertStates6 { get; set; }

        [IRCategory("Actions"), IRDisplayName("Action 7 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [Composition, ManyToOne(ColumnName = "AreaActionAssertStates7")]
        public ZoneStates AreaActionAssertStates7 { get; set; }

        [IRCategory("Actions"), IRDisplayName("Action 7 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [Composition, ManyToOne(ColumnName = "AreaActionDeAssertStates7")]
        public ZoneStates AreaActionDeAssertStates7 { get; set; }

        [IRCategory("Actions"), IRDisplayName("Action 8 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [Composition, ManyToOne(ColumnName = "AreaActionAssertStates8")]
        public ZoneStates AreaActionAssertStates8 { get; set; }

        /// <summary>
        /// This is the final slot, and its instance is created in Preconstructor along with the
        /// others.
        /// </summary>
        [IRCategory("Actions"), IRDisplayName("Action 8 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [Composition, ManyToOne(ColumnName = "AreaActionDeAssertStates8")]
        public ZoneStates AreaActionDeAssertStates8 { get; set; }
    }
}
