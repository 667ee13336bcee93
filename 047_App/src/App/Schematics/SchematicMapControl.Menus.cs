/*
 * Builds and runs the schematic map's command menus. The selected elements feed
 * SchematicCommandBuilder, whose menu tree becomes navigation-bar groups or context-menu items,
 * each tagged with its command. Clicking one hands that tag to ConfirmAndExecute, and the dispatch
 * methods pass the selected elements' database objects to entity or entity-collection commands.
 * The file also toggles the dock panels and resets their toggle buttons when a panel closes. It
 * gathers layer status text into the description editor, moving status events onto the UI thread,
 * and totals alarm counts from the layer state caches.
 */
#pragma warning disable CS1591, CS0162

namespace App.Schematics {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using System.Windows.Markup;
	using System.Xml.Serialization;
	using DevExpress.Utils;
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Docking;
	using DevExpress.XtraBars.Docking2010.Views;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraNavBar;
	using DevExpress.XtraTreeList;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraGrid.Views.BandedGrid;
	using DevExpress.XtraGrid.Views.Layout;
	using DevExpress.XtraVerticalGrid;
	using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
	using IXLAVO.Integriti.Design;
	using IXLAVO.Integriti.Client.UI.Modules.Schematics;
	using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
	using IXLAVO.Integriti.DbObjects.Contexts;
	using IXLAVO.Integriti.Scheduler.Actions;
	using IXLAVO.ORM;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.Common;
	using IXLAVO.Logging;
	using IXLAVO.UI;
	using IXLAVO.Integriti.Client;
	using IXLAVO.Integriti.Client.UI;
	using IXLAVO.CompilerServices;
	
