/*
 * Serves the api/Credential web endpoints that register access cards and enrol, verify, remove and
 * save biometric credentials for a user on a configured reader device. Most actions open a
 * database session and pass a DeviceConfigRequest to an ExternalCredentialScanner to resolve the
 * reader and the user. They stop with a translated message when either is missing, and otherwise
 * delegate to the scanner or compute the result themselves. GetDeviceConfig and OnCardChange
 * return an ExternalCredentialSessionId, the same kind of value that Scan, VerifyScan,
 * RemoveCredentials and SaveCredentials take. SaveCredentials ends that sequence through
 * CloseUpdateSession. The action bodies report failure in a field of the response body, not
 * through the HTTP status code.
 */
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using Microsoft.Owin;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Web.Http;
using System.Web.Http.Cors;
using System.Web.Http.Controllers;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
    /// <summary>
    /// Each action is reached at api/Credential plus its own Route value, for example
    /// api/Credential/Scan, and every action in this class also carries
    /// ControllerAuthorizationFilter.
    /// </summary>
    [ActionLoggingFilter]
    [RoutePrefix("api/Credential")]
    public class WICredentialController : WebInterfaceControllerBase
    {
        #region New Card

        /// <summary>
        /// Registers the specified card if it does not exist and returns it
        /// </summary>
        [Route("GetOrInsertCard")]
        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetOrInsertCard([FromBody] CardModel cardModel)
        {
            // Unlike the other actions, this one validates a token first and opens its session
            // from it through WebEnvironment.OpenSession, so the site lookup below can use the
            // token's operator permissions.
            var token = GetAndValidateToken();
            GetOrInsertCardResult result = new GetOrInsertCardResult();
            IXLAVO.Integriti.DbObjects.Card card = null;
            using (var session = WebEnvironment.OpenSession(token))
            {

                // The new card is only built in memory here; it is saved further down only when no
                // matching card already exists.
                IXLAVO.Integriti.DbObjects.Card? newCard = new IXLAVO.Integriti.DbObjects.Card();

                // CardType arrives as a TypedId and is loaded as whatever object it names;
                // anything that is not a CardTemplate, a null result included, ends the request
                // with an error message and nothing saved.
                var type = WebHelpers.GetTypedObject(session, cardModel.CardType);
                if (type is not CardTemplate)
                {
                    result.ErrorMsg = TS.Translate("Invalid card type");
                    return Ok(result);
                }

                newCard.CardType = (CardTemplate)type;
                newCard.CardNumber = cardModel.CardNumber;
                // Looks up an existing card using the template and number just set on newCard; a
                // non-null result is returned as it is and newCard is then discarded.
                card = CredentialService.GetIntegratedCard(session, newCard);



                // The same call serves as both lookup and registration: a found card is reported
                // with AlreadyRegistered true, otherwise the new card gets a site and is saved.
                if (card != null)
                {
                    result.AlreadyRegistered = true;
                }
                else
                {
                    // The site is resolved from the requested SiteId, the token's operator
                    // permissions and the Card type, and it has to be set before session.Save so
                    // that it is stored with the card.
                    newCard.Site = WebEnvironment.FindSiteKeyword(session, token.OperatorPermissions, typeof(Integriti.DbObjects.Card), cardModel.SiteId, newCard.ID);
                    session.Save(newCard);
                    card = newCard;
                    result.AlreadyRegistered = false;
                }

            }

            if (card == null)
            {
                result.ErrorMsg = TS.Translate("Unable to register item");
            }
            else
            {
                // A card with no user yields an empty string, the same as the field's default.
                result.User = (card.User == null) ? "" : card.User.ToString();
                result.State = card.State;
                // The ID is sent as text, so the client receives it in the card's ToString form.
                result.ID = card.ID.ToString();
            }
            // Every path in this action ends in a 200 response, so the client has to read ErrorMsg
            // to detect a failure.
            return Ok(result);
        }

        /// <summary>
        /// Request body for GetOrInsertCard; SiteId is only used when a new card has to be created.
        /// </summary>
        public class CardModel
        {
            public TypedId CardType;
            public string CardNumber;
            public long SiteId;
        }

        /// <summary>
        /// Response for GetOrInsertCard; User and ErrorMsg start as empty strings, so they are sent
        /// empty rather than null when nothing sets them.
        /// </summary>
        public class GetOrInsertCardResult
        {
            public bool AlreadyRegistered;
            public CredentialState State;
            public string ID;
            public string User = "";
            public string ErrorMsg = "";
        }


        #endregion New Card
        #region Generating New Credentails

        [Route("GetDeviceConfig")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetDeviceConfig([FromBody] DeviceConfigRequest deviceConfigRequest)
        {
            // The result is filled step by step, and each early return sends whatever has been set
            // so far.
            DeviceConfigResult result = new DeviceConfigResult();
            // The session is disposed when the action ends, including on the early returns inside
            // the using block.
            using (var session = CreateSession())
            {
                // The scanner works on this session and holds the resolved device, user, card and
                // credential summaries across the calls below.
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    // Fills helper.Reader and helper.AssociatedUser from the request's TypedIds;
                    // the checks below handle either being null, and anything thrown goes to the
                    // catch.
                    helper.ResolveDeviceAndUser(deviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    // The checks run in order: device, then user, then configuration validity.
                    // Each one returns Connected false with its own status text.
                    if (device == null)
                    {
                        result.Status = TS.Translate("Unable to load the configured device");
                        result.Connected = false;
                        return Ok(result);
                    }

                    if (selectedUser == null)
                    {
                        result.Status = TS.Translate("Unable to load the selected user");
                        result.Connected = false;
                        return Ok(result);
                    }

                    if (!device.DeviceValid)
                    {
                        result.Status = TS.TranslateFS("Invalid device configuration ({0})", device.Name);
                        result.Connected = false;
                        return Ok(result);
                    }



                    // A parent with non-blank status text takes precedence over the device's own
                    // status. Otherwise the device status is used: a missing status gives the text
                    // Unknown and, because a missing state counts as Offline, Connected false.
                    if (string.IsNullOrWhiteSpace(device?.Parent?.Status?.Status))
                    {
                        result.Status = device?.Status?.Status ?? TS.Translate("Unknown");
                        result.Connected = (device?.Status?.State ?? DeviceState.Offline) != DeviceState.Offline;
                    }
                    else
                    {
                        result.Status = device.Parent.Status.Status;
                        result.Connected = device.Parent.Status.State != DeviceState.Offline;
                    }

                    // SupportedExternalCredentialTypes is tested as a flags value with one bit per
                    // kind, so a reader supporting fingerprint and face reports both of those true
                    // and hand false.
                    result.FingerprintSupported = device.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Fingerprint);
                    result.FaceSupported = device.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Face);
                    result.HandSupported = device.SupportedExternalCredentialTypes.HasFlag(ExternalCredentialType.Hand);
                    result.ConditionDialog = device.ActualConditionDialog;

                    // When the client names a reader it used before, the stored biometric data is
                    // reused if both readers share the same plugin.
                    if (deviceConfigRequest.ExistingDevice != null)
                    {
                        // DBObjectTypeInfo maps the TypedId's type to the ORM metadata needed to
                        // learn the primary key's type.
                        var objtype = DBObjectTypeInfo.Get(deviceConfigRequest.ExistingDevice.Type);
                        // The string Id is converted with invariant culture to the CLR type of
                        // that primary key before the lookup; an Id that does not convert throws
                        // and is reported by the catch.
                        object pk = TypeDescriptor.GetConverter(objtype.ORMTypeInfo.PrimaryKey.TargetType).ConvertFromInvariantString(deviceConfigRequest.ExistingDevice.Id);
                        // The explicit cast throws if the loaded object is not a
                        // BiometricReaderDevice, which also lands in the catch; a missing object
                        // just skips reuse.
                        var existingDevice = (BiometricReaderDevice?)session.GetObject(objtype.Type, pk);
                        if (existingDevice != null)
                        {
                            // A matching PluginGuid returns at once with UseExistingData true, so
                            // the enrolment limits and credential summaries below stay at their
                            // defaults (zero, false, null) in that response.
                            if (existingDevice.PluginGuid == device.PluginGuid)
                            {
                                result.UseExistingData = true;
                                return Ok(result);
                            }
                        }
                    }

                    // The Actual limits of the device are copied unchanged for each of
                    // fingerprint, face and hand, so the client applies them exactly as the device
                    // reports them.
                    result.MinimumRequiredFingerprints = device.ActualMinimumEnrolledFingerprints;
                    result.MaximumRequiredFingerprints = device.ActualMaximumEnrolledFingerprints;
                    result.MinimumRequiredFingerprintsScanQuality = device.ActualMinimumScanQuality_Fingerprint;
                    result.VerificationRequiredFingerprints = device.ActualVerificationRequired_Fingerprint;

                    result.MinimumRequiredFaces = device.ActualMinimumEnrolledFaces;
                    result.MaximumRequiredFaces = device.ActualMaximumEnrolledFaces;
                    result.MinimumRequiredFacesScanQuality = device.ActualMinimumScanQuality_Face;
                    result.VerificationRequiredFaces = device.ActualVerificationRequired_Face;


                    result.MinimumRequiredHands = device.ActualMinimumEnrolledHands;
                    result.MaximumRequiredHands = device.ActualMaximumEnrolledHands;
                    result.MinimumRequiredHandsScanQuality = device.ActualMinimumScanQuality_Hand;
                    result.VerificationRequiredHands = device.ActualVerificationRequired_Hand;

                    // Picks the user's card that already holds encrypted biometric data generated
                    // by this reader's plugin. If several cards qualify, the one with the lowest
                    // ID is taken; if none does, no card is preselected.
                    var activeCard = selectedUser?.Cards?.Where(c => c.ExternalCredentials.Any(ed => ed.GeneratedBy_PluginID == device.PluginGuid && ed is BiometricCredentialData && ed.CredentialDataEncrypted != null)).OrderBy(c => c.ID)?.FirstOrDefault();

                    // CredentialCard and DesiredCardNumber are set before
                    // RefreshCredentialSummaries so the refresh works from the chosen card; the
                    // session ID and summaries are read only after it.
                    helper.CredentialCard = activeCard;
                    helper.DesiredCardNumber = activeCard?.CardNumber;


                    helper.RefreshCredentialSummaries();
                    // This ExternalCredentialSessionId is the kind of value that the Scan,
                    // VerifyScan, RemoveCredentials and SaveCredentials requests carry.
                    result.ExternalCredentialSessionId = helper.ExternalCredentialSessionId;
                    result.SelectedCardId = helper.CredentialCard?.ID ?? Guid.Empty;
                    result.SelectedCardNumber = helper.DesiredCardNumber;
                    // ToList materialises each of the scanner's summary sequences into the List
                    // type the response declares.
                    result.ConfiguredFaces = helper.FaceCredentials.ToList();
                    result.ConfiguredFingers = helper.FingerprintCredentials.ToList();
                    result.ConfiguredHands = helper.HandCredentials.ToList();
                }
                catch (Exception ex)
                {
                    // Any exception becomes a normal response with Connected false, the exception
                    // message, and the same status text as a missing device.
                    result.Connected = false;
                    result.ErrorMessage = ex.Message;
                    result.Status = TS.Translate("Unable to load the configured device");
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Response for GetDeviceConfig, returned through Ok with the default serializer settings.
        /// </summary>
        private class DeviceConfigResult
        {
            /// <summary>
            /// The value indicating whether an exception occured
            /// </summary>
            public string ErrorMessage { get; set; }

            /// <summary>
            /// The status of the device ie DisConnected
            /// </summary>
            public string Status { get; set; }

            /// <summary>
            /// The connectivity of the device
            /// </summary>
            public bool Connected { get; set; }

            /// <summary>
            /// The value indicating whether fingerprint is supported
            /// </summary>
            public bool FingerprintSupported { get; set; }

            /// <summary>
            /// The value indicating whether hand is supported
            /// </summary>
            public bool HandSupported { get; set; }

            /// <summary>
            /// The value indicating whether face is supported
            /// </summary>
            public bool FaceSupported { get; set; }


            /// <summary>
            /// The Id of the selected card
            /// </summary>
            public Guid SelectedCardId { get; set; }


            /// <summary>
            /// The Number of the selected card
            /// </summary>
            public string SelectedCardNumber { get; set; }

            /// <summary>
            /// The list of configured fingers
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredFingers { get; set; }

            /// <summary>
            /// The list of configured hands
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredHands { get; set; }

            /// <summary>
            /// The list of configured faces
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredFaces { get; set; }

            /// <summary>
            /// The minimum required fingerprints
            /// </summary>
            public int MinimumRequiredFingerprints { get; set; }

            /// <summary>
            /// The maximum required fingerprints
            /// </summary>
            public int MaximumRequiredFingerprints { get; set; }

            /// <summary>
            /// The minimum scan quality for fingerprints
            /// </summary>
            public int MinimumRequiredFingerprintsScanQuality { get; set; }

            /// <summary>
            /// Verification required for fingerprints
            /// </summary>
            public bool VerificationRequiredFingerprints { get; set; }

            /// <summary>
            /// The minimum required faces
            /// </summary>
            public int MinimumRequiredFaces { get; set; }

            /// <summary>
            /// The maximum required faces
            /// </summary>
            public int MaximumRequiredFaces { get; set; }

            /// <summary>
            /// The minimum scan quality for face
            /// </summary>
            public int MinimumRequiredFacesScanQuality { get; set; }

            /// <summary>
            /// Verification required for faces
            /// </summary>
            public bool VerificationRequiredFaces { get; set; }

            /// <summary>
            /// The minimum required hands
            /// </summary>
            public int MinimumRequiredHands { get; set; }

            /// <summary>
            /// The maximum required hands
            /// </summary>
            public int MaximumRequiredHands { get; set; }

            /// <summary>
            /// The minimum scan quality for hands
            /// </summary>
            public int MinimumRequiredHandsScanQuality { get; set; }

            /// <summary>
            /// Verification required for hands
            /// </summary>
            public bool VerificationRequiredHands { get; set; }

            /// <summary>
            /// Dialog message to be displayed before performing biometric credential registration
            /// </summary>
            public string? ConditionDialog { get; set; }

            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set;}

            /// <summary>
            /// Indicates whether to use the stored biometric data
            /// </summary>
            public bool UseExistingData { get; set; }
        }
        /// <summary>
        /// Identifies the reader and user for ExternalCredentialScanner.ResolveDeviceAndUser.
        /// ExistingDevice is optional; GetDeviceConfig reads it to decide whether stored data can
        /// be reused.
        /// </summary>
        public class DeviceConfigRequest { 
            public TypedId DeviceTypedId { get; set; }
            public TypedId AssociatedUserTypedId { get; set; }
            public TypedId? ExistingDevice { get; set; }
        }


        [HttpPost]
        [Route("LogReviewOnConditionDialog")]
        [ControllerAuthorizationFilter]
        public IHttpActionResult LogReviewOnConditionDialog([FromBody] LogReviewOnConditionDialogRequest request)
        {
            // The ConditionAccepted flag selects both the word placed in the review text and the
            // review transition, so the two always agree.
            var accepted = request.ConditionAccepted ? TS.Translate("Accepted") : TS.Translate("Declined");
            var iExamine = request.ConditionAccepted ? ReviewBase.Transitions.BiometricConditionsAccepted : ReviewBase.Transitions.BiometricConditionsRejected;
            // The comment is attributed to the biometric web plugin client type, followed by the
            // caller's remote IP taken from the OWIN context.
            var user = ClientApplicationType.BiometricWebPlugin.Description();
            var remoteIp = Request.GetOwinContext().Request.RemoteIpAddress;
            // Format slots are {0} client type, {1} remote IP, {2} Accepted or Declined, {3}
            // device name and {4} user name; both names come from the request body as sent.
            var comment = TS.TranslateFS("{0} from {1} {2} prescreen dialog on {3} for {4}", user, remoteIp, accepted, request.DeviceName, request.UserName);



            // The review is recorded at Information level without opening a session here, and the
            // endpoint then returns an empty 200 response.
            WebEnvironment.SubmitReview(iExamine, comment, ReviewBase.Levels.Information);
            return Ok();
        }

        /// <summary>
        /// Request body for LogReviewOnConditionDialog; the two names are only placed in the review
        /// text and are never looked up.
        /// </summary>
        public class LogReviewOnConditionDialogRequest { 
            public LogReviewOnConditionDialogRequest() { }
            public string UserName { get; set; }
            public string DeviceName { get; set; }
            public bool ConditionAccepted { get; set; }
        }
        [HttpPost]
        [ControllerAuthorizationFilter]
        [Route("OnCardChange")]
        public IHttpActionResult OnCardChange([FromBody] OnCardChangeRequest request)
        {
            // Runs when the client picks or types a card. It checks that a typed number is free,
            // sets the card on the scanner and returns fresh credential summaries together with a
            // session ID.
            OnCardChangeResult result = new OnCardChangeResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(result);
                    }

                    if (selectedUser == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(result);
                    }

                    // A typed card number is refused if any user holds an active card of the
                    // reader's generation template with that number; the set also includes the
                    // selected user's own active cards.
                    if (!string.IsNullOrEmpty(request.SelectedCardNumber))
                    {
                        var validationCard = (from c in session.CreateLinqQuery<Card>()
                                              where c.User != null && CredentialBase.ActiveCredentialStates.Contains(c.State)
                                              && c.CardType.ID == device.GenerationCardTemplate.ID
                                              orderby c.CardNumber
                                              select c.CardNumber).ToList().ToHashSet();

                        // The HashSet uses ordinary string equality, so the number must match
                        // exactly as text; this check does not normalise case or leading zeros.
                        if (validationCard.Contains(request.SelectedCardNumber))
                        {
                            result.ErrorMessage = TS.TranslateFS("Card {0} belongs to an existing user", request.SelectedCardNumber);
                            return Ok(result);
                        }
                    }

                    Card selectedCard = null;
                    // The typed number is the default, but a SelectedCardId that loads a card
                    // replaces it with that card's stored number, so an existing card takes
                    // precedence over typed text.
                    helper.DesiredCardNumber = request.SelectedCardNumber;

                    if (request.SelectedCardId != Guid.Empty)
                    {
                        selectedCard = session.GetObject<Card>(request.SelectedCardId);
                        if (selectedCard != null)
                        {
                            helper.DesiredCardNumber = selectedCard.CardNumber;
                        }
                    }
                    // CredentialCard stays null when no ID was sent or the ID matched no card, and
                    // the refresh then has only DesiredCardNumber to work from.
                    helper.CredentialCard = selectedCard;

                    // The refresh has to follow the card assignment; the session ID and summaries
                    // are read after it, as in GetDeviceConfig.
                    helper.RefreshCredentialSummaries();

                    result.ExternalCredentialSessionId = helper.ExternalCredentialSessionId;
                    result.SelectedCardId = helper.CredentialCard?.ID ?? Guid.Empty;
                    result.SelectedCardNumber = helper.DesiredCardNumber;
                    result.ConfiguredFaces = helper.FaceCredentials.ToList();
                    result.ConfiguredFingers = helper.FingerprintCredentials.ToList();
                    result.ConfiguredHands = helper.HandCredentials.ToList();

                }
                catch (Exception ex)
                {
                    // Unlike GetDeviceConfig, errors here only fill ErrorMessage, since this
                    // result has no status or connection field.
                    result.ErrorMessage = ex.Message;
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Request body for OnCardChange; SelectedCardId takes precedence over SelectedCardNumber
        /// whenever it loads a card.
        /// </summary>
        public class OnCardChangeRequest
        {
            public OnCardChangeRequest() { }

            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }

            /// <summary>
            /// The Id of the selected card
            /// </summary>
            public Guid SelectedCardId { get; set; }


            /// <summary>
            /// The Number of the selected card
            /// </summary>
            public string SelectedCardNumber { get; set; }
        }
        /// <summary>
        /// Response for OnCardChange, carrying the same card and summary fields as
        /// GetDeviceConfig's result but none of the device settings.
        /// </summary>
        public class OnCardChangeResult
        {
            public OnCardChangeResult() { }

            /// <summary>
            /// The value indicating whether an exception occured
            /// </summary>
            public string ErrorMessage { get; set; }


            /// <summary>
            /// The Id of the selected card
            /// </summary>
            public Guid SelectedCardId { get; set; }


            /// <summary>
            /// The Number of the selected card
            /// </summary>
            public string SelectedCardNumber { get; set; }

            /// <summary>
            /// The list of configured fingers
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredFingers { get; set; }

            /// <summary>
            /// The list of configured hands
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredHands { get; set; }

            /// <summary>
            /// The list of configured faces
            /// </summary>
            public List<ExternalCredentialSummary> ConfiguredFaces { get; set; }


            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set; }
        }
        #endregion Generating New Credentails
        #region Scan And Validate Credentials

        [Route("Scan")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult Scan([FromBody] ScanRequest request)
        {
            // Runs one capture on the reader: after the shared device and user checks, the whole
            // response comes from helper.GenerateCredential.
            ScanResult scanResult = new ScanResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        scanResult.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(scanResult);
                    }

                    if (selectedUser == null)
                    {
                        scanResult.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(scanResult);
                    }
                    // The scanner's result replaces the local object, so its ErrorMessage and
                    // CredentialSummary are what the client receives.
                    scanResult = helper.GenerateCredential(request);

                }
                catch (Exception ex)
                {
                    // If GenerateCredential throws, the response is the empty ScanResult created
                    // above, with only the exception message set.
                    scanResult.ErrorMessage = ex.Message;
                    return Ok(scanResult);
                }
            }

            return Ok(scanResult);
        }

        /// <summary>
        /// Request body for Scan; its ExternalCredentialSessionId has the same meaning as the one
        /// returned by GetDeviceConfig and OnCardChange.
        /// </summary>
        public class ScanRequest
        {
            public ScanRequest() { }

            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }

            /// <summary>
            /// The type of credential being scanned
            /// </summary>
            public ExternalCredentialType CredentialType { get; set; }

            /// <summary>
            /// The sub type of credential been scanned
            /// </summary>
            public int CredentialSubType { get; set; }

            /// <summary>
            /// The number of the selected card
            /// </summary>
            public string? DesiredCardNumber { get; set; }


            /// <summary>
            /// The Id of the selected card
            /// </summary>
            public Guid AssociatedCardId { get; set; }

            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set;}
        }

        /// <summary>
        /// Shared response for Scan and VerifyScan; both fields are nullable, and CredentialSummary
        /// describes the captured credential.
        /// </summary>
        public class ScanResult
        {
            public ScanResult() { }

            /// <summary>
            /// The value indicating whether any exception occured
            /// </summary>
            public string? ErrorMessage { get; set; }

            /// <summary>
            /// The summary of the scanned credential
            /// </summary>
            public ExternalCredentialSummary? CredentialSummary { get; set; }
        }

        [Route("VerifyScan")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult VerifyScan([FromBody] VerifyScanRequest request)
        {
            // Follows the same flow as Scan, but the capture is checked through
            // helper.VerifyCredential using the credential summary in the request.
            ScanResult scanResult = new ScanResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        scanResult.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(scanResult);
                    }

                    if (selectedUser == null)
                    {
                        scanResult.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(scanResult);
                    }

                    scanResult = helper.VerifyCredential(request);
                }
                catch (Exception ex)
                {
                    scanResult.ErrorMessage = ex.Message;
                    return Ok(scanResult);
                }
            }

            return Ok(scanResult);
        }
        /// <summary>
        /// Request body for VerifyScan; Credential carries an ExternalCredentialSummary, the same
        /// type that Scan returns in CredentialSummary.
        /// </summary>
        public class VerifyScanRequest
        {

            public VerifyScanRequest() { }
            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }

            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set; }


            /// <summary>
            /// The summary of the scanned credential
            /// </summary>
            public ExternalCredentialSummary Credential { get; set; }

            /// <summary>
            /// The type of credential to scan
            /// </summary>
            public ExternalCredentialType CredentialType { get; set; }

            /// <summary>
            /// The Id of the selected card
            /// </summary>
            public Guid AssociatedCardId { get; set; }
        }

        #endregion Scan And Validate Credentials
        #region Save and Remove Credentails

        [Route("RemoveCredentials")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult RemoveCredentails([FromBody] RemoveCredentialsRequest request)
        {
            // Applies the same device and user checks as the other actions, then
            // helper.RemoveCredentials builds the whole response from the listed summaries.
            RemoveCredentialsResult result = new RemoveCredentialsResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {

                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(result);
                    }

                    if (selectedUser == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(result);
                    }

                    result = helper.RemoveCredentials(request);
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = ex.Message;
                    return Ok(result);
                }
            }

            return Ok(result);
        }

        /// <summary>
        /// Request body for RemoveCredentials; Credentials lists the summaries to remove, in the
        /// same form the other actions return them.
        /// </summary>
        public class RemoveCredentialsRequest
        {
            public RemoveCredentialsRequest() { }

            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }

            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set; }

            /// <summary>
            /// The credentials to remove
            /// </summary>
            public List<ExternalCredentialSummary> Credentials { get; set; }

            /// <summary>
            /// The associated card Id
            /// </summary>
            public Guid AssociatedCardId { get; set; }
        }

        /// <summary>
        /// Response for RemoveCredentials; ErrorMessage is a public field rather than a property
        /// and stays null unless something sets it.
        /// </summary>
        public class RemoveCredentialsResult
        {
            public string ErrorMessage;
        }

        [Route("SaveCredentials")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult SaveCredentails([FromBody] SaveCredentailsRequest request)
        {
            // Closes the credential update session and returns the resulting card, serialised with
            // custom JSON settings.
            SaveCredentialsResult result = new SaveCredentialsResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(result);
                    }

                    if (selectedUser == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(result);
                    }
                    // CloseUpdateSession is only called when the request carries a session ID, and
                    // its return value is then used directly as the card ID in the lookup below.
                    var sessionKey = Guid.Empty;
                    if (request.ExternalCredentialSessionId != Guid.Empty)
                    {
                        sessionKey = helper.CloseUpdateSession(request.ExternalCredentialSessionId, device);
                    }


                    // When no card exists for that ID, the response asks the client to save the
                    // card first, and nothing further is serialised.
                    var selectedCard = session.GetObject<Card>(sessionKey);
                    if (selectedCard == null)
                    {
                        result.ErrorMessage = TS.Translate("Failed to find the selected card. Please save Id card changes first");
                        return Ok(result);
                    }
                    // Only the card is returned on this path, and the error field stays null.
                    result.Card = selectedCard;


                    // The custom settings write enums as their names, skip reference loops so that
                    // a card's related database objects do not recurse, indent the output, and use
                    // DbObjectContractResolver(false) to decide which members are written.
                    var jsonSettings = new JsonSerializerSettings();
                    jsonSettings.Converters.Add(new StringEnumConverter());
                    jsonSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                    jsonSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
                    jsonSettings.ContractResolver = new DbObjectContractResolver(false);

                    // Serialises by hand instead of calling Ok(result) so that these settings
                    // apply; the error paths above still use Ok and the default formatter.
                    var x = JsonConvert.SerializeObject(result, jsonSettings);

                    // Request.CreateResponse() gives a 200 response whose content is replaced with
                    // the UTF-8 JSON string.
                    var msg = Request.CreateResponse();
                    msg.Content = new StringContent(x, Encoding.UTF8, "application/json");
                    return ResponseMessage(msg);
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = ex.Message;
                    return Ok(result);
                }

            }


        }

        /// <summary>
        /// Request body for SaveCredentials; ExternalCredentialSessionId names the update session
        /// to close.
        /// </summary>
        public class SaveCredentailsRequest
        {
            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }

            /// <summary>
            /// The session key for configured external credentials
            /// </summary>
            public Guid ExternalCredentialSessionId { get; set; }
        }

        /// <summary>
        /// JsonProperty fixes the keys as errorMessage and card, whatever naming the serializer
        /// settings would otherwise apply.
        /// </summary>
        public class SaveCredentialsResult
        {
            /// <summary>
            /// The value indicating whether any exception occured
            /// </summary>
            [JsonProperty("errorMessage")]
            public string? ErrorMessage { get; set; }

            /// <summary>
            /// The saved card
            /// </summary>
            [JsonProperty("card")]
            public Card? Card;
        }
        #endregion Save and Remove Credentails

        #region New Card Config
        [Route("GetNewCardConfig")]

        [HttpPost]
        [ControllerAuthorizationFilter]
        public IHttpActionResult GetNewCardConfig([FromBody] NewCardConfigRequest request)
        {
            // Proposes a card number for a new card and lists the user's active cards, both in one
            // custom-serialised response.
            NewCardConfigResult result = new NewCardConfigResult();
            using (var session = CreateSession())
            {
                var helper = new ExternalCredentialScanner(session, WebEnvironment);

                try
                {
                    helper.ResolveDeviceAndUser(request.DeviceConfigRequest);

                    var device = helper.Reader;
                    var selectedUser = helper.AssociatedUser;

                    if (device == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the configured device");
                        return Ok(result);
                    }

                    if (selectedUser == null)
                    {
                        result.ErrorMessage = TS.Translate("Unable to load the selected user");
                        return Ok(result);
                    }

                    // A reader without a GenerationCardTemplate stops the request here, before the
                    // queries below read that template's ID.
                    if (device.GenerationCardTemplate == null)
                    {
                        result.ErrorMessage = TS.Translate("Card generation template not configured. Please set to one of the card template on the user");
                        return Ok(result);
                    }

                    // The user's active cards are sorted by CardNumber as text, so for example 100
                    // comes before 20.
                    var activeCards = selectedUser.Cards.Where(z => CredentialBase.ActiveCredentialStates.Contains(z.State)).OrderBy(z => z.CardNumber).ToList();
                    // The search starts at CardStartPoint, and this value is also the answer if
                    // none of the random draws succeeds.
                    long nextAvailableCardNumber = device.CardStartPoint;
                    // Collects the numbers already on active, user-assigned cards of the
                    // generation template or, when set, the associated template, across all users,
                    // so that each candidate can be checked without another query.
                    var existingCardNumbers = session.CreateLinqQuery<Card>()
                                            .Where(c => c.User != null && CredentialBase.ActiveCredentialStates.Contains(c.State) && (c.CardType.ID == device.GenerationCardTemplate.ID || (device.AssociatedCardTemplate != null && c.CardType.ID == device.AssociatedCardTemplate.ID)))
                                            .OrderBy(c => c.CardNumber).Select(c => c.CardNumber).ToList().ToHashSet();

                    // Random selection is used only when RandomCardNumbers is set and the start
                    // lies below the end; otherwise numbers are scanned upward from the start
                    // point.
                    if (device.CardStartPoint < device.CardEndPoint && device.RandomCardNumbers)
                    {
                        var random = new Random();
                        // Up to four draws are made. Random.Next excludes its upper bound, so with
                        // start 1000 and end 2000 the candidates lie in 1000..1999, and the first
                        // one not in the set is taken.
                        for (int i = 0; i < 4; i++)
                        {
                            var ran = random.Next(device.CardStartPoint, device.CardEndPoint);
                            if (!existingCardNumbers.Contains(ran.ToString()))
                            {
                                nextAvailableCardNumber = ran;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Counts up from the start point until a number is free: with start 1000
                        // and both 1000 and 1001 in use, the result is 1002. Candidates are
                        // compared in long.ToString form, and this loop is not bounded by
                        // CardEndPoint.
                        while (existingCardNumbers.Contains(nextAvailableCardNumber.ToString()))
                        {
                            nextAvailableCardNumber++;
                        }
                    }

                    result.ActiveCards = activeCards;
                    result.NextAvailableCardNumber = nextAvailableCardNumber;


                    var jsonSettings = new JsonSerializerSettings();
                    jsonSettings.Converters.Add(new StringEnumConverter());
                    jsonSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                    jsonSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
                    jsonSettings.ContractResolver = new DbObjectContractResolver(false);

                    // Serialised by hand with the same settings as SaveCredentials, so the Card
                    // objects in ActiveCards are written with enum names and without reference
                    // loops.
                    var x = JsonConvert.SerializeObject(result, jsonSettings);

                    var msg = Request.CreateResponse();
                    msg.Content = new StringContent(x, Encoding.UTF8, "application/json");
                    return ResponseMessage(msg);
                }
                catch (Exception ex)
                {
                    // Exceptions, including any raised by the card queries, come back through Ok
                    // with only ErrorMessage set.
                    result.ErrorMessage = ex.Message;
                    return Ok(result);
                }
            }

        }
        /// <summary>
        /// Request body for GetNewCardConfig; only the reader and the user are needed.
        /// </summary>
        public class NewCardConfigRequest { 
            public NewCardConfigRequest() { }

            /// <summary>
            /// The information about the client biometric devices and the selected user
            /// </summary>
            public DeviceConfigRequest DeviceConfigRequest { get; set; }
        }
        /// <summary>
        /// Response for GetNewCardConfig; the JsonProperty names fix the keys as errorMessage,
        /// nextAvailableCardNumber and activeCards.
        /// </summary>
        public class NewCardConfigResult {
            /// <summary>
            /// The value indicating whether any exception occured
            /// </summary>
            [JsonProperty("errorMessage")]
            public string? ErrorMessage;

            /// <summary>
            /// The next available card number
            /// </summary>
            [JsonProperty("nextAvailableCardNumber")]
            public long NextAvailableCardNumber { get; set; }

            /// <summary>
            /// The list of active cards
            /// </summary>
            [JsonProperty("activeCards")]
            public List<Card>? ActiveCards;
        }
        #endregion New Card Config
    }
}
