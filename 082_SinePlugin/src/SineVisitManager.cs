/*
 * Turns incoming HTTP visit requests into user, card, permission and area changes in the access
 * control database, and keeps a map of live visits in persisted state. The constructor builds a
 * request listener on four endpoint paths under the configured base URL, plus a custom field
 * cache. Start checks the card template, starts the cache, subscribes OnRequestReceived and starts
 * the listener, so it must run before any request is handled. OnRequestReceived routes each
 * request by type: provision resolves or creates a visitor, creates a card and adds a SineVisit
 * entry, while activate, modify and deprovision find that entry by visit ID. Every change to the
 * visit map is followed by OnPersistStateData, and start-up outcomes are reported through
 * ConnectionStateUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using DelegateBinding;
using IXLAVO.Integration.Util;
using IXLAVO.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.ORM;
using String = System.String;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
    /// <summary>
    /// a class that handles the api interactions for the users and the cards (and any other that is needed for the sine plugin).
    /// </summary>
    public class SineVisitManager : IDisposable
    {
        #region -- Members -------------

        //we need an api connection to Integriti
        private IApi _api;
        //a handle to integriti to perform the actions needed.
        private IHostInterface _hostInterface;
        //the log.
        private LoggingOracle _logger;
        //the device info this is for.
        private DeviceInfo _device;
        //all of our database config.
        private SineSystemData _sineSystemData;
        /// <summary>
        /// Holds SineVisitMap, keyed by visit ID: provision adds an entry, modify replaces it and
        /// deprovision removes it. Every use casts the map to Dictionary&lt;Guid, SineVisit&gt;, so
        /// the object must really be that type or the cast throws.
        /// </summary>
        private SineStateData _sineStateData;

        /// <summary>
        /// Maps email custom field values to user IDs for FindUserWithEmail; built in the
        /// constructor, started in Start and stopped in Stop.
        /// </summary>
        private SineUserCustomFieldCache _sineUserCustomFieldCache;

        //listens to sine's requests.
        private SineRequestListener _sineRequestListener;
        
        /// <summary>
        /// IDs of users whose UserState was saved by UpdateUserState while this manager has
        /// existed. A later move of the same user builds its state object from this set instead of
        /// loading it, and entries are never removed.
        /// </summary>
        private HashSet<long> _stateCreatedThisSession = new HashSet<long>();

        #endregion

        /// <summary>
        /// Creates a new instance of a sine visit manager.
        /// </summary>
        /// <param name="api">the api object used.</param>
        /// <param name="hostInterface">the handle object used.</param>
        /// <param name="systemData">the system wide config object to add on to it.</param>
        /// <param name="stateData">the persisted state holding the visits.</param>
        /// <param name="deviceInfo">the current device being managed.</param>
        /// <param name="loggingOracle">the logger object used to output log outputs.</param>
        public SineVisitManager(IApi api, IHostInterface hostInterface, SineSystemData systemData, SineStateData stateData, DeviceInfo deviceInfo, LoggingOracle loggingOracle)
        {
            // The constructor only stores references and builds the helpers; nothing is started
            // until Start is called.
            _api = api;
            _hostInterface = hostInterface;
            _logger = loggingOracle;
            _device = deviceInfo;
            _sineSystemData = systemData;
            _sineStateData = stateData;

            // The cache is built here but only starts in Start, so email lookups are not expected
            // to work before then.
            _sineUserCustomFieldCache = new SineUserCustomFieldCache(api, deviceInfo, loggingOracle);


            // The listener serves the root, verify, provision and modify paths appended to the
            // configured base URL, and is given the device name and password as its credentials
            // together with the security type value as written.
            _sineRequestListener = new SineRequestListener(
                new[]
                {
                    _sineSystemData.DeviceData.SineURL + ApiPaths.ROOT_ENDPOINT,
                    _sineSystemData.DeviceData.SineURL + ApiPaths.VERIFY_ENDPOINT,
                    _sineSystemData.DeviceData.SineURL + ApiPaths.PROVISION_ENDPOINT,
                    _sineSystemData.DeviceData.SineURL + ApiPaths.MODIFY_ENDPOINT
                },
                (HttpListenerManager.SecurityTypes)10, systemData.DeviceData.Name, systemData.DeviceData.Password, loggingOracle);
        }

        #region -- public functions --------------
        
        /// <summary>
        /// a method that starts everything up.
        /// </summary>
        public void Start()
        {
            // Without a template no card can be sized or created, so the device reports Disabled
            // and the listener is never started or subscribed.
            if (_sineSystemData.DeviceData.SineCardTemplate == null)
            {
                _logger.WriteToLog(LogLevel.Warning, "Failed to start because the selected card template is null.");
                OnConnectionStateUpdate(DeviceState.Disabled, "Disabled until configuration performed.");
                return;
            }
            using (var session = _api.CreateSession())
            {
                //make sure the card template can hold more card numbers than the credentials managed.
                var template = session.GetObject<CardTemplate>(_sineSystemData.DeviceData.SineCardTemplate.ID);
                // Capacity of the template is 2 raised to its card number length; for example a
                // length of 16 gives 65536, so a MinimumCardNumber of 70000 fails the check below.
                long maxValue = (long) Math.Pow(2, template.Format.CardNumberLength);
                if (maxValue < _sineSystemData.DeviceData.MinimumCardNumber)  
                {
                    _logger.WriteToLog(LogLevel.Warning, $"Failed to start because the chosen template with length {template.Format.CardNumberLength} is too small for {_sineSystemData.DeviceData.MinimumCardNumber} credentials {maxValue} max. Please Increase the template size so that the template is bigger than the credentials managed.");
                    OnConnectionStateUpdate(DeviceState.Disabled, "Disabled until configuration performed.");
                    return;
                }
            }
            // The cache is started before the listener so that email lookups are ready when the
            // first request arrives.
            _sineUserCustomFieldCache.Start();

            //setup the request listener.
            _sineRequestListener.RequestReceived += OnRequestReceived;
            // If the listener cannot be started, Disabled is reported and the Online report below
            // is skipped.
            if (!_sineRequestListener.Start())
            {
                OnConnectionStateUpdate(DeviceState.Disabled, "Listener HTTPListener could not be started.");
                return;
            }
            // Online is reported only after the template check and the listener start have both
            // passed.
            _logger.LogPersistedConnectionStarted(_device);
            OnConnectionStateUpdate(DeviceState.Online, "Sine Listener started on " + _sineSystemData.DeviceData.SineURL);
        }

        /// <summary>
        /// a method that cleans up and shuts everything down.
        /// </summary>
        public void Stop()
        {
            //shutdown the listener.
            _sineRequestListener.Stop();
            // Dispose calls Stop again; removing a handler that is no longer subscribed from a C#
            // event does nothing.
            _sineRequestListener.RequestReceived -= OnRequestReceived;

            // The cache is stopped after the listener, so no request handler is left running
            // against a stopped cache.
            _sineUserCustomFieldCache.Stop();
        }

        /// <summary>
        /// Stops the manager and releases its listener.
        /// </summary>
        public void Dispose()
        {
            // Stop runs first so the listener has stopped and unsubscribed before it is disposed.
            Stop();
            _sineRequestListener.Dispose();
        }

        /// <summary>
        /// Raised by the listener for each parsed request. Each case casts with as to the request
        /// class matching its type; a type outside the switch gets no response from here. Any
        /// exception from a handler is logged and answered with a 400 and a generic message, so
        /// handlers can throw without leaving a request unanswered.
        /// </summary>
        public void OnRequestReceived(object sender, EventArgs<SineRequestBase> eventArgs)
        {
            //get the actual request out.
            SineRequestBase request = eventArgs.Data;
            try {
                switch (request.RequestType) {
                    case SineRequestType.Verify:
                        OnVerifyRequest(request as SineVerifyRequest);
                        break;
                    case SineRequestType.Provision:
                        OnProvisionRequest(request as SineProvisionVisitRequest);
                        break;
                    case SineRequestType.Activate:
                        ProcessActivateRequest(request as SineActivateVisitRequest);
                        break;
                    case SineRequestType.Deprovision:
                        ProcessDeprovisionRequest(request as SineDeprovisionVisitRequest);
                        break;
                    case SineRequestType.Modify:
                        ProcessModifyRequest(request as SineModifyVisitRequest);
                        break;
                }
            }
            catch (Exception ex) {
                // The log line names the device and the request type; the visit ID is not
                // included.
                _logger.WriteExceptionToLog("Exception during " + _device.Name + " visit request id: " + request.RequestType, ex);
                var unhandledRequest = new SineResponseError { Code = "error", Message = "The request could not be processed." };
                _sineRequestListener.SendSineResponse(request, unhandledRequest, HttpStatusCode.BadRequest);
            }
        }

        #endregion

        #region -- private / internal functions --------------


        /// <summary>
        /// Two checks run in order: the x-authorization-token header must equal the configured API
        /// key, then the external ID in the request must equal the configured one. Either failure
        /// logs a warning, answers 400 and stops. Only when both match is the code "verified" sent
        /// with 200.
        /// </summary>
        private void OnVerifyRequest(SineVerifyRequest request)
        {
            //check we got the correct service key.
            if (!request.RequestContainer.Request.Headers["x-authorization-token"].Equals(_sineSystemData.DeviceData.SineAPIKey))
            {
                _logger.WriteToLog(LogLevel.Warning, "Received a sine verify request on " + _device.Name + " but could not verify auth-token -> Service Key does not match.");
                var responseError = new SineResponseError { Code = "error", Message = "Could not verify auth-token -> Service Key does not match." };
                _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                return;
            }
            //now we respond to the request.
            if (!request.ExternalID.Equals(_sineSystemData.DeviceData.SineExternalID))
            {
                _logger.WriteToLog(LogLevel.Warning, "Received a sine verify request on " + _device.Name + " but could not verify device identity.");
                var responseError = new SineResponseError { Code = "error", Message = "Could not verify device identity." };
                _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                return;
            }
            var response = new SineResponse { Code = "verified" };
            _sineRequestListener.SendSineResponse(request, response, HttpStatusCode.OK);
            // Logs the local endpoint the request arrived on, after the response has been sent.
            _logger.WriteToLog(LogLevel.Info, "Responded to Verification request with a registration request for " + request.RequestContainer.Request.LocalEndPoint.ToString() + ".");
            
        }

        /// <summary>
        /// Checks the host email, then in one session resolves or creates the visitor, finds the
        /// host, applies permissions and custom fields, picks a card number, creates the card,
        /// optionally moves the visitor into an area, records the visit and persists state. The
        /// barcode in the 201 response is the new card number, which the activate, modify and
        /// deprovision requests later reach through the visit ID.
        /// </summary>
        private void OnProvisionRequest(SineProvisionVisitRequest request) {
            //put the request in a visit object.
            SineVisit visit = new SineVisit();
            // The visit is built from the request first but only enters the map at the end, after
            // the card and visitor have been saved.
            visit.ID = request.VisitID;
            visit.Visitor = request.Visitor;
            visit.Host = request.Host;
            visit.ValidFromUTC = request.ValidFromUTC;
            visit.ValidToUTC = request.ValidToUTC;
            visit.CheckoutURL = request.CheckoutUrl;

            // The host is found by email, so a blank host email cannot be matched and is rejected
            // before any session is opened.
            if (String.IsNullOrWhiteSpace(request.Host.Email)) {
                _logger.WriteToLog(LogLevel.Warning, "The " + _device.Name + " received a provision entry with a blank user email.");
                var responseError = new SineResponseError { Code = "error", Message = "Received a provision entry with a blank user email." };
                _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                return;
            }

            // String.Equals compares ordinally and is case-sensitive, so emails that differ only
            // in case pass this check; a null visitor email also passes.
            if (request.Host.Email.Equals(request.Visitor.Email)) {
                _logger.WriteToLog(LogLevel.Warning, "Received a provision entry where the visitor and the user have the same value " + request.Host.Email + ".");
                var responseError = new SineResponseError { Code = "error", Message = "The visitor and the user have the same value." };
                _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                return;
            }

            using (var session = _api.CreateSession()) {
                //find a user to use as the visitor.
                User visitor = null;
                // A blank visitor email skips the lookup, so a new user is created for that
                // visitor.
                if (!String.IsNullOrWhiteSpace(request.Visitor.Email)) {
                    visitor = FindUserWithEmail(request.Visitor.Email, session);
                }

                if (visitor == null) {
                    visitor = CreateUserFromSineUser(request.Visitor);
                } else {
                    // A reused visitor gets its names and mobile number overwritten from the
                    // request; its email custom field stays as found.
                    visitor.Name = request.Visitor.LastName;
                    visitor.FirstName = request.Visitor.FirstName;
                    visitor.CustomFieldAccessor.SetValue(_sineSystemData.DeviceData.MobileCustomFieldKeyname, request.Visitor.Mobile, FieldType.String);
                }
                // Visit times arrive as UTC and are converted to the local time of the machine
                // running this code before becoming the user's start and expiry.
                visitor.StartDateTime = visit.ValidFromUTC.ToLocalTime();
                visitor.ExpiryDateTime = visit.ValidToUTC.ToLocalTime();

                // session.Save has not been called for the visitor yet when this lookup fails and
                // the method returns.
                User visitorsUser = FindUserWithEmail(request.Host.Email, session);

                if (visitorsUser == null) {
                    _logger.WriteToLog(LogLevel.Warning,
                        "Received a provision entry and the User '" + request.Host.Email + "' could not be found by " + _device.Name + ".");
                    var responseError = new SineResponseError { Code = "error", Message = "The user could not be found." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                // Permissions are set first and the configured default properties afterwards, so a
                // property that names the same user field as the permission step wins.
                UpdateVisitorsUser(visitor, visitorsUser, session);
                UpdateVisitorCustomFields(visitor, visitorsUser, _sineSystemData.DeviceData.DefaultVisitorProperties);

                // GenerateCardNumber opens its own session and returns an empty string when the
                // sequential search finds no free number.
                string cardNumber = GenerateCardNumber();

                if (String.IsNullOrWhiteSpace(cardNumber)) {
                    _logger.WriteToLog(LogLevel.Warning,
                        string.Format("The {0} received a provision entry but could not find a free card number above {1} in the card template.", _device.Name, _sineSystemData.DeviceData.MinimumCardNumber));
                    var responseError = new SineResponseError { Code = "error", Message = "Could not generate a card number." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                if ((_sineSystemData.DeviceData.SineCardTemplate == null)) {
                    _logger.WriteToLog(LogLevel.Warning,
                        "The " + _device.Name + " received a provision entry and there is no card template configured please update the host to include one.");
                    var responseError = new SineResponseError { Code = "error", Message = "There is no card template configured please update the host to include one." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                //find the card template
                CardTemplate template = session.GetObject<CardTemplate>(_sineSystemData.DeviceData.SineCardTemplate.ID);
                //create the card.
                Card card = new Card();
                card.CardType = template;
                card.CardNumber = cardNumber;
                // New cards start Unused; an activate request later changes the state.
                card.State = CredentialState.Unused;
                card.ID = Guid.NewGuid();

                visitor.Cards.Add(card);
                // The same setting that disables the visitor on deprovision re-enables it here, so
                // a reused visitor disabled by an earlier visit becomes active again.
                if (_sineSystemData.DeviceData.CancelUserOnDeprovision)
                {
                    visitor.Disabled = false;
                }
             
                // The card is saved before the visitor that now lists it.
                session.Save(card);
                session.Save(visitor);

                // Only the two options that include provision move the visitor into the configured
                // area at this point.
                if ((_sineSystemData.DeviceData.VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnProvision) || (_sineSystemData.DeviceData.VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnProvisionAndDeprovision))
                {
                    UpdateUserState(visitor, _sineSystemData.DeviceData.VisitorAreaLocationOnProvision, session);
                }
                //respond to sine.
                SineProvisionedResponse provisionVisitResponse = new SineProvisionedResponse { Code = "provisioned" };
                provisionVisitResponse.Data = new SineProvisioningData();
                // The barcode returned is the plain decimal card number, as produced by
                // GenerateCardNumber.
                provisionVisitResponse.Data.Barcode = cardNumber;

                visit.AssignedCardID = card.ID;
                // The user IDs are stored so activate and deprovision can load both users directly
                // rather than searching by email again. visit.Visitor and visit.Host are the
                // request's own objects, so these assignments also change them.
                visit.Visitor.UserID = visitor.ID;
                visit.Host.UserID = visitorsUser.ID;

                ((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap).Add(visit.ID, visit);

                // State is persisted before the 201 response is sent. A second provision with an
                // existing visit ID makes the Add above throw, and OnRequestReceived answers it
                // with 400.
                OnPersistStateData();
                _logger.WriteToLog(LogLevel.Info, "Provisioned a visit for the user " + visit.Host.LastName + " " + visit.Host.FirstName + " (" + visitorsUser.Name + ") with the visitor " + visit.Visitor.LastName + " " + visit.Visitor.FirstName + " (" + visitor.Name + ").");
                _sineRequestListener.SendSineResponse(request, provisionVisitResponse, HttpStatusCode.Created);
            }
        }

        /// <summary>
        /// Finds the visit by ID, loads its card and visitor by the stored IDs, sets the card state
        /// and enables the visitor. An unknown visit, card or visitor answers 400; the code
        /// "activated" with 200 is sent only after the session block has finished.
        /// </summary>
        public void ProcessActivateRequest(SineActivateVisitRequest request) {
            SineVisit storedVisit;
            //find the stored visit.
            if (!((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap).TryGetValue(request.VisitID, out storedVisit)) {
                _logger.WriteToLog(LogLevel.Error, string.Format("Could not find visit for visitor {0} on device {1}", request.VisitID, _device.Name));
                var responseError = new SineResponseError { Code = "error", Message = "Could not find the visit." };
                _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                return;
            }
            //get the card object from integriti and activate the card.
            using (var session = _api.CreateSession()) {
                //find the card
                Card card = session.GetObject<Card>(storedVisit.AssignedCardID);

                if (card == null) {
                    _logger.WriteToLog(LogLevel.Error, string.Format("Received an activate request but could not find the card {0} of the visitor {1} {2} for the user {3} {4}.",
                        storedVisit.AssignedCardID, storedVisit.Visitor.LastName, storedVisit.Visitor.FirstName, storedVisit.Host.LastName, storedVisit.Host.FirstName));
                    var responseError = new SineResponseError { Code = "error", Message = "Could not find the card." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                User visitor = session.GetObject<User>(storedVisit.Visitor.UserID);

                if (visitor == null) {
                    _logger.WriteToLog(LogLevel.Error,
                        "Received an activate request but could not find the visitor " + storedVisit.Visitor.LastName + " " + storedVisit.Visitor.FirstName + " for the user " + storedVisit.Host.LastName + " " + storedVisit.Host.FirstName + ".");
                    var responseError = new SineResponseError { Code = "error", Message = "Could not find the visitor." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                // The card is saved with its new state before the visitor is enabled and saved.
                card.State = (CredentialState)1000;
                session.Save(card);
                visitor.Disabled = false;
                session.Save(visitor);
                _logger.WriteToLog(LogLevel.Info, "Received activate request. Activated the card of the user " + storedVisit.Host.LastName + " " + storedVisit.Host.FirstName + " for visitor " + storedVisit.Visitor.LastName + " " + storedVisit.Visitor.FirstName + ".");
            }
            var response = new SineResponse { Code = "activated" };
            _sineRequestListener.SendSineResponse(request, response, HttpStatusCode.OK);
        }

        /// <summary>
        /// An unknown visit ID still answers "deprovisioned" with 200, so a repeated deprovision
        /// makes no changes and reports success. For a known visit the card is kept as Lost or
        /// deleted, the visitor is changed according to the settings, and the entry is removed from
        /// the map and persisted.
        /// </summary>
        public void ProcessDeprovisionRequest(SineDeprovisionVisitRequest request) {
            SineVisit storedVisit;
            //find the stored visit.
            if (((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap).TryGetValue(request.VisitID, out storedVisit)) {
                using (var session = _api.CreateSession()) {
                    //fix the card state.
                    Card card = session.GetObject<Card>(storedVisit.AssignedCardID);
                    if (card != null) {
                        //if we need to keep the card.
                        if (!_sineSystemData.DeviceData.DeleteCardOnDeprovision) {
                            card.State = CredentialState.Lost;
                            session.Save(card);
                        } else {
                            session.Delete(card);
                        }
                    }
                    //check for the visitor and clear content.
                    User visitor = session.GetObject<User>(storedVisit.Visitor.UserID);
                    // The host may be null here; UpdateVisitorCustomFields logs a warning in that
                    // case instead of stopping.
                    User visitorsUser = session.GetObject<User>(storedVisit.Host.UserID);
                    // Tracks whether any of the settings below changed the visitor, so the visitor
                    // is saved once, and only when needed.
                    bool userNeedsSaving = false;
                    if (visitor != null) {
                        if (_sineSystemData.DeviceData.CancelUserOnDeprovision) {
                            visitor.Disabled = true;
                            userNeedsSaving = true;
                        }
                        if (_sineSystemData.DeviceData.DeprovisionVisitorProperties.Any()) {
                            UpdateVisitorCustomFields(visitor, visitorsUser, _sineSystemData.DeviceData.DeprovisionVisitorProperties);
                            userNeedsSaving = true;
                        }
                        if (_sineSystemData.DeviceData.ClearPermissionsOnDeprovision) {
                            // Clears both the primary group and the supplementary permissions by
                            // assigning a new empty list.
                            visitor.PrimaryPermissionGroup = null;
                            visitor.Permissions = new List<UserPermission>();
                            userNeedsSaving = true;
                        }
                        if ((_sineSystemData.DeviceData.VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnDeprovision) || (_sineSystemData.DeviceData.VisitorAreaLocationOption == SineVisitorAreaLocationOptions.OnProvisionAndDeprovision)) {
                            // UpdateUserState saves the user state itself, so this step does not
                            // set userNeedsSaving.
                            UpdateUserState(visitor, _sineSystemData.DeviceData.VisitorAreaLocationOnDeprovision, session);
                        }
                        //if we found one make sure its saved.
                        if (userNeedsSaving) {
                            session.Save(visitor);
                        }
                        
                    }
                }
                //because its deprovision we need to remove it from our cache.
                ((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap).Remove(storedVisit.ID);
                // The entry is removed and state persisted even when the card or the visitor could
                // no longer be found.
                OnPersistStateData();
                _logger.WriteToLog(LogLevel.Info, "Received deprovision request and ended the visit of the user " + storedVisit.Host.LastName + " " + storedVisit.Host.FirstName + " for visitor " + storedVisit.Visitor.LastName + " " + storedVisit.Visitor.FirstName + ".");
            }
            var response = new SineResponse { Code = "deprovisioned" };
            _sineRequestListener.SendSineResponse(request, response, HttpStatusCode.OK);
        }

        /// <summary>
        /// Moves the card expiry when the visit end changed, resolves or creates the visitor by
        /// email, moves the card to that visitor when the visitor email changed, finds the host,
        /// resets the visitor's permissions from the host and saves the visitor. The stored visit
        /// then takes the new visitor, host and times, is written back to the map and state is
        /// persisted before "modified" is sent with 200.
        /// </summary>
        public void ProcessModifyRequest(SineModifyVisitRequest request) {
            SineVisit storedVisit;
            ((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap).TryGetValue(request.VisitID, out storedVisit);

            using (var session = _api.CreateSession()) {
                #region if the visit end changed.

                //move the card expiry along with the end of the visit.
                if (request.ValidToUTC != storedVisit.ValidToUTC) {
                    var card = session.GetObject<Card>(storedVisit.AssignedCardID);
                    card.ExpiryDateTime = request.ValidToUTC;
                    // This save goes through _api rather than the open session, so it happens
                    // before the host lookup below; a missing host later does not undo it.
                    _api.Save(card);
                }
                #endregion

                #region Update the visitor and the permissions that were possibly updated in the new sine message.

                // Computed before the lookup; != on strings is ordinal and case-sensitive, so a
                // change only in letter case also counts as a new visitor.
                bool visitorChanged = request.Visitor.Email != storedVisit.Visitor.Email;

                //find the visitors account, or create a new one if it can not be found.
                User visitor = FindUserWithEmail(request.Visitor.Email, session);
                if (visitor == null) {
                    visitor = CreateUserFromSineUser(request.Visitor);
                }
                else {
                    // Unlike provision, the mobile number is not updated for a visitor that
                    // already exists.
                    visitor.Name = request.Visitor.LastName;
                    visitor.FirstName = request.Visitor.FirstName;
                }

                //if the visitor has changed the card moves to the new visitor.
                if (visitorChanged) {
                    // The card is reassigned to the user resolved above, which may be a newly
                    // created one.
                    session.GetObject<Card>(storedVisit.AssignedCardID).User = visitor;
                }

                User visitorsUser = FindUserWithEmail(request.Host.Email, session);
                // A missing host answers 400 without updating the stored visit or persisting
                // state.
                if (visitorsUser == null) {
                    var responseError = new SineResponseError { Code = "error", Message = "The user could not be found." };
                    _sineRequestListener.SendSineResponse(request, responseError, HttpStatusCode.BadRequest);
                    return;
                }

                // Default visitor properties are not reapplied on modify; only permissions are
                // rebuilt from the host.
                UpdateVisitorsUser(visitor, visitorsUser, session);
                _api.Save(visitor);
                #endregion

                //update the cache.
                storedVisit.Visitor = request.Visitor;
                storedVisit.Host = request.Host;
                storedVisit.ValidFromUTC = request.ValidFromUTC;
                storedVisit.ValidToUTC = request.ValidToUTC;
            }

            ((Dictionary<Guid, SineVisit>)_sineStateData.SineVisitMap)[request.VisitID] = storedVisit;

            OnPersistStateData();

            var response = new SineResponse { Code = "modified" };
            _sineRequestListener.SendSineResponse(request, response, HttpStatusCode.OK);
        }

        /// <summary>
        /// a method to move the visitor into the given area (or a default area when none is configured).
        /// </summary>
        /// <param name="visitor">the visitor to move.</param>
        /// <param name="area">the area to move the visitor into.</param>
        /// <param name="session">the api session to wrap.</param>
        private void UpdateUserState(User visitor, SerializedEntityRef<Entity> area, IApiSession session)
        {
            // A configured area is loaded by ID; without one, a new Area named "Outside" is built
            // here and never saved on its own.
            Entity areaOrDefault;
            if (area != null)
            {
                areaOrDefault = session.GetObject<Entity>(area.ID);
            }
            else
            {
                areaOrDefault = new Area() { Name = "Outside" };
            }

            UserState userState;
            // A user whose state this manager already saved gets a new state object marked as
            // existing, without being loaded from the session.
            if (_stateCreatedThisSession.Contains(visitor.ID))
            {
                userState = new UserState(visitor.ID);
                userState.MarkAsExisting();
            }
            else
            {
                // Otherwise the stored state is loaded: a missing one is created new, while a
                // found one is marked as existing before its area is replaced.
                userState = session.GetObject<UserState>(visitor.ID);
                if (userState == null)
                {
                    userState = new UserState(visitor.ID);
                }
                else
                {
                    userState.MarkAsExisting();
                }
            }
            userState.AreaOrLocation = areaOrDefault;
            session.Save(userState);
            
            // Added after the save; a HashSet ignores a second add of the same ID.
            _stateCreatedThisSession.Add(visitor.ID);
        }

        /// <summary>
        /// a method to copy, set or clear the configured properties of the visitor.
        /// </summary>
        /// <param name="visitor">the visitor to update.</param>
        /// <param name="visitorsUser">the host of the visitor, may be null.</param>
        /// <param name="properties">the properties to update.</param>
        private void UpdateVisitorCustomFields(User visitor, User visitorsUser, List<SineVisitorProperty> properties)
        {
            // Property descriptors are looked up by name on the User type, so each configured
            // PropertyName must match a User property.
            DBObjectTypeInfo userTypeInfo = DBObjectTypeInfo.Get(typeof(User).Name);
            if (visitorsUser == null)
            {
                // The missing-host warning is written once for the whole list instead of once for
                // each property.
                if (properties.Any(property => property.ValueSource == SineVisitorInfoSource.FromHost))
                {
                    _logger.WriteToLog(LogLevel.Warning, "No host was found for the visitor " + visitor.Name + ", the properties taken from the host can not be copied.");
                }
            }
            foreach (SineVisitorProperty property in properties)
            {
                // Each property has its own try block, so a failure on one is logged and the rest
                // are still applied.
                try
                {
                    object value = null;
                    DBObjectPropertyDescriptor descriptor = userTypeInfo.GetPropertyDescriptor(property.PropertyName);
                    if (descriptor == null)
                    {
                        _logger.WriteToLog(LogLevel.Warning, "Could not find the user property " + property.PropertyName + ", it will be skipped.");
                        // Unknown property names are skipped and leave the visitor unchanged.
                        continue;
                    }
                    // With a null host, a FromHost property matches none of these branches, so
                    // null is written to the visitor's property.
                    if (property.ValueSource == SineVisitorInfoSource.FromHost && visitorsUser != null)
                    {
                        value = ((PropertyDescriptor)descriptor).GetValue(visitorsUser);
                    }
                    else if (property.ValueSource == SineVisitorInfoSource.SpecifiedValue)
                    {
                        // The configured text is converted to the property's own type, so "5" for
                        // an int property becomes 5.
                        value = Misc.ConvertFromString(property.SpecifiedValue, ((PropertyDescriptor)descriptor).PropertyType);
                    }
                    else if (property.ValueSource == SineVisitorInfoSource.ClearValue)
                    {
                        // For value types this gives the default value, such as 0 or false; for a
                        // type without a public parameterless constructor it throws, and the catch
                        // below logs it.
                        value = Activator.CreateInstance(((PropertyDescriptor)descriptor).PropertyType);
                    }
                    ((PropertyDescriptor)descriptor).SetValue(visitor, value);
                }
                catch (Exception ex)
                {
                    _logger.WriteExceptionToLog("Failed to update the property " + property.PropertyName + " from " + EnumDescriptionTypeConverter.GetEnumDescription(property.ValueSource) + " on the visitor " + visitor.Name + ".", ex);
                }
            }
        }

        /// <summary>
        /// a method to find a user with the given email
        /// </summary>
        /// <param name="email">the email to search users for.</param>
        /// <param name="session">the api session to wrap.</param>
        /// <returns>null or the user found.</returns>
        public User FindUserWithEmail(string email, IApiSession session) {
            // The cache maps the configured email custom field to a user ID, so no database query
            // runs when there is no match. Null is returned when the cache has no match or the
            // session finds no user with that ID.
            User foundUser = null;
            long? match = _sineUserCustomFieldCache.FindMatchingCustomFieldValue(_sineSystemData.DeviceData.EmailCustomFieldKeyname, email);
            if (match.HasValue) {
                foundUser = session.GetObject<User>(match);
            }
            return foundUser;
        }

        /// <summary>
        /// a method to generate a new user
        /// </summary>
        /// <param name="sineUser">a sine user to use to build the object.</param>
        /// <returns>a newly created user.</returns>
        public User CreateUserFromSineUser(SineUser sineUser) {
            // The user is only built here, with names and email and mobile custom fields; the
            // caller saves it.
            User newUser = new User();
            newUser.Name = sineUser.LastName;
            newUser.FirstName = sineUser.FirstName;
            CustomValueAccessor fields = newUser.CustomFieldAccessor;
            fields.SetValue(_sineSystemData.DeviceData.EmailCustomFieldKeyname, sineUser.Email, FieldType.String);
            fields.SetValue(_sineSystemData.DeviceData.MobileCustomFieldKeyname, sineUser.Mobile, FieldType.String);
            return newUser;
        }

        /// <summary>
        /// a method to apply common fields from the provision / modify requests.
        /// </summary>
        /// <param name="visitorsUser"></param>
        /// <param name="usersUser"></param>
        /// <param name="session"></param>
        private void UpdateVisitorsUser(User visitorsUser, User usersUser, IApiSession session) {
            //start with a clean default.
            visitorsUser.Permissions.Clear();
            //we want a clean template. by default we create one without any permission group set.
            PermissionGroup selectedGroup = null;
            // SpecifiedValue with no configured group matches none of the branches and leaves the
            // primary group null.
            if (_sineSystemData.DeviceData.VisitorPrimaryPermissionGroupSource == SineVisitorPrimaryPermissionGroupSource.SpecifiedValue && _sineSystemData.DeviceData.VisitorPrimaryPermissionGroup != null) {
                selectedGroup = session.GetObject<PermissionGroup>(_sineSystemData.DeviceData.VisitorPrimaryPermissionGroup.ID);
            }
            else if (_sineSystemData.DeviceData.VisitorPrimaryPermissionGroupSource == SineVisitorPrimaryPermissionGroupSource.PGNameCustomField) {
                // A null result from the custom field lookup keeps the group null instead of
                // failing the request.
                PermissionGroup guestOrHost = GetPrimaryPermissionGroupFromCustomField(usersUser, session);
                if (guestOrHost != null) {
                    selectedGroup = guestOrHost;
                }
            }
            else if (_sineSystemData.DeviceData.VisitorPrimaryPermissionGroupSource == SineVisitorPrimaryPermissionGroupSource.FromHost) {
                selectedGroup = usersUser.PrimaryPermissionGroup;
            }
            // The group is always assigned, so a visitor that is reused loses its previous primary
            // group whenever no source applies.
            visitorsUser.PrimaryPermissionGroup = selectedGroup;

            // Each host permission is cloned before being added, so later edits to the visitor's
            // permissions do not change the host's objects; a clone that is not a UserPermission
            // is skipped.
            if (_sineSystemData.DeviceData.VisitorSupplementaryPermissions == SineVisitorPermissionsSource.FromHost) {
                foreach (UserPermission userPermission in usersUser.Permissions) {
                    if (userPermission.Clone() is UserPermission copiedUserPermission) {
                        visitorsUser.Permissions.Add(copiedUserPermission);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the host's permission group name from its custom field, maps the name to an ID
        /// through PermissionGroupNameIDMap, then loads the group. A blank name or the "none" value
        /// returns null without a warning; an unknown name or a group ID that no longer loads logs
        /// a warning and returns null.
        /// </summary>
        private PermissionGroup GetPrimaryPermissionGroupFromCustomField(User user, IApiSession session) {
            //find the users custom field data.
            string permissionGroupName = (string) user.CustomFieldAccessor.GetValue(SineUserCustomFieldCache.SINE_HOST_PERMISSION_GROUP_KEYNAME) ?? "";
            if ((string.IsNullOrWhiteSpace(permissionGroupName)) || (permissionGroupName == SineUserCustomFieldCache.SINE_PERMISSION_GROUP_NAME_NONE)) {
                return null;
            }
            if (!((Dictionary<string, object>)_sineSystemData.PermissionGroupNameIDMap).TryGetValue(permissionGroupName, out object permissionGroupId)) {
                _logger.WriteToLog(LogLevel.Warning, "The permission group (" + permissionGroupName + ") of the user '" + user.Name + "' can not be found. Either this visit will not have a permission, or please update the value to be the correct name or '" + SineUserCustomFieldCache.SINE_PERMISSION_GROUP_NAME_NONE + "'.");
                return null;
            }
            //find the permission group
            PermissionGroup guestOrHost = session.GetObject<PermissionGroup>(permissionGroupId);
            if (guestOrHost == null) {
                _logger.WriteToLog(LogLevel.Warning, "The permission group (" + permissionGroupName + ") of the user '" + user.Name + "' no longer exists. Either this visit will not have a permission, or please update the value to be the correct name or '" + SineUserCustomFieldCache.SINE_PERMISSION_GROUP_NAME_NONE + "'.");
            }
            return guestOrHost;
        }

        /// <summary>
        /// a method to generate a card number
        /// </summary>
        /// <returns>a free card number, or an empty string when none is left.</returns>
        public string GenerateCardNumber() {
            // Uses its own session, separate from the caller's, to read the template, its format
            // and every card number already on that template.
            using (var session = _api.CreateSession()) {

                #region determine the cards already used in integriti

                //we need the card template.
                CardTemplate cardTemplate = session.GetObject<CardTemplate>(_sineSystemData.DeviceData.SineCardTemplate.ID);

                //and we need the card format to find the length.
                CardFormat cardFormat = session.GetObject<CardFormat>(cardTemplate.Format.ID);

                //look at all the existing used card numbers.
                List<string> cardNumbersAlreadyUsed = session.Query<Card>().Where(w => w.CardType.ID == cardTemplate.ID).Select(card => card.CardNumber).ToList();

                #endregion

                #region generate a card number.

                // Same capacity as in Start, 2 raised to the card number length; valid numbers run
                // from MinimumCardNumber up to maxValue minus 1.
                var maxValue = (long)Math.Pow(2, cardFormat.CardNumberLength);

                // Sequential mode returns the lowest unused number from the minimum upward; with a
                // minimum of 1000 and "1000" and "1001" taken, it returns "1002". Numbers are
                // compared as decimal strings, so a stored "01002" does not count as taken. An
                // empty string means every number is in use.
                if (!_sineSystemData.DeviceData.RandomlyGenerateCardNumber) {
                    for (long i = _sineSystemData.DeviceData.MinimumCardNumber; i < maxValue; i++) {
                        if (!cardNumbersAlreadyUsed.Contains(i.ToString())) {
                            return i.ToString();
                        }
                    }
                    return "";
                }

                string loopNumber = null;

                // Size of the random range; for a length of 16 and a minimum of 1000 it is 65536
                // minus 1000, which is 64536.
                var bigRange = maxValue - _sineSystemData.DeviceData.MinimumCardNumber;

                using (var random = RandomNumberGenerator.Create()) {
                    while (string.IsNullOrWhiteSpace(loopNumber)) {
                        byte[] randomBytes = new byte[8];
                        random.GetBytes(randomBytes);
                        // A C# remainder keeps the sign of the dividend, so Math.Abs brings it
                        // into range: for example -70000 % 64536 is -5464, Math.Abs gives 5464,
                        // and adding 1000 gives 6464. Results therefore fall between the minimum
                        // and maxValue minus 1.
                        long randomLong = Math.Abs(BitConverter.ToInt64(randomBytes, 0) % bigRange) + _sineSystemData.DeviceData.MinimumCardNumber;
                        if (!cardNumbersAlreadyUsed.Contains(randomLong.ToString())) {
                            loopNumber = randomLong.ToString();
                        }
                    }
                }

                return loopNumber;
                #endregion
            }
        }
        #endregion

        #region -- event handling - boradcasting changes to our state ---------

        /// <summary>
        /// The manager never writes the state itself; it raises this event after every change to
        /// the visit map, passing null event args.
        /// </summary>
        public event EventHandler PersistStateData;

        public void OnPersistStateData()
        {
            this.PersistStateData?.Invoke(this, null);
        }

        public event EventHandler<EventArgs<EntitySyncManager.ConnectionState>> ConnectionStateUpdate;
        /// <summary>
        /// Wraps the device state and message in a ConnectionState and raises
        /// ConnectionStateUpdate; with no subscriber nothing happens.
        /// </summary>
        public void OnConnectionStateUpdate(DeviceState state, String message)
        {
            EntitySyncManager.ConnectionState seedGenerationState = new EntitySyncManager.ConnectionState();
            seedGenerationState.State = state;
            seedGenerationState.Message = (message);
            EntitySyncManager.ConnectionState connectionState = seedGenerationState;
            this.ConnectionStateUpdate?.Invoke(this, new EventArgs<EntitySyncManager.ConnectionState>(connectionState));
        }
        #endregion
    }
}
