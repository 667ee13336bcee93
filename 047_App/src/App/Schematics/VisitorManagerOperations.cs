/*
 * Static helpers drive the client's visitor visit workflow: opening editors to create or edit
 * visits, removing visits, checking visitors in and out, assigning credentials, saving visits and
 * checking operator permissions. Every method works through the shared
 * ClientContext.ClientSession, which holds the data services, the visitor management services, the
 * current operator and the permission summary. CheckInVisitor first confirms the visit through
 * VisitExists and then, depending on the visit configuration's card setting, may hand off to
 * AssignCredentials. SaveVisit writes through the services and then swaps fresh server copies of
 * the related entities into the visit object it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
	class VisitorManagerOperations
	{
		/// <summary>
		/// Registry value name under which StoreHostMessageSender stores the contact host
		/// communication service ID, as a byte array, in the current user's hive.
		/// </summary>
		private const string SavedMessageSenderIdValueName = "SavedMessageSenderID";

		public VisitorManagerOperations()
		{
		}

		/// <summary>
		/// Opens an editor for a new visit under the given configuration; autoSave is passed to the
		/// editor's SetCheckInOnSave. Any exception, including a null visitorConfig failing at the
		/// ID lookup, is caught and shown in a translated error box instead of reaching the caller.
		/// </summary>
		public static void CreateNewVisit( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration visitorConfig , bool autoSave = false )
		{
			try
			{
				// A null result from CreateEntity ends the method quietly before the visitor
				// management service is called.
				IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit = ClientMetadataHolder.Instance.CreateEntity( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) , 0 ) as IXLAVO.Integriti.DbObjects.VisitorManagerVisit;
				if( visit == null )
				{
					return;
				}
				// The service builds the visit from the configuration's ID, and this object
				// replaces the one tested above before the editor is opened on it.
				visit = ClientContext.ClientSession.Services.VisitorManagementServices.CreateVisit( visitorConfig.ID );
				// If the editor is not an ItemEditorForm hosting a VisitorVisitEditor, the method
				// returns without further setup.
				ItemEditorForm editorForm = ( ClientMetadataHolder.Instance.OpenEntityEditor( visit , false ) as ItemEditorForm );
				if( editorForm == null )
				{
					return;
				}
				VisitorVisitEditor visitEditor = ( editorForm.EditControl as VisitorVisitEditor );
				if( visitEditor == null )
				{
					return;
				}
				// Navigation is hidden so the form works on this single visit, and focus moves to
				// the first bound control for immediate input.
				editorForm.HideNavigationItems();
				ItemEditorForm.FocusFirstBoundControl( visitEditor );
				visitEditor.SetCheckInOnSave( autoSave );
			}
			catch( System.Exception ex )
			{
				System.Windows.Forms.MessageBox.Show( IXLAVO.Util.TS.TranslateFS( "Could not create new Visit:\r\n{0}" , new object[]
				{
					ex.Message
				} ) , IXLAVO.Util.TS.Translate( "Error creating new Visit" ) , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Hand );
			}
		}

		/// <summary>
		/// A null visit is turned into an exception so it reaches the same catch and is shown to
		/// the user as "No Visit Selected".
		/// </summary>
		public static void EditVisit( IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit )
		{
			try
			{
				if( visit == null )
				{
					throw new System.Exception( "No Visit Selected" );
				}
				ItemEditorForm editorForm = ( ClientMetadataHolder.Instance.EditEntityItem( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) , visit , false ) as ItemEditorForm );
				if( editorForm == null )
				{
					return;
				}
				VisitorVisitEditor visitEditor = ( editorForm.EditControl as VisitorVisitEditor );
				if( visitEditor == null )
				{
					return;
				}
				editorForm.HideNavigationItems();
				// A visit that already has a check-out time opens read-only with its edit items
				// hidden, so a finished visit can be viewed but not changed here.
				if( visit.CheckOutTime.HasValue )
				{
					visitEditor.SetReadOnlyState();
					editorForm.HideEditItems();
				}
			}
			catch( System.Exception ex )
			{
				System.Windows.Forms.MessageBox.Show( IXLAVO.Util.TS.TranslateFS( "Could not edit Visit:\r\n{0}" , new object[]
				{
					ex.Message
				} ) , IXLAVO.Util.TS.Translate( "Error edit Visit" ) , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Hand );
			}
		}

		/// <summary>
		/// The service call has no try/catch, so a failed removal reaches the caller and the "Visit
		/// removed" box appears only after the call returns.
		/// </summary>
		public static void RemoveVisit( IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit )
		{
			ClientContext.ClientSession.Services.VisitorManagementServices.RemoveVisit( visit );
			DevExpress.XtraEditors.XtraMessageBox.Show( IXLAVO.Util.TS.Translate( "Visit removed from the system." ) , IXLAVO.Util.TS.Translate( "Visit Removed" ) , System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Asterisk );
		}

		/// <summary>
		/// Shows the credential picker for the visit's visitor; nothing happens unless the dialog
		/// returns OK.
		/// </summary>
		public static void AssignCredentials( IXLAVO.Integriti.DbObjects.VisitorManagerVisit currentVisit )
		{
			using( SelectCredentialAcquireForm credentialForm = new SelectCredentialAcquireForm( currentVisit.Visitor ) )
			{
				if( System.Windows.Forms.DialogResult.OK == credentialForm.ShowDialog() )
				{
					// A null SelectedCredentials is treated as an empty list, and null entries are
					// skipped.
					foreach( IXLAVO.Integriti.DbObjects.CredentialBase current in ( credentialForm.SelectedCredentials ?? new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.CredentialBase>() ) )
					{
						if( current != null )
						{
							// Each credential is assigned to the visitor and saved through the
							// data services before UpdateCard is called for it, so the service
							// sees the saved owner.
							current.User = currentVisit.Visitor;
							ClientContext.ClientSession.DataServices.SaveEntity( current );
							ClientContext.ClientSession.Services.VisitorManagementServices.UpdateCard( current );
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks the visitor in only when the server still has the visit and the server copy has
		/// no check-in time yet. The lookup reads a fresh copy by ID rather than trusting the
		/// passed object, so a second check-in on a stale object returns without calling the
		/// service.
		/// </summary>
		public static void CheckInVisitor( IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit )
		{
			if( !VisitExists( visit ) || ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>( visit.ID ).CheckInTime.HasValue )
			{
				return;
			}
			IXLAVO.Integriti.DbObjects.Operator currentOperator = ClientContext.ClientSession.CurrentOperator;
			// The check-in is recorded against the current operator's ID.
			ClientContext.ClientSession.Services.VisitorManagementServices.CheckIn( visit.ID , currentOperator.ID );
			// The card step follows the configuration's DisplayAcquireCard setting. For example,
			// with IfRequired, a visitor holding zero cards gets the credential picker, while one
			// holding any card leaves through the break with nothing more done. Always opens the
			// picker every time, and Never or any other value returns.
			switch( visit.AssociatedVisitConfiguration.DisplayAcquireCard )
			{
			default:
				return;
			case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.CardAcquireWindow.IfRequired:
				// Cards is read from the passed visit object, not from the server copy loaded in
				// the guard above.
				if( !System.Linq.Enumerable.Any<IXLAVO.Integriti.DbObjects.Card>( ( System.Collections.Generic.IEnumerable<IXLAVO.Integriti.DbObjects.Card> )visit.Visitor.Cards ) )
				{
					AssignCredentials( visit );
					return;
				}
				break;
			case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.CardAcquireWindow.Always:
				AssignCredentials( visit );
				return;
			case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.CardAcquireWindow.Never:
				return;
			}
		}

		/// <summary>
		/// Asks for Yes/No confirmation naming the visitor, and calls CheckOut with the current
		/// operator's ID only on Yes; No leaves the visit unchanged.
		/// </summary>
		public static void CheckOutVisitor( IXLAVO.Integriti.DbObjects.VisitorManagerVisit visit )
		{
			System.Windows.Forms.DialogResult dialogResult = DevExpress.XtraEditors.XtraMessageBox.Show( IXLAVO.Util.TS.Translate( "Do you wish to Check Out " + ( ( IXLAVO.Integriti.DbObjects.AbstractIntegritiObject )visit.Visitor ).Name + "?" ) , IXLAVO.Util.TS.Translate( "Check Out Visitor?" ) , System.Windows.Forms.MessageBoxButtons.YesNo , System.Windows.Forms.MessageBoxIcon.Asterisk );
			IXLAVO.Integriti.DbObjects.Operator currentOperator = ClientContext.ClientSession.CurrentOperator;
			if( dialogResult == System.Windows.Forms.DialogResult.Yes )
			{
				ClientContext.ClientSession.Services.VisitorManagementServices.CheckOut( visit.ID , currentOperator.ID );
			}
		}

		/// <summary>
		/// Delegates directly to EndVisitForm.ShowForm with the given configuration.
		/// </summary>
		public static void ShowConfigurationEditor( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration visitorConfig )
		{
			EndVisitForm.ShowForm( visitorConfig );
		}

		/// <summary>
		/// Writes the configuration's contact host communication service ID as bytes to the current
		/// user's registry under RegistryKeys.RegistryKeyPath, then opens the send messages form
		/// with the host user as the only recipient. The value is written before the form opens.
		/// </summary>
		public static void StoreHostMessageSender( IXLAVO.Integriti.DbObjects.VisitorManagerVisit currentVisit )
		{
			byte[] array = currentVisit.AssociatedVisitConfiguration.ContactHostCommunicationService.ID.ToByteArray();
			IXLAVO.Util.RegistryHelper.SetValue( Microsoft.Win32.Registry.CurrentUser , RegistryKeys.RegistryKeyPath , SavedMessageSenderIdValueName , array );
			SendMessagesForm.ShowSendMessages( new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.User>
			{
				currentVisit.HostUser
			} );
		}

		/// <summary>
		/// Reloads the visitor as a User by ID from the data services and passes it, as a one-item
		/// list, to ActionHelpers.AssignCardsToUsers.
		/// </summary>
		public static void NotifyVisitor( IXLAVO.Integriti.DbObjects.VisitorManagerVisit currentVisit )
		{
			IXLAVO.Integriti.DbObjects.User current = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.User>( currentVisit.Visitor.ID );
			ActionHelpers.AssignCardsToUsers( new System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.User>
			{
				current
			} );
		}

		/// <summary>
		/// Returns null when dbObj is not a VisitorManagerVisit or has no Visitor; otherwise it
		/// returns the same object it was given, updated, not the object the service returns. The
		/// configuration's CustomField is read by ID in both branches, so a visit whose
		/// configuration lacks one cannot be saved here.
		/// </summary>
		public static IXLAVO.Integriti.DbObjects.VisitorManagerVisit SaveVisit( object dbObj )
		{
			IXLAVO.Integriti.DbObjects.VisitorManagerVisit visitorManagerVisit = dbObj as IXLAVO.Integriti.DbObjects.VisitorManagerVisit;
			if( visitorManagerVisit != null && visitorManagerVisit.Visitor != null )
			{
				try
				{
					// New visits go through the service's SaveVisit. Existing ones have their
					// visitor and then the visit saved as entities before the service's EditVisit
					// runs.
					if( visitorManagerVisit.IsNew() )
					{
						// The custom field definition is reloaded by ID and set on the
						// configuration before the service is called, so the service receives the
						// server copy rather than the one held by the editor.
						IXLAVO.Integriti.DbObjects.CustomFieldDefinition customField = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>( visitorManagerVisit.AssociatedVisitConfiguration.CustomField.ID );
						visitorManagerVisit.AssociatedVisitConfiguration.CustomField = customField;
						IXLAVO.Integriti.DbObjects.VisitorManagerVisit savedVisit = ClientContext.ClientSession.Services.VisitorManagementServices.SaveVisit( visitorManagerVisit , visitorManagerVisit.Visitor );
						// The configuration is replaced first because the CustomField assignment
						// two lines down writes onto whichever configuration object is current at
						// that point.
						visitorManagerVisit.AssociatedVisitConfiguration = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration>( savedVisit.AssociatedVisitConfiguration.ID );
						visitorManagerVisit.Visitor = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.User>( savedVisit.Visitor.ID );
						visitorManagerVisit.AssociatedVisitConfiguration.CustomField = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>( savedVisit.AssociatedVisitConfiguration.CustomField.ID );
					}
					else
					{
						ClientContext.ClientSession.DataServices.SaveEntity( visitorManagerVisit.Visitor );
						ClientContext.ClientSession.DataServices.SaveEntity( visitorManagerVisit );
						IXLAVO.Integriti.DbObjects.VisitorManagerVisit updatedVisit = ClientContext.ClientSession.Services.VisitorManagementServices.EditVisit( visitorManagerVisit , visitorManagerVisit.Visitor );
						// Same refresh as the new-visit branch, keyed by the IDs on the visit
						// returned from EditVisit.
						visitorManagerVisit.AssociatedVisitConfiguration = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration>( updatedVisit.AssociatedVisitConfiguration.ID );
						visitorManagerVisit.Visitor = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.User>( updatedVisit.Visitor.ID );
						visitorManagerVisit.AssociatedVisitConfiguration.CustomField = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>( updatedVisit.AssociatedVisitConfiguration.CustomField.ID );
					}
					// Marks the visit and its refreshed visitor as unchanged, so the ORM treats
					// the values just written as the saved state.
					IXLAVO.ORM.ORMUtilities.AcceptEntityChanges<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>( visitorManagerVisit );
					IXLAVO.ORM.ORMUtilities.AcceptEntityChanges<IXLAVO.Integriti.DbObjects.User>( visitorManagerVisit.Visitor );
				}
				catch( IXLAVO.Integriti.DbObjects.CredentialClashException ex )
				{
					// Only a credential clash is logged, naming the visitor, before being
					// rethrown; other exceptions propagate without logging here.
					IXLAVO.Logging.Log.WriteException( IXLAVO.Logging.LogLevel.Error , ex , "Credential Clash saving Visit '{0}'" , new object[]
					{
						visitorManagerVisit.Visitor.ToString()
					} );
					throw;
				}
				return visitorManagerVisit;
			}
			return null;
		}

		/// <summary>
		/// True only when the operator has every listed right: View on configurations, View and
		/// Edit on visits, users, custom field definitions and cards. The &amp;&amp; chain stops at
		/// the first missing right.
		/// </summary>
		public static bool CanManageVisits()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).Edit;
		}

		/// <summary>
		/// The same rights as CanManageVisits except those on cards.
		/// </summary>
		public static bool CanEditVisits()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).Edit;
		}

		/// <summary>
		/// Requires Create rather than Edit on visits, View, Edit and Create on users, and View and
		/// Edit on custom field definitions.
		/// </summary>
		public static bool CanCreateVisits()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Create && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).Create && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).Edit;
		}

		/// <summary>
		/// Requires Delete on visits, but only View on users and custom field definitions.
		/// </summary>
		public static bool CanDeleteVisits()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Delete && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.User ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).View;
		}

		/// <summary>
		/// Adds card rights to the visit checks: View, Edit and Create on cards, plus View on card
		/// formats, card templates and control modules.
		/// </summary>
		public static bool CanUseCardManagement()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).Create && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CardFormat ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CardTemplate ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.ControlModule ) ).View;
		}

		/// <summary>
		/// Requires View and Edit on visits and View on communication services, the type that holds
		/// the host contact channel used by StoreHostMessageSender.
		/// </summary>
		public static bool CanManageContactHost()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).Edit && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CommunicationService ) ).View;
		}

		/// <summary>
		/// View-only checks across configurations, visits, cards, card formats and card templates;
		/// no Edit right is required.
		/// </summary>
		public static bool CanViewCardFormats()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagerVisit ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Card ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CardFormat ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CardTemplate ) ).View;
		}

		/// <summary>
		/// Checks no visit rights at all, only View on configurations, custom field definitions,
		/// control modules, doors, locations, areas and communication services.
		/// </summary>
		public static bool CanViewDoorsAndAreas()
		{
			return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CustomFieldDefinition ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.ControlModule ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Door ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Location ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.Area ) ).View && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( typeof( IXLAVO.Integriti.DbObjects.CommunicationService ) ).View;
		}

		/// <summary>
		/// Looks the visit up on the server by ID and returns true when a record comes back;
		/// currentVisit itself must not be null.
		/// </summary>
		public static bool VisitExists( IXLAVO.Integriti.DbObjects.VisitorManagerVisit currentVisit )
		{
			return ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>( currentVisit.ID ) != null;
		}
	}
}
