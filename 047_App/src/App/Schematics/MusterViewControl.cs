/*
 * A DevExpress user control that shows live muster status for one muster view in three lists.
 * Users not in muster appear in a left grid. Mustered users inside the view appear in a tree,
 * grouped under location rows. Mustered users outside the view appear in a second grid. LoadView
 * swaps in a remote state query and resets the lists through SelectedMusterView, then the
 * throttled updateView merges each batch of state changes into userIdToUserNodeMap and rebuilds
 * the three binding lists from that map on the UI thread. The filter box, print menu, double-click
 * and right-click menu act on whatever rows are currently shown.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Concurrent;

using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.Modules.MusterViewer;

namespace App.Schematics
{
	public class MusterViewControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region member variables

		/// <summary>
		/// Backing field for SelectedMusterView, which should be assigned so that the lists are
		/// reset; the print handlers read its Name for their titles.
		/// </summary>
		MusterView m_musterView;
		/// <summary>
		/// Remote query that supplies the point lists and state changes; LoadView replaces it and
		/// Dispose releases it, unhooking StateChanged first each time.
		/// </summary>
		IMusterViewStateQuery m_musterViewStateQuery;
		private IContainer components;
		private SplitContainerControl m_splitMusteredAndNotMustered;
		private GridControl m_grdNotInMuster;
		private GridView m_viewNotInMuster;
		private TreeList m_treeInMuster;
		private LabelControl m_lblNotMustered;
		private LabelControl m_lblMustered;
		private BarManager m_barManager;
		private Bar m_barMainMenu;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private GridColumn colNotMusteredUserName;
		private GridColumn colNotMusteredCurrentLocation;
		private BindingSource m_bindingInMuster;
		private BindingSource m_bindingNotInMuster;
		private TreeListColumn colMusteredName;
		private TreeListColumn m_treeInMuster_colCount;
		private GridColumn colNotMusteredLastUpdated;
		private SplitContainerControl m_splitInAndNotInView;
		private GridControl m_grdMusterOutOfView;
		private GridView m_viewMusterOutOfView;
		private GridColumn colNotInViewName;
		private GridColumn colNotInViewCurrentLocation;
		private GridSplitContainer gridSplitContainer1;
		private GridControl gridSplitContainer1Grid;
		private GridView gridSplitContainer1View;
		private GridColumn colNotInViewLastUpdated;
		private BindingSource m_bindingMusterOutOfView;
		private LabelControl m_lblMusteredInView;
		private LabelControl m_lblMusteredNotInView;
		private BarEditItem m_barFilterGrid;
		private RepositoryItemSearchControl repositoryItemSearchControl1;
		private BarButtonItem m_btnPrintView;
		private PopupMenu m_menuPrintPopup;
		private BarButtonItem m_btnPrintUsersNotInMuster;
		private BarButtonItem m_barPrintMusteredUsersInView;
		private BarButtonItem m_barPrintMusteredUsersOutsideView;
		private PopupMenu m_userContextMenu;
		private BarButtonItem m_barMoveUser;
		private BarButtonItem m_barEditUser;
		/// <summary>
		/// Starts true so updateView ignores anything that arrives before the first LoadView
		/// finishes; LoadView sets it false again even when loading failed.
		/// </summary>
		private bool m_isLoading = true;
		/// <summary>
		/// StateChanged and the end of LoadView both hand updateView to this 100 ms throttler
		/// instead of calling it directly.
		/// </summary>
		private ThrottledAction m_musterViewQueryThrottler = new ThrottledAction(TimeSpan.FromMilliseconds(100));

		/// <summary>
		/// One UserNode per user ID. This is the only source populateGridAndTree reads. Nodes are
		/// updated in place, removed on NoPermissions, and cleared on a view change or disposal.
		/// </summary>
		private ConcurrentDictionary<long, UserNode> userIdToUserNodeMap = new ConcurrentDictionary<long, UserNode>();

		/// <summary>
		/// Used only by updateInMusterViewState to decide whether the outside-view panel is shown.
		/// </summary>
		List<Entity> m_outOfViewMusterPoints = new List<Entity>();
		/// <summary>
		/// Becomes the location roots of the tree (refreshLocations) and is passed to the move
		/// dialog; LoadView must fill it before setting SelectedMusterView.
		/// </summary>
		List<Entity> m_viewMusterPoints = new List<Entity>();
		private List<Entity> m_viewNonMusterPoints = new List<Entity>();

		/// <summary>
		/// Tree source mixing location rows seeded by refreshLocations with in-view mustered
		/// UserNodes whose ParentID names their location.
		/// </summary>
		BindingList<EntityNode> m_inMusterBindings = new BindingList<EntityNode>();
		BindingList<UserNode> m_notMusteredBindings = new BindingList<UserNode>();
		BindingList<UserNode> m_musteredOutOfViewBindings = new BindingList<UserNode>();
		#endregion
		#region properties

		/// <summary>
		/// The binding lists are attached once here; later updates change their contents in place
		/// rather than replacing any DataSource.
		/// </summary>
		public MusterViewControl()
		{
			InitializeComponent();


			m_bindingInMuster.DataSource = m_inMusterBindings;
			m_bindingNotInMuster.DataSource = m_notMusteredBindings;
			m_bindingMusterOutOfView.DataSource = m_musteredOutOfViewBindings;

		}

		/// <summary>
		/// Empty string until a view has been loaded.
		/// </summary>
		public string MusterViewName => (m_musterView == null) ? "" : m_musterView.Name;
		private MusterView SelectedMusterView
		{
			get
			{
				return this.m_musterView;
			}
			// Every assignment, even of the same view, clears and reseeds the lists via
			// OnSelectedViewChanged.
			set
			{
				m_musterView = value;
				OnSelectedViewChanged();
			}
		}

		#endregion

		#region Event Handlers

		private void m_musterViewStateQuery_StateChanged(object sender, EventArgs e)
		{
			m_musterViewQueryThrottler.Debounce(updateView, true);

		}

		public event EventHandler DataRefreshed;
		/// <summary>
		/// Seeds only location rows, so listeners to DataRefreshed see a tree with no users yet.
		/// The user map is cleared last, so the next state changes rebuild every user node from
		/// scratch.
		/// </summary>
		private void OnSelectedViewChanged()
		{
			m_inMusterBindings.Clear();
			m_notMusteredBindings.Clear();
			m_musteredOutOfViewBindings.Clear();

			refreshLocations();
			DataRefreshed?.Invoke(this, null);


			userIdToUserNodeMap.Clear();
		}

		/// <summary>
		/// One tree root per in-view muster point, keyed by the point's ID so that user nodes can
		/// attach to it by ParentID.
		/// </summary>
		private void refreshLocations()
		{
			foreach (var location in m_viewMusterPoints)
			{
				m_inMusterBindings.Add(new LocationNode(location.ID, null, location.Name));
			}
		}

		/// <summary>
		/// Order matters here. Release the old query, then create, subscribe to and start the new
		/// one. Next, fetch the point lists, because the SelectedMusterView setter reads
		/// m_viewMusterPoints. Finally set panel visibility, which populateGridAndTree later
		/// checks. Failures are logged and shown as a warning, and an update is still scheduled
		/// afterwards.
		/// </summary>
		internal void LoadView(Guid i_viewId)
		{
			m_isLoading = true;
			try
			{
				if (m_musterViewStateQuery != null)
				{
					m_musterViewStateQuery.StateChanged -= m_musterViewStateQuery_StateChanged;
					IXLAVO.RPC.Util.ReleaseRemoteObject(m_musterViewStateQuery);
				}


				m_musterViewStateQuery = ClientContext.ClientSession.Services.MusterViewServices.CreateMusterViewQuery(i_viewId);
				m_musterViewStateQuery.StateChanged += m_musterViewStateQuery_StateChanged;
				m_musterViewStateQuery.Start();


				m_viewMusterPoints = m_musterViewStateQuery.GetViewMusterPoints();
				m_viewNonMusterPoints = m_musterViewStateQuery.GetViewNonMusterPoints();
				m_outOfViewMusterPoints = m_musterViewStateQuery.GetOutOfViewMusterPoints();


				SelectedMusterView = ClientContext.ClientSession.DataServices.GetObjectById<MusterView>(i_viewId);
				updateInMusterViewState();
			}
			catch (Exception e)
			{
				Log.WriteException(LogLevel.ERROR, e, "Error loading Muster view");
				MessageBox.Show(TS.Translate("An error occurred opening the Muster View"), TS.Translate("Error opening view"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			m_isLoading = false;

			m_musterViewQueryThrottler.Debounce(updateView, true);
		}

		/// <summary>
		/// Worked cases: in-view and outside-view points both present gives Both; only outside-view
		/// points gives Panel2; anything else, including no points at all, gives Panel1.
		/// </summary>
		private void updateInMusterViewState()
		{
			var anyPointsMustered = m_viewMusterPoints.Any();
			var anyPointsMusteredOutsideView = m_outOfViewMusterPoints.Any();
			if (anyPointsMustered && anyPointsMusteredOutsideView)
			{
				m_splitInAndNotInView.PanelVisibility = SplitPanelVisibility.Both;
			}
			else if (!anyPointsMustered && anyPointsMusteredOutsideView)
			{
				m_splitInAndNotInView.PanelVisibility = SplitPanelVisibility.Panel2;
			}
			else // just in view
			{

				m_splitInAndNotInView.PanelVisibility = SplitPanelVisibility.Panel1;

			}

			// Each print option is offered only while its panel is visible.
			m_barPrintMusteredUsersInView.Visibility = m_splitInAndNotInView.Panel1.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;
			m_barPrintMusteredUsersOutsideView.Visibility = m_splitInAndNotInView.Panel2.Visible ? BarItemVisibility.Always : BarItemVisibility.Never;

		}

		/// <summary>
		/// Guards against a throttled call landing during loading, before any query exists, or
		/// while or after the control is disposed. Users are merged before the lists are rebuilt,
		/// so the rebuild sees this batch.
		/// </summary>
		private void updateView()
		{
			if (m_isLoading || m_musterViewStateQuery == null || Disposing || IsDisposed)
				return;


			var stateChanges = m_musterViewStateQuery.GetStateChanges();
			// A null or empty batch leaves the UI untouched.
			if (stateChanges == null ||
				!stateChanges.Any())
				return;

			updateUserNodes(stateChanges);
			updateGridAndTree(stateChanges);

		}

		/// <summary>
		/// When called off the UI thread, it re-enters itself through Invoke with the same batch
		/// and returns. Any exception is logged together with the last recorded step and is not
		/// rethrown.
		/// </summary>
		private void updateGridAndTree(List<MusterUserStateUpdate> i_stateUpdates)
		{
			#region update notInMuster and musteredView via bindings
			System.Action updateAction = () =>
			{
				string step = "1";
				try
				{
					if (InvokeRequired)
					{
						step = "invoking";
						Invoke(new MethodInvoker(() => updateGridAndTree(i_stateUpdates)));
						return;
					}

					step = "examining tree";

					//track the expanded nodes before repopulating binding souce
					var expandMap = new Dictionary<string, bool>();
					// Records whether each root (ParentID null) is expanded, so that the user's
					// open location groups survive the rebuild below.
					if (m_treeInMuster != null && m_treeInMuster.Nodes != null && m_treeInMuster.Nodes.Any())
					{
						step = "examining tree nodes";
						foreach (var node in m_inMusterBindings.Where(n => n.ParentID == null))
						{
							var treenode = m_treeInMuster.FindNodeByKeyID(node.ID);
							if (treenode != null)
							{
								expandMap.Add(node.ID, treenode.Expanded);
							}
						}
					}


					step = "populating grid";
					populateGridAndTree();

					step = "restoring tree";
					//Restore topplevel node's expansion state
					if (m_treeInMuster != null)
					{
						// Nodes are only re-expanded, never collapsed; roots that were collapsed
						// are left as the rebuilt tree shows them.
						foreach (var node in expandMap)
						{
							var treeNode = m_treeInMuster.FindNodeByKeyID(node.Key);
							if (node.Value && treeNode != null)
							{
								treeNode.Expand();
							}
						}
					}
				}
				catch (Exception e)
				{
					Log.WriteException(LogLevel.ERROR, e, "Error updating MusterView UI " + step);
				}
			};

			#endregion
			updateAction();
		}

		/// <summary>
		/// The user name comes from the first update that creates a node; later updates change
		/// location, flags, timestamp and parent but not the name.
		/// </summary>
		private void updateUserNodes(List<MusterUserStateUpdate> i_stateUpdates)
		{
			foreach (var stateUpdate in i_stateUpdates)
			{
				// A user the client may no longer see is dropped from the map and so from every
				// list on the next rebuild.
				if (stateUpdate.State == MusterUserStateUpdate.MusterState.NoPermissions)
				{
					userIdToUserNodeMap.TryRemove(stateUpdate.UserState.ID, out _);
					continue;
				}

				var state = stateUpdate.UserState;
				var newUserNode = userIdToUserNodeMap.GetOrAdd(
					state.ID, _ => new UserNode(stateUpdate.UserName, state.ID));


				newUserNode.CurrentLocation = state.Summary;
				// Traced routing: OutsideMuster gives IsMustered false and InView true
				// (not-mustered grid). OutsideMuster_InView gives IsMustered true and InView false
				// (outside-view grid). Any other state gives both true (tree).
				newUserNode.IsMustered = stateUpdate.State != MusterUserStateUpdate.MusterState.OutsideMuster;
				newUserNode.InView = stateUpdate.State != MusterUserStateUpdate.MusterState.OutsideMuster_InView;
				newUserNode.LastUpdated = state.TimeStamp;

				//Set ParentID for 'In View' users. Final users shown will be collated within these groups.
				if (newUserNode.IsMustered && newUserNode.InView)
				{
					// The string form must match a location row's ID for the user to nest under it
					// and be counted by tree_CustomColumnDisplayText.
					newUserNode.ParentID = stateUpdate.AreaOrLocationID.ToString();
				}
				else
				{
					newUserNode.ParentID = null;
				}
			}

		}


		/// <summary>
		/// Because updateUserNodes never sets IsMustered and InView both false, each node falls
		/// into exactly one of these three lists.
		/// </summary>
		private void populateGridAndTree()
		{
			var mustered = userIdToUserNodeMap.Select(kvp => kvp.Value).Where(m => m.IsMustered && m.InView).ToList();
			var notMustered = userIdToUserNodeMap.Select(kvp => kvp.Value).Where(m => !m.IsMustered).ToList();
			var musteredButNotInView = userIdToUserNodeMap.Select(kvp => kvp.Value).Where(m => !m.InView).ToList();


			#region Assign label totals

			// The total counts both mustered groups; for example, 4 in view and 2 outside view
			// gives "6 Users In Muster".
			m_lblMustered.Text = TS.TranslateFS("{0:n0} Users In Muster", mustered.Count + musteredButNotInView.Count);
			m_lblNotMustered.Text = TS.TranslateFS("{0:n0} Users Not In Muster", notMustered.Count);

			// The per-panel labels are rewritten only when both panels show; otherwise they keep
			// their previous text.
			if (m_splitInAndNotInView.PanelVisibility == SplitPanelVisibility.Both)
			{
				m_lblMusteredInView.Text = TS.TranslateFS("{0:n0} Users In View", mustered.Count);
				m_lblMusteredNotInView.Text = TS.TranslateFS("{0:n0} Users Outside View", musteredButNotInView.Count);
			}
			#endregion
			#region Update Muster tree binding source
			// Binding is suspended while the lists are emptied and refilled and resumed in
			// finally, so an exception cannot leave the grids detached.
			m_bindingInMuster.SuspendBinding();
			m_bindingNotInMuster.SuspendBinding();
			m_bindingMusterOutOfView.SuspendBinding();

			try
			{
				m_notMusteredBindings.Clear();
				foreach (var node in notMustered)
				{
					m_notMusteredBindings.Add(node);
				}

				m_musteredOutOfViewBindings.Clear();
				foreach (var node in musteredButNotInView)
				{
					m_musteredOutOfViewBindings.Add(node);
				}

				//remove existing user nodes, we want to put new ones
				List<EntityNode> userNodes = m_inMusterBindings.Where(n => n is UserNode).ToList();
				foreach (var userNode in userNodes)
				{
					m_inMusterBindings.Remove(userNode);
				}

				//add 'mustered' user nodes to the end of Tree binding source
				foreach (var node in mustered)
				{
					m_inMusterBindings.Add(node);
				}
			}
			finally
			{
				m_bindingInMuster.ResumeBinding();
				m_bindingNotInMuster.ResumeBinding();
				m_bindingMusterOutOfView.ResumeBinding();
			}

			#endregion
		}

		/// <summary>
		/// The remote query is released whatever the value of disposing; the throttler is disposed
		/// before the base, so later throttled calls meet the IsDisposed guard in updateView.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_musterViewStateQuery != null)
			{
				m_musterViewStateQuery.StateChanged -= m_musterViewStateQuery_StateChanged;
				IXLAVO.RPC.Util.ReleaseRemoteObject(m_musterViewStateQuery);
				m_musterViewStateQuery = null;
			}

			if (disposing && components != null)
			{
				components.Dispose();
			}
			userIdToUserNodeMap.Clear();
			m_musterViewQueryThrottler.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Location rows show the number of tree entries whose ParentID equals their ID, computed
		/// at display time; for example, three users with that location's ID as ParentID show "3".
		/// User rows keep their bound value.
		/// </summary>
		private void tree_CustomColumnDisplayText(object sender, DevExpress.XtraTreeList.CustomColumnDisplayTextEventArgs e)
		{
			var node = (EntityNode)m_treeInMuster.GetDataRecordByNode(e.Node);
			if (e.Column == m_treeInMuster_colCount &&
				node is LocationNode)
			{
				e.DisplayText = m_inMusterBindings.Where(n => n.ParentID == node.ID).Count().ToString();
			}

		}

		private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The title embeds the label's current text, so the printed count is whatever the last
			// rebuild wrote.
			string title = TS.TranslateFS("Live Muster View ({0}): {1}", m_musterView.Name, m_lblNotMustered.Text);
			GridControl printHandle = m_grdNotInMuster;
			ActionHelpers.ResetGridView(printHandle, LookAndFeel.ActiveLookAndFeel, title);
		}



		private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			m_treeInMuster.ClearDocument();
			string title = TS.TranslateFS("Live Muster View ({0}): {1}", m_musterView.Name, m_lblMusteredInView.Text);
			ActionHelpers.PrintWithHeaderFooter(m_treeInMuster, LookAndFeel.ActiveLookAndFeel, title);
		}



		private void m_barPrintMusteredUsersOutsideView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			string title = TS.TranslateFS("Live Muster View ({0}): {1}", m_musterView.Name, m_lblMusteredNotInView.Text);
			GridControl printHandle = m_grdMusterOutOfView;
			ActionHelpers.ResetGridView(printHandle, LookAndFeel.ActiveLookAndFeel, title);
		}
		/// <summary>
		/// Blank or whitespace input removes all three filters. Otherwise each grid keeps rows
		/// whose name or current location contains the text, and the tree matches on EntityName
		/// only, which location and user rows both have.
		/// </summary>
		private void m_barFilterGrid_EditValueChanged(object sender, EventArgs e)
		{
			string filterValue = ((SearchControl)sender).EditValue?.ToString();

			if (string.IsNullOrWhiteSpace(filterValue))
			{
				m_treeInMuster.ActiveFilterCriteria = m_viewNotInMuster.ActiveFilterCriteria = m_viewMusterOutOfView.ActiveFilterCriteria = null;
			}
			else
			{
				m_viewNotInMuster.ActiveFilterCriteria = new GroupOperator(GroupOperatorType.Or)
				{
					Operators =
					{
						new FunctionOperator(FunctionOperatorType.Contains,
							new OperandProperty(nameof(UserNode.EntityName)), filterValue),

						new FunctionOperator(FunctionOperatorType.Contains,
						   new OperandProperty(nameof(UserNode.CurrentLocation)), filterValue)
					}
				};
				m_viewMusterOutOfView.ActiveFilterCriteria = new GroupOperator(GroupOperatorType.Or)
				{
					Operators =
					{
						new FunctionOperator(FunctionOperatorType.Contains,
					new OperandProperty(nameof(EntityNode.EntityName)), filterValue),
						new FunctionOperator(FunctionOperatorType.Contains,
						   new OperandProperty(nameof(UserNode.CurrentLocation)), filterValue)
					}
				};
				m_treeInMuster.ActiveFilterCriteria = new FunctionOperator(FunctionOperatorType.Contains,
					new OperandProperty(nameof(UserNode.EntityName)), filterValue);
			}
		}

		private void gridView_DoubleClick(object sender, EventArgs e)
		{
			// Marks the click handled before hit-testing.
			DXMouseEventArgs args = e as DXMouseEventArgs;
			args.Handled = true;

			GridView view = sender as GridView;
			GridHitInfo hi = view.CalcHitInfo(args.Location);
			// Returns only when the hit is outside a row cell and the row handle is negative; a
			// non-cell hit on a real row (handle 0 or more) still proceeds.
			if (!hi.InRowCell && hi.RowHandle < 0)
				return;

			// Non-user rows cast to null, which ShowUserNodeMenu ignores.
			UserNode obj = view.GetRow(hi.RowHandle) as UserNode;
			ShowUserNodeMenu(obj);
		}

		private void m_treeInMuster_DoubleClick(object sender, EventArgs e)
		{
			DXMouseEventArgs args = e as DXMouseEventArgs;
			args.Handled = true;

			TreeListHitInfo hi = m_treeInMuster.CalcHitInfo(args.Location);
			if (hi.Node == null)
				return;

			// Location rows cast to null here, so double-clicking a group header opens nothing.
			UserNode obj = m_treeInMuster.GetRow(hi.Node.Id) as UserNode;
			ShowUserNodeMenu(obj);
		}

		/// <summary>
		/// Passes only user rows on; the right-button check happens in showUserContextMenu.
		/// </summary>
		private void gridView_MouseUp(object sender, MouseEventArgs e)
		{

			GridView view = sender as GridView;
			GridHitInfo hi = view.CalcHitInfo(e.Location);
			if (!hi.InRowCell && hi.RowHandle < 0)
				return;

			var row = view.GetRow(hi.RowHandle);
			UserNode obj = row as UserNode;
			if (obj == null)
				return;

			showUserContextMenu(obj, e);

		}

		private void m_treeInMuster_MouseUp(object sender, MouseEventArgs e)
		{
			TreeListHitInfo hi = m_treeInMuster.CalcHitInfo(e.Location);

			if (hi.Node == null)
				return;

			TreeListNode node = hi.Node;
			object row = m_treeInMuster.GetRow(node.Id);
			UserNode obj = row as UserNode;
			if (obj == null)
				return;

			showUserContextMenu(obj, e);
		}

		/// <summary>
		/// Both menu items carry the chosen user in Tag, and their click handlers read it back from
		/// there. The popup opens at the current screen cursor position.
		/// </summary>
		private void showUserContextMenu(UserNode i_userEntity, MouseEventArgs mouseArgs)
		{
			if (i_userEntity == null || mouseArgs.Button != MouseButtons.Right)
				return;

			m_barMoveUser.Tag = m_barEditUser.Tag = i_userEntity;
			m_barEditUser.Caption = TS.TranslateFS("Edit {0}...", i_userEntity.EntityName);
			m_userContextMenu.ShowPopup(MousePosition);
		}

		private void m_barMoveUser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UserNode entity = m_barMoveUser.Tag as UserNode;
			ShowUserNodeMenu(entity);
		}

		private void m_barEditUser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UserNode userNode = m_barEditUser.Tag as UserNode;

			ClientMetadataHolder.Instance.EditEntityItem(typeof(User), userNode.LongID, true);
		}

		/// <summary>
		/// Opens the move dialog modally and disposes it afterwards. A SecurityException gets a
		/// permission message; any other error is logged as a warning and reported generically.
		/// </summary>
		private void ShowUserNodeMenu(UserNode i_selectedUser)
		{
			if (i_selectedUser == null)
				return;


			try
			{
				using (var flyout = new MoveMusterViewUserForm())
				{
					flyout.LoadUserDetails(i_selectedUser, SelectedMusterView, m_viewMusterPoints);
					flyout.ShowDialog(this);
				}
			}
			catch (System.Security.SecurityException)
			{
				MessageBox.Show(TS.Translate("You do not have permission to view the selected User."), TS.Translate("Cannot View User"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.WARNING, ex, "An error occurred showing the Move Muster View User dialog.");
				MessageBox.Show(TS.Translate("An error occurred showing the Move User dialog. Please check the Log for more details."), TS.Translate("Cannot Show Move User Dialog"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region Designer

		/// <summary>
		/// Designer layout. The outer split holds the not-mustered grid under a red label on the
		/// left. On the right, under a green total label, is a vertical split with the in-view tree
		/// above and the outside-view grid below. Grid columns bind EntityName, CurrentLocation and
		/// LastUpdated (format "g"). The top bar holds the search filter and the Print drop-down,
		/// and a separate popup provides Move and Edit for a user.
		/// </summary>
		private void InitializeComponent()
		{
			m_splitMusteredAndNotMustered = new SplitContainerControl();
			m_grdNotInMuster = new GridControl();
			m_bindingNotInMuster = new BindingSource();
			m_viewNotInMuster = new GridView();
			colNotMusteredUserName = new GridColumn();
			colNotMusteredCurrentLocation = new GridColumn();
			colNotMusteredLastUpdated = new GridColumn();
			m_lblNotMustered = new LabelControl();
			m_splitInAndNotInView = new SplitContainerControl();
			m_treeInMuster = new TreeList();
			colMusteredName = new TreeListColumn();
			m_treeInMuster_colCount = new TreeListColumn();
			m_bindingInMuster = new BindingSource();
			m_lblMusteredInView = new LabelControl();
			m_grdMusterOutOfView = new GridControl();
			m_bindingMusterOutOfView = new BindingSource();
			m_viewMusterOutOfView = new GridView();
			colNotInViewName = new GridColumn();
			colNotInViewCurrentLocation = new GridColumn();
			colNotInViewLastUpdated = new GridColumn();
			m_barManager = new BarManager();
			m_barMainMenu = new Bar();
			m_barFilterGrid = new BarEditItem();
			repositoryItemSearchControl1 = new RepositoryItemSearchControl();
			m_btnPrintView = new BarButtonItem();
			m_menuPrintPopup = new PopupMenu();
			m_btnPrintUsersNotInMuster = new BarButtonItem();
			m_barPrintMusteredUsersInView = new BarButtonItem();
			m_barPrintMusteredUsersOutsideView = new BarButtonItem();
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			m_barMoveUser = new BarButtonItem();
			m_barEditUser = new BarButtonItem();
			m_lblMusteredNotInView = new LabelControl();
			m_lblMustered = new LabelControl();
			gridSplitContainer1 = new GridSplitContainer();
			gridSplitContainer1Grid = new GridControl();
			gridSplitContainer1View = new GridView();
			m_userContextMenu = new PopupMenu();
			((ISupportInitialize)m_splitMusteredAndNotMustered).BeginInit();
			m_splitMusteredAndNotMustered.SuspendLayout();
			((ISupportInitialize)m_grdNotInMuster).BeginInit();
			((ISupportInitialize)m_bindingNotInMuster).BeginInit();
			((ISupportInitialize)m_viewNotInMuster).BeginInit();
			((ISupportInitialize)m_splitInAndNotInView).BeginInit();
			m_splitInAndNotInView.SuspendLayout();
			((ISupportInitialize)m_treeInMuster).BeginInit();
			((ISupportInitialize)m_bindingInMuster).BeginInit();
			((ISupportInitialize)m_grdMusterOutOfView).BeginInit();
			((ISupportInitialize)m_bindingMusterOutOfView).BeginInit();
			((ISupportInitialize)m_viewMusterOutOfView).BeginInit();
			((ISupportInitialize)m_barManager).BeginInit();
			((ISupportInitialize)repositoryItemSearchControl1).BeginInit();
			((ISupportInitialize)m_menuPrintPopup).BeginInit();
			((ISupportInitialize)gridSplitContainer1).BeginInit();
			gridSplitContainer1.SuspendLayout();
			((ISupportInitialize)gridSplitContainer1Grid).BeginInit();
			((ISupportInitialize)gridSplitContainer1View).BeginInit();
			((ISupportInitialize)m_userContextMenu).BeginInit();
			SuspendLayout();
			// 
			// splitMusteredAndNotMustered
			// 
			m_splitMusteredAndNotMustered.Dock = DockStyle.Fill;
			m_splitMusteredAndNotMustered.FixedPanel = SplitFixedPanel.None;
			m_splitMusteredAndNotMustered.Location = new Point(0, 24);
			m_splitMusteredAndNotMustered.Name = "splitMusteredAndNotMustered";
			m_splitMusteredAndNotMustered.Panel1.Controls.Add(m_grdNotInMuster);
			m_splitMusteredAndNotMustered.Panel1.Controls.Add(m_lblNotMustered);
			m_splitMusteredAndNotMustered.Panel1.Text = TS.Translate("Panel1");
			m_splitMusteredAndNotMustered.Panel2.Controls.Add(m_splitInAndNotInView);
			m_splitMusteredAndNotMustered.Panel2.Controls.Add(m_lblMustered);
			m_splitMusteredAndNotMustered.Panel2.Text = TS.Translate("Panel2");
			m_splitMusteredAndNotMustered.Size = new Size(1094, 404);
			m_splitMusteredAndNotMustered.SplitterPosition = 548;
			m_splitMusteredAndNotMustered.TabIndex = 0;
			m_splitMusteredAndNotMustered.Text = TS.Translate("splitContainerControl1");
			// 
			// m_grdNotInMuster
			// 
			m_grdNotInMuster.DataSource = m_bindingNotInMuster;
			m_grdNotInMuster.Dock = DockStyle.Fill;
			m_grdNotInMuster.Location = new Point(0, 19);
			m_grdNotInMuster.MainView = m_viewNotInMuster;
			m_grdNotInMuster.Name = "m_grdNotInMuster";
			m_grdNotInMuster.Padding = new Padding(5);
			m_grdNotInMuster.Size = new Size(548, 385);
			m_grdNotInMuster.TabIndex = 0;
			m_grdNotInMuster.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { m_viewNotInMuster });
			// 
			// m_viewNotInMuster
			// 
			m_viewNotInMuster.Columns.AddRange(new GridColumn[] { colNotMusteredUserName, colNotMusteredCurrentLocation, colNotMusteredLastUpdated });
			m_viewNotInMuster.GridControl = m_grdNotInMuster;
			m_viewNotInMuster.Name = "m_viewNotInMuster";
			m_viewNotInMuster.OptionsBehavior.Editable = false;
			m_viewNotInMuster.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			m_viewNotInMuster.OptionsView.ShowGroupPanel = false;
			m_viewNotInMuster.MouseUp += new MouseEventHandler(gridView_MouseUp);
			m_viewNotInMuster.DoubleClick += new EventHandler(gridView_DoubleClick);
			// 
			// colNotMusteredUserName
			// 
			colNotMusteredUserName.Caption = TS.Translate("Name");
			colNotMusteredUserName.FieldName = "EntityName";
			colNotMusteredUserName.Name = "colNotMusteredUserName";
			colNotMusteredUserName.Visible = true;
			colNotMusteredUserName.VisibleIndex = 0;
			colNotMusteredUserName.Width = 192;
			// 
			// colNotMusteredCurrentLocation
			// 
			colNotMusteredCurrentLocation.Caption = TS.Translate("Current Location");
			colNotMusteredCurrentLocation.FieldName = "CurrentLocation";
			colNotMusteredCurrentLocation.Name = "colNotMusteredCurrentLocation";
			colNotMusteredCurrentLocation.Visible = true;
			colNotMusteredCurrentLocation.VisibleIndex = 1;
			colNotMusteredCurrentLocation.Width = 182;
			// 
			// colNotMusteredLastUpdated
			// 
			colNotMusteredLastUpdated.Caption = TS.Translate("Last Updated");
			colNotMusteredLastUpdated.DisplayFormat.FormatString = "g";
			colNotMusteredLastUpdated.DisplayFormat.FormatType = FormatType.DateTime;
			colNotMusteredLastUpdated.FieldName = "LastUpdated";
			colNotMusteredLastUpdated.Name = "colNotMusteredLastUpdated";
			colNotMusteredLastUpdated.Visible = true;
			colNotMusteredLastUpdated.VisibleIndex = 2;
			colNotMusteredLastUpdated.Width = 156;
			// 
			// m_lblNotMustered
			// 
			m_lblNotMustered.Appearance.BackColor = Color.DarkRed;
			m_lblNotMustered.Appearance.ForeColor = Color.White;
			m_lblNotMustered.Appearance.Options.UseBackColor = true;
			m_lblNotMustered.Appearance.Options.UseForeColor = true;
			m_lblNotMustered.Appearance.Options.UseTextOptions = true;
			m_lblNotMustered.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			m_lblNotMustered.AutoSizeMode = LabelAutoSizeMode.Vertical;
			m_lblNotMustered.Dock = DockStyle.Top;
			m_lblNotMustered.Location = new Point(0, 0);
			m_lblNotMustered.Name = "m_lblNotMustered";
			m_lblNotMustered.Padding = new Padding(3);
			m_lblNotMustered.Size = new Size(548, 19);
			m_lblNotMustered.TabIndex = 1;
			m_lblNotMustered.Text = TS.Translate("User/s Not In Muster");
			// 
			// splitInAndNotInView
			// 
			m_splitInAndNotInView.Dock = DockStyle.Fill;
			m_splitInAndNotInView.FixedPanel = SplitFixedPanel.None;
			m_splitInAndNotInView.Horizontal = false;
			m_splitInAndNotInView.Location = new Point(0, 19);
			m_splitInAndNotInView.Name = "splitInAndNotInView";
			m_splitInAndNotInView.Panel1.Controls.Add(m_treeInMuster);
			m_splitInAndNotInView.Panel1.Controls.Add(m_lblMusteredInView);
			m_splitInAndNotInView.Panel1.Text = TS.Translate("Panel1");
			m_splitInAndNotInView.Panel2.Controls.Add(m_grdMusterOutOfView);
			m_splitInAndNotInView.Panel2.Controls.Add(m_lblMusteredNotInView);
			m_splitInAndNotInView.Panel2.Text = TS.Translate("Panel2");
			m_splitInAndNotInView.Size = new Size(541, 385);
			m_splitInAndNotInView.SplitterPosition = 175;
			m_splitInAndNotInView.TabIndex = 2;
			m_splitInAndNotInView.Text = TS.Translate("splitContainerControl2");
			// 
			// m_treeInMuster
			// 
			m_treeInMuster.Columns.AddRange(new TreeListColumn[] { colMusteredName, m_treeInMuster_colCount });
			m_treeInMuster.Cursor = Cursors.Default;
			m_treeInMuster.DataSource = m_bindingInMuster;
			m_treeInMuster.Dock = DockStyle.Fill;
			m_treeInMuster.Location = new Point(0, 19);
			m_treeInMuster.Name = "m_treeInMuster";
			m_treeInMuster.OptionsBehavior.Editable = false;
			m_treeInMuster.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
			m_treeInMuster.Size = new Size(541, 156);
			m_treeInMuster.TabIndex = 0;
			m_treeInMuster.CustomColumnDisplayText += new DevExpress.XtraTreeList.CustomColumnDisplayTextEventHandler(tree_CustomColumnDisplayText);
			m_treeInMuster.DoubleClick += new EventHandler(m_treeInMuster_DoubleClick);
			m_treeInMuster.MouseUp += new MouseEventHandler(m_treeInMuster_MouseUp);
			// 
			// colMusteredName
			// 
			colMusteredName.Caption = TS.Translate("Name");
			colMusteredName.FieldName = "EntityName";
			colMusteredName.Name = "colMusteredName";
			colMusteredName.Visible = true;
			colMusteredName.VisibleIndex = 0;
			// 
			// colMusteredCount
			// 
			m_treeInMuster_colCount.Caption = TS.Translate("Count");
			m_treeInMuster_colCount.FieldName = "Count";
			m_treeInMuster_colCount.Name = "colMusteredCount";
			m_treeInMuster_colCount.Visible = true;
			m_treeInMuster_colCount.VisibleIndex = 1;
			// 
			// m_lblMusteredInView
			// 
			m_lblMusteredInView.Appearance.BackColor = Color.DarkGreen;
			m_lblMusteredInView.Appearance.ForeColor = Color.White;
			m_lblMusteredInView.Appearance.Options.UseBackColor = true;
			m_lblMusteredInView.Appearance.Options.UseForeColor = true;
			m_lblMusteredInView.Appearance.Options.UseTextOptions = true;
			m_lblMusteredInView.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			m_lblMusteredInView.AutoSizeMode = LabelAutoSizeMode.Vertical;
			m_lblMusteredInView.Dock = DockStyle.Top;
			m_lblMusteredInView.Location = new Point(0, 0);
			m_lblMusteredInView.Name = "m_lblMusteredInView";
			m_lblMusteredInView.Padding = new Padding(3);
			m_lblMusteredInView.Size = new Size(541, 19);
			m_lblMusteredInView.TabIndex = 1;
			m_lblMusteredInView.Text = TS.Translate("In View");
			// 
			// m_grdMusterOutOfView
			// 
			m_grdMusterOutOfView.DataSource = m_bindingMusterOutOfView;
			m_grdMusterOutOfView.Dock = DockStyle.Fill;
			m_grdMusterOutOfView.Location = new Point(0, 19);
			m_grdMusterOutOfView.MainView = m_viewMusterOutOfView;
			m_grdMusterOutOfView.MenuManager = m_barManager;
			m_grdMusterOutOfView.Name = "m_grdMusterOutOfView";
			m_grdMusterOutOfView.Size = new Size(541, 186);
			m_grdMusterOutOfView.TabIndex = 0;
			m_grdMusterOutOfView.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { m_viewMusterOutOfView });
			// 
			// m_viewMusterOutOfView
			// 
			m_viewMusterOutOfView.Columns.AddRange(new GridColumn[] { colNotInViewName, colNotInViewCurrentLocation, colNotInViewLastUpdated });
			m_viewMusterOutOfView.GridControl = m_grdMusterOutOfView;
			m_viewMusterOutOfView.Name = "m_viewMusterOutOfView";
			m_viewMusterOutOfView.OptionsBehavior.Editable = false;
			m_viewMusterOutOfView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			m_viewMusterOutOfView.OptionsView.ShowGroupPanel = false;
			m_viewMusterOutOfView.MouseUp += new MouseEventHandler(gridView_MouseUp);
			m_viewMusterOutOfView.DoubleClick += new EventHandler(gridView_DoubleClick);
			// 
			// colNotInViewName
			// 
			colNotInViewName.Caption = TS.Translate("Name");
			colNotInViewName.FieldName = "EntityName";
			colNotInViewName.Name = "colNotInViewName";
			colNotInViewName.Visible = true;
			colNotInViewName.VisibleIndex = 0;
			// 
			// colNotInViewCurrentLocation
			// 
			colNotInViewCurrentLocation.Caption = TS.Translate("Current Location");
			colNotInViewCurrentLocation.FieldName = "CurrentLocation";
			colNotInViewCurrentLocation.Name = "colNotInViewCurrentLocation";
			colNotInViewCurrentLocation.Visible = true;
			colNotInViewCurrentLocation.VisibleIndex = 1;
			// 
			// colNotInViewLastUpdated
			// 
			colNotInViewLastUpdated.Caption = TS.Translate("Last Updated");
			colNotInViewLastUpdated.DisplayFormat.FormatString = "g";
			colNotInViewLastUpdated.DisplayFormat.FormatType = FormatType.DateTime;
			colNotInViewLastUpdated.FieldName = "LastUpdated";
			colNotInViewLastUpdated.Name = "colNotInViewLastUpdated";
			colNotInViewLastUpdated.Visible = true;
			colNotInViewLastUpdated.VisibleIndex = 2;
			// 
			// m_barManager
			// 
			m_barManager.Bars.AddRange(new Bar[] { m_barMainMenu });
			m_barManager.DockControls.Add(barDockControlTop);
			m_barManager.DockControls.Add(barDockControlBottom);
			m_barManager.DockControls.Add(barDockControlLeft);
			m_barManager.DockControls.Add(barDockControlRight);
			m_barManager.Form = this;
			m_barManager.Items.AddRange(new BarItem[] { m_barFilterGrid, m_btnPrintView, m_btnPrintUsersNotInMuster, m_barPrintMusteredUsersInView, m_barPrintMusteredUsersOutsideView, m_barMoveUser, m_barEditUser });
			m_barManager.MainMenu = m_barMainMenu;
			m_barManager.MaxItemId = 11;
			m_barManager.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemSearchControl1 });
			// 
			// m_barMainMenu
			// 
			m_barMainMenu.BarName = "Main menu";
			m_barMainMenu.DockCol = 0;
			m_barMainMenu.DockRow = 0;
			m_barMainMenu.DockStyle = BarDockStyle.Top;
			m_barMainMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(BarLinkUserDefines.Width, m_barFilterGrid, "", false, true, true, 336),
				new LinkPersistInfo(m_btnPrintView)});
			m_barMainMenu.OptionsBar.AllowQuickCustomization = false;
			m_barMainMenu.OptionsBar.DisableCustomization = true;
			m_barMainMenu.OptionsBar.DrawDragBorder = false;
			m_barMainMenu.OptionsBar.MultiLine = true;
			m_barMainMenu.OptionsBar.UseWholeRow = true;
			m_barMainMenu.Text = TS.Translate("Main menu");
			// 
			// m_barFilterGrid
			// 
			m_barFilterGrid.Caption = TS.Translate("Filter Views...");
			m_barFilterGrid.Edit = repositoryItemSearchControl1;
			m_barFilterGrid.Id = 2;
			m_barFilterGrid.Name = "m_barFilterGrid";
			// 
			// repositoryItemSearchControl1
			// 
			repositoryItemSearchControl1.AutoHeight = false;
			repositoryItemSearchControl1.Buttons.AddRange(new EditorButton[] { new ClearButton(), new SearchButton() });
			repositoryItemSearchControl1.EditValueChanged += new EventHandler(m_barFilterGrid_EditValueChanged);
			repositoryItemSearchControl1.Name = "repositoryItemSearchControl1";
			// 
			// m_btnPrintView
			// 
			m_btnPrintView.ActAsDropDown = true;
			m_btnPrintView.Alignment = BarItemLinkAlignment.Right;
			m_btnPrintView.ButtonStyle = BarButtonStyle.DropDown;
			m_btnPrintView.Caption = TS.Translate("Print...");
			m_btnPrintView.DropDownControl = m_menuPrintPopup;
			m_btnPrintView.Id = 3;
			m_btnPrintView.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
			m_btnPrintView.Name = "m_btnPrintView";
			m_btnPrintView.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// m_menuPrintPopup
			// 
			m_menuPrintPopup.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_btnPrintUsersNotInMuster),
				new LinkPersistInfo(m_barPrintMusteredUsersInView),
				new LinkPersistInfo(m_barPrintMusteredUsersOutsideView)});
			m_menuPrintPopup.Manager = m_barManager;
			m_menuPrintPopup.Name = "m_menuPrintPopup";
			// 
			// m_btnPrintUsersNotInMuster
			// 
			m_btnPrintUsersNotInMuster.Caption = TS.Translate("User/s Not Mustered");
			m_btnPrintUsersNotInMuster.Id = 4;
			m_btnPrintUsersNotInMuster.Name = "m_btnPrintUsersNotInMuster";
			m_btnPrintUsersNotInMuster.ItemClick += new ItemClickEventHandler(barButtonItem2_ItemClick);
			// 
			// m_btnPrintMusteredUsersInView
			// 
			m_barPrintMusteredUsersInView.Caption = TS.Translate("Mustered User/s In View");
			m_barPrintMusteredUsersInView.Id = 5;
			m_barPrintMusteredUsersInView.Name = "m_btnPrintMusteredUsersInView";
			m_barPrintMusteredUsersInView.ItemClick += new ItemClickEventHandler(barButtonItem3_ItemClick);
			// 
			// m_btnPrintMusteredUsersOutsideView
			// 
			m_barPrintMusteredUsersOutsideView.Caption = TS.Translate("Mustered User/s Outside View");
			m_barPrintMusteredUsersOutsideView.Id = 6;
			m_barPrintMusteredUsersOutsideView.Name = "m_btnPrintMusteredUsersOutsideView";
			m_barPrintMusteredUsersOutsideView.ItemClick += new ItemClickEventHandler(m_barPrintMusteredUsersOutsideView_ItemClick);
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new Point(0, 0);
			barDockControlTop.Manager = m_barManager;
			barDockControlTop.Size = new Size(1094, 24);
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = DockStyle.Bottom;
			barDockControlBottom.Location = new Point(0, 428);
			barDockControlBottom.Manager = m_barManager;
			barDockControlBottom.Size = new Size(1094, 0);
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = DockStyle.Left;
			barDockControlLeft.Location = new Point(0, 24);
			barDockControlLeft.Manager = m_barManager;
			barDockControlLeft.Size = new Size(0, 404);
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = DockStyle.Right;
			barDockControlRight.Location = new Point(1094, 24);
			barDockControlRight.Manager = m_barManager;
			barDockControlRight.Size = new Size(0, 404);
			// 
			// m_btnMoveUser
			// 
			m_barMoveUser.Caption = TS.Translate("Move User...");
			m_barMoveUser.Id = 9;
			m_barMoveUser.Name = "m_btnMoveUser";
			m_barMoveUser.ItemClick += new ItemClickEventHandler(m_barMoveUser_ItemClick);
			// 
			// m_btnEditUser
			// 
			m_barEditUser.Caption = TS.Translate("Edit this User...");
			m_barEditUser.Id = 10;
			m_barEditUser.ImageOptions.SvgImage = ImageResources.DBEdit_User;
			m_barEditUser.ImageOptions.SvgImageSize = new Size(16, 16);
			m_barEditUser.Name = "m_btnEditUser";
			m_barEditUser.ItemClick += new ItemClickEventHandler(m_barEditUser_ItemClick);
			// 
			// m_lblMusteredNotInView
			// 
			m_lblMusteredNotInView.Appearance.BackColor = Color.DarkGreen;
			m_lblMusteredNotInView.Appearance.ForeColor = Color.White;
			m_lblMusteredNotInView.Appearance.Options.UseBackColor = true;
			m_lblMusteredNotInView.Appearance.Options.UseForeColor = true;
			m_lblMusteredNotInView.Appearance.Options.UseTextOptions = true;
			m_lblMusteredNotInView.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			m_lblMusteredNotInView.AutoSizeMode = LabelAutoSizeMode.Vertical;
			m_lblMusteredNotInView.Dock = DockStyle.Top;
			m_lblMusteredNotInView.Location = new Point(0, 0);
			m_lblMusteredNotInView.Name = "m_lblMusteredNotInView";
			m_lblMusteredNotInView.Padding = new Padding(3);
			m_lblMusteredNotInView.Size = new Size(541, 19);
			m_lblMusteredNotInView.TabIndex = 1;
			m_lblMusteredNotInView.Text = TS.Translate("Outside View");
			// 
			// m_lblMustered
			// 
			m_lblMustered.Appearance.BackColor = Color.Green;
			m_lblMustered.Appearance.ForeColor = Color.White;
			m_lblMustered.Appearance.Options.UseBackColor = true;
			m_lblMustered.Appearance.Options.UseForeColor = true;
			m_lblMustered.Appearance.Options.UseTextOptions = true;
			m_lblMustered.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			m_lblMustered.AutoSizeMode = LabelAutoSizeMode.Vertical;
			m_lblMustered.Dock = DockStyle.Top;
			m_lblMustered.Location = new Point(0, 0);
			m_lblMustered.Name = "m_lblMustered";
			m_lblMustered.Padding = new Padding(3);
			m_lblMustered.Size = new Size(541, 19);
			m_lblMustered.TabIndex = 1;
			m_lblMustered.Text = TS.Translate("User/s In Muster");
			// 
			// gridSplitContainer1
			// 
			gridSplitContainer1.Grid = gridSplitContainer1Grid;
			gridSplitContainer1.Location = new Point(833, 233);
			gridSplitContainer1.Name = "gridSplitContainer1";
			gridSplitContainer1.Panel1.Controls.Add(gridSplitContainer1Grid);
			gridSplitContainer1.Panel1.Text = TS.Translate("Panel1");
			gridSplitContainer1.Panel2.Text = TS.Translate("Panel2");
			gridSplitContainer1.Size = new Size(55, 11);
			gridSplitContainer1.TabIndex = 0;
			gridSplitContainer1.Text = TS.Translate("gridSplitContainer1");
			// 
			// gridSplitContainer1Grid
			// 
			gridSplitContainer1Grid.Dock = DockStyle.Fill;
			gridSplitContainer1Grid.Location = new Point(0, 0);
			gridSplitContainer1Grid.MainView = gridSplitContainer1View;
			gridSplitContainer1Grid.Name = "gridSplitContainer1Grid";
			gridSplitContainer1Grid.Size = new Size(55, 11);
			gridSplitContainer1Grid.TabIndex = 0;
			gridSplitContainer1Grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridSplitContainer1View });
			// 
			// gridSplitContainer1View
			// 
			gridSplitContainer1View.GridControl = gridSplitContainer1Grid;
			gridSplitContainer1View.Name = "gridSplitContainer1View";
			// 
			// m_userContextMenu
			// 
			m_userContextMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
				new LinkPersistInfo(m_barMoveUser),
				new LinkPersistInfo(m_barEditUser, true)});
			m_userContextMenu.Manager = m_barManager;
			m_userContextMenu.Name = "m_userContextMenu";
			// 
			// MusterViewControl
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_splitMusteredAndNotMustered);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			Name = "ctlMusterView";
			Size = new Size(1094, 428);
			((ISupportInitialize)m_splitMusteredAndNotMustered).EndInit();
			m_splitMusteredAndNotMustered.ResumeLayout(false);
			((ISupportInitialize)m_grdNotInMuster).EndInit();
			((ISupportInitialize)m_bindingNotInMuster).EndInit();
			((ISupportInitialize)m_viewNotInMuster).EndInit();
			((ISupportInitialize)m_splitInAndNotInView).EndInit();
			m_splitInAndNotInView.ResumeLayout(false);
			((ISupportInitialize)m_treeInMuster).EndInit();
			((ISupportInitialize)m_bindingInMuster).EndInit();
			((ISupportInitialize)m_grdMusterOutOfView).EndInit();
			((ISupportInitialize)m_bindingMusterOutOfView).EndInit();
			((ISupportInitialize)m_viewMusterOutOfView).EndInit();
			((ISupportInitialize)m_barManager).EndInit();
			((ISupportInitialize)repositoryItemSearchControl1).EndInit();
			((ISupportInitialize)m_menuPrintPopup).EndInit();
			((ISupportInitialize)gridSplitContainer1).EndInit();
			gridSplitContainer1.ResumeLayout(false);
			((ISupportInitialize)gridSplitContainer1Grid).EndInit();
			((ISupportInitialize)gridSplitContainer1View).EndInit();
			((ISupportInitialize)m_userContextMenu).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
