/*
 * Shows a lift view as a read-only grid with one row per lift floor and one extra column per lift
 * car, colours each cell from the latest floor/lift state, and offers secure, desecure and restore
 * actions for selected cells through the context menu. LoadLiftView initializes the remote state
 * query, loads and binds the entity, then schedules a first state fetch. State-change
 * notifications from the query are debounced through a 100 ms throttled action into GetState.
 * GetState merges the changes into _StatesToUpdate and forces a relayout on the UI thread, so
 * RowCellStyle repaints from that dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class LiftViewControl : XtraUserControl
    {
        private LiftView _EntityObject;
        private ILiftViewStateQuery _stateQuery;
        /// <summary>
        /// Starts true so GetState ignores any notifications that arrive before the first
        /// LoadLiftView has finished binding.
        /// </summary>
        private bool _SettingUp = true;
        private readonly ThrottledAction _throttledUpdate = new ThrottledAction(TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// Latest state per floor/lift pair, keyed by the state's NaturalKey. GetState writes to it
        /// and may run off the UI thread (hence the Invoke in UpdateState), while grid painting and
        /// the popup menu read it.
        /// </summary>
        private ConcurrentDictionary<string, LiftFloorState> _StatesToUpdate = new ConcurrentDictionary<string, LiftFloorState>();

        public LiftViewControl()
        {
            InitializeComponent();
            // Each control owns its own query; Dispose releases it.
            _stateQuery = ClientContext.ClientSession.Services.LiftViewServices.CreateLiftViewQuery();
            _stateQuery.StateChanged += OnStateChanged;
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            _throttledUpdate.Debounce(ThrottledTimer_TimerElapsed, true);            
        }

        internal void LoadLiftView(Guid id)
        {
            // The flag stays set while the query is re-initialized and the entity is rebound, so a
            // debounced GetState cannot run against a half-loaded view.
            _SettingUp = true;
            _stateQuery.InitializeLiftView(id);
            // The setter runs SetupDataSource, which rebuilds the columns and drops the previous
            // view's cell states.
            CurrentLiftView = ClientContext.ClientSession.DataServices.GetObjectById<LiftView>(id);
            _SettingUp = false;
            // Schedules an initial fetch rather than waiting for the first StateChanged
            // notification.
            _throttledUpdate.Debounce(GetState, false);
        }

        public LiftView CurrentLiftView
        {
            get { return _EntityObject; }

            set
            {
                this._EntityObject = value;
                SetupDataSource();
            }
        }

        public string LiftViewName
        {
            get {
                if (_EntityObject == null)
                    return "";

                return _EntityObject.Name; }
        }

        public event EventHandler LiftViewChanged;

        /// <summary>
        /// Requires _EntityObject to be non-null: a null value throws at the first Sort.
        /// </summary>
        private void SetupDataSource()
        {
            _EntityObject.OrderedLiftCars.Sort((a, b) => a.LineNumber.CompareTo(b.LineNumber));
            _EntityObject.OrderedLiftFloors.Sort((a, b) => a.LineNumber.CompareTo(b.LineNumber));

            BindingView.DataSource = _EntityObject;

            // LiftViewChanged is raised with null event args before the lift columns are rebuilt.
            if (LiftViewChanged != null) LiftViewChanged(this, null);
            SetupGridColumns();

            // Old states belong to the previous view; cells stay uncoloured until the next
            // GetState refills this.
            _StatesToUpdate.Clear();
        }
        private void ThrottledTimer_TimerElapsed()
        {
            GetState();
        }
        private void GetState()
        {
            // Dispose nulls _stateQuery, so this guard also stops fetches that were scheduled
            // before disposal.
            if (_SettingUp || _stateQuery == null || Disposing || IsDisposed)
            {
                return;
            }

            var stateChanges = _stateQuery.GetStateChanges();
            // Without changes no relayout is requested.
            if (stateChanges == null || stateChanges.Count == 0)
            {
                return;
            }
            UpdateState(stateChanges);            
        }

        /// <summary>
        /// Updates the grid with any newly updated states for display only.
        /// </summary>
        private void UpdateState(List<LiftFloorState> changes)
        {
            foreach (var obj in changes)
            {
                // A new entry copies only the floor and lift IDs. State is then overwritten on
                // every change, so when one batch holds several changes for a key, the last one
                // wins.
                if (!_StatesToUpdate.ContainsKey(obj.NaturalKey))
                {
                    _StatesToUpdate[obj.NaturalKey] = new LiftFloorState()
                    {
                        FloorID = obj.FloorID,
                        LiftID = obj.LiftID
                    };
                }
                _StatesToUpdate[obj.NaturalKey].State = obj.State;
            }

            // Invoke waits for the UI thread. LayoutChanged makes the grid repaint, which runs
            // RowCellStyle again for every visible cell.
            Invoke((MethodInvoker)(() =>
            {
                gridView1.LayoutChanged();
            }));            
        }

        private void SetupGridColumns()
        {
            if (_EntityObject == null)
            {
                return;
            }

            // Replaces the designer's single name column with a name column plus one column per
            // lift car.
            gridView1.Columns.Clear();

            var firstColumn = new GridColumn();
            gridView1.Columns.Add(firstColumn);

            firstColumn.Visible = true;
            firstColumn.FieldName = "Name";
            firstColumn.Caption = "Name";
            firstColumn.Name = "colName";

            foreach (var lift in _EntityObject.LiftCars)
            {
                GridColumn column = new GridColumn();
                gridView1.Columns.Add(column);

                column.Visible = true;
                column.Name = lift.Name;
                // The lift ID in Tag is what RowCellStyle and the popup menu use to build state
                // keys; the name column has no Tag.
                column.Tag = lift.ID;
                column.Caption = lift.Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The remote query is released first and nulled, so later debounced calls to GetState
            // return early.
            if (_stateQuery != null)
            {
                IXLAVO.RPC.Util.ReleaseRemoteObject(_stateQuery);
                _stateQuery = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            _StatesToUpdate.Clear();
            _throttledUpdate.Dispose();

            base.Dispose(disposing);
        }
        private void gridView1_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            var View = sender as GridView;
            // Selected cells keep the grid's selection appearance instead of a state colour.
            if (View.IsCellSelected(e.RowHandle, e.Column))
            {
                return;
            }
            if (e.Column.Name != "colName")
            {
                var iLift = (long)e.Column.Tag;
                var iFloor = ((LiftFloor)gridView1.GetRow(e.RowHandle)).ID;

                // The key is "floorId:liftId"; for example, floor 12 and lift 3 give "12:3". A
                // cell finds its state only when this string equals a stored NaturalKey.
                var key = string.Format("{0}:{1}", iFloor, iLift);

                if (!_StatesToUpdate.ContainsKey(key))
                {
                    return;
                }                
                // Any other state value leaves the default background.
                switch (_StatesToUpdate[key].State)
                {
                    case LiftFloorStates.Unsecured:
                        e.Appearance.BackColor = Color.LimeGreen;
                        break;
                    case LiftFloorStates.Secured:
                        e.Appearance.BackColor = Color.Red;
                        break;
                    case LiftFloorStates.Unknown:
                        e.Appearance.BackColor = Color.White;
                        break;
                }
            }
        }
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Each tuple holds (lift ID, floor ID), the order DoAction expects.
            var arguments = new List<Tuple<long, long>>();
            foreach(GridCell gridcell in gridView1.GetSelectedCells())
            {
                // Skips the name column, which has no lift ID in its Tag.
                if (gridcell.Column.Tag != null)
                {
                    var iLift = (long)gridcell.Column.Tag;
                    var iFloor = ((LiftFloor)gridView1.GetRow(gridcell.RowHandle)).ID;

                    var key = string.Format("{0}:{1}", iFloor, iLift);

                    // Only cells that already have a received state become action targets.
                    if (_StatesToUpdate.ContainsKey(key))
                    {
                        arguments.Add(new Tuple<long, long>((long)gridcell.Column.Tag, ((LiftFloor)gridView1.GetRow(gridcell.RowHandle)).ID));
                    }
                }
            }

            // When no selected cell qualifies, no items are added to the menu.
            if (arguments.Count == 0)
            {
                return;
            }

            var menuitemDesecure = new DevExpress.Utils.Menu.DXMenuItem("Desecure...", MenuItemDesecure_Clicked);
            // All three items share the same target list.
            menuitemDesecure.Tag = arguments;

            var menuitemSecure = new DevExpress.Utils.Menu.DXMenuItem("Secure...", MenuItemSecure_Clicked);
            menuitemSecure.Tag = arguments;

            var menuitemRestore = new DevExpress.Utils.Menu.DXMenuItem("Restore...", MenuItemRestore_Clicked);
            menuitemRestore.Tag = arguments;

            e.Menu.Items.Add(menuitemDesecure);
            e.Menu.Items.Add(menuitemSecure);
            e.Menu.Items.Add(menuitemRestore);
        }

        private void MenuItemDesecure_Clicked(object sender, EventArgs e)
        {
            var tuples = (sender as DevExpress.Utils.Menu.DXMenuItem).Tag as List<Tuple<long,long>>;
            DoAction(tuples, new FloorLiftAction() { OnAssert = ActionPredicate.Unset });
        }

        private void MenuItemSecure_Clicked(object sender, EventArgs e)
        {
            var tuples = (sender as DevExpress.Utils.Menu.DXMenuItem).Tag as List<Tuple<long, long>>;
            DoAction(tuples, new FloorLiftAction() { OnAssert = ActionPredicate.Set });
        }
        
        private void MenuItemRestore_Clicked(object sender, EventArgs e)
        {
            var tuples = (sender as DevExpress.Utils.Menu.DXMenuItem).Tag as List<Tuple<long, long>>;
            // Restore passes a FloorLiftRestoreAction through the FloorLiftAction parameter, with
            // the Set predicate.
            DoAction(tuples, new FloorLiftRestoreAction() { OnAssert =  ActionPredicate.Set});
        }

        /// <summary>
        /// One action object is reused: Lift, Floor and the affected object are reassigned before
        /// each invoke, so there is one InvokeAction call per valid pair. Pairs whose lift or floor
        /// is no longer in the loaded entity are skipped.
        /// </summary>
        private void DoAction(List<Tuple<long,long>> floorsAndLifts, FloorLiftAction action)
        {
            foreach (var tuple in floorsAndLifts)
            {
                var lift = _EntityObject.LiftCars.FirstOrDefault(x => x.ID == tuple.Item1);
                var floor = _EntityObject.LiftFloors.FirstOrDefault(x => x.ID == tuple.Item2);
                if (lift != null && floor != null)
                {
                    action.Lift = lift;
                    action.Floor = floor;
                    action.SetAffectedObject(floor);
                    ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, ActionEdgeType.System);
                }
            }
        }
    }
}
