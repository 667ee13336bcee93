using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using MessageBox = System.Windows.Forms.MessageBox;

namespace App.Schematics
{
	public class HardwareTreeItem : NavigationTreeItem
	{
		public HardwareInfo Value { get; private set; }

		public HardwareTreeItem(HardwareInfo info)
		{
			this.Value = info;
		}

		public override TypedIdentifier ItemID
		{
			get { return Value.DatabaseID; }
		}

		public override NavigationTreeKey Key
		{
			get
			{
				this.EnsureKey(NavigationTreeKey.NavigationItemType.Hardware, Value._ID);
				return m_key;
			}
		}

		public override NavigationTreeKey ParentKey
		{
			get
			{
				//Cause of parent node
				//Parent location id is zero for sites. Can't rely on _ParentID because this then
				//groups all controller by site.
				//We need to take this group type into account separately and that group type is the
				//parent.
				this.EnsureParentKey(GetNavigationItemType(), GetParentId());
				return m_parentKey;
			}
		}

		public override string Name
		{
			get
			{
				return Value.Name;
			}
			set
			{
				Value.Name = value;
			}
		}


		/// <summary>
		/// Plain object sentinels compared by reference, so the tree's image lookup must be keyed
		/// on these exact instances.
		/// </summary>
		public static Object ControllerWarningImage = new object();
		public static Object ThirdPartyWarningImage = new object();

		public override object ImageKey
		{
			get
			{
				//HardwareInfoType.Controller
				if (Value is ControllerHardwareInfo &&
				    new ControllerStatusSummary((ControllerHardwareInfo) Value).HasWarnings)
				{
					//Issue warning
					if (!(Value is ThirdPartyControllerHardwareInfo))
						return ControllerWarningImage;
					return ThirdPartyWarningImage;
				}


				// The warning check above must come first, otherwise a third-party controller with
				// warnings would get its type icon instead of the warning image.
				var tpController = Value as ThirdPartyControllerHardwareInfo;
				if (tpController != null)
				{
					return tpController.ControllerType;
				}


				//HardwareInfoType.LANModule
				if (Value.ID.Type == HardwareInfoType.UnibusModule)
					return Value.UnibusType;

				return Value.LANModuleType;
			}
		}


		public override object Status
		{
			get { return GetStatus(); }
		}


		private object GetStatus()
		{
			//Nasty time! Only controllers have a more complex status than just online/offline
			if (Value is ControllerHardwareInfo && Value.Status != HardwareStatus.Offline)
			{
				var x = new ControllerStatusSummary((ControllerHardwareInfo) (object) Value);

				//Issue status if grouping needs to flare up
				if (x.HasPendingSync || x.HasWarnings ||
				    !x.AllChildrenOnline || x.IsUploading)
					return x;
			}

			//Othrwise good old fashioned hardware status
			return Value.Status;
		}

		protected NavigationTreeKey.NavigationItemType GetNavigationItemType()
		{
			//Only controllers are grouped by their group type, all other hardware goes under "Hardware"
			if (Value._Type != HardwareInfoType.Controller && Value._Type != HardwareInfoType.ThirdPartyController)
				return NavigationTreeKey.NavigationItemType.Hardware;
			return NavigationTreeKey.FromNavGroupType(Value.GroupType);
		}

		protected long GetParentId()
		{
			//Hardware other than controllers sits below its parent hardware item
			if (Value._Type != HardwareInfoType.Controller && Value._Type != HardwareInfoType.ThirdPartyController)
				return Value.Parent_ID;
			//Normal parent location handling
			return (Value.SiteID != null && Value.SiteID != null) ? Value.SiteID.Value : 0;
		}

		protected override void DoAssign(NavigationTreeItem item)
		{
			var reader = (HardwareTreeItem)item;
			this.Value = reader.Value;
			base.DoAssign(item);
		}

		public override bool IsValidChild(NavigationTreeItem item)
		{
			return false;
		}

