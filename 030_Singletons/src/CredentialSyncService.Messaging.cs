/*
 * Handles the messaging side of credential sync: building credential summaries, tracking cached
 * sessions, and pushing credentials to integrated devices through their plugins. The sending paths
 * look up the device's plugin by its PluginGuid and decrypt the stored credential data. They also
 * clear the credential's ID before handing the credential to the plugin. SendCredentialById then
 * settles the credential link code, updates the card state for mobile credentials, and queues
 * email or SMS invitations on the scheduler. GetOrAddSessionId keeps the shared entries cache
 * keyed by session id, and SendCredentialById also searches that cache for credentials not yet
 * saved.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;

using IXLAVO;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Common;
using static IXLAVO.Integriti.Common.Util;
using IXLAVO.Integriti.SharedTypes;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public sealed partial class CredentialSyncService : IEntitySync
    {
        /// <summary>
        /// Copies credential fields into a summary. CardNumber uses displayCredential only when
        /// ExternalCardNumber is null or empty. CardID becomes Guid.Empty when no card is linked.
        /// PendingSave keeps a reference to the credential only when includeLegacy is true.
        /// </summary>
        private static ExternalCredentialSummary BuildCredentialSummary(ExternalCredentialData credential, string displayCredential, bool includeLegacy)
        {
            ExternalCredentialSummary summary = new ExternalCredentialSummary();
            summary.ExternalCredentialDataId = credential.ID;
            summary.CardNumber = string.IsNullOrEmpty(credential.ExternalCardNumber) ? displayCredential : credential.ExternalCardNumber;
            summary.CardID = credential.Card == null ? Guid.Empty : credential.Card.ID;
            summary.CredentialType = credential.ExternalCredentialType;
            summary.CardState = credential.Card?.State;
            // Each subtype check runs on its own, so a credential matching more than one of these
            // types ends up with the subtype from the last match. For a fingerprint credential,
            // the AssociatedFinger enum value is stored as an int.
            FingerprintCredentialData fingerprintCredential = credential as FingerprintCredentialData;
            if (fingerprintCredential != null)
            {
                summary.CredentialSubType = (int)fingerprintCredential.AssociatedFinger;
            }
            FaceCredentialData faceCredential = credential as FaceCredentialData;
            if (faceCredential != null)
            {
                summary.CredentialSubType = (int)faceCredential.FaceModel;
            }
            HandCredentialData handCredential = credential as HandCredentialData;
            if (handCredential != null)
            {
                summary.CredentialSubType = (int)handCredential.AssociatedHand;
            }
            var biometricCredential = credential as BiometricCredentialData;
            if (biometricCredential != null)
            {
                summary.AssociatedReaderType = biometricCredential.AssociatedReaderType;
                summary.ScanQuality = biometricCredential.ScanQuality;
            }
            if (includeLegacy)
            {
                summary.PendingSave = credential;
            }
            summary.CredentialLinkCode = credential.CredentialLinkCode;
            return summary;
        }

        /// <summary>
        /// A new session id is made when the caller passes Guid.Empty or when the cached entry
        /// belongs to a different, non-empty card. For example, if session S is cached for card A
        /// and ownerId is card B, the caller gets a fresh Guid instead of S.
        /// </summary>
        public Guid GetOrAddSessionId(Guid sessionId, Guid ownerId, Guid credentialId)
        {
            Guid realSessionId = sessionId;
            CachedCredential existing;
            if (realSessionId == Guid.Empty || (entries.TryGetValue(realSessionId, out existing) && existing.CardId != Guid.Empty && existing.CardId != ownerId))
            {
                realSessionId = Guid.NewGuid();
            }
            // The add path creates an entry for ownerId and then calls RemoveCredential on it. The
            // update path calls RemoveCredential on the existing entry and leaves its CardId
            // unchanged. The new entry is built before AddOrUpdate runs, even when the key already
            // exists.
            this.entries.AddOrUpdate(realSessionId, new CachedCredential(realSessionId) { CardId = ownerId }.RemoveCredential(credentialId), (guid, cached) => cached.RemoveCredential(credentialId));
            return realSessionId;
        }

        public bool SendCredentialToDevice(IntegratedDevice device, ExternalCredentialData credential, int count)
        {
            // The device's plugin must implement IExternalCredentialGenerator, and otherwise a
            // localized error naming the device is thrown.
            var generator = Server.ServerContext.PluginLoader.GetInterface(device.PluginGuid) as IExternalCredentialGenerator;
            if (generator == null)
            {

                throw new Exception(string.Format(StringTable.ReadString(10464), device.ToString()));
            }

            var locationInfo = device.ConvertDeviceInfo();
            // The static Equals also compares null values, so a device with no credential type
            // only passes when the credential's type is also null.
            if (!Equals(GetCredentialType(locationInfo), credential.ExternalCredentialType))
            {

                throw new Exception(string.Format(StringTable.ReadString(10465), locationInfo?.ToString(), credential.ExternalCredentialType.ToString()));

            }
            // The plaintext data and the cleared ID are written onto the caller's credential
            // object before verification. The method returns the plugin's VerifyCredential result
            // unchanged.
            credential.CredentialData = Decrypt(credential.CredentialDataEncrypted);
            credential.ID = Guid.Empty;
            return generator.VerifyCredential(locationInfo, credential, count);
        }


        public string SendCredentialById(ISession session, IntegratedDevice device, Guid credentialId)
        {
            var childConfig = device as ISendExternalCredentialChildConfig;
            var legacySender = Server.ServerContext.PluginLoader.GetInterface(device.PluginGuid) as ISendExternalCredential;
            var contextualSender = Server.ServerContext.PluginLoader.GetInterface(device.PluginGuid) as ISendExternalCredentialAndSave;
            // A saved credential takes precedence. Otherwise the method searches the
            // CredentialsToAdd lists of every cached session and takes the first credential whose
            // ID matches.
            var credExists = session.GetObject<ExternalCredentialData>(credentialId);
            var cred = credExists ??
                       entries?.Values?
                           .SelectMany(p => p.CredentialsToAdd)?
                           .FirstOrDefault(p => p.ID == credentialId);
            if (cred == null)
            {
                throw new Exception(StringTable.ReadString(10529));
            }
            cred.CredentialData = Decrypt(cred.CredentialDataEncrypted);
            cred.ID = Guid.Empty;
            var deviceInfo = device.ConvertDeviceInfo();
            // A third-party send happens only when the device config enables it and the plugin
            // implements ISendExternalCredential. If the plugin also implements the contextual
            // interface, it returns a new credential record. That record is given the original
            // link code and card, saved, and used for every later step.
            if (childConfig.ActualSend3rdPartyInvitations && legacySender != null)
            {
                if (contextualSender == null)
                {
                    legacySender.SendCredential(deviceInfo, cred);
                }
                else
                {
                    var miscValue = contextualSender.SendCredentialReturnCredData(deviceInfo, cred);
                    miscValue.CredentialLinkCode = cred.CredentialLinkCode;
                    miscValue.Card = cred.Card;
                    session.Save(miscValue);
                    cred = miscValue;

                }
            }
            // Both calls use the null-conditional operator, so without a legacy sender display and
            // info stay null. The link code is saved only when display differs from the stored
            // one.
            var display = legacySender?.GetCredentialLinkCode(deviceInfo, cred);
            var info = legacySender?.GenerateCredentialLink(display, deviceInfo, cred);
            if (display != cred.CredentialLinkCode)
            {
                cred.CredentialLinkCode = display;
                session.Save(cred);
            }
            RevokeMobileCredential(cred, device, cred.Card, session);
            SendCredentialMessages(cred, device, display, info);
            return display;
        }

        /// <summary>
        /// Invitations go only to credentials whose card has a user, and only for devices whose
        /// config enables first-party invitations. Email and SMS are checked separately, so one
        /// credential can trigger both. Each channel also needs a configured custom field key and a
        /// non-empty value on the user.
        /// </summary>
        private void SendCredentialMessages(ExternalCredentialData cred, IntegratedDevice d, string displayMessage, string messageInfo)
        {
            var user = cred.Card?.User;
            if (user == null)
            {
                return;
            }
            // The template context is built before the config checks. It is null for credential
            // types other than mobile and image.
            var fallBackMessage = ResolveCredentialDetails(cred, d, displayMessage, messageInfo);
            if (!(d is ISendExternalCredentialChildConfig childConfig) || !childConfig.ActualSend1stPartyInvitations)
            {
                return;
            }
            if (childConfig.EmailInvitationEnabled)
            {
                if (childConfig.ActualEmailCustomFieldKeyName != null)
                {
                    var emailAddress = GetCustomFieldValue(cred.Card?.User, childConfig.ActualEmailCustomFieldKeyName);
                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        EmailCommunicationMessage newMsg = new EmailCommunicationMessage();
                        newMsg.Subject = FormatMessageTemplate(childConfig.ActualEmailSubjectFormat, fallBackMessage);
                        newMsg.Content = FormatMessageTemplate(childConfig.ActualEmailInvitationFormat, fallBackMessage);
                        newMsg.IsBodyHtml = childConfig.ActualUseHtmlForEmailBody;

                        if (childConfig.ActualIncludeCredentialDataAsEmailAttachment)
                        {
                            // The attachment is named after cred.ID, which the send path may
                            // already have set to Guid.Empty.
                            newMsg.Attachments.Add(new EmailAttachment(cred.ID.ToString(), cred.CredentialData));
                        }

                        ScheduleCommunicationTask(childConfig.ActualEmailSenderService.ID, emailAddress, newMsg);
                    }
                }
            }

            if (childConfig.SMSInvitationEnabled)
            {
                if (childConfig.ActualMobileNumberCustomFieldKeyName != null)
                {
                    var mobileNumber = GetCustomFieldValue(cred.Card?.User, childConfig.ActualMobileNumberCustomFieldKeyName);

                    if (!string.IsNullOrEmpty(mobileNumber))
                    {
                        var interfaceId = childConfig.ActualSMSSenderService.ID;
                        var message = new SMSCommunicationMessage();
                        message.Content = FormatMessageTemplate(childConfig.ActualSMSInvitationFormat, fallBackMessage);

                        ScheduleCommunicationTask(interfaceId, mobileNumber, message);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the object that message templates are formatted against. Only the mobile context
        /// carries the display code and link info.
        /// </summary>
        private object ResolveCredentialDetails(ExternalCredentialData cred, IntegratedDevice d, string displayMessage, string messageInfo)
        {
            switch (cred)
            {
                case MobileCredentialData mobileCard:
                    return new SendMobileCredentialContext(cred.Card?.User, mobileCard.Card, d, displayMessage, messageInfo);
                case ImageCredentialCardData photoCard:
                    return new SendImageCredentialContext(cred.Card?.User, photoCard.Card, d);
                default:
                    return null;
            }
        }

        private string FormatMessageTemplate(string template, object fallBackMessage)
        {
            return new IXLAVO.Util.FormatString.FormatStringConverter(fallBackMessage, template).GetValue();
        }

        /// <summary>
        /// Builds a task action with a single constant destination address and runs it immediately
        /// through the scheduler singleton, with no schedule of its own.
        /// </summary>
        private void ScheduleCommunicationTask(Guid interfaceId, string address, CommunicationMessage msg)
        {
            var action = new SendCommunicationMessageTaskAction();
            action.SenderID = interfaceId;
            action.Message = msg;
            action.Destinations.Add(new ConstantMessageDestination(address));
            Scheduling.SchedulerService.Instance.SchedulerInstance.ExecuteActionNow(action, null);
        }

        /// <summary>
        /// Only acts on mobile credentials that were generated by this device. For those it sets
        /// the card to ActiveIssued and saves it. The card is returned unchanged in every other
        /// case.
        /// </summary>
        private static Card RevokeMobileCredential(ExternalCredentialData credential, IntegratedDevice device, Card card, ISession session)
        {
            switch (credential)
            {
                case MobileCredentialData mobile:
                    if (mobile.GeneratedBy_ID == device.ID)
                    {
                        card.State = CredentialState.ActiveIssued;
                        session.Save(card);
                    }

                    break;
            }

            return card;
        }
    }
}