	public partial class SchematicMapControl:
	XtraUserControl
	{
		
		/// <summary>
		/// For a multiple-entity command, each object first goes to GoToElementPreset. An entity
		/// item is then re-targeted and executed once per object, so three objects give three
		/// executions, while a collection item gets the whole set and executes once. Any other
		/// command type runs nothing beyond the presets.
		/// </summary>
		private void RunCommand(CommandContext context)
		{
			if (context.Command.CommandType == CommandFlags.MultipleEntity)
				foreach (DBObject e in context.Objects)
					GoToElementPreset (e);
			var entityItem = context.Command.Command as EntityBaseItem;
			if (entityItem != null)
			{
				foreach (DBObject e in context.Objects)
				{
					// The one item instance is reused, so Entity must be reassigned before every
					// Execute call.
					entityItem.Entity = e;
					entityItem.Execute();
				}
			}
			else if (context.Command.Command is EntityCollectionBase collectionItem)
			{
				collectionItem.Entitys = context.Objects;
				collectionItem.Execute();
			}
		}
		/// <summary>
		/// Collects the associated objects of every object info of the given elements as they come,
		/// with no filtering. Those objects go into each context built below.
		/// </summary>
		private void RunCustomAction(CustomAction action, IEnumerable<SchematicElementDetails> elements)
		{
			if (action == null || action.Command == null)
				return;
			List<DBObject> associatedObjects = new List<DBObject>();
			foreach (SchematicElementDetails element in elements)
				associatedObjects.AddRange (element.ObjectInfos.Select(x => x.AssociatedObject));
			// Only external-program actions found anywhere in the flattened command tree and
			// flagged ExecuteLocally run here on this client. The full command XML is then still
			// sent to the utility service.
			foreach (RunExternalProgramTaskAction externalAction in action.Command.GetFlattenedChildren().OfType< RunExternalProgramTaskAction>().
			         Where(candidate => candidate.ExecuteLocally))
				externalAction.Execute (new SchematicMapContext(IXLAVO.Integriti.Common.Util.GetHostName(), ClientContext.ClientSession.ClientConnectionId,
				                                                                   ClientContext.ClientSession.CurrentOperator, associatedObjects));
			ClientContext.ClientSession.Services.UtilityServices.RunTaskActionNow(
				action.CommandXML, new SchematicMapContext(IXLAVO.Integriti.Common.Util.GetHostName(), ClientContext.ClientSession.ClientConnectionId,
				                                                                      ClientContext.ClientSession.CurrentOperator, associatedObjects));
		}
		/// <summary>
		/// A null definition is ignored. Entity items run once per qualifying object info in the
		/// selection. Collection items get the grouped objects, with presets visited only when the
		/// command is flagged multiple-entity.
		/// </summary>
		private void DispatchCommand(CommandDefinition definition)
		{
			if (definition == null)
				return;
			EntityTarget command = definition.Command;
			var entityItem = command as EntityBaseItem;
			if(entityItem != null)
			{
				SetEntityFromElements (entityItem);
				return;
			}
			EntityCollectionBase collectionItem = command as EntityCollectionBase;
			if(collectionItem != null)
				SetEntitiesFromElements(collectionItem, definition.CommandType == CommandFlags.MultipleEntity);
		}
		
		/// <summary>
		/// An info qualifies only when it and its object are non-null and ExposeCommands accepts
		/// the element's presenter. There is no de-duplication, so an object linked from two
		/// selected elements executes twice.
		/// </summary>
		public void SetEntityFromElements (EntityBaseItem item)
		{
			foreach (SchematicElementDetails element in selectedElements)
				foreach (SchematicObjectInfo info in element.ObjectInfos)
				{
					if(info != null && info.AssociatedObject != null && info.ExposeCommands(element.ElementPresenter))
					{
						item.Entity = info.AssociatedObject;
						item.Execute();
					}
				}
		}
		
		/// <summary>
		/// Unlike SetEntityFromElements, infos are de-duplicated with SchematicObjectInfoComparer
		/// and ExposeCommands is not checked. When no selected info has an object, nothing
		/// executes.
		/// </summary>
		public void SetEntitiesFromElements(EntityCollectionBase item, bool goToPresets = false)
		{
			var objectInfos = selectedElements.SelectMany(x => x.ObjectInfos).Where(x => x != null && x.AssociatedObject != null).Distinct(new SchematicObjectInfoComparer())
				.ToList();
			SchematicObjectInfo first = objectInfos.FirstOrDefault();
			if (first == null)
				return;
			// Entity is set to the first object as well as Entitys, so the item carries both a
			// single target and the full list.
			item.Entity = first.AssociatedObject;
			var entities = new List<DBObject>();
			foreach (SchematicObjectInfo info in objectInfos)
			{
				// Exact runtime-type equality with the first object decides membership. For
				// example, selecting door, area, door with a door first collects the two doors
				// only; subclasses of that type are excluded too.
				if (info.AssociatedObject.GetType() == first.AssociatedObject.GetType())
				{
					if (goToPresets)
						GoToElementPreset (info.AssociatedObject);
					entities.Add(info.AssociatedObject);
				}
			}
			item.Entitys = entities;
			item.Execute();
		}
		/// <summary>
		/// Top-level tagged items form the general group, which is added and expanded only when it
		/// has links. Each top-level group item becomes its own collapsed group. Captions are
		/// hidden when there are fewer than two such groups.
		/// </summary>
		private void BuildNavBar()
		{
			GroupMenuItem commandMenu = new SchematicCommandBuilder(selectedElements).CommandMenu;
			NavBarGroup generalGroup = CreateNavGroup(commandMenu);
			generalGroup.Caption = IXLAVO.Util.TS.Translate("General Commands");
			generalGroup.Expanded = generalGroup.ItemLinks.Count > 0;
			if (generalGroup.ItemLinks.Count > 0)
				navBar.Groups.Add(generalGroup);
			navBar.HideGroupCaptions = commandMenu.Children.Count(x => x is GroupMenuItem) < 2;
			foreach (GroupMenuItem subGroup in commandMenu.Children.OfType< GroupMenuItem>())
				navBar.Groups.Add(CreateNavGroup (subGroup));
		}
		
		/// <summary>
		/// Only direct TaggedMenuItem children become links, so groups nested under this group are
		/// not shown. Each link's Tag carries the command tag that OnNavLinkClicked executes.
		/// </summary>
		private NavBarGroup CreateNavGroup(GroupMenuItem group)
		{
			NavBarGroup navGroup = new NavBarGroup(
				group.Caption) {Expanded = false, GroupStyle = NavBarGroupStyle.LargeIconsText};
			foreach (MenuItemBase child in group.Children)
			{
				TaggedMenuItem taggedItem = child as TaggedMenuItem;
				if (taggedItem != null)
				{
					NavBarItem navItem = new NavBarItem(child.Caption) {Tag = taggedItem.Tag};
					navItem.ImageOptions.Image = child.SmallImage;
					navItem.ImageOptions.LargeImage = child.LargeImage;
					// Both image sizes are forced to 16x16 regardless of the source images.
					navItem.ImageOptions.LargeImageSize = navItem.ImageOptions.SmallImageSize = new Size(16, 16);
					navItem.ImageOptions.SvgImage = child.SvgImage;
					navGroup.ItemLinks.Add(navItem);
				}
			}
			return navGroup;
		}
		
		private void OnNavLinkClicked(object sender, NavBarLinkEventArgs e)
		{
			ConfirmAndExecute (e.Link.Item.Tag);
		}
		private void ClearNavigator()
		{			
			// Calls from other threads are marshalled synchronously to the UI thread before
			// touching the controls.
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(ClearNavigator));
				return;
			}
			navBar.Items.Clear();
			navBar.Groups.Clear();
			descriptionEditor.Text = "";
			