		public override void Delete()
		{
			switch (this.Value.ID.Type)
			{
				case HardwareInfoType.Controller:
					if (MessageBox.Show(TS.Translate("You are about to delete this Controller. Proceed?"), TS.Translate("Confirmation Required"),
						System.Windows.Forms.MessageBoxButtons.OKCancel,
						System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
					{
						// A second confirmation is asked only for a controller that is neither
						// Offline nor Detected; Cancel on it aborts the whole delete.
						if (this.Value.Status != HardwareStatus.Offline && this.Value.Status != HardwareStatus.Detected && 
						    MessageBox.Show(
							TS.Translate("Deleting an Online Controller!\nThis will delete all programming in your controller before removing it from your system.\nDo you really intend to delete this Controller?"),
							TS.Translate("Confirm: Deletion of Online Controller"),
							System.Windows.Forms.MessageBoxButtons.OKCancel,
							System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
							break;

						using (var wait = new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
							ClientContext.ClientSession.Services.DataServices.Delete(typeof (Controller), Value.ID.ID);
					}
					break;

				case HardwareInfoType.ThirdPartyController:
					using (var wait = new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
						ClientContext.ClientSession.Services.DataServices.Delete(((ThirdPartyControllerHardwareInfo) Value).ControllerType, Value._ID);
					break;

				case HardwareInfoType.LANModule:
					using (var wait = new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
						ClientContext.ClientSession.Services.DataServices.Delete(EntityManager.GetEntityInfo(Value.LANModuleType).Type, Value._ID);
					break;
				case HardwareInfoType.UnibusModule:
					using (var wait = new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
						ClientContext.ClientSession.Services.DataServices.Delete(typeof (UnibusModule), Value.ID.ID);
					break;
				// Any other hardware type cannot be deleted from the tree and raises an error
				// naming the type.
				default:
					throw new Exception(TS.TranslateFS("Can't delete hardware items of type '{0}'",
						EnumDescriptionTypeConverter.GetEnumDescription(Value._Type)));
			}
		}

		public override void SetParent(NavigationTreeItem item)
		{
			var parent = item as SiteItem;
			// Dropping onto anything other than a site is silently ignored.
			if (parent != null)
				ClientContext.ClientSession.Services.HardwareServices.SetSite(parent.Value.ID, Value._ID);
		}

		/// <summary>
		/// Updates UI based on status of self 
		/// </summary>
		public void UpdateAllChildrenOnline()
		{
			//Update UI
			var group = this.GetNavigationItemType();
			switch (group)
			{
				// Non-controller hardware pushes the update up to its parent item, recursing until
				// a controller is reached; the cast assumes that parent is a HardwareTreeItem.
				case NavigationTreeKey.NavigationItemType.Hardware:
					var item = (HardwareTreeItem)NavigationState.Instance.TreeModel.GetItem(ParentKey);
					item.UpdateAllChildrenOnline();
					break;
				default:
					if (!NavigationTreeKey.IsHardwareNode(group)) //Locations are never hardware
					{
						var controllerHardware = Value as ControllerHardwareInfo;
						if (controllerHardware != null)
							controllerHardware.AllChildrenOnline = this.AreAllChildrenOnline(this);
					}
					break;
			}
		}

		private bool AreAllChildrenOnline(HardwareTreeItem parentItem)
		{
			//Go through all children
			foreach (var child in (NavigationState.Instance.TreeModel.TreeItems.GetChildren(parentItem.Key) ?? new List<NavigationTreeItem>()).OfType<HardwareTreeItem>())
			{
				// This cast relies on Status being a plain HardwareStatus; a child whose Status
				// returns a ControllerStatusSummary would throw here.
				if ((HardwareStatus)child.Status == HardwareStatus.Offline)
					return false;
				//Lets do some funky stuff. Parent is true if our child is AND our child's children is
				if (!AreAllChildrenOnline(child))
					return false;
			}

			return true;
		}
	}
}
