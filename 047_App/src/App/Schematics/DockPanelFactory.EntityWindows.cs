/*
 * Turns typed identifiers and control messages into open windows. Identifiers are loaded as
 * database objects, one query per type, and then sent to the viewer each message field selects:
 * schematic zoom, CCTV footage, integrated device panels, CCTV layouts or challenge-response
 * panels. Each find options object built here sets SuppressErrors and takes its window target from
 * the message's open mode through ToWindowOpenTarget. The class also opens entity list panels to
 * add, edit or focus records, and builds new entities with controller, identity, name and site
 * defaults. It reads or applies a layout by id.
 */
using WindowOpenTarget = App.Schematics.ActionType2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public partial class DockPanelFactory : ClientControlHandlerBase
	{
		/// <summary>
		/// Identifiers are grouped by Type and null IDs are dropped, so a type whose IDs are all
		/// null sends no query. Results from every type are appended to one list in group order.
		/// </summary>
		private List<DBObject> LoadGroupedObjects(List<TypedIdentifier> identifiers)
		{
			List<DBObject> list = new List<DBObject>();
			foreach (IGrouping<Type, TypedIdentifier> item in identifiers.GroupBy((TypedIdentifier t) => t.Type))
			{
				List<object> ids = (from t in item
					where t.ID != null
					select t.ID).ToList();
				if (ids.Any())
				{
					list.AddRange(ClientContext.ClientSession.DataServices.CreateQuery(item.Key).Where(Filter.AnyOf("ID", ids)).List().OfType<DBObject>());
				}
				// Only SchematicMap groups reach the second lookup below; every other type moves
				// on to the next group here.
				if (!typeof(SchematicMap).Equals(item.Key))
				{
					continue;
				}
				// Each ID is unboxed as long, so schematic identifiers must carry long values to
				// be matched against OldID.
				long[] schematicIds = item.Where((TypedIdentifier t) => t.ID != null).Select((TypedIdentifier t) => (long)t.ID).ToArray();
				if (schematicIds.Any())
				{
					// The OldID matches are added after the ID matches with no de-duplication, so
					// a map found by both lookups appears twice.
					list.AddRange(ClientContext.ClientSession.DataServices.Query<SchematicMap>().Where((SchematicMap s) => schematicIds.Contains(s.OldID)));
				}
			}
			return list;
		}

		private void OpenSchematicWindows(List<DBObject> objects, PuppetMasterMessage message)
		{
			ClearViewFindOptions findOptions = new ClearViewFindOptions(ToWindowOpenTarget(message.WindowOpenMode), true)
			{
				SuppressErrors = true
			};
			// The two flags are checked independently. A message with both set zooms the schematic
			// first and then shows CCTV footage for the same objects.
			if (message.ContextItemShowMode.HasFlag(ClientControlContextItemShowMode.Schematic))
			{
				ActionHelpers.ZoomToItemsOnSchematicsMap(objects, findOptions, message.SchematicPercentageOfScreen);
			}
			if (message.ContextItemShowMode.HasFlag(ClientControlContextItemShowMode.CCTV))
			{
				List<DBObject> items = objects;
				DateTimeOffset? playbackTime;
				// Live mode passes null. Any other mode passes the message's playback time, which
				// may itself be null.
				if (message.CCTVPlayMode != ClientControlCCTVPlayMode.Live)
				{
					DateTimeOffset? cCTVPlaybackTime = message.CCTVPlaybackTime;
					playbackTime = cCTVPlaybackTime;
				}
				else
				{
					playbackTime = null;
				}
				ActionHelpers.ShowAssociatedCctvFootage(items, playbackTime, findOptions);
			}
		}

		private void OpenInSingleWindow(List<DBObject> objects, PuppetMasterMessage message)
		{
			// Like the other handlers, the target comes from the message's open mode, and the
			// options go to UpdateSchematicFindMode.
			FindOptions findOptions = new FindOptions(ToWindowOpenTarget(message.WindowOpenMode))
			{
				SuppressErrors = true
			};
			UpdateSchematicFindMode(objects, findOptions);
		}

		private void ShowIntegratedDevices(List<DBObject> objects, PuppetMasterMessage message)
		{
			ClearViewFindOptions findOptions = new ClearViewFindOptions(ToWindowOpenTarget(message.WindowOpenMode), true)
			{
				SuppressErrors = true
			};
			// Only IntegratedDeviceEndpoint objects are wrapped and every other object is ignored.
			// The query is lazy and is enumerated only when ShowCctvFootagePanel reads it.
			IEnumerable<IntegratedDeviceWithAssociation> devices = from i in objects.OfType<IntegratedDeviceEndpoint>()
				select new IntegratedDeviceWithAssociation(i);
			DateTimeOffset? playbackTime;
			if (message.CCTVPlayMode != ClientControlCCTVPlayMode.Live)
			{
				DateTimeOffset? cCTVPlaybackTime = message.CCTVPlaybackTime;
				playbackTime = cCTVPlaybackTime;
			}
			else
			{
				playbackTime = null;
			}
			ActionHelpers.ShowCctvFootagePanel(devices, playbackTime, findOptions, null);
		}

		private void ShowCctvLayouts(List<DBObject> objects, PuppetMasterMessage message)
		{
			// Layouts with no devices are dropped. If none remain, the method returns before
			// building any options.
			List<CCTVLayout> list = objects.OfType<CCTVLayout>().Where((CCTVLayout l) => l.Devices.Count > 0).ToList();
			if (!list.Any())
			{
				return;
			}
			FindOptions findOptions = new FindOptions(ToWindowOpenTarget(message.WindowOpenMode))
			{
				SuppressErrors = true
			};
			// Popup opens every layout, each in its own call. Replace and Single show only the
			// first layout in list order.
			if (message.WindowOpenMode == ClientControlWindowOpenMode.Popup)
			{
				foreach (CCTVLayout layout in list)
				{
					DateTimeOffset? playbackTime;
					if (message.CCTVPlayMode != ClientControlCCTVPlayMode.Live)
					{
						DateTimeOffset? cCTVPlaybackTime = message.CCTVPlaybackTime;
						playbackTime = cCTVPlaybackTime;
					}
					else
					{
						playbackTime = null;
					}
					ActionHelpers.ShowCctvLayout(layout, playbackTime, findOptions);
				}
			}
			else
			{
				CCTVLayout firstLayout = list.First();
				DateTimeOffset? firstPlaybackTime;
				if (message.CCTVPlayMode != ClientControlCCTVPlayMode.Live)
				{
					DateTimeOffset? cCTVPlaybackTime2 = message.CCTVPlaybackTime;
					firstPlaybackTime = cCTVPlaybackTime2;
				}
				else
				{
					firstPlaybackTime = null;
				}
				ActionHelpers.ShowCctvLayout(firstLayout, firstPlaybackTime, findOptions);
			}
		}

		private void ShowChallengeDefinitions(List<DBObject> objects, PuppetMasterMessage message)
		{
			// No find options are built here, so the message's open mode has no effect on these
			// panels.
			foreach (ChallengeDefinition item in objects.OfType<ChallengeDefinition>())
			{
				OpenChallengeResponsePanel(item);
			}
		}

		private WindowOpenTarget ToWindowOpenTarget(ClientControlWindowOpenMode windowOpenMode)
		{
			// Replace and Popup map directly. Every other value, including an undefined one, falls
			// back to Single.
			return windowOpenMode switch
			{
				ClientControlWindowOpenMode.Replace => WindowOpenTarget.Replace, 
				ClientControlWindowOpenMode.Popup => WindowOpenTarget.Popup, 
				_ => WindowOpenTarget.Single, 
			};
		}

		public Form OpenEntityList(Type entityType, bool show = true)
		{
			// A null result or any panel that isn't an EntityListDockPanel makes the method return
			// null without adding anything.
			if (!(OpenEntityListPanel(entityType, !show, true) is EntityListDockPanel panel))
			{
				return null;
			}
			// When show is false the panel is opened and then hidden, so the new item's form is
			// still created and returned.
			if (!show)
			{
				panel.Panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			}
			return panel.AddNewItem(entityType);
		}

		public Form OpenEntityEditor(object entity, bool show = true)
		{
			// A null entity returns null before any panel is opened.
			if (entity == null)
			{
				return null;
			}
			if (!(OpenEntityListPanel(entity.GetType(), !show, true) is EntityListDockPanel panel))
			{
				return null;
			}
			if (!show)
			{
				panel.Panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			}
			return panel.EditAsNew(entity);
		}

		public void FocusEntity(Type entityType, object id)
		{
			if (!(OpenEntityListPanel(entityType, true, false) is EntityListDockPanel panel))
			{
				return;
			}
			// Nothing is focused when the panel lookup fails.
			panel.SetFocusedItem(entityType, id);
		}

		/// <summary>
		/// The steps run in a fixed order: controller ID, owning controller, identity, name, site,
		/// then the OnEntityCreated hook. One object can match several of the type checks below.
		/// </summary>
		public object CreateEntity(Type entityType, int controllerNumber = 0)
		{
			object obj = Activator.CreateInstance(entityType);
			ushort controllerId = 0;
			object entityId = null;
			if (obj is ControllerBase controller)
			{
				controller.ID = ControllerBase.SetControllerTypeInID(ClientContext.ClientSession.Services.DataServices.GetAvailableControllerID(controller.ControllerType), controller.ControllerType);
			}
			if (obj is IControllerEntity controllerEntity)
			{
				// A controllerNumber of 0 defers to the current controller. For example, 0 with a
				// current controller whose _ID is 3 binds controller 3 and sets controllerId to 3.
				HardwareInfo currentController = NavigationState.Instance.CurrentController;
				if (controllerNumber == 0 && currentController != null)
				{
					controllerNumber = (int)currentController._ID;
				}
				controllerEntity.Controller = ClientContext.ClientSession.DataServices.GetObjectById<ControllerBase>(controllerNumber);
				controllerId = (ushort)controllerNumber;
			}
			if (obj is Entity entityObject)
			{
				if (!(entityObject is GlobalEntity))
				{
					// For objects that are not controller entities, controllerId is still 0 here.
					// A null identity means no key is free, so the translated exception is thrown
					// with the controller number.
					object identity = ClientContext.ClientSession.DataServices.GetObjectByKey(controllerId, entityType);
					if (identity == null)
					{
						throw new Exception(TS.TranslateFS("Unable to create new {0} because the maximum number have already been created in Controller {1}", entityType.Name, controllerNumber));
					}
					ORMUtilities.SetEntityIdentity(obj, identity);
				}
				// entityId stays null for objects that are not Entity, and GetDefaultSite then
				// receives null.
				entityId = entityObject.ID;
				entityObject.Name = EntityManager.GetDefaultName(entityObject.ID);
			}
			if (obj is IPermissionableObject permissionableObject)
			{
				permissionableObject.Site = GetDefaultSite(entityType, entityId);
			}
			OnEntityCreated(obj);
			return obj;
		}

		/// <summary>
		/// Runs last, after all defaults are set. The base does nothing, so subclasses override it
		/// to post-process the new object.
		/// </summary>
		protected virtual void OnEntityCreated(object entity)
		{
		}

		protected virtual SiteKeyword GetDefaultSite(Type entityType, object id = null)
		{
			// The base ignores both arguments and always returns the focused site.
			return NavigationState.Instance.FocussedSite;
		}

		public Guid LayoutId
		{
			get
			{
				return layoutId;
			}
		}

		public Layout GetLayout()
		{
			// Guid.Empty means no layout is set, so nothing is queried.
			if (LayoutId == Guid.Empty)
			{
				return null;
			}
			return ClientContext.ClientSession.DataServices.GetObjectById<Layout>(LayoutId);
		}

		public void SetLayoutById(Guid id, bool activate)
		{
			// Unlike GetLayout, there is no Guid.Empty check here. The fetched layout goes
			// straight to ApplyLayout with the activate flag.
			Layout layout = ClientContext.ClientSession.DataServices.GetObjectById<Layout>(id);
			ApplyLayout(layout, activate);
		}
	}
}
