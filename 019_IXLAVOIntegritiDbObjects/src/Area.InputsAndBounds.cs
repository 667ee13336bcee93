/*
 * Adds to the Area entity its assigned inputs with their process groups, a database-computed
 * summary of those assignments, an operator-confirmation option, a set of bounds points stored as
 * serialized text, and its area state. Preconstructor starts the collections as empty lists rather
 * than null, and Bounds has no backing field of its own but reads and writes through
 * BoundsSerialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity, IControlNeedsConfirmation, ILocationBoundsProvider
    {
        [IRDescription("Select Inputs to be assigned to this Area, then select the Process Group that will be used for the input."), Composition]
        [IRCategory("Inputs"), IRDisplayName("Inputs"), OneToMany(PreserveOrder = true)]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid |
                    VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        public List<RefInputArea> Inputs { get; set; }

        /// <summary>
        /// Each assignment becomes "input (process group)", with '[BLANK]' for a missing name,
        /// joined by ", "; for example, Door with group Main plus Gate with no group gives "Door
        /// (Main), Gate ([BLANK])". The SQL Server form removes the leading ", " with Stuff(..., 1,
        /// 2, '').
        /// </summary>
        [IRDisplayName("Input Processing"), ReadOnly(true), Visibility(Level = VisLevel.InGrid)]
        [ProjectedColumn(NotInSelect = true, Alias = "InputProcessing",

            // must provide RawSQL for each database type we wish to support with this database backed virtual column
            RawSQL = "Stuff (( Select ', ' + IsNull(ei.name, '[BLANK]') + ' (' + IsNull(epg.name, '[BLANK]') + ')' From RefInputArea ria left join entity ei on ei.id = ria.Input_ID left join entity epg on epg.id = ria.ProcessGroup_ID Where ria.Area_ID = entity.id For XML Path('') ,TYPE).value('(./text())[1]','NVARCHAR(MAX)' ), 1, 2, '')",
            RawSQLPostgresql = "(Select string_agg((coalesce(ei.name, '[BLANK]') || ' (' || coalesce(epg.name, '[BLANK]') || ')' ), ', ') From dbo.RefInputArea ria left join dbo.entity ei on ei.id = ria.Input_ID left join dbo.entity epg on epg.id = ria.ProcessGroup_ID Where ria.Area_ID = entity.id group by ria.Area_ID)")]
        public string InputProcessing { get; set; }

        [IRCategory("Options"), IRDisplayName("Requires Operator Confirmation")]
        [IRDescription("When selected, any operator attempting to control this item from an edit dialog or list context menu will need to confirm their intended action by clicking 'Yes' in the confirmation dialog.\nAdditionally, if they proceed, the time spent reading the confirmation dialog will be logged in review.")]
        [Column]
        public bool RequiresOperatorConfirmation { get; set; }

        /// <summary>
        /// The action argument is not consulted, so every action needs confirmation exactly when
        /// RequiresOperatorConfirmation is set.
        /// </summary>
        public bool RequiresConfirmation(Action action)
        {
            return RequiresOperatorConfirmation;
        }

        /// <summary>
        /// Each get deserializes BoundsSerialized again, so the stored value changes only when a
        /// list is assigned through the setter.
        /// </summary>
        public List<Vec2D> Bounds
        {
            get { return SerializeHelper.DeserializeItem<List<Vec2D>>(BoundsSerialized); }
            set { BoundsSerialized = SerializeHelper.SerializeItem(value); }
        }

        /// <summary>
        /// Holds the serialized Bounds points and is the only stored form of them.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string BoundsSerialized { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            this.Inputs = new List<RefInputArea>();

            this.SirenModules = new List<LANModuleBase>();
        }

        [IRCategory("State"), IRDisplayName("Area State")]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface |
                      VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter)]
        public new AreaState State
        {
            // The as cast yields null rather than throwing when the base state is not an
            // AreaState.
            get { return base.State as AreaState; }
            set { base.State = value; }
        }
    }
}
