/*
 * Wraps a Veldadex elevator service so that users can be synchronised to it. The constructor
 * stores the settings, the card format cache and the service, and takes the session key from the
 * service data. The synchronous methods block on async calls. The query methods send a request and
 * deserialize the raw response into DTOs. MapUserToPerson builds a Person DTO from a User, and
 * settings flags decide which optional fields it fills.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common.Messages;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex;
using System.Security.Permissions;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        /// <summary>
        /// Passed to the floor lookup when mapping a user's home floor.
        /// </summary>
        private VeldadexElevatorService elevatorService;
        /// <summary>
        /// Drives the mapping choices: tenant id, which custom fields hold phone and email, and
        /// whether those are synced.
        /// </summary>
        private IXLAVO.Integriti.Common.Communication.VeldadexElevatorIntegrationServiceSettings serviceSettings;
        private VeldadexCardFormatCache accessChecker;
        private CodeSnippetCardCodec cardCodec;

        /// <summary>
        /// The card format cache must not be null. Settings and service data are dereferenced
        /// without checks, so a null there throws NullReferenceException.
        /// </summary>
        public VeldadexElevatorClient(IXLAVO.Integriti.Common.Communication.VeldadexElevatorIntegrationServiceSettings settings, VeldadexCardFormatCache cardFormatCache, IXLAVO.Integriti.Common.Communication.VeldadexServiceData serviceData, VeldadexElevatorService service)
        {
            elevatorService = service;
            serviceSettings = settings;

            if (cardFormatCache == null)
                throw new ArgumentNullException("service");
            accessChecker = cardFormatCache;

            // A card codec is built only when the settings supply one, so cardCodec stays null
            // otherwise.
            if (settings.UserSync_CardCodec != null)
                cardCodec = new CodeSnippetCardCodec(settings.UserSync_CardCodec);

            // Assigning through the property raises CurrentIdChanged, but no handler can be
            // attached while the constructor is still running, so nothing is notified here.
            ClientId = serviceData.UserSyncSessionKey;

        }

        /// <summary>
        ///     The last API version supported by this service
        /// </summary>
        public static readonly Version ApiVersion = new Version(1, 0);

        /// <summary>
        /// Stays Guid.Empty until the constructor assigns the session key.
        /// </summary>
        private Guid currentIdValue = Guid.Empty;

        private Guid ClientId
        {
            get
            {
                return currentIdValue;
            }
            set
            {
                currentIdValue = value;
                // Every assignment notifies subscribers, even when the value is unchanged.
                OnCurrentIdChanged(value);
            }
        }

        private void OnCurrentIdChanged(Guid id)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = CurrentIdChanged;
            if (handler == null)
                return;

            handler(this, new SessionEventArgs() { SessionKey = id });
        }

        /// <summary>
        /// Carries the new session key in SessionKey.
        /// </summary>
        public event EventHandler<SessionEventArgs> CurrentIdChanged;

        /// <summary>
        /// Uses a short-lived HttpClient that is disposed as soon as initialisation finishes. Any
        /// failure surfaces as the original exception, because GetAwaiter().GetResult() does not
        /// wrap it in an AggregateException.
        /// </summary>
        public void TestConnection()
        {
            using (var http = CreateHttpClient()) InitialiseAsync(http).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocks the caller until the async enable or disable call completes.
        /// </summary>
        public void SetActive(bool enabled)
        {
            SetEnabledAsync(enabled).GetAwaiter().GetResult();
        }

        public async Task<List<AccesRightDomainService>> GetAccessRights(string filter = "")
        {
            var raw = await SendRequestAsync("");

            var result = Deserialize<List<AccesRightDomainService>>(raw);

            return result;
        }

        public async Task<List<HomeFloor>> GetHomeFloors()
        {
            var raw = await SendRequestAsync("");

            var result = Deserialize<List<HomeFloor>>(raw);

            return result;
        }

        public async Task<List<CallType>> GetCallTypes()
        {
            var raw = await SendRequestAsync();

            var result = Deserialize<List<CallType>>(raw);

            return result;
        }

        public async Task<List<PersonCategories>> GetPersonCategories()
        {
            var raw = await SendRequestAsync();

            var result = Deserialize<List<PersonCategories>>(raw);

            return result;
        }

        public async Task<List<MediaDefinition>> GetMediaDefinitions()
        {
            var raw = await SendRequestAsync();



            var result = Deserialize<List<MediaDefinition>>(raw);

            return result;
        }

        /// <summary>
        /// The request path is the id followed by "/full", so person 42 requests "42/full".
        /// </summary>
        public async Task<Person> GetPersonById(long personId)
        {
            var raw = await SendRequestAsync(personId + "/full");

            var result = Deserialize<Person>(raw);

            return result;
        }

        public async Task<Person> GetPersonByGuid(Guid personGuid)
        {
            return null;
        }

        public async Task<Person> GetPersonByNumber(int personNumber)
        {
            return null;
        }

        /// <summary>
        /// Copies the user's id and modified date into the base data. The GID is split into two
        /// free fields alongside the tenant id, and the elevator data goes under the access control
        /// data.
        /// </summary>
        private Person MapUserToPerson(User user)
        {
            var dto = new Person();

            var baseData = new PersonBaseData();

            baseData.id = user.ID;
            baseData.lastModifiedDate = user.ModifiedDate;

            dto.PersonBaseData = baseData;



            PersonTenantFreeFields personTenantFreeFields = new PersonTenantFreeFields();

            personTenantFreeFields.freeField1 = (user.GID.GetHighBits());
            personTenantFreeFields.freeField2 = (user.GID.GetLowBits());
            // The cast to int truncates the configured tenant id.
            personTenantFreeFields.tenantId = (int)serviceSettings.TenantId;

            dto.PersonTenantFreeFields = personTenantFreeFields;

            PersonAccessControlData PersonAccessControlData = new PersonAccessControlData();

            PersonAccessControlData.teleId = user.TeleId;

            PersonElevatorData personElevatorData = new PersonElevatorData();

            // The call precheck value comes from the user's secondary number as the settings
            // resolve it.
            personElevatorData.callPrecheck = VeldadexElevatorSettingsExtensions.GetUserSecondaryNumber(serviceSettings, user);


            personElevatorData.homeFloor = VeldadexElevatorSettingsExtensions.ResolveLiftFloorNumber(serviceSettings, user, elevatorService);

            PersonAccessControlData.PersonElevatorData = personElevatorData;

            dto.PersonAccessControlData = PersonAccessControlData;

            // The phone number is copied only when syncing is on, a custom field is named, and
            // that field holds a non-blank string. Otherwise PhoneNumber is left as the new object
            // has it.
            if (serviceSettings.UserSync_SyncPhoneNumber)
            {
                if (!string.IsNullOrWhiteSpace(serviceSettings.VeldadexCF_PhoneNumber))
                {
                    var upgrade = user.CustomFieldAccessor.GetValue(serviceSettings.VeldadexCF_PhoneNumber) as string;

                    // A non-string field value becomes null through the as cast, so it is skipped
                    // rather than throwing.
                    if (upgrade != null)
                    {
                        if (!string.IsNullOrWhiteSpace(upgrade))
                        {
                            dto.PersonBaseData.PhoneNumber = upgrade;
                        }
                    }
                }
            }

            // The same three conditions as for the phone number gate the email.
            if (serviceSettings.UserSync_SyncPersonEmail)
            {
                if (!string.IsNullOrWhiteSpace(serviceSettings.VeldadexCF_Email))
                {
                    var upgrade = user.CustomFieldAccessor.GetValue(serviceSettings.VeldadexCF_Email) as string;
                    if (upgrade != null)
                    {
                        if (!string.IsNullOrWhiteSpace(upgrade))
                        {
                            dto.PersonBaseData.EMail = upgrade;
                        }
                    }
                }
            }


            // A null result leaves the person without a category, and any value becomes the
            // CategoryId.
            var userGroupPublicId = VeldadexElevatorSettingsExtensions.GetUserCardNumber(serviceSettings, user);

            if (userGroupPublicId != null)
            {
                dto.Category = new PersonCategory()
                {
                    CategoryId = userGroupPublicId.Value
                };
            }
            else
            {
                dto.Category = null;
            }

            return dto;
        }

    }


}
