/*
 * Supplies the handlers and enable checks behind context-menu entries for alerts, guard tours,
 * maps, muster and lift views, cards, review databases and evidence items. Handlers take one
 * DBObject or a sequence of them and forward it to ActionHelpers, ClientMetadataHolder, session
 * services or forms, often after an "as" cast, which turns an object of the wrong type into null
 * before the call. Permission checks pass a selector over FeaturePermissions to the session's
 * IsFeaturePermitted. Each selector is created from Instance on first use and kept in its own
 * field, so later checks reuse the same delegate. The other checks read alert state, a card's
 * credentials or the software license directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.ORM;

namespace App.Schematics
{
	public partial class ActionMenuRegistry : RegistryBase
	{
		#region Nested types
		
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// The "??" with an assignment builds the delegate only while SendActionFilterFirst is
			/// null, and the stored delegate is reused after that. The dbObject argument is never
			/// read, so the result depends only on the session's permissions.
			/// </summary>
			internal bool HasSendActionPermission(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilterFirst ?? (SendActionFilterFirst = Instance.IsSendActionGranted));
			}
			
			internal bool IsSendActionGranted(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				// Reads only the SendAction flag, as the other four SendAction selectors below do,
				// so all five checks answer alike.
				return permissions.SendAction;
			}
			
			internal void RunFloorLiftRestore(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// A new restore action is built on each call with OnAssert set to
				// ActionPredicate.Always, and the whole item sequence goes to
				// ApplyFloorLiftActionToLists with it.
				IXLAVO.Integriti.DbObjects.FloorLiftRestoreAction restoreAction = new IXLAVO.Integriti.DbObjects.FloorLiftRestoreAction{OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Always};
				ActionHelpers.ApplyFloorLiftActionToLists(items,restoreAction);
			}
			
			/// <summary>
			/// Returns false without building an action when SendAction is not permitted. Otherwise
			/// it asks CanSupportControllerAction about a restore action set up exactly as in
			/// RunFloorLiftRestore, so the menu check and the run use matching actions.
			/// </summary>
			internal bool CanSupportFloorLiftRestore(IXLAVO.ORM.DBObject dbObject)
			{
				if(ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilterSecond ?? (SendActionFilterSecond = Instance.IsSendActionEnabled)))
				{
					IXLAVO.Integriti.DbObjects.FloorLiftRestoreAction restoreAction = new IXLAVO.Integriti.DbObjects.FloorLiftRestoreAction{OnAssert = IXLAVO.Integriti.DbObjects.ActionPredicate.Always};
					return IXLAVO.Integriti.Integration.Client.Util.CanSupportControllerAction(dbObject,restoreAction);
				}
				return false;
			}
			
			internal bool IsSendActionEnabled(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}
			
			internal void OpenLiftView(IXLAVO.ORM.DBObject dbObject)
			{
				// When dbObject is not a LiftView, the "as" cast passes null to
				// CreateLiftViewPanel.
				ClientMetadataHolder.Instance.CreateLiftViewPanel(dbObject as IXLAVO.Integriti.DbObjects.LiftView);
			}
			
			internal void OpenMusterView(IXLAVO.ORM.DBObject dbObject)
			{
				ClientMetadataHolder.Instance.CreateMusterViewPanel(dbObject as IXLAVO.Integriti.DbObjects.MusterView,new FindOptions(ActionType2.Primary));
			}
			
			/// <summary>
			/// This is the same call as OpenMusterView except that FindOptions carries
			/// ActionType2.Secondary instead of Primary.
			/// </summary>
			internal void OpenMusterViewInNewTab(IXLAVO.ORM.DBObject dbObject)
			{
				ClientMetadataHolder.Instance.CreateMusterViewPanel(dbObject as IXLAVO.Integriti.DbObjects.MusterView,new FindOptions(ActionType2.Secondary));
			}
			
			internal bool CanSendActionOnObject(IXLAVO.ORM.DBObject dbObject)
			{
				// This is the same permission test as HasSendActionPermission, but it caches its
				// selector in SendActionFilterThird. Each check keeps its own field, so one filled
				// field does not fill the others.
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilterThird ?? (SendActionFilterThird = Instance.IsSendActionPermitted));
			}
			
			internal bool IsSendActionPermitted(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}
			
			internal bool HasSendActionAccess(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilterFourth ?? (SendActionFilterFourth = Instance.IsSendActionAccessible));
			}
			
			internal bool IsSendActionAccessible(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}
			
			/// <summary>
			/// The whole sequence goes to UpdateSchematicFindMode unfiltered. The Primary or
			/// Secondary ActionType2 is the only difference from OpenMapsInNewTab.
			/// </summary>
			internal void OpenMaps(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ClientMetadataHolder.Instance.UpdateSchematicFindMode(items,new FindOptions(ActionType2.Primary));
			}
			
			internal void OpenMapsInNewTab(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ClientMetadataHolder.Instance.UpdateSchematicFindMode(items,new FindOptions(ActionType2.Secondary));
			}
			
			internal void OpenMapGroups(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// This sends the same call as OpenMaps. The two are kept as separate
				// handlers so each menu entry keeps its own delegate.
				ClientMetadataHolder.Instance.UpdateSchematicFindMode(items,new FindOptions(ActionType2.Primary));
			}
			
			internal void OpenMapGroupsInNewTab(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ClientMetadataHolder.Instance.UpdateSchematicFindMode(items,new FindOptions(ActionType2.Secondary));
			}
			
			internal void OpenFilter(IXLAVO.ORM.DBObject dbObject)
			{
				ClientMetadataHolder.Instance.CreateFilteredPanel(dbObject as IXLAVO.Integriti.DbObjects.DBObjectFilter);
			}
			
			internal void PrintCards(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// OfType drops every item that is not a Card, so a mixed selection prints only its
				// cards. A selection without cards still calls PrintCards, with an empty sequence.
				CardPhotoPreviewForm.PrintCards(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.Card>(items));
			}
			
			internal void SendExternalCredentials(IXLAVO.ORM.DBObject dbObject)
			{
				ActionHelpers.SendExternalCredentials(dbObject as IXLAVO.Integriti.DbObjects.Card);
			}
			
			/// <summary>
			/// Returns true only for a Card that has at least one external credential with
			/// CanSendCredential set. Any other object, or a card without such a credential, gives
			/// false. The selector is cached in CredentialSendFilter in the same way as the
			/// permission selectors.
			/// </summary>
			internal bool HasExternalCredentials(IXLAVO.ORM.DBObject dbObject)
			{
				if(dbObject is IXLAVO.Integriti.DbObjects.Card card)
				{
					return System.Linq.Enumerable.Any<IXLAVO.Integriti.DbObjects.ExternalCredentialData>(card.ExternalCredentials,CredentialSendFilter ?? (CredentialSendFilter = Instance.IsCredentialSendable));
				}
				return false;
			}
			
			internal bool IsCredentialSendable(IXLAVO.Integriti.DbObjects.ExternalCredentialData credential)
			{
				return credential.CanSendCredential;
			}
			
			/// <summary>
			/// A direct cast is used, so an object that is not an Alert throws InvalidCastException
			/// instead of returning false. Every state other than Closed counts as not closed.
			/// </summary>
			internal bool IsAlertNotClosed(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal void ShowAlertSummary(IXLAVO.ORM.DBObject dbObject)
			{
				AlertSummaryForm.ShowForAlert(dbObject as IXLAVO.Integriti.DbObjects.Alert.Alert);
			}
			
			internal void ShowAlertResponsePlan(IXLAVO.ORM.DBObject dbObject)
			{
				AlertResponseForm.ShowForAlert(dbObject as IXLAVO.Integriti.DbObjects.Alert.Alert);
			}
			
			/// <summary>
			/// Returns false before the license is read when the object is not an Alert, its
			/// AlertDefinition is null or its definition has no ResponsePlan. The "?." makes a
			/// missing definition count the same as a missing plan.
			/// </summary>
			internal bool HasResponsePlanLicense(IXLAVO.ORM.DBObject dbObject)
			{
				if(dbObject is IXLAVO.Integriti.DbObjects.Alert.Alert alert)
				{
					if(alert.AlertDefinition?.ResponsePlan != null)
					{
						return global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo,IXLAVO.Integriti.Common.Licensing.FeatureType.ResponsePlans);
					}
				}
				return false;
			}
			
			/// <summary>
			/// This is the same state test as IsAlertNotClosed. The claim, unclaim, force-finalize,
			/// mute and unmute checks each repeat it in a separate method, so each menu entry gets
			/// its own delegate.
			/// </summary>
			internal bool IsAlertNotClosedForClaim(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal bool IsAlertNotClosedForUnclaim(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal bool IsAlertNotClosedForForceFinalize(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal bool IsAlertNotClosedForMute(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal bool IsAlertNotClosedForUnmute(IXLAVO.ORM.DBObject alert)
			{
				return !(((IXLAVO.Integriti.DbObjects.Alert.Alert)alert).State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed);
			}
			
			internal void ShowAlertVideo(IXLAVO.ORM.DBObject dbObject)
			{
				// Footage is looked up around the alert's creation time. For a non-Alert the "?."
				// makes the time null, which matches the call in ShowVideoOfCurrentStep.
				ActionHelpers.ShowAssociatedCctvFootage(new System.Collections.Generic.List<IXLAVO.ORM.DBObject>{dbObject},(dbObject as IXLAVO.Integriti.DbObjects.Alert.Alert)?.DateTimeCreated,new FindOptions(ActionType2.Primary));
			}
			
			internal void ShowAlertsOnMap(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// Items are zoomed with Primary options and the fixed value 25, the same as
				// ShowGuardToursOnMap.
				ActionHelpers.ZoomToItemsOnSchematicsMap(items,new FindOptions(ActionType2.Primary),25);
			}
			
			/// <summary>
			/// Reads the Create flag from the type-level permissions for EvidenceItem. The dbObject
			/// argument is ignored, and CanCreateEvidenceItem at the end of the class performs the
			/// identical check.
			/// </summary>
			internal bool CanCreateEvidenceItemRights(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(IXLAVO.Integriti.DbObjects.EvidenceItem)).Create;
			}
			
			internal void SetGeneralVariableValues(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// Each call hands the items over together with a new GVarAction holding its
				// default settings.
				ActionHelpers.SetGeneralVariableValue(items,new IXLAVO.Integriti.DbObjects.GVarAction());
			}
			
			internal bool HasSendActionRights(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilterFifth ?? (SendActionFilterFifth = Instance.IsSendActionRightsGranted));
			}
			
			internal bool IsSendActionRightsGranted(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}
			
			internal void DisplayReport(IXLAVO.ORM.DBObject dbObject)
			{
				ReportForm.PrepareAndRunReport(dbObject as IXLAVO.Integriti.DbObjects.Reports.ReportDefinition);
			}
			
			internal void DisplayChallengeResponse(IXLAVO.ORM.DBObject dbObject)
			{
				ClientMetadataHolder.Instance.OpenChallengeResponsePanel(dbObject as IXLAVO.Integriti.DbObjects.ChallengeDefinition);
			}
			
			internal void ShowAssociatedGuardTours(IXLAVO.ORM.DBObject dbObject)
			{
				ClientMetadataHolder.Instance.ShowGuardTour(dbObject as IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition);
			}
			
			internal void StartGuardTour(IXLAVO.ORM.DBObject dbObject)
			{
				ActionHelpers.ExecuteGuardTour(dbObject as IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition);
			}
			
			internal void StopGuardTour(IXLAVO.ORM.DBObject dbObject)
			{
				// The direct cast requires a GuardTourInstance; any other object throws
				// InvalidCastException before the service is called. Only the instance ID goes to
				// StopTour, with the second argument fixed at true.
				ClientContext.ClientSession.Services.GuardTourServices.StopTour(((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance)dbObject).ID,true);
			}
			
			internal void ShowGuardTourSummary(IXLAVO.ORM.DBObject dbObject)
			{
				// The instance and its TourStepGroup are both passed, each read through the same
				// direct cast.
				GuardTourSummaryForm.ShowSummary((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance)dbObject,((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance)dbObject).TourStepGroup);
			}
			
			internal void SkipGuardTourStep(IXLAVO.ORM.DBObject dbObject)
			{
				// Only the instance ID is sent. The call carries no step identifier, so the
				// handler cannot choose which step comes next.
				ClientContext.ClientSession.Services.GuardTourServices.SkipToNextStep(((IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance)dbObject).ID);
			}
			
			internal void ShowVideoOfCurrentStep(IXLAVO.ORM.DBObject dbObject)
			{
				// A one-item list is built because ShowAssociatedCctvFootage takes a list. The
				// footage time is given as null, so no creation time narrows the lookup for a tour
				// step.
				ActionHelpers.ShowAssociatedCctvFootage(new System.Collections.Generic.List<IXLAVO.ORM.DBObject>{dbObject},default(System.DateTimeOffset?),new FindOptions(ActionType2.Primary));
			}
			
			internal void ShowGuardToursOnMap(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ActionHelpers.ZoomToItemsOnSchematicsMap(items,new FindOptions(ActionType2.Primary),25);
			}
			
			internal void EnableReviewDbs(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				// OfType keeps only ReviewDB items and drops every other object. The disable,
				// delete, quota and reprocess handlers filter the selection the same way before
				// calling their helpers.
				ActionHelpers.EnableReviewDatabases(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.ReviewDB>(items));
			}
			
			internal bool HasServerAdminRights(IXLAVO.ORM.DBObject dbObject)
			{
				// Review database entries are gated on CanAdministerServers. Five checks each
				// cache a selector in a separate ServerAdminFilter field, and all five selectors
				// read this same flag.
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ServerAdminFilterFirst ?? (ServerAdminFilterFirst = Instance.IsServerAdminGranted));
			}
			
			internal bool IsServerAdminGranted(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanAdministerServers;
			}
			
			internal void DisableReviewDbs(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ActionHelpers.DisableReviewDatabases(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.ReviewDB>(items));
			}
			
			internal bool HasServerAdminAccess(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ServerAdminFilterSecond ?? (ServerAdminFilterSecond = Instance.IsServerAdminAccessible));
			}
			
			internal bool IsServerAdminAccessible(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanAdministerServers;
			}
			
			internal void DeleteReviewDbs(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ActionHelpers.DeleteReviewDatabases(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.ReviewDB>(items));
			}
			
			internal bool HasServerAdminControl(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ServerAdminFilterThird ?? (ServerAdminFilterThird = Instance.IsServerAdminControllable));
			}
			
			internal bool IsServerAdminControllable(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanAdministerServers;
			}
			
			internal void SetReviewDbQuota(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ActionHelpers.SetReviewDbQuota(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.ReviewDB>(items));
			}
			
			internal bool HasServerAdminPrivilege(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ServerAdminFilterFourth ?? (ServerAdminFilterFourth = Instance.IsServerAdminPrivileged));
			}
			
			internal bool IsServerAdminPrivileged(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanAdministerServers;
			}
			
			internal void ReProcessReviewDbs(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items)
			{
				ActionHelpers.ReProcessReviewDatabases(System.Linq.Enumerable.OfType<IXLAVO.Integriti.DbObjects.ReviewDB>(items));
			}
			
			internal bool HasServerAdminAuthority(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ServerAdminFilterFifth ?? (ServerAdminFilterFifth = Instance.IsServerAdminAuthorized));
			}
			
			internal bool IsServerAdminAuthorized(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanAdministerServers;
			}
			
			internal void ViewEvidence(IXLAVO.ORM.DBObject dbObject)
			{
				// For any object that is not an EvidenceItem, the "as" cast hands null to
				// OpenEvidenceFile. ExtractEvidence does the same with SaveEvidenceAs.
				ActionHelpers.OpenEvidenceFile(dbObject as IXLAVO.Integriti.DbObjects.EvidenceItem);
			}
			
			internal void ExtractEvidence(IXLAVO.ORM.DBObject dbObject)
			{
				ActionHelpers.SaveEvidenceAs(dbObject as IXLAVO.Integriti.DbObjects.EvidenceItem);
			}
			
			/// <summary>
			/// Takes no object and returns true on every call, so an entry using it is never hidden
			/// or disabled by this check.
			/// </summary>
			internal bool AlwaysAllow()
			{
				return true;
			}
			
			internal bool CanCreateEvidenceItem(IXLAVO.ORM.DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(IXLAVO.Integriti.DbObjects.EvidenceItem)).Create;
			}
		}
		
		#endregion
	}
}