			descriptionEditor.HtmlText = "";
		}
		private void OnPopulateContextMenuItems(object sender, ToolStripItemCollection items)
		{			
			PopulateContextMenu (items);
		}
		/// <summary>
		/// The element group entry is always appended last and is disabled when it has no elements.
		/// An exception is logged, and any items already added stay in the menu.
		/// </summary>
		private void PopulateContextMenu(ToolStripItemCollection items)
		{
			try
			{
				GroupMenuItem commandMenu = new SchematicCommandBuilder(
					this.selectedElements).CommandMenu;
				bool hasItems = false;
				foreach (MenuItemBase child in commandMenu.Children)
				{
					// A separator appears only after something was added, so the menu never starts
					// with one.
					if (child.BeginsGroup & hasItems)
						items.Add(new ToolStripSeparator ());
					if (child is TaggedMenuItem)
						items.Add(new ToolStripMenuItem(
							child.Caption, 
							(child.SvgImage != null ? ActionHelpers.ToBitmap(child.SvgImage, new Size(16, 16)) : null) ?? child.SmallImage,
							OnContextItemClick) {Tag = ((TaggedMenuItem)child).Tag});
					if (child is GroupMenuItem)
						items.Add (CreateSubMenu((GroupMenuItem) child));
					hasItems = true;
				}
				if (elementGroup.BeginsGroup & hasItems)
					items.Add (
						new ToolStripSeparator ());
				items.Add (
					new ToolStripMenuItem (
						elementGroup.Caption, 
						(elementGroup.SvgImage != null ? ActionHelpers.ToBitmap(elementGroup.SvgImage, new Size(16, 16)) : null) ?? elementGroup.SmallImage,
						OnContextItemClick) {
							Tag = elementGroup, Enabled = elementGroup.Elements.Count > 0});
			}
			catch (Exception ex)
			{
				Log.WriteException (LogLevel.Error, ex, "Error in OnPopulateContextMenuItems");
			}
		}
		/// <summary>
		/// Builds drop-downs recursively for nested groups. Captions over 32 characters are cut to
		/// 29 plus "...", so a 40-character caption shows 32.
		/// </summary>
		private ToolStripMenuItem CreateSubMenu(GroupMenuItem group)
		{
			string fullCaption = group.Caption;
			if (group.Caption.Length > 32)
				group.Caption = group.Caption.Substring (0, 29) + "...";
			ToolStripMenuItem menuItem = new ToolStripMenuItem (
				group.Caption) {Tag = fullCaption, ToolTipText = null, AutoToolTip = false};
			menuItem.MouseHover += new EventHandler (OnMenuItemHover);
			foreach (MenuItemBase child in group.Children)
			{
				if (child.BeginsGroup && menuItem.DropDownItems.Count > 0)
					menuItem.DropDownItems.Add (new ToolStripSeparator());
				if (child is TaggedMenuItem)
					menuItem.DropDownItems.Add (new ToolStripMenuItem(
						child.Caption, 
						(child.SvgImage != null ? ActionHelpers.ToBitmap(child.SvgImage, new Size(16, 16)) : null) ?? child.SmallImage,
						OnContextItemClick) {Tag = ((TaggedMenuItem)child).Tag});
				if (child is GroupMenuItem)
					menuItem.DropDownItems.Add (CreateSubMenu ((GroupMenuItem) child));
			}
			return menuItem;
		}
		private void OnMenuItemHover(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem) sender;
			string fullCaption = menuItem.Tag as string;
			if (fullCaption == null)
				return;
			// Earlier tips are removed first, so only one full caption shows at a time, for 2000
			// ms.
			hoverTips.RemoveAll ();
			hoverTips.Show (
				fullCaption, menuItem.Owner, 2000);
		}
		public void OnContextItemClick(object sender, EventArgs e)
		{
			try
			{
				ConfirmAndExecute (((ToolStripMenuItem) sender).Tag);
			}
			catch (Exception ex)
			{
				Log.WriteException (LogLevel.Error, 
				                                    ex, "Error in OnContextItemClick");
			}
		}
		/// <summary>
		/// Off the UI thread, an EventForwarder holding this control, the sender and the args is
		/// queued with BeginInvoke, so the raising thread does not wait. On the UI thread,
		/// UpdateStatus runs directly.
		/// </summary>
		private void OnStatusChanged(object sender, EventArgs e)
		{
			var forwarder = new EventForwarder();
			forwarder.Owner = this;
			forwarder.Sender = sender;
			forwarder.Args = e;
			try{
				if(this.InvokeRequired)
				{
					this.BeginInvoke(new MethodInvoker(forwarder.Forward));					
					return;
				}
				UpdateStatus();
			}
			catch(Exception ex)
			{
				Log.WriteException(LogLevel.Error, ex, "Exception occurred trying to update status.");
			}
		}
		/// <summary>
		/// Joins each layer's non-empty StatusText with double line breaks into the editor's HTML.
		/// Without a document the editor is left unchanged.
		/// </summary>
		private void UpdateStatus()
		{
			if (document == null)
				return;
			try
			{
				var sb = new List<string>();
				foreach (LayerContainer layer in document.Layers)
				{
					if (!string.IsNullOrEmpty(layer.StatusText))
						sb.Add(layer.StatusText); 
				}
				descriptionEditor.HtmlText = string.Join("<br><br>", sb);
			}
			catch (Exception ex)
			{
				Log.WriteException (LogLevel.Error, ex, "Error in UpdateStatus");
			}
		}
		private void ToggleDockPanel(DevExpress.XtraBars.Docking.DockPanel panel)
		{
			// Any visibility other than Hidden, such as auto-hide, counts as shown and closes the
			// panel.
			if (panel.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Hidden)
			{
				panel.Close();
				return;
			}
			panel.Show();
		}
		private void OnNavigatorButtonClick(object sender, ItemClickEventArgs e)
		{
			ToggleDockPanel(cameraPanel);
		}
		private void OnLayerButtonClick(object sender, ItemClickEventArgs e)
		{
			// Forwards the toggle's current Down state; nothing happens when no document is
			// loaded.
			document?.VectorGraphicsManager.EnableLayerMenu(autoHideToggle.Down);
		}
		private void OnDetailsButtonClick(object sender, ItemClickEventArgs e)
		{
			ToggleDockPanel(detailsPanel);
		}
		private void OnLogButtonClick(object sender, ItemClickEventArgs e)
		{
			ToggleDockPanel(logPanel);
		}
		/// <summary>
		/// The closed handlers clear their toggle buttons so the button state matches the panel
		/// after a user closes it.
		/// </summary>
		private void OnDetailsPanelClosed(object sender, DockPanelCancelEventArgs e)
		{
			detailsButton.Down = false;
		}
		private void OnLogPanelClosed(object sender, DockPanelCancelEventArgs e)
		{
			logButton.Down = false;
		}
		private void OnNavigatorPanelClosed(object sender, DockPanelCancelEventArgs e)
		{
			cameraToggle.Down = false;
		}
		private void OnLayerPanelClosed(object sender, DockPanelCancelEventArgs e)
		{
			autoHideToggle.Down = false;
		}
		/// <summary>
		/// Sums AlarmCount over every cached state with an alarm in every layer, using a long
		/// accumulator, and returns 0 without a document.
		/// </summary>
		internal long CountAlarms()
		{
			var alarmCount = 0L;
			if (document == null)
				return alarmCount;
			foreach (LayerContainer layer in document.Layers)
			{
				// Each layer is cast to SchematicMapDocument, so a layer of any other type throws
				// InvalidCastException.
				foreach (SchematicStateModel state in ((SchematicMapDocument)layer).StateCache.Values)
				{
					if(state.Alarm != null)
						alarmCount += state.Alarm.AlarmCount;
				}
			}
			return alarmCount;
		}
	}
}
