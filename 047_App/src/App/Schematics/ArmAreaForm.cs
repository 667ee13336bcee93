/*
 * Shows the inputs of the given areas whose state has any of the listed state-mask flags or sticky
 * isolate set, and lets the user arm, isolate and arm, or cancel. The constructors flatten the
 * areas, then SetAreaString builds the title and a per-input processing text keyed by input ID.
 * OnLoad uses those keys to filter the list query and adds a column that draws the stored text.
 * Row-count changes keep the sealed-count label and the isolate button current. After the form
 * closes, the caller reads DialogResult and InputsToBeIsolated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ArmAreaForm : XtraForm
    {
        /// <summary>
        /// Processing text per distinct area input ID; its Count is the total number of area
        /// inputs, which the sealed count is measured against.
        /// </summary>
        private Dictionary<long, string> _inputRefStr;
        private List<Area> areaList;
        /// <summary>
        /// Created in OnLoad; CustomDrawCell recognises the injected column by this column's Name.
        /// </summary>
        private GridColumn ProcessingColumn;

        public ArmAreaForm(List<Area> areas)
        {
            InitializeComponent();
            areaList = areas;
            SetAreaString();
        }

        public ArmAreaForm(List<AreaList> areas)
        {
            InitializeComponent();
            // Each AreaList contributes all its Areas in order; an area present in several lists
            // appears more than once.
            areaList = areas.SelectMany(f => f.Areas).ToList();
            SetAreaString();
        }

        /// <summary>
        /// Set only on the two OK paths: an empty list for Arm, every listed input for Isolate
        /// &amp; Arm. Cancel leaves it null.
        /// </summary>
        public List<Input> InputsToBeIsolated { get; private set; }

        private void SetAreaString()
        {
            var maxNumberAreasToInclude = 10;
            // Only the first 10 area names are joined into the title.
            var areaString = TS.TranslateFS("Arm Area(s): {0}", string.Join(", ", areaList.Take(maxNumberAreasToInclude).Select(x => x.Name)));

            // A title over 255 characters is cut to 250 and " ..." is appended, giving 254
            // characters.
            if (areaString.Length > 255)
                areaString = string.Concat(areaString.Substring(0, 250), " ...");

            Text = areaString;

            // Keeps only links with input, process group and area all set, so GetInputRefString
            // can dereference them without null checks.
            var inputAreaList = areaList.SelectMany(x => x.Inputs).Where(x => x.Input != null && x.ProcessGroup != null && x.Area != null).ToList();
            // Loads every input and keeps those whose ID appears in the links, keyed by ID, so
            // each link can be pointed at the instance returned by ListAll.
            var inputDict = ClientContext.ClientSession.DataServices.ListAll<Input>().Where(o => inputAreaList.Select(ob => ob.Input.ID).Distinct().ToList().Contains(o.ID)).ToList().ToDictionary(ob => ob.ID);
            inputAreaList.ForEach(ob =>
            {
                Input input;
                if (inputDict.TryGetValue(ob.Input.ID, out input))
                    ob.Input = input;
            });

            _inputRefStr = new Dictionary<long, string>();
            // Grouping by input ID gives one entry per input even when it belongs to several
            // areas, and its flags are combined across all its links.
            foreach (var inputRef in inputAreaList.GroupBy(ob => ob.Input.ID))
            {
                _inputRefStr.Add(inputRef.Key, GetInputRefString(inputRef));
            }
        }

        private string GetInputRefString(IEnumerable<RefInputArea> inputRefList)
        {
            if (!inputRefList.Any())
                return TS.Translate("<not in area>");

            var s = new List<string>();
            // Example: an input in two areas, one with an exit-zone process group in an area
            // without ArmWithoutExit, gives "Exit Delay"; if it also auto-isolates, "Exit Delay,
            // Will Auto-Isolate"; with neither, an empty string.
            if (inputRefList.Any(x => x.ProcessGroup.ExitZone && !x.Area.ArmWithoutExit))
                s.Add(TS.Translate("Exit Delay"));

            if (inputRefList.Any(x => x.Input.AutoIsolateOnExit))
                s.Add(TS.Translate("Will Auto-Isolate"));

            return string.Join(", ", s);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Stops in the designer before any session data or grid events are used.
            if (DesignMode)
                return;

            ctlInputList.GridView.CustomDrawCell += GridControl_CustomDrawCell;
            ctlInputList.GridView.RowCountChanged += GridView_RowCountChanged;
            ctlInputList.AllowFilter = false;
            ctlInputList.ListEmptyText = TS.Translate("All Area Inputs sealed. Ready to arm Area.");
            ctlInputList.EntityRefreshType = EntityRefreshTypes.Refresh_Both;

            // Inject extra column into input ctrl:
            ProcessingColumn = new GridColumn
            {
                Caption = TS.Translate("Processing"),
                FieldName = "colProcessing",
                Name = "colProcessing",
                Visible = true
            };
            ProcessingColumn.OptionsColumn.AllowEdit = false;

            // The try/finally makes sure EndUpdate runs even if applying the query throws.
            ctlInputList.GridView.BeginUpdate();
            try
            {
                // Rows are limited to area inputs whose state has at least one listed flag set;
                // inputs with none of them count as sealed.
                ctlInputList.ApplyItemPermissions(new App.Grid.ListQuery(typeof(Input), IXLAVO.ORM.Filter.And(
                    IXLAVO.ORM.Filter.AnyOf("ID", _inputRefStr.Keys),
                    IXLAVO.ORM.Filter.Or(
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State1", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State2", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State3", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State4", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State5", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State6", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State7", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State8", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State9", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State10", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State11", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State12", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.Spare", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State14", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State15", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StateMask.State16", true),
                        IXLAVO.ORM.Filter.Equal("^<InputState>State.StickyIsolate", true)
                        )
                )));
                // Every column except Address, Name and State.Summary is hidden.
                foreach (GridColumn col in ctlInputList.GridView.Columns.Cast<GridColumn>().Where(col => !(new[]{
                    nameof(Input.Address),
                    nameof(Input.Name),
                    "State.Summary"
                    }).Any(f => f.Equals(col.FieldName))))
                {
                    col.Visible = false;
                }
                // The processing column goes in at column index 3.
                ctlInputList.GridView.Columns.Insert(3, ProcessingColumn);
            }
            finally
            {
                ctlInputList.GridView.EndUpdate();
            }

            // Called directly once so the label and button reflect the first row count; the
            // handler ignores its arguments.
            GridView_RowCountChanged(null, null);
        }

        /// <summary>
        /// Event that fires when count of inputs not sealed changes:
        /// </summary>
        private void GridView_RowCountChanged(object sender, EventArgs e)
        {
            // Sealed count is the total minus the rows shown: 12 area inputs with 3 listed gives
            // "9 Sealed Input(s)".
            var numberOfUnsealedInputs = _inputRefStr.Count - ctlInputList.GridView.RowCount;
            // Isolate & Arm is enabled only when at least one input is listed.
            btnIsolateAndAlarm.Enabled = ctlInputList.GridView.RowCount != 0;
            lblSealedInputs.Text = TS.TranslateFS("{0} Sealed Input(s)", numberOfUnsealedInputs);
        }

        private void GridControl_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Group and other non-data rows are left to default drawing.
            if (!ctlInputList.GridView.IsDataRow(e.RowHandle))
                return;

            if (e.Column.Name == ProcessingColumn.Name)
            {
                var row = ctlInputList.GridView.GetRow(e.RowHandle) as Input;
                if (row == null)
                    return;

                string inputRefStr;
                if (_inputRefStr.TryGetValue(row.ID, out inputRefStr))
                {
                    e.DisplayText = inputRefStr;
                }
                else
                {
                    // An input with no stored entry shows the translated empty string.
                    e.DisplayText = TS.Translate("");
                }
            }
        }

        private void SkipButton_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ArmAndIsolateButton_Click(Object sender, EventArgs e)
        {
            // Selecting all first makes GetSelected return every row currently in the list.
            ctlInputList.GridView.SelectAll();
            InputsToBeIsolated = ctlInputList.GetSelected<Input>();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ArmButton_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only while inputs are listed; answering No returns and leaves
            // the form open.
            if (ctlInputList.GridView.RowCount != 0 && MessageBox.Show(TS.Translate("There are Inputs in the selected Area(s) that are not sealed. Proceeding with arming may cause alarms to be triggered. Arm Area(s)?"),
                TS.Translate("Non-Sealed Inputs Exist"), MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            // An empty list tells the caller that nothing is to be isolated.
            InputsToBeIsolated = new List<Input>();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnRefreshPaused_Click(object sender, EventArgs e)
        {
            ctlInputList.LiveRefreshPaused = !ctlInputList.LiveRefreshPaused;
            // The icon shows what the next click does: play while paused, pause while live.
            btnRefreshPaused.ImageOptions.Image = ctlInputList.LiveRefreshPaused ? ImageResources.DBEdit_Play_16x16 : ImageResources.DBEdit_Pause_16x16;
        }
    }
}
