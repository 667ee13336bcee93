/*
 * Keeps the state of card records in step with credentials held by the HID mobile credential web
 * service, and creates, updates or removes remote users and credentials for them. Start runs one
 * full refresh in a background task and then arms a non-reentrant timer. Each timer tick asks for
 * credentials per part number and writes the mapped CredentialState only to cards whose credential
 * status changed. _partNumbers, _resources and _lastResourceUpdate are shared by both refresh
 * paths and by GetPoolDetails. AssignCard finds or creates the remote user by an external
 * reference built from the license blob, the slot and the pool id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Communication.CloudCredential.HIDMobileCredential;
using IXLAVO.Logging;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace Singletons
{
	public class HidMobileCredentialService : CloudCredentialClient
	{
		private readonly HIDMobileCredentialSettings _settings;
		private readonly HidMobileCredentialClient _webService;
		/// <summary>
		/// Created by Start and cleared by Stop; the refresh methods re-arm it only while it is not
		/// null.
		/// </summary>
		private NonReEntrantTimer _refreshCredentialsTimer;


		/// <summary>
		/// Part numbers from the last GetPoolDetails call; the timer loop reads them to know which
		/// pools to query.
		/// </summary>
		private List<HIDPartNumber> _partNumbers =
			new List<HIDPartNumber>();

		/// <summary>
		/// Time of the last credential fetch, passed to ListCredentials for every part number.
		/// </summary>
		private DateTimeOffset _lastResourceUpdate;
		/// <summary>
		/// Cache of remote credentials keyed by credential id text; a card is matched by looking up
		/// its CloudCredentialId here.
		/// </summary>
		private readonly Dictionary<string, CredentialResource> _resources = new Dictionary<string, CredentialResource>();

		public HidMobileCredentialService(CloudCredentialServiceSettings settings) : base(settings)
		{
			// The as cast gives null when the settings object is of another type.
			_settings = settings.Settings as HIDMobileCredentialSettings;
			_webService = new HidMobileCredentialClient(_settings);
		}

		public override void Sync()
		{
			_webService.EnsureAuthenticated();
		}

		public override void Start(DatabaseManager server)
		{
			serverConnection = server;
			// The due time is infinite, so the timer stays idle until the first refresh sets a
			// real due time. It is created before the task starts, so that refresh can find it.
			_refreshCredentialsTimer = new NonReEntrantTimer(RefreshCloudCredentialsTimerLoop, "HIDMobileCredentialRefresh", null, Timeout.Infinite);
			Task.Factory.StartNew(RefreshCloudCredentialsDetails, TaskCreationOptions.HideScheduler);
		}

		public override void Stop()
		{
			if (_refreshCredentialsTimer != null)
				_refreshCredentialsTimer.Dispose();
			_refreshCredentialsTimer = null;
		}




		#region Database & Resources
		/// <summary>
		/// Full refresh: reloads the pools, caches the remote credentials for every card that has
		/// an id, then updates card states. The stamp and timer re-arm come after the catch, so
		/// they run even when a step fails.
		/// </summary>
		private void RefreshCloudCredentialsDetails()
		{
			try
			{
				GetPoolDetails();
				using (var session = GetDatabaseSession(serverConnection))
				{
					#region Db Load
					var dbCards = session.CreateLinqQuery<Card>()
						.Where(card => card.CloudCredentialId != null && card.CloudCredentialId != "").ToList();

					// The query already drops null and empty ids; grouping sends one service call
					// per credential id together with the card numbers of all cards that share it.
					var dbCloudCredentials = dbCards
						.Where(card => !String.IsNullOrEmpty(card.CloudCredentialId))
						.GroupBy(card => card.CloudCredentialId)
						.ToList();

					foreach (var dbCloudCredential in dbCloudCredentials)
					{
						var credentials =
							_webService.ListFilteredCredentials(dbCloudCredential.Key,
								dbCloudCredential.Select(card => card.CardNumber).ToList());
						foreach (var credential in credentials)
						{
							// Adds or replaces, so a credential returned for several groups keeps
							// its latest copy.
							if (_resources.ContainsKey(credential.Id.ToString()))
								_resources[credential.Id.ToString()] = credential;
							else
								_resources.Add(credential.Id.ToString(), credential);
						}
					}

					#endregion

					UpdateCardCredentials(session, dbCards);
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Error, ex,
					"{0} - Updating Cloud Credentials Details Error", Settings.Name);
			}
			_lastResourceUpdate = DateTimeOffset.UtcNow;

			// PollFrequency is in seconds; for example, 30 gives a due time of 30000 ms.
			if (_refreshCredentialsTimer != null)
				_refreshCredentialsTimer.ChangeDueTime(_settings.PollFrequency * 1000);
		}

		private void RefreshCloudCredentialsTimerLoop(object state)
		{
			try
			{
				// If the pool fetch failed or returned nothing, the part numbers are fetched again
				// here on each tick until some are found.
				if ((_partNumbers == null) || (!_partNumbers.Any()))
					GetPoolDetails();

				using (var session = GetDatabaseSession(serverConnection))
				{

					var allCloudCredentialIds = GetAllCloudCredentialIds();
					// With no changed credentials there is no database work. The finally block
					// still re-arms the timer.
					if (!allCloudCredentialIds.Any()) return;

					// Loads only the cards whose credential id is among the changed ids.
					var dbCards = session.CreateLinqQuery<Card>()
						.Where(card => allCloudCredentialIds.Contains(card.CloudCredentialId)).ToList();

					UpdateCardCredentials(session, dbCards);
				}
				return;
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Error, ex,
					"{0} - Updating Cloud Credentials Details Error", Settings.Name);
			}
			finally
			{
				if (_refreshCredentialsTimer != null)
					_refreshCredentialsTimer.ChangeDueTime(_settings.PollFrequency * 1000);
			}
		}

		private List<string> GetAllCloudCredentialIds()
		{
			var credentialIds = new List<string>();

			foreach (var resource in GetAllResources())
			{
				CredentialResource existingResource;

				// A credential whose cached status equals the new one is skipped. New or changed
				// credentials are recorded and cached, so the next tick sees no change for them.
				if ((_resources.TryGetValue(Convert.ToString(resource.Id), out existingResource)) && (existingResource.Status == resource.Status)
                ) // Status not changed. Skip checking this card.
                    continue;

				credentialIds.Add(Convert.ToString(resource.Id));

				_resources[Convert.ToString(resource.Id)] = resource;
			}
			_lastResourceUpdate = DateTimeOffset.UtcNow;


			return credentialIds;
		}

		private List<CredentialResource> GetAllResources()
		{
			var credentials = new List<CredentialResource>();

			// Iterates a copy, so clearing and refilling _partNumbers during the service calls
			// does not disturb this loop.
			var partANumbers = _partNumbers.ToList();

			foreach (var partNumber in partANumbers)
			{
				var resourceCredentials = _webService.ListCredentials(partNumber.PartNumber, _lastResourceUpdate.UtcDateTime);

				// A null answer for one part number is skipped and the others are still collected.
				if (resourceCredentials != null)
					credentials.AddRange(resourceCredentials);
			}
			return credentials;
		}

		private void UpdateCardCredentials(ISession session,
			List<Card> dbCards)
		{
			foreach (var card in dbCards)
			{
				CredentialResource credential;
				// Cards with no cached credential keep their state.
				if (!_resources.TryGetValue(Convert.ToString(card.CloudCredentialId), out credential))
					continue;

				var newState = GetIssuedApplicationState(credential.Status);
				// Saves only when the mapped state differs from the stored one.
				if (card.State == newState) continue;

				card.State = newState;
				session.Save(card);
			}
		}

		private CredentialState GetIssuedApplicationState(HIDCredential.CredentialStatus status)
		{
			switch (status)
			{
				case HIDCredential.CredentialStatus.Issued:
					return CredentialState.ActiveIssued;
				case HIDCredential.CredentialStatus.Issue_Initiated:
					return CredentialState.ActiveIssueInitiated;
				case HIDCredential.CredentialStatus.Issuing:
					return CredentialState.ActiveIssuing;

				case HIDCredential.CredentialStatus.Issuing_Failure:
					return CredentialState.IssuingFailure;
				case HIDCredential.CredentialStatus.Revoked:
					return CredentialState.Revoked;
				case HIDCredential.CredentialStatus.Revoke_Initiated:
					return CredentialState.RevokeInitiated;
				case HIDCredential.CredentialStatus.Revoking:
					return CredentialState.Revoking;
				case HIDCredential.CredentialStatus.Revoking_Failure:
					return CredentialState.RevokingFailure;
				// Unbound and any status not listed here map to Unbound.
				case HIDCredential.CredentialStatus.Unbound:
				default:
					return CredentialState.Unbound;
			}
		}

		#endregion

		#region User Details		

		public override List<CloudCredentialPoolDetails> GetPoolDetails()
		{
			// The shared list is emptied first. If ListResources throws, it stays empty and the
			// timer loop calls this again on its next tick.
			_partNumbers.Clear();


			var allResources = _webService.ListResources();
			foreach (var allResource in allResources)
			{
				var partNumber = _webService.GetPartNumber(allResource.Id.ToString());
				if (partNumber != null)
					_partNumbers.Add(partNumber);
			}
			return _partNumbers.Select(part => new CloudCredentialPoolDetails(part.FriendlyName, part.Id, part.Description, part.AvailableQty, Settings.ID, part.PartNumber)).ToList();
		}

		public override CloudCredentialPoolDetails GetPoolDetailsById(string poolId)
		{
			var cloudCredentialProfile = _webService.FindPartNumber(poolId);
			if (cloudCredentialProfile == null) return null;

			return new CloudCredentialPoolDetails(cloudCredentialProfile.FriendlyName, cloudCredentialProfile.Id, cloudCredentialProfile.Description, cloudCredentialProfile.AvailableQty, Settings.ID, cloudCredentialProfile.PartNumber);
		}

		public override ExistingCredentialsContainer GetExistingCredentials(string credentialPoolId, int credentialSlotNumber,
			string cardNumber)
		{

			// No extension keys are requested here. An unknown user gives an empty container.
			var userDetails = _webService.FindUser(MakeExternalReference(credentialPoolId, credentialSlotNumber), credentialPoolId, new string[0]);

			if (userDetails == null) return new ExistingCredentialsContainer();

			var userDetailsFull = _webService.GetUserDetails(userDetails.Id.ToString());

			// Flattens the credentials from all containers and keeps those whose value equals
			// cardNumber; Equals also copes with null values.
			var userCards = userDetailsFull.CredentialContainers.Where(container => container.Credentials.Any()).SelectMany(container => container.Credentials.Where(credential => Equals(credential.Value, cardNumber)).Select(credential => new CloudCredentialCardDetails(credential.Id, credential.Name, credential.Value, GetIssuedApplicationState(credential.Status)))).ToList();
			// Only invitations still pending are reported.
			var userInvites = userDetailsFull.UserInvites.Where(invite => invite.Status == HIDUserInvitation.InvitationStatus.Pending).Select(invite => new CloudCredentialInvitationDetails(invite.Email, invite.InvitationCode, invite.Status.ToString())).ToList();

			var result = new ExistingCredentialsContainer();
			result.ExistingCredentials = userCards;
			result.PendingInvitations = userInvites;
			return result;
		}

		public override CloudCredentialAssignCardResponse AssignCard(CloudCredentialRequestDetails requestDetails)
		{
			if (!LicenseManager2.Instance.HasFeature(FeatureType.MobileCredentialIntegration))
				throw new Exception(Strings.LICENSE_AddAssignCloudCredentialNotEnabled);


			var externalReference = MakeExternalReference(requestDetails.PoolId, requestDetails.Partition);


			UserDetailsUpdateResponse updateResportResponse = null;
			var resource = _webService.FindUser(externalReference, requestDetails.PoolId, new string[]{
				HIDUserDetailsExtension.FULL_USER_FETCH_SUPPORT_KEY,
				HIDUserDetailsExtension.GET_EXISTING_HID_CARDS_SUPPORT_KEY,
				HIDUserDetailsExtension.GET_PROFILE_IMAGE_SUPPORT_KEY});

			if (resource != null)
			{
				var resourceUser = _webService.GetUserDetails(resource.Id.ToString());

				// The update is skipped only when extended fields exist, the requested address is
				// empty or already present, and the given name, family name and external id all
				// match. Null ExtendedFields always forces an update.
				var skipUserUpdate = resourceUser.ExtendedFields != null
					&& (String.IsNullOrEmpty(requestDetails.UserAddress) ||
						resourceUser.ExtendedFields.Contains(new HIDValue(requestDetails.UserAddress)))
					&& Equals(resourceUser.Name?.GivenName, requestDetails.UserGivenName)
					&& Equals(resourceUser.Name?.FamilyName, requestDetails.UserSurname)
					&& Equals(resourceUser.ExternalId, externalReference);

				if (!skipUserUpdate)
				{
					// A user whose details differ can be updated only when an address is supplied.
					if (String.IsNullOrEmpty(requestDetails.UserAddress))
						throw new Exception(Strings.CLOUD_CREDENTIAL_HID_USER_ALREADY_EXISTS);

					var updateDetails = GetUserActionDetails(requestDetails);
					_webService.UpdateUserDetailsById(resource.Id.ToString(), updateDetails);
				}

				// The credential action runs for an existing user whether or not the details were
				// updated.
				updateResportResponse = _webService.PerformUserAction(resource.Id.ToString(), GetUserActionType(requestDetails));
			}
			else
			{
				// A new user needs an address; otherwise the assignment fails.
				if(String.IsNullOrEmpty(requestDetails.UserAddress))
					throw new Exception(Strings.CLOUD_CREDENTIAL_HID_USER_DOES_NOT_EXIST);

				var newUser = GetUserActionDetails(requestDetails);
				// For a new user, the action goes with the details in a single call.
				newUser.UserAction = GetUserActionType(requestDetails);
				updateResportResponse = _webService.UpdateUserDetails(newUser);
			}

			// The response uses only the first credential and the first invitation. Missing ones
			// give null fields and the Unbound state.
			var result = updateResportResponse?.Credentials?.FirstOrDefault();
			var invitation = updateResportResponse?.UserInvites?.FirstOrDefault();
			return new CloudCredentialAssignCardResponse(result?.Id, result?.Name, invitation != null ? invitation.Email : null, invitation != null ? invitation.InvitationCode : null, result != null ? GetIssuedApplicationState(result.Status) : CredentialState.Unbound);
		}

		private UserDetailsBase GetUserActionDetails(CloudCredentialRequestDetails requestDetails)
		{
			var newUser = new UserDetailsBase();
			newUser.Schemas = _settings.Schemas;

			if (!String.IsNullOrEmpty(requestDetails.UserAddress))
			{
				var extFields = new List<HIDValue>();
				extFields.Add(new HIDValue(requestDetails.UserAddress));
				newUser.ExtendedFields = extFields;
			}
			newUser.Name = new HIDName(requestDetails.UserGivenName, requestDetails.UserSurname);
			newUser.ExternalId = MakeExternalReference(requestDetails.PoolId, requestDetails.Partition);

			return newUser;
		}

		private string MakeExternalReference(string credentialPoolId, int credentialSlotNumber)
		{
			var systemInfo = LicenseManager2.Instance.GetSystemInfoBlob();
			// XOR of the first and last entries of the blob, or 0 when it is empty.
			var xor = systemInfo.Any() ? systemInfo.First() ^ systemInfo.Last() : 0;

			// Two-digit minimum prefix, two-digit minimum slot, then the pool id as text; for
			// example, xor 5, slot 3 and pool "42" give "050342".
			return String.Format("{0:00}{1:00}{2:000000}", xor, credentialSlotNumber, credentialPoolId);
		}

		private UserAction GetUserActionType(CloudCredentialRequestDetails requestDetails)
		{
			var action = new UserAction();
			// Asks to create and update the credential without sending an invitation. A missing
			// email is sent as an empty string.
			action.CreateCredential(create: true);
			action.UpdateCredential(update: true);
			action.InviteUser(invite: false);
			action.UpdateLanguage(language: requestDetails.Language);
			action.UpdateEmail(email: !String.IsNullOrEmpty(requestDetails.EmailAddress) ? requestDetails.EmailAddress : "");
			return action;
		}

		public override void OnCredentialStateChanged(string email, string cloudCredentialId, CredentialState state)
		{
			// For ActiveIssueInitiated with an id, only the invitation is deleted. Without an id,
			// it falls through to the email-based delete like every other state.
			if (state == CredentialState.ActiveIssueInitiated)
			{
				if (!String.IsNullOrEmpty(cloudCredentialId))
				{
					_webService.DeleteUserInvitation(cloudCredentialId);
					return;
				}
			}

			if (!String.IsNullOrEmpty(email))
				_webService.DeleteCredentialByRef(email);
		}

		protected override bool RemoveCredential(string cloudCredentialId)
		{
			// Requests a user code and reports true only when invitations are enabled and an id is
			// given; otherwise it returns false and does nothing.
			if (_settings.SendHIDInvitations)
			{
				if (!String.IsNullOrEmpty(cloudCredentialId))
				{
					_webService.RequestUserCode(cloudCredentialId);
					return true;
				}
			}

			return false;
		}
		#endregion

	}
}
