/*
 * Hosts a single item editor inside a form with a navigation toolbar, a warnings panel and
 * per-item command buttons. Assigning DataSource, directly or through the attached
 * EntityNavigator, picks and creates the editor control, binds the item, and refreshes button
 * visibility, navigation state and the command buttons. Moving to another row, closing the form,
 * or Save & Close all go through ConfirmLeave, which pushes pending edits, asks the editor whether
 * anything changed, and then auto-saves, prompts or lets the move proceed. Saving validates
 * mandatory custom fields first, then lets the editor save or falls back to the data services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public class ItemEditorForm : XtraForm
	{
		/// <summary>
		/// Holds the form and the count so a warning update raised off the UI thread can be re-run
		/// through Invoke on the form's thread.
		/// </summary>
		private sealed class WarningUpdateClosure
		{
			public ItemEditorForm form;

			public long count;

			internal void InvokeShowWarningCount()
			{
				form.ShowWarningCount(count);
			}
		}

		/// <summary>
		/// Shared predicates and selectors for the LINQ calls below; each static delegate field is
		/// filled on first use and then reused by every form instance.
		/// </summary>
		private sealed class ItemDelegateCache
		{
			public static readonly ItemDelegateCache Instance = new ItemDelegateCache();

			public static Func<IXLAVO.Integriti.DbObjects.CustomFieldValue, bool> filledValueFilter;

			public static Func<Tuple<string, Control>, int> captionLengthSelector;

			public static Func<Binding, bool> nameBindingFilter;

			public static Func<DevExpress.XtraBars.BarItemLink, bool> alignedLinkFilter;

			/// <summary>
			/// Matches links with Right alignment. Save &amp; Close is the only built-in item set
			/// to Right, so BuildCommandItems inserts command buttons in front of it.
			/// </summary>
			internal bool IsCenterAligned(DevExpress.XtraBars.BarItemLink link)
			{
				return link.Alignment == DevExpress.XtraBars.BarItemLinkAlignment.Right;
			}

			/// <summary>
			/// A substring test, so "DisplayName" or "NameCode" also match, not just "Name".
			/// </summary>
			internal bool BindsNameField(Binding binding)
			{
				return binding.BindingMemberInfo.BindingField.Contains("Name");
			}

			/// <summary>
			/// A value counts as filled only when it is non-null and its ToString is not empty or
			/// whitespace, so "  " fails the check.
			/// </summary>
			internal bool HasNonEmptyValue(IXLAVO.Integriti.DbObjects.CustomFieldValue fieldValue)
			{
				return fieldValue.Value != null && !string.IsNullOrWhiteSpace(fieldValue.Value.ToString());
			}

			internal int GetLabelLength(Tuple<string, Control> tuple)
			{
				return tuple.Item1.Length;
			}
		}

		/// <summary>
		/// State for ValidateMandatoryFields' predicates. customFieldValues must be set before
		/// IsMissingValue is used.
		/// </summary>
		private sealed class MandatoryFieldClosure
		{
			public ItemEditorForm form;

			public List<IXLAVO.Integriti.DbObjects.CustomFieldValue> customFieldValues;

			/// <summary>
			/// Selects definitions that are mandatory and whose EntityType accepts the form's
			/// current DataSource.
			/// </summary>
			internal bool IsMandatoryForEntity(IXLAVO.Integriti.DbObjects.CustomFieldDefinition definition)
			{
				return definition.EntityType.IsInstanceOfType(form.DataSource) && definition.Mandatory;
			}

			/// <summary>
			/// A definition is missing when no filled value carries its ID; values that exist but
			/// are blank were already filtered out.
			/// </summary>
			internal bool IsMissingValue(IXLAVO.Integriti.DbObjects.CustomFieldDefinition fieldDefinition)
			{
				FieldValueClosure closure = new FieldValueClosure();
				closure.fieldDefinition = fieldDefinition;
				return !customFieldValues.Exists(closure.MatchesFieldDefinition);
			}
		}

		private sealed class FieldValueClosure
		{
			public IXLAVO.Integriti.DbObjects.CustomFieldDefinition fieldDefinition;

			internal bool MatchesFieldDefinition(IXLAVO.Integriti.DbObjects.CustomFieldValue fieldValue)
			{
				return fieldValue.FieldDefinitionID == fieldDefinition.ID;
			}
		}

		/// <summary>
		/// When null, the DataSource setter returns without doing anything, so the form can only
		/// edit items once this is supplied.
		/// </summary>
		private readonly EditorProviderBase m_editorProvider;

		private EntityNavigator m_navigator;

		/// <summary>
		/// True only while MoveTo runs; passed to ConfirmLeave as autoSave, so auto-save applies to
		/// toolbar moves but not to moves started elsewhere.
		/// </summary>
		private bool m_navigating;

		/// <summary>
		/// True during Revert; makes Navigator_PositionChanging skip the leave confirmation so
		/// unsaved edits are discarded.
		/// </summary>
		private bool m_reverting = false;

		private object m_currentObject;

		private Control m_editControl;

		private IContainer components;

		private BarManager barManager;

		private Bar navigationBar;

		private BarDockControl barDockControlTop;

		private BarDockControl barDockControlBottom;

		private BarDockControl barDockControlLeft;

		private BarDockControl barDockControlRight;

		private BarButtonItem m_navBarRevert;

		private BarButtonItem m_navBarMoveFirst;

		private BarButtonItem m_navBarMoveBack;

		private BarEditItem m_navBarPosition;

		private RepositoryItemTextEdit textEditPosition;

		private BarStaticItem m_navBarCount;

		private BarButtonItem m_navBarMoveNext;

		private BarButtonItem m_navBarMoveLast;

		private BarButtonItem m_navBarAddNew;

		private BarButtonItem m_navBarDelete;

		private BarButtonItem m_navBarSaveToScript;

		private BarButtonItem m_navBarSave;

		private PopupMenu m_saveMenu;

		private BarButtonItem btnCrossReference;

		private BarButtonItem btnShowHistory;

		private BarButtonItem btnCustomizeLayout;

		private SystemWarningsControl m_warningsControl;

		private BarCheckItem barCheckAutoSave;

		private PanelControl pnlEditorParent;

		private DockManager dockManager;

		private DockPanel dockPanelWarnings;

		private ControlContainer dockPanel1_Container;

		private BarButtonItem btnSaveAndClose;

		private SplashScreenManager splashScreenManager;

		/// <summary>
		/// Filled with the row count. For example, 12345 gives "of 12,345 Items", with the
		/// separator following the current culture.
		/// </summary>
		private string m_itemCountFormat = TS.Translate("of {0:#,#} Items");

		/// <summary>
		/// Command buttons added for the current item; kept so BuildCommandItems can unhook and
		/// remove them before adding the next item's set.
		/// </summary>
		private List<BarItem> m_commandItems = new List<BarItem>();

		/// <summary>
		/// Updated on each activation; CommandItem_ItemClick asks for confirmation when a command
		/// is clicked within one second of this time.
		/// </summary>
		private DateTime m_lastActivated = DateTime.UtcNow;

		/// <summary>
		/// A warning count that arrived before the window handle existed; -1 means none.
		/// ItemEditor_Shown replays it.
		/// </summary>
		private long m_pendingWarningCount = -1L;

		protected ItemEditorForm()
		{
			InitializeComponent();
			// KeyPreview lets ItemEditor_KeyUp see Escape and Ctrl+F4 even when a child editor has
			// focus.
			base.KeyPreview = true;
			// Runs after InitializeComponent because it changes toolbar items created there.
			ApplyAutoSavePreference();
			m_warningsControl.SelectedRecordChanged += WarningsControl_SelectedRecordChanged;
		}

		public ItemEditorForm(EditorProviderBase editorProvider)
			: this()
		{
			m_editorProvider = editorProvider;
		}

		/// <summary>
		/// A flag present in CanModifyItem hides the matching button. Save, Add New and Delete are
		/// all hidden for abstract types and for types with no registry entry. Save &amp; Close
		/// needs both save rights and auto-save switched on. History depends on the audit
		/// attribute, and layout customization on edit permission for EditorLayoutSet.
		/// </summary>
		private void UpdateItemVisibility(Type itemType)
		{
			EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(itemType);
			bool enabled = entityInfo != null && !entityInfo.CanModifyItem.HasFlag(ModifyItemEnum.Save) && !itemType.IsAbstract;
			bool enabled2 = entityInfo != null && !entityInfo.CanModifyItem.HasFlag(ModifyItemEnum.Add) && !itemType.IsAbstract;
			bool enabled3 = entityInfo != null && !entityInfo.CanModifyItem.HasFlag(ModifyItemEnum.Delete) && !itemType.IsAbstract;
			bool flag = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(EditorLayoutSet)).Edit;
			bool flag2 = AuditAttribute.IsAudited(itemType);
			m_navBarSave.Visibility = (enabled ? BarItemVisibility.Always : BarItemVisibility.Never);
			m_navBarDelete.Visibility = (enabled3 ? BarItemVisibility.Always : BarItemVisibility.Never);
			btnSaveAndClose.Visibility = (enabled && barCheckAutoSave.Checked) ? BarItemVisibility.Always : BarItemVisibility.Never;
			m_navBarAddNew.Visibility = (enabled2 ? BarItemVisibility.Always : BarItemVisibility.Never);
			btnShowHistory.Visibility = (flag2 ? BarItemVisibility.Always : BarItemVisibility.Never);
			btnCustomizeLayout.Visibility = (flag ? BarItemVisibility.Always : BarItemVisibility.Never);
		}

		public object CurrentObject
		{
			get
			{
				return m_currentObject;
			}
			private set
			{
				m_currentObject = value;
			}
		}

		public Control EditControl
		{
			get
			{
				return m_editControl;
			}
			private set
			{
				m_editControl = value;
			}
		}

		public EntityNavigator Navigator
		{
			get
			{
				return m_navigator;
			}
			// Moves the three event handlers from the old navigator to the new one and loads the
			// new navigator's current item. The navigation state is refreshed even when the same
			// navigator is assigned again.
			set
			{
				if (m_navigator != value)
				{
					if (m_navigator != null)
					{
						m_navigator.SelectionChanging -= Navigator_PositionChanging;
						m_navigator.CurrentItemChanged -= Navigator_PositionChanged;
						m_navigator.DataRefreshed -= Navigator_ListChanged;
						m_navigator = null;
					}
					m_navigator = value;
					if (Navigator != null)
					{
						m_navigator.SelectionChanging += Navigator_PositionChanging;
						m_navigator.CurrentItemChanged += Navigator_PositionChanged;
						m_navigator.DataRefreshed += Navigator_ListChanged;
						DataSource = m_navigator.CurrentItem;
					}
				}
				UpdateNavigationState();
			}
		}

		private void WarningsControl_SelectedRecordChanged(object sender, EventArgs<long> e)
		{
			// Counts are only shown for Entity items; other item types leave the panel unchanged.
			if (!(CurrentObject is IXLAVO.Integriti.DbObjects.Entity))
			{
				return;
			}
			ShowWarningCount(e.Data);
		}

		/// <summary>
		/// Runs on the UI thread only. Before the handle exists the count is parked in
		/// m_pendingWarningCount, and from another thread it re-enters through Invoke. The caption
		/// always updates. The panel's visibility changes only once the dock manager is
		/// initialized: zero hides it immediately, and any other count shows it in auto-hide mode.
		/// </summary>
		private void ShowWarningCount(long count)
		{
			WarningUpdateClosure closure = new WarningUpdateClosure();
			closure.form = this;
			closure.count = count;
			if (!IsHandleCreated)
			{
				m_pendingWarningCount = closure.count;
				return;
			}
			if (base.InvokeRequired)
			{
				Invoke(new MethodInvoker(closure.InvokeShowWarningCount));
				return;
			}
			dockPanelWarnings.Text = TS.Translate("Warnings") + ((closure.count == 0L) ? "" : string.Format(TS.Translate(" : {0} outstanding"), closure.count));
			if (!dockManager.IsInitialized)
			{
				return;
			}
			if (closure.count == 0L)
			{
				dockPanelWarnings.Visibility = DockVisibility.Hidden;
				dockPanelWarnings.HideImmediately();
			}
			else
			{
				dockPanelWarnings.Visibility = DockVisibility.AutoHide;
				dockPanelWarnings.Show();
			}
		}

		public object DataSource
		{
			get
			{
				return CurrentObject;
			}
			// Null is ignored, as is any value when no editor provider was supplied. Otherwise the
			// wait form is shown for the whole load and closed in finally even if a step throws.
			set
			{
				if (value == null)
				{
					return;
				}
				if (m_editorProvider == null)
				{
					return;
				}
				UpdateItemVisibility(value.GetType());
				splashScreenManager.ShowWaitForm();
				splashScreenManager.SetWaitFormCaption(TS.Translate("Loading Editor"));
				splashScreenManager.SetWaitFormDescription(TS.Translate("Preparing edit control"));
				try
				{
					Control control = null;
					Type type = m_editorProvider.ResolveType(value);
					Text = m_editorProvider.ResolveName(value);
					EntityInfo entityInfo = EntityInfo.Registry.GetTypeInfo(value.GetType());
					base.IconOptions.ShowIcon = true;
					if (entityInfo?.IconSvg != null)
					{
						base.IconOptions.SvgImage = entityInfo.IconSvg;
					}
					else if (entityInfo?.Icon128 != null)
					{
						base.IconOptions.Image = entityInfo.Icon128;
					}
					else
					{
						base.IconOptions.ShowIcon = false;
					}
					// A new control is created only when there is none yet, or when the provider
					// resolves a different, non-null type. Otherwise the current control is reused
					// and control stays null.
					if (EditControl == null || (Type)null != type && !EditControl.GetType().Equals(type))
					{
						control = (Control)Activator.CreateInstance(type);
					}
					// Passing null keeps the existing control and only reapplies the
					// layout-permission setup.
					SetEditControl(control);
					splashScreenManager.SetWaitFormDescription(TS.Translate("Loading item"));
					CurrentObject = value;
					if (CurrentObject is DBObject)
					{
						global::Singletons.RemotePersistenceContext.ResolveReferences(new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext), CurrentObject, false);
					}
					// Runs after CurrentObject is set so the navigator's index is synced to this
					// item.
					UpdateNavigationState();
					if (IsHandleCreated)
					{
						// Before the handle exists, ItemEditor_Shown builds the command buttons
						// instead.
						BuildCommandItems();
					}
					if (EditControl is IDataBoundEditor)
					{
						// The cast requires a data-bound editor's item to be a DBObject. Defaults
						// are written before binding so the editor shows them.
						if (((DBObject)CurrentObject).IsNew() && CurrentObject is IXLAVO.Integriti.DbObjects.Entity)
						{
							ApplyDefaultCustomFieldValues();
						}
						((IDataBoundEditor)EditControl).DataSource = value;
						// control is null when the editor was reused, so ApplyLayout then does
						// nothing and saved layouts load only into newly created editors.
						ApplyLayout(control, value);
					}
					if (CurrentObject is IXLAVO.Integriti.DbObjects.Entity)
					{
						m_warningsControl.SetAffectedEntity((IXLAVO.Integriti.DbObjects.Entity)CurrentObject);
					}
				}
				finally
				{
					splashScreenManager.CloseWaitForm();
				}
			}
		}

		/// <summary>
		/// Writes each cached custom field's default when the definition applies to this item's
		/// type and has a default; see HasDefaultForDataSource.
		/// </summary>
		private void ApplyDefaultCustomFieldValues()
		{
			foreach (IXLAVO.Integriti.DbObjects.CustomFieldDefinition item in EntityInfo.Registry.CustomFieldCache.Where(HasDefaultForDataSource))
			{
				((ICustomFieldProvidor)DataSource).CustomFieldAccessor.SetValue(item.ID, item.RetrieveDefaultValue(), CustomFieldValue.FieldTypeFromEditorType(item.FieldType));
			}
		}

		public string ItemCountFormat
		{
			get
			{
				return m_itemCountFormat;
			}
			set
			{
				m_itemCountFormat = value;
				UpdateNavigationState();
			}
		}

		/// <summary>
		/// Positions are 1-based. For example, with 5 rows and CurrentIndex 0, position is 1: First
		/// and Back are disabled, Next and Last are enabled. With no navigator, count and position
		/// are 0, so every move, the position box and Delete are disabled.
		/// </summary>
		private void UpdateNavigationState()
		{
			m_navBarAddNew.Enabled = (m_navigator != null && !m_navigator.NavigatedType.IsAbstract);
			int count;
			int position;
			if (m_navigator == null)
			{
				count = 0;
				position = 0;
			}
			else
			{
				// Re-points the navigator at the displayed item by type and identity. If it is not
				// in the list (index -1), the navigator's index is left as it was.
				if (DataSource != null)
				{
					int index = m_navigator.IndexOfItem(DataSource.GetType(), ORMUtilities.GetEntityIdentity(DataSource));
					if (index >= 0)
					{
						m_navigator.CurrentIndex = index;
					}
				}
				count = m_navigator.RowCount;
				position = m_navigator.CurrentIndex + 1;
				m_navBarPosition.EditValue = (m_navigator.CurrentIndex + 1).ToString();
			}
			m_navBarMoveFirst.Enabled = (position > 1);
			m_navBarMoveBack.Enabled = (position > 1);
			m_navBarMoveLast.Enabled = (position < count);
			m_navBarMoveNext.Enabled = (position < count);
			m_navBarPosition.Enabled = (count > 0);
			m_navBarDelete.Enabled = (count > 0);
			// In the designer the raw format string is shown instead of a formatted count.
			m_navBarCount.Caption = (base.DesignMode ? ItemCountFormat : string.Format(ItemCountFormat, count));
		}

		/// <summary>
		/// Rebuilds the item-specific command buttons inside BeginUpdate/EndUpdate. The early
		/// return on no item still reaches EndUpdate through finally.
		/// </summary>
		private void BuildCommandItems()
		{
			barManager.BeginUpdate();
			try
			{
				foreach (BarItem item in m_commandItems)
				{
					item.ItemClick -= CommandItem_ItemClick;
					barManager.Items.Remove(item);
				}
				m_commandItems.Clear();
				if (CurrentObject == null)
				{
					return;
				}
				bool beginGroup = true;
				foreach (CommandDefinition item2 in EntityInfo.Registry.GetInstanceCommands(CurrentObject as DBObject))
				{
					if (ShowCommandInEditor(item2))
					{
						BarButtonItem barButtonItem = new BarButtonItem(barManager, item2.Caption);
						barButtonItem.Tag = item2.Command;
						barButtonItem.ItemClick += CommandItem_ItemClick;
						barButtonItem.ImageOptions.Image = item2.Icon;
						barButtonItem.ImageOptions.SvgImage = item2.IconSvg;
						barButtonItem.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.CommonPalette;
						barButtonItem.PaintStyle = BarItemPaintStyle.CaptionInMenu;
						BarItemLink barItemLink = navigationBar.ItemLinks.Cast<BarItemLink>().FirstOrDefault(ItemDelegateCache.alignedLinkFilter ?? (ItemDelegateCache.alignedLinkFilter = ItemDelegateCache.Instance.IsCenterAligned));
						if (barItemLink != null)
						{
							// Only the first inserted button starts a group, so the whole set sits
							// behind one separator.
							navigationBar.ItemLinks.Insert(barItemLink, barButtonItem).BeginGroup = beginGroup;
						}
						else
						{
							navigationBar.ItemLinks.Add(barButtonItem, beginGroup);
						}
						m_commandItems.Add(barButtonItem);
						beginGroup = false;
					}
				}
			}
			finally
			{
				barManager.EndUpdate();
			}
		}

		/// <summary>
		/// Commands that are EntityBaseItem always appear; any other command appears only when
		/// ShowInEditor is set.
		/// </summary>
		private bool ShowCommandInEditor(CommandDefinition command)
		{
			if (command.Command is EntityBaseItem)
			{
				return true;
			}
			if (command.ShowInEditor)
			{
				return true;
			}
			return false;
		}

		private void btnCustomizeLayout_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (EditControl is ILayoutEditor)
			{
				((ILayoutEditor)EditControl).ToggleCustomizationForm();
			}
		}

		private void btnCrossReference_ItemClick(object sender, ItemClickEventArgs e)
		{
			new EntityHistoryForm(CurrentObject).ShowDialog(this);
		}

		/// <summary>
		/// Commands run only on a persisted, unchanged DBObject. New or changed items must be saved
		/// first, and declining or a failed save cancels the command.
		/// </summary>
		private void CommandItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			DBObject dBObject = CurrentObject as DBObject;
			if (dBObject == null)
			{
				return;
			}
			if (dBObject.IsNew() || dBObject.GetChanges().HasChanges)
			{
				if (XtraMessageBox.Show(TS.Translate("There are unsaved changes. Saving this item is required to execute this command. Do you wish to save to continue with the command?"), TS.Translate("Unsaved Changes"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					if (!Save())
					{
						return;
					}
				}
				else
				{
					return;
				}
			}
			// Guards against a click that lands right after the form was activated. Commands whose
			// caption ends with "..." skip this check. For example, a click 0.5 s after activation
			// asks for confirmation, and one 2 s after does not.
			if (!e.Item.Caption.EndsWith("...") && m_lastActivated.AddSeconds(1.0) >= DateTime.UtcNow)
			{
				DialogResult dialogResult = XtraMessageBox.Show(TS.TranslateFS("Are you sure you want to {0} {1}?", e.Item.Caption, dBObject.ToString()), TS.Translate("Are you sure?"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (dialogResult != DialogResult.OK)
				{
					return;
				}
			}
			// The button's Tag holds the command. The current item is assigned before Execute;
			// collection commands also get a one-item list.
			if (e.Item.Tag is EntityBaseItem)
			{
				((EntityBaseItem)e.Item.Tag).Entity = dBObject;
				((EntityBaseItem)e.Item.Tag).Execute();
			}
			if (e.Item.Tag is EntityCollectionBase)
			{
				((EntityCollectionBase)e.Item.Tag).Entity = dBObject;
				((EntityCollectionBase)e.Item.Tag).Entitys = new List<DBObject>
				{
					dBObject
				};
				((EntityCollectionBase)e.Item.Tag).Execute();
			}
		}

		private void m_navBarSave_ItemClick(object sender, ItemClickEventArgs e)
		{
			Save();
		}

		private void m_navBarSaveToScript_ItemClick(object sender, ItemClickEventArgs e)
		{
			UpdateBoundObject();
		}

		private void m_navBarRevert_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The flag stops the position-changing handler from prompting. Re-navigating to the
			// same row reloads the item, dropping unsaved edits.
			m_reverting = true;
			m_navigator?.NavigateToRow(m_navigator.CurrentIndex);
			m_reverting = false;
		}

		private void m_navBarMoveFirst_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (m_navigator != null)
			{
				MoveTo(0);
			}
		}

		private void m_navBarMoveBack_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (m_navigator != null)
			{
				MoveTo(m_navigator.CurrentIndex - 1);
			}
		}

		private void m_navBarMoveNext_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (m_navigator != null)
			{
				MoveTo(m_navigator.CurrentIndex + 1);
			}
		}

		private void m_navBarMoveLast_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (m_navigator != null)
			{
				MoveTo(m_navigator.RowCount - 1);
			}
		}

		/// <summary>
		/// The m_navigating flag is set only for the duration of the call, so
		/// Navigator_PositionChanging treats this as a move that may auto-save.
		/// </summary>
		private void MoveTo(int position)
		{
			m_navigating = true;
			m_navigator.NavigateToRow(position);
			m_navigating = false;
		}

		/// <summary>
		/// Errors from creating the entity are shown in a message box instead of escaping the click
		/// handler.
		/// </summary>
		private void m_navBarAddNew_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				m_navigator.AddNewEntity(m_navigator.NavigatedType);
				FocusFirstBoundControl(EditControl);
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(TS.TranslateFS("Could not create entity:\r\n{0}", ex.Message), TS.Translate("Error creating entity"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void m_navBarDelete_ItemClick(object sender, ItemClickEventArgs e)
		{
			Delete();
		}

		private void btnShowHistory_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (CurrentObject != null && AuditAttribute.IsAudited(CurrentObject.GetType()))
			{
				new AuditHistoryForm(CurrentObject as DBObject).Show(ClientMetadataHolder.Instance.MainForm);
			}
		}

		private void textEditPosition_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				TextEdit textEdit = sender as TextEdit;
				if (textEdit != null && int.TryParse(Convert.ToString(textEdit.EditValue), out int position))
				{
					// The box shows 1-based positions, so typing 3 navigates to index 2. Text that
					// is not a number is ignored.
					MoveTo(position - 1);
				}
			}
		}

		private void Navigator_ListChanged(object sender, EventArgs e)
		{
			UpdateNavigationState();
		}

		/// <summary>
		/// Cancelling here keeps the navigator on the current row when the user cancels or a save
		/// fails.
		/// </summary>
		private void Navigator_PositionChanging(object sender, CancelEventArgs e)
		{
			if (!m_reverting && !ConfirmLeave(m_navigating))
			{
				e.Cancel = true;
			}
		}

		private void Navigator_PositionChanged(object sender, EventArgs e)
		{
			DataSource = m_navigator.CurrentItem;
			UpdateNavigationState();
		}

		/// <summary>
		/// The editor gets the first say. Saved means the delete is done and Failed means stop. Any
		/// other result asks the user and then deletes through the data services. Exceptions are
		/// reported and give false.
		/// </summary>
		private bool Delete()
		{
			try
			{
				SaveResult saveResult = DeleteEditor();
				if (saveResult == SaveResult.Saved)
				{
					return true;
				}
				if (saveResult == SaveResult.Failed)
				{
					return false;
				}
				if (System.Windows.Forms.DialogResult.Yes != MessageBox.Show(TS.TranslateFS("You are about to permanently delete {0}. All references to this item will be set to null prior to deletion.", CurrentObject != null ? CurrentObject.ToString() : ""), TS.Translate("Confirm Deletion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return false;
				}
				ClientContext.ClientSession.Services.DataServices.Delete(CurrentObject.GetType(), IXLAVO.ORM.ORMUtilities.GetEntityIdentity(CurrentObject));
				return true;
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(TS.TranslateFS("Could not delete entity:\r\n{0}", ex.Message), TS.Translate("Error deleting entity"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}

		/// <summary>
		/// Clears the active control and refreshes the editor's nested parts under a wait form, so
		/// pending edits reach the bound object before it is checked or saved.
		/// </summary>
		private void UpdateBoundObject()
		{
			ActionHelpers.ResetActiveControl(this);
			using (new WaitFormScope(TS.Translate("Checking For Changes"), TS.TranslateFS("Checking for changes in '{0}', please wait...", CurrentObject)))
			{
				(EditControl as IHighlightable)?.RefreshNested();
			}
		}

		/// <summary>
		/// Returns true on success. Mandatory custom fields are checked only for Entity items. Any
		/// exception is logged, shown, and turned into false.
		/// </summary>
		private bool Save()
		{
			try
			{
				UpdateBoundObject();
				if (DataSource is IXLAVO.Integriti.DbObjects.Entity && !ValidateMandatoryFields(out string message))
				{
					XtraMessageBox.Show(message);
					return false;
				}
				// Captured before saving, so the rebind below depends on whether the item was new
				// when the save began.
				bool wasNew = ORMUtilities.IsNew(CurrentObject);
				SaveResult saveResult = SaveEditor();
				if (saveResult == SaveResult.Failed)
				{
					return false;
				}
				// Completed, returned when there is no IHighlightable editor, falls through to
				// saving via the data services. Saved means the editor already persisted the item.
				if (saveResult != SaveResult.Saved)
				{
					using (new WaitFormScope(this, TS.Translate("Saving"), TS.TranslateFS("Saving '{0}', please wait...", CurrentObject)))
					{
						ClientContext.ClientSession.DataServices.SaveEntity(CurrentObject);
					}
				}
				(EditControl as IntegrationDeviceEditor)?.CheckLicensing();
				IDataBoundEditor dataBoundEditor = EditControl as IDataBoundEditor;
				// A newly saved item is re-bound to the editor.
				if (wasNew && dataBoundEditor != null)
				{
					dataBoundEditor.DataSource = CurrentObject;
					(dataBoundEditor as IntegrationDeviceEditor)?.OnInitialized();
				}
				return true;
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.WARNING, ex, "Could not save entity '{0}'", (DataSource != null) ? DataSource.ToString() : null);
				XtraMessageBox.Show(TS.TranslateFS("Could not save entity:\r\n{0}", ex.Message), TS.Translate("Error saving entity"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
		}

		/// <summary>
		/// Returns false and a bulleted list of missing field names. For example, with mandatory
		/// fields 3 "Site" and 5 "Owner" and values {3:"x", 5:"  "}, the blank value for 5 is
		/// filtered out, so "Owner" is listed. Items without custom field support always pass.
		/// </summary>
		private bool ValidateMandatoryFields(out string message)
		{
			MandatoryFieldClosure closure = new MandatoryFieldClosure();
			closure.form = this;
			StringBuilder stringBuilder = new StringBuilder();
			message = string.Empty;
			ICustomFieldProvidor customFieldProvidor = DataSource as ICustomFieldProvidor;
			if (customFieldProvidor == null)
			{
				return true;
			}
			IEnumerable<IXLAVO.Integriti.DbObjects.CustomFieldDefinition> source = EntityInfo.Registry.CustomFieldCache.Where(closure.IsMandatoryForEntity);
			closure.customFieldValues = customFieldProvidor.CustomFieldValues.Where(ItemDelegateCache.filledValueFilter ?? (ItemDelegateCache.filledValueFilter = ItemDelegateCache.Instance.HasNonEmptyValue)).ToList();
			List<IXLAVO.Integriti.DbObjects.CustomFieldDefinition> list = source.Where(closure.IsMissingValue).ToList();
			if (list.Any())
			{
				stringBuilder.AppendLine(TS.Translate("Please fill these mandatory fields:") + "\r\n");
				foreach (IXLAVO.Integriti.DbObjects.CustomFieldDefinition item in list)
				{
					stringBuilder.AppendLine("\t - " + item.Name);
				}
				message = stringBuilder.ToString();
				return false;
			}
			message = string.Empty;
			return true;
		}

		/// <summary>
		/// Without an IHighlightable editor this returns Completed, which sends Save to the
		/// data-services path.
		/// </summary>
		private SaveResult SaveEditor()
		{
			if (!(EditControl is IHighlightable editor))
			{
				return SaveResult.Completed;
			}
			using (new WaitFormScope(this, TS.Translate("Saving"), TS.TranslateFS("Saving '{0}', please wait...", CurrentObject)))
			{
				return editor.GetMarginOptions();
			}
		}

		private SaveResult DeleteEditor()
		{
			if (!(EditControl is IHighlightable editor))
			{
				return SaveResult.Completed;
			}
			return editor.GetPaddingOptions();
		}

		/// <summary>
		/// Without an IHighlightable editor the result is Clean, so ConfirmLeave then relies only
		/// on the ORM change check.
		/// </summary>
		private ValidationOutcome ValidateEditor()
		{
			if (!(EditControl is IHighlightable editor))
			{
				return ValidationOutcome.Clean;
			}
			return editor.GetLayoutOptions();
		}

		/// <summary>
		/// Returns true when leaving is allowed. A failure to push edits is only logged. Existing
		/// items leave freely when the editor reports NoChanges, or Clean with no ORM changes. New
		/// entities always go on to the save choice. With auto-save checked and autoSave true the
		/// item is saved without asking. Otherwise the dialog decides. Any exception, or an
		/// unlisted dialog result, falls through to true.
		/// </summary>
		private bool ConfirmLeave(bool autoSave)
		{
			try
			{
				try
				{
					UpdateBoundObject();
				}
				catch (Exception ex)
				{
					Log.WriteException(LogLevel.WARNING, ex, "Error updating bound object for '" + (CurrentObject?.ToString() ?? "<NULL>"), Array.Empty<object>());
				}
				bool flag = false;
				if (CurrentObject is IXLAVO.Integriti.DbObjects.Entity)
				{
					flag = (CurrentObject as IXLAVO.Integriti.DbObjects.Entity).IsNew();
				}
				if (!flag)
				{
					ValidationOutcome result = ValidateEditor();
					if (result == ValidationOutcome.NoChanges)
					{
						return true;
					}
					if (result == ValidationOutcome.Clean && (CurrentObject == null || !ORMUtilities.HasChanges(CurrentObject)))
					{
						return true;
					}
				}
				if (barCheckAutoSave.Checked && autoSave)
				{
					return Save();
				}
				using (UnsavedChangesDialog dialog = new UnsavedChangesDialog())
				{
					dialog.ShowDialog();
					switch (dialog.Result)
					{
					case SaveChoice.Cancel:
						return false;
					case SaveChoice.Discard:
						return true;
					case SaveChoice.Save:
						return Save();
					default:
						break;
					}
				}
			}
			catch (Exception)
			{
			}
			return true;
		}

		/// <summary>
		/// The first editor sizes the form to itself. A later one replaces the previous control in
		/// the panel. Layout is suspended meanwhile and resumed in finally.
		/// </summary>
		private void SetEditControl(Control control)
		{
			SuspendLayout();
			try
			{
				if (control != null)
				{
					if (EditControl == null)
					{
						FitToControl(control);
					}
					else
					{
						EditControl.Visible = false;
						pnlEditorParent.Controls.Remove(EditControl);
					}
					control.Dock = DockStyle.Fill;
					pnlEditorParent.Controls.Add(control);
					control.Visible = true;
					EditControl = control;
				}
				if (EditControl is ILayoutEditor)
				{
					((ILayoutEditor)EditControl).SetCustomizationAllowed(ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(EditorLayoutSet)).Edit);
				}
				else
				{
					// Editors without layout support never show the customize button, even with
					// permission.
					btnCustomizeLayout.Visibility = BarItemVisibility.Never;
				}
				LookAndFeel.Reset();
			}
			finally
			{
				ResumeLayout();
			}
		}

		private void FitToControl(Control control)
		{
			base.Size = control.Size;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Detaches navigator events before the base raises FormClosed.
			ReleaseData();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Unhooks navigator events. The DataSource setter ignores null, so the displayed item is
		/// left in place.
		/// </summary>
		public void ReleaseData()
		{
			Navigator = null;
			DataSource = null;
		}

		/// <summary>
		/// Finishes work deferred until the handle existed: command buttons, focus for new ORM
		/// items, and any parked warning count.
		/// </summary>
		private void ItemEditor_Shown(object sender, EventArgs e)
		{
			BuildCommandItems();
			if (ORMUtilities.IsORMEntity(CurrentObject) && ORMUtilities.IsNew(CurrentObject))
			{
				FocusFirstBoundControl(EditControl);
			}
			if (m_pendingWarningCount >= 0)
			{
				ShowWarningCount(m_pendingWarningCount);
			}
		}

		/// <summary>
		/// Loads a saved layout only into a new layout-capable editor, only when a layout store
		/// exists with a non-negative current set ID, and only when the stored text is not blank.
		/// </summary>
		private void ApplyLayout(Control control, object item)
		{
			if (control == null || item == null)
			{
				return;
			}
			if (LayoutContext.LayoutSetStore == null || LayoutContext.LayoutSetStore.CurrentLayoutSetID < 0)
			{
				return;
			}
			string text = LayoutContext.LayoutSetStore.GetLayoutFor(item);
			if (control is ILayoutEditor && !string.IsNullOrWhiteSpace(text))
			{
				((ILayoutEditor)control).LoadLayout(text);
			}
		}

		private void ItemEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Passing false means closing never auto-saves; with changes it always prompts.
			e.Cancel = !ConfirmLeave(autoSave: false);
		}

		/// <summary>
		/// FindForm walks up to the top-level form; the result is null when that form is not an
		/// ItemEditorForm.
		/// </summary>
		public static ItemEditorForm FindOwnerForm(Control control)
		{
			return control.FindForm() as ItemEditorForm;
		}

		public static DBObject FindOwnerDataSource(Control control)
		{
			ItemEditorForm itemEditorForm = FindOwnerForm(control);
			if (itemEditorForm == null)
			{
				return null;
			}
			// Also null when the form's item is not a DBObject.
			return itemEditorForm.DataSource as DBObject;
		}

		/// <summary>
		/// Focuses the control bound to the shortest field containing "Name". For example, "Name"
		/// (length 4) wins over "DisplayName" (11). OrderBy is stable, so ties keep the depth-first
		/// order.
		/// </summary>
		public static void FocusFirstBoundControl(Control control)
		{
			IOrderedEnumerable<Tuple<string, Control>> orderedEnumerable = GetNameBoundControls(control).OrderBy(ItemDelegateCache.captionLengthSelector ?? (ItemDelegateCache.captionLengthSelector = ItemDelegateCache.Instance.GetLabelLength));
			if (orderedEnumerable.Any())
			{
				orderedEnumerable.First().Item2.Focus();
			}
		}

		/// <summary>
		/// Depth-first: each child is added before its own descendants. Only the first matching
		/// binding per control is used.
		/// </summary>
		private static List<Tuple<string, Control>> GetNameBoundControls(Control control)
		{
			List<Tuple<string, Control>> list = new List<Tuple<string, Control>>();
			foreach (Control child in control.Controls)
			{
				Binding binding = child.DataBindings.Cast<Binding>().FirstOrDefault(ItemDelegateCache.nameBindingFilter ?? (ItemDelegateCache.nameBindingFilter = ItemDelegateCache.Instance.BindsNameField));
				if (binding != null)
				{
					list.Add(new Tuple<string, Control>(binding.BindingMemberInfo.BindingField, child));
				}
				foreach (Tuple<string, Control> item in GetNameBoundControls(child))
				{
					list.Add(new Tuple<string, Control>(item.Item1, item.Item2));
				}
			}
			return list;
		}

		/// <summary>
		/// Swaps the Save icon and hint, then stores the preference on the operator and the server.
		/// Storage errors are ignored, so the toggle still applies for this form.
		/// </summary>
		private void barCheckAutoSave_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (barCheckAutoSave.Checked)
			{
				m_navBarSave.ImageOptions.SvgImage = null;
				m_navBarSave.ImageOptions.Image = ImageResources.NavBar_AutoSave_16x16;
				m_navBarSave.Hint = TS.Translate("Auto Save On");
			}
			else
			{
				m_navBarSave.ImageOptions.Image = null;
				m_navBarSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
				m_navBarSave.Hint = "";
			}
			try
			{
				ClientContext.ClientSession.CurrentOperator.AutoSaveOn = barCheckAutoSave.Checked;
				ClientContext.ClientSession.Services.OperatorAdmin.ChangeAutoSavePreferences(barCheckAutoSave.Checked);
			}
			catch
			{
			}
			// Save & Close follows Save's visibility when auto-save is on, and is hidden when it
			// is off.
			btnSaveAndClose.Visibility = (barCheckAutoSave.Checked ? m_navBarSave.Visibility : BarItemVisibility.Never);
		}

		/// <summary>
		/// Only switches auto-save on. The check box starts unchecked, so an operator with it off
		/// keeps the default icon.
		/// </summary>
		private void ApplyAutoSavePreference()
		{
			IXLAVO.Integriti.DbObjects.Operator currentOperator = ClientContext.ClientSession.CurrentOperator;
			if (currentOperator.AutoSaveOn)
			{
				m_navBarSave.ImageOptions.SvgImage = null;
				m_navBarSave.ImageOptions.Image = ImageResources.NavBar_AutoSave_16x16;
				m_navBarSave.Hint = TS.Translate("Auto Save On");
				barCheckAutoSave.Checked = true;
			}
			btnSaveAndClose.Visibility = (currentOperator.AutoSaveOn ? m_navBarSave.Visibility : BarItemVisibility.Never);
		}

		private void ItemEditor_KeyUp(object sender, KeyEventArgs e)
		{
			// Close goes through FormClosing, so unsaved changes are still confirmed.
			if (e.KeyCode == Keys.Escape || (e.Control && e.KeyCode == Keys.F4))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				Close();
			}
		}

		private void btnSaveAndClose_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (ConfirmLeave(autoSave: true))
			{
				Close();
			}
		}

		private void ItemEditor_Activated(object sender, EventArgs e)
		{
			m_lastActivated = DateTime.UtcNow;
		}

		/// <summary>
		/// UpdateItemVisibility sets Show Item History again on each item load, so that item stays
		/// hidden only if this is called after the item is assigned.
		/// </summary>
		public void HideNavigationItems()
		{
			m_navBarRevert.Visibility = BarItemVisibility.Never;
			m_navBarMoveFirst.Visibility = BarItemVisibility.Never;
			m_navBarMoveBack.Visibility = BarItemVisibility.Never;
			m_navBarPosition.Visibility = BarItemVisibility.Never;
			m_navBarCount.Visibility = BarItemVisibility.Never;
			m_navBarMoveNext.Visibility = BarItemVisibility.Never;
			m_navBarMoveLast.Visibility = BarItemVisibility.Never;
			btnCrossReference.Visibility = BarItemVisibility.Never;
			btnShowHistory.Visibility = BarItemVisibility.Never;
		}

		/// <summary>
		/// Add New and Delete are reset by UpdateItemVisibility on each DataSource assignment, so
		/// call this after loading the item for it to stick.
		/// </summary>
		public void HideEditItems()
		{
			m_navBarAddNew.Visibility = BarItemVisibility.Never;
			m_navBarDelete.Visibility = BarItemVisibility.Never;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the toolbar, save drop-down, position box, warnings dock panel and editor panel.
		/// Save &amp; Close is the right-aligned anchor for inserted command buttons, and the
		/// warnings panel starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			barManager = new BarManager(components);
			navigationBar = new Bar();
			m_navBarSave = new BarButtonItem();
			m_saveMenu = new PopupMenu(components);
			m_navBarSaveToScript = new BarButtonItem();
			barCheckAutoSave = new BarCheckItem();
			m_navBarRevert = new BarButtonItem();
			m_navBarMoveFirst = new BarButtonItem();
			m_navBarMoveBack = new BarButtonItem();
			m_navBarPosition = new BarEditItem();
			textEditPosition = new RepositoryItemTextEdit();
			m_navBarCount = new BarStaticItem();
			m_navBarMoveNext = new BarButtonItem();
			m_navBarMoveLast = new BarButtonItem();
			m_navBarAddNew = new BarButtonItem();
			m_navBarDelete = new BarButtonItem();
			btnCrossReference = new BarButtonItem();
			btnCustomizeLayout = new BarButtonItem();
			btnShowHistory = new BarButtonItem();
			btnSaveAndClose = new BarButtonItem();
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			dockManager = new DockManager(components);
			dockPanelWarnings = new DockPanel();
			dockPanel1_Container = new ControlContainer();
			m_warningsControl = new SystemWarningsControl();
			splashScreenManager = new SplashScreenManager(this, typeof(EntityDialogOwner), useFadeIn: true, useFadeOut: false);
			pnlEditorParent = new PanelControl();
			barManager.BeginInit();
			m_saveMenu.BeginInit();
			textEditPosition.BeginInit();
			dockManager.BeginInit();
			dockPanelWarnings.SuspendLayout();
			dockPanel1_Container.SuspendLayout();
			pnlEditorParent.BeginInit();
			SuspendLayout();
			barManager.AllowCustomization = false;
			barManager.AllowMoveBarOnToolbar = false;
			barManager.AllowQuickCustomization = false;
			barManager.AllowShowToolbarsPopup = false;
			barManager.Bars.AddRange(new Bar[1]
			{
				navigationBar
			});
			barManager.Categories.AddRange(new BarManagerCategory[1]
			{
				new BarManagerCategory("Navigation", new Guid("9e43aad0-ac5c-4645-979e-502376124823"))
			});
			barManager.DockControls.Add(barDockControlTop);
			barManager.DockControls.Add(barDockControlBottom);
			barManager.DockControls.Add(barDockControlLeft);
			barManager.DockControls.Add(barDockControlRight);
			barManager.DockManager = dockManager;
			barManager.Form = this;
			barManager.Items.AddRange(new BarItem[16]
			{
				m_navBarSave,
				m_navBarSaveToScript,
				m_navBarRevert,
				m_navBarMoveFirst,
				m_navBarMoveBack,
				m_navBarPosition,
				m_navBarCount,
				m_navBarMoveNext,
				m_navBarMoveLast,
				m_navBarAddNew,
				m_navBarDelete,
				btnCrossReference,
				btnShowHistory,
				btnCustomizeLayout,
				barCheckAutoSave,
				btnSaveAndClose
			});
			barManager.MaxItemId = 28;
			barManager.RepositoryItems.AddRange(new RepositoryItem[1]
			{
				textEditPosition
			});
			navigationBar.BarName = "NavigationBar";
			navigationBar.DockCol = 0;
			navigationBar.DockRow = 0;
			navigationBar.DockStyle = BarDockStyle.Top;
			navigationBar.LinksPersistInfo.AddRange(new LinkPersistInfo[14]
			{
				new LinkPersistInfo(m_navBarSave),
				new LinkPersistInfo(m_navBarRevert),
				new LinkPersistInfo(m_navBarMoveFirst, beginGroup: true),
				new LinkPersistInfo(m_navBarMoveBack),
				new LinkPersistInfo(m_navBarPosition, beginGroup: true),
				new LinkPersistInfo(m_navBarCount),
				new LinkPersistInfo(m_navBarMoveNext),
				new LinkPersistInfo(m_navBarMoveLast),
				new LinkPersistInfo(m_navBarAddNew),
				new LinkPersistInfo(m_navBarDelete),
				new LinkPersistInfo(btnCrossReference, beginGroup: true),
				new LinkPersistInfo(btnCustomizeLayout, beginGroup: true),
				new LinkPersistInfo(btnShowHistory, beginGroup: true),
				new LinkPersistInfo(btnSaveAndClose, beginGroup: true)
			});
			navigationBar.OptionsBar.AllowQuickCustomization = false;
			navigationBar.OptionsBar.DisableClose = true;
			navigationBar.OptionsBar.DisableCustomization = true;
			navigationBar.OptionsBar.UseWholeRow = true;
			navigationBar.Text = TS.Translate("Navigation");
			m_navBarSave.ButtonStyle = BarButtonStyle.DropDown;
			m_navBarSave.Caption = TS.Translate("Save");
			m_navBarSave.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarSave.Description = TS.Translate("Save item");
			m_navBarSave.DropDownControl = m_saveMenu;
			m_navBarSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
			m_navBarSave.ImageOptions.SvgImageSize = new Size(16, 16);
			m_navBarSave.Id = 1;
			m_navBarSave.ItemShortcut = new BarShortcut(Keys.Control | Keys.S);
			m_navBarSave.Name = "m_navBarSave";
			m_navBarSave.ItemClick += m_navBarSave_ItemClick;
			m_saveMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[2]
			{
				new LinkPersistInfo(m_navBarSaveToScript),
				new LinkPersistInfo(barCheckAutoSave)
			});
			m_saveMenu.Manager = barManager;
			m_saveMenu.Name = "m_saveMenu";
			m_navBarSaveToScript.Caption = TS.Translate("Save As Script");
			m_navBarSaveToScript.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarSaveToScript.Glyph = ImageResources.NavBar_SaveToScript_16x16;
			m_navBarSaveToScript.Id = 11;
			m_navBarSaveToScript.Name = "m_navBarSaveToScript";
			m_navBarSaveToScript.ItemClick += m_navBarSaveToScript_ItemClick;
			barCheckAutoSave.Caption = TS.Translate("Auto Save");
			barCheckAutoSave.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			barCheckAutoSave.Description = TS.Translate("Turn on/off auto save mode");
			barCheckAutoSave.Id = 24;
			barCheckAutoSave.Name = "barCheckAutoSave";
			barCheckAutoSave.ItemClick += barCheckAutoSave_ItemClick;
			m_navBarRevert.Caption = TS.Translate("Revert Changes and Reload");
			m_navBarRevert.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarRevert.ImageOptions.SvgImage = ImageResources.Icon_Undo;
			m_navBarRevert.ImageOptions.SvgImageSize = new Size(16, 16);
			m_navBarRevert.Id = 2;
			m_navBarRevert.Name = "m_navBarRevert";
			m_navBarRevert.ItemClick += m_navBarRevert_ItemClick;
			m_navBarMoveFirst.Caption = TS.Translate("Move First");
			m_navBarMoveFirst.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarMoveFirst.Glyph = ImageResources.NavBar_MoveFirstItem_16x16;
			m_navBarMoveFirst.Id = 3;
			m_navBarMoveFirst.ItemShortcut = new BarShortcut(Keys.Control | Keys.PageUp);
			m_navBarMoveFirst.Name = "m_navBarMoveFirst";
			m_navBarMoveFirst.ItemClick += m_navBarMoveFirst_ItemClick;
			m_navBarMoveBack.Caption = TS.Translate("Move Back");
			m_navBarMoveBack.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarMoveBack.Glyph = ImageResources.NavBar_MovePreviousItem_16x16;
			m_navBarMoveBack.Id = 4;
			m_navBarMoveBack.ItemShortcut = new BarShortcut(Keys.Control | Keys.Left);
			m_navBarMoveBack.Name = "m_navBarMoveBack";
			m_navBarMoveBack.ItemClick += m_navBarMoveBack_ItemClick;
			m_navBarPosition.Caption = TS.Translate("Position");
			m_navBarPosition.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarPosition.Edit = textEditPosition;
			m_navBarPosition.Id = 5;
			m_navBarPosition.Name = "m_navBarPosition";
			textEditPosition.AutoHeight = false;
			textEditPosition.Mask.BeepOnError = true;
			textEditPosition.Mask.EditMask = "##########;";
			textEditPosition.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			textEditPosition.Mask.ShowPlaceHolders = false;
			textEditPosition.Name = "textEditPosition";
			textEditPosition.KeyDown += textEditPosition_KeyDown;
			m_navBarCount.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			m_navBarCount.Caption = TS.Translate("of {0} Items");
			m_navBarCount.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarCount.Id = 6;
			m_navBarCount.Name = "m_navBarCount";
			m_navBarCount.TextAlignment = StringAlignment.Near;
			m_navBarMoveNext.Caption = TS.Translate("Move Next");
			m_navBarMoveNext.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarMoveNext.Glyph = ImageResources.NavBar_MoveNextItem_16x16;
			m_navBarMoveNext.Id = 7;
			m_navBarMoveNext.ItemShortcut = new BarShortcut(Keys.Control | Keys.Right);
			m_navBarMoveNext.Name = "m_navBarMoveNext";
			m_navBarMoveNext.ItemClick += m_navBarMoveNext_ItemClick;
			m_navBarMoveLast.Caption = TS.Translate("Move Last");
			m_navBarMoveLast.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarMoveLast.Glyph = ImageResources.NavBar_MoveLastItem_16x16;
			m_navBarMoveLast.Id = 8;
			m_navBarMoveLast.ItemShortcut = new BarShortcut(Keys.Control | Keys.PageDown);
			m_navBarMoveLast.Name = "m_navBarMoveLast";
			m_navBarMoveLast.ItemClick += m_navBarMoveLast_ItemClick;
			m_navBarAddNew.Caption = TS.Translate("Add New");
			m_navBarAddNew.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarAddNew.ImageOptions.SvgImage = ImageResources.Icon_Plus;
			m_navBarAddNew.ImageOptions.SvgImageSize = new Size(16, 16);
			m_navBarAddNew.Id = 9;
			m_navBarAddNew.ItemShortcut = new BarShortcut(Keys.Control | Keys.N);
			m_navBarAddNew.Name = "m_navBarAddNew";
			m_navBarAddNew.ItemClick += m_navBarAddNew_ItemClick;
			m_navBarDelete.Caption = TS.Translate("Delete");
			m_navBarDelete.CategoryGuid = new Guid("9e43aad0-ac5c-4645-979e-502376124823");
			m_navBarDelete.ImageOptions.SvgImage = ImageResources.Icon_Cross;
			m_navBarDelete.ImageOptions.SvgImageSize = new Size(16, 16);
			m_navBarDelete.Id = 10;
			m_navBarDelete.Name = "m_navBarDelete";
			m_navBarDelete.ItemClick += m_navBarDelete_ItemClick;
			btnCrossReference.Caption = TS.Translate("Show Cross References");
			btnCrossReference.Glyph = ImageResources.DBEdit_XRef_16x16;
			btnCrossReference.Id = 18;
			btnCrossReference.Name = "btnCrossReference";
			btnCrossReference.ItemClick += btnCrossReference_ItemClick;
			btnCustomizeLayout.Caption = TS.Translate("Customize Layout");
			btnCustomizeLayout.Glyph = ImageResources.DBEdit_Customize_Layout_16x16;
			btnCustomizeLayout.Id = 23;
			btnCustomizeLayout.Name = "btnCustomizeLayout";
			btnCustomizeLayout.ItemClick += btnCustomizeLayout_ItemClick;
			btnShowHistory.Caption = TS.Translate("Show Item History");
			btnShowHistory.ImageOptions.SvgImage = ImageResources.DBEdit_GlobalAudit;
			btnShowHistory.ImageOptions.SvgImageSize = new Size(16, 16);
			btnShowHistory.Id = 20;
			btnShowHistory.Name = "btnShowHistory";
			btnShowHistory.PaintStyle = BarItemPaintStyle.CaptionInMenu;
			btnShowHistory.ItemClick += btnShowHistory_ItemClick;
			btnSaveAndClose.Alignment = BarItemLinkAlignment.Right;
			btnSaveAndClose.Caption = TS.Translate("Save && Close");
			btnSaveAndClose.Glyph = ImageResources.NavBar_AutoSave_16x16;
			btnSaveAndClose.Hint = "Save And Close";
			btnSaveAndClose.Id = 27;
			btnSaveAndClose.Name = "btnSaveAndClose";
			btnSaveAndClose.ItemClick += btnSaveAndClose_ItemClick;
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new Point(0, 0);
			barDockControlTop.Size = new Size(737, 31);
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = DockStyle.Bottom;
			barDockControlBottom.Location = new Point(0, 517);
			barDockControlBottom.Size = new Size(737, 0);
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = DockStyle.Left;
			barDockControlLeft.Location = new Point(0, 31);
			barDockControlLeft.Size = new Size(0, 486);
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = DockStyle.Right;
			barDockControlRight.Location = new Point(737, 31);
			barDockControlRight.Size = new Size(0, 486);
			dockManager.Form = this;
			dockManager.HiddenPanels.AddRange(new DockPanel[1]
			{
				dockPanelWarnings
			});
			dockManager.MenuManager = barManager;
			dockManager.TopZIndexControls.AddRange(new string[5]
			{
				"DevExpress.XtraBars.BarDockControl",
				"DevExpress.XtraBars.StandaloneBarDockControl",
				"System.Windows.Forms.StatusBar",
				"DevExpress.XtraBars.Ribbon.RibbonStatusBar",
				"DevExpress.XtraBars.Ribbon.RibbonControl"
			});
			dockPanelWarnings.Controls.Add(dockPanel1_Container);
			dockPanelWarnings.Dock = DockingStyle.Bottom;
			dockPanelWarnings.ID = new Guid("73b8c577-e70f-4810-b801-614ea01550fd");
			dockPanelWarnings.ImageOptions.SvgImage = ImageResources.DBEdit_Warning;
			dockPanelWarnings.ImageOptions.SvgImageSize = new Size(16, 16);
			dockPanelWarnings.Location = new Point(0, 420);
			dockPanelWarnings.Name = "dockPanelWarnings";
			dockPanelWarnings.OriginalSize = new Size(200, 97);
			dockPanelWarnings.SavedDock = DockingStyle.Bottom;
			dockPanelWarnings.SavedIndex = 0;
			dockPanelWarnings.Size = new Size(737, 97);
			dockPanelWarnings.Text = TS.Translate("Warnings");
			dockPanelWarnings.Visibility = DockVisibility.Hidden;
			dockPanel1_Container.Controls.Add(m_warningsControl);
			dockPanel1_Container.Location = new Point(4, 23);
			dockPanel1_Container.Name = "dockPanel1_Container";
			dockPanel1_Container.Size = new Size(729, 70);
			dockPanel1_Container.TabIndex = 0;
			m_warningsControl.BorderStyle = BorderStyle.Fixed3D;
			m_warningsControl.Dock = DockStyle.Fill;
			m_warningsControl.Location = new Point(0, 0);
			m_warningsControl.LookAndFeel.UseDefaultLookAndFeel = false;
			m_warningsControl.Name = "m_warningsControl";
			m_warningsControl.Size = new Size(729, 70);
			m_warningsControl.TabIndex = 0;
			pnlEditorParent.Dock = DockStyle.Fill;
			pnlEditorParent.Location = new Point(0, 31);
			pnlEditorParent.Name = "pnlEditorParent";
			pnlEditorParent.Size = new Size(737, 486);
			pnlEditorParent.TabIndex = 4;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(737, 517);
			base.Controls.Add(pnlEditorParent);
			base.Controls.Add(barDockControlLeft);
			base.Controls.Add(barDockControlRight);
			base.Controls.Add(barDockControlBottom);
			base.Controls.Add(barDockControlTop);
			base.Name = "frmItemEditor";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = TS.Translate("Item Editor");
			Activated += ItemEditor_Activated;
			FormClosing += ItemEditor_FormClosing;
			Shown += ItemEditor_Shown;
			KeyUp += ItemEditor_KeyUp;
			barManager.EndInit();
			m_saveMenu.EndInit();
			textEditPosition.EndInit();
			dockManager.EndInit();
			dockPanelWarnings.ResumeLayout(false);
			dockPanel1_Container.ResumeLayout(false);
			pnlEditorParent.EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Used by ApplyDefaultCustomFieldValues: a definition qualifies only when it applies to
		/// the current item's type and has a default.
		/// </summary>
		private bool HasDefaultForDataSource(IXLAVO.Integriti.DbObjects.CustomFieldDefinition definition)
		{
			if (definition.EntityType.IsInstanceOfType(DataSource))
			{
				return definition.HasDefaultValue;
			}
			return false;
		}
	}
}
