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
        private static ExternalCredentialSummary BuildCredentialSummary(ExternalCredentialData credential, string displayCredential, bool includeLegacy)
        {
            ExternalCredentialSummary summary = new ExternalCredentialSummary();
            summary.SetOutput(credential.GetId());
            // The credential's own display value takes precedence; the argument is only a fallback
            // when that is null or empty.
            summary.SetDisplayCredential(string.IsNullOrEmpty(credential.GetDisplayCredential()) ? displayCredential : credential.GetDisplayCredential());
            summary.SetCardId(credential.GetCard() == null ? Guid.Empty : credential.GetCard().GetId());
            summary.SetType(credential.GetInterfaceType());
            summary.SetValidUntil(credential.GetValidUntil());
            // The fingerprint, face and hand casts each set the biometric index, so if a type
            // matched more than one, the later cast would win.
            FingerprintCredentialData fingerprintCredential = credential as FingerprintCredentialData;
            if (fingerprintCredential != null)
            {
                summary.SetBiometricIndex((int)fingerprintCredential.GetFingerIndex());
            }
            FaceCredentialData faceCredential = credential as FaceCredentialData;
            if (faceCredential != null)
            {
                summary.SetBiometricIndex((int)faceCredential.GetFaceIndex());
            }
            HandCredentialData handCredential = credential as HandCredentialData;
            if (handCredential != null)
            {
                summary.SetBiometricIndex((int)handCredential.GetHandIndex());
            }
            var biometricCredential = credential as BiometricCredentialData;
            if (biometricCredential != null)
            {
                summary.SetCaptureModuleCode(biometricCredential.GetCaptureModuleCode());
                summary.SetCaptureModuleSerial(biometricCredential.GetCaptureModuleSerial());
            }
            if (includeLegacy)
            {
                // Called after SetOutput(credential.GetId()) above, so with includeLegacy the
                // output is set again from the whole credential.
                summary.SetOutput(credential);
            }
            summary.SetAppearanceNo(credential.GetAppearanceNo());
            return summary;
        }

        public Guid GetOrAddSessionId(Guid sessionId, Guid ownerId, Guid credentialId)
        {
            Guid realSessionId = sessionId;
            CachedCredential existing;
            // A fresh session id is issued when none was given or the given one belongs to a
            // different owner, which keeps callers from joining another owner's cache entry. An
            // entry with an empty owner can be reused by anyone.
            if (realSessionId == Guid.Empty || (entries.TryGetValue(realSessionId, out existing) && existing.OwnerId != Guid.Empty && existing.OwnerId != ownerId))
            {
                realSessionId = Guid.NewGuid();
            }
            // A new entry starts with the credential already removed, and an existing entry has it
            // removed in place, so the id never stays pending in either case.
            this.entries.AddOrUpdate(realSessionId, new CachedCredential(realSessionId) { OwnerId = ownerId }.RemoveCredential(credentialId), (guid, cached) => cached.RemoveCredential(credentialId));
            return realSessionId;
        }

        public bool SendCredentialToDevice(IntegratedDevice device, ExternalCredentialData credential, int count)
        {
            var generator = Server.Get().GetInterfaceManager().GetSoftwareModuleHandler(device.GetInterfaceType()) as IExternalCredentialGenerator;
            if (generator == null)
            {

                throw new Exception(L.T(10464, device.ToString()));
            }

            var locationInfo = device.ToInterfaceInfo();
            if (!Equals(GetCredentialType(locationInfo), credential.GetInterfaceType()))
            {

                // A device whose credential type differs from the credential's interface type is
                // rejected before anything is decrypted or sent.
                throw new Exception(L.T(10465, locationInfo?.ToString(), credential.GetInterfaceType().ToString()));

            }
            // Decryption and clearing the id happen only after both checks pass, so a rejected
            // call leaves the credential unchanged.
            credential.SetCredentialData(Decrypt(credential.GetCredentialData()));
            credential.ClearId();
            return generator.GenerateExternalCredential(locationInfo, credential, count);
        }


        public string SendCredentialById(ISession session, IntegratedDevice device, Guid credentialId)
        {
            var childConfig = device as ISendExternalCredentialChildConfig;
            var legacySender = Server.Get().GetInterfaceManager()
                .GetSoftwareModuleHandler(device.GetInterfaceType()) as ISendExternalCredential;
            var contextualSender = Server.Get().GetInterfaceManager()
                .GetSoftwareModuleHandler(device.GetInterfaceType()) as ISendExternalCredentialAndSave;
            var credExists = session.GetObject<ExternalCredentialData>(credentialId);
            // Stored credentials win over cached ones; the cache is searched only when the session
            // has no object with this id.
            var cred = credExists ??
                       entries?.Values?
                           .SelectMany(p => p.GetCredentials())?
                           .FirstOrDefault(p => p.GetId() == credentialId);
            if (cred == null)
            {
                throw new Exception(L.T(10529));
            }
            // The data is decrypted in place and the id cleared before handing it on, so the
            // object passed to the sender carries plaintext and no id.
            cred.SetCredentialData(Decrypt(cred.GetCredentialData()));
            cred.ClearId();
            var deviceInfo = device.ToInterfaceInfo();
            // childConfig comes from an "as" cast and is dereferenced without a null check, so the
            // device is expected to implement ISendExternalCredentialChildConfig.
            if (childConfig.AutoSaveCredentialsToCard && legacySender != null)
            {
                if (contextualSender == null)
                {
                    legacySender.SaveExternalCredential(deviceInfo, cred);
                }
                else
                {
                    // With a contextual sender the returned credential replaces cred, copying the
                    // misc value and card from the original, and everything after this step works
                    // on the saved replacement.
                    var miscValue = contextualSender.SendExternalCredential(deviceInfo, cred);
                    miscValue.SetMiscValue(cred.GetMiscValue());
                    miscValue.SetCard(cred.GetCard());
                    session.Save(miscValue);
                    cred = miscValue;

                }
            }
            var display = legacySender?.SendExternalCredential(deviceInfo, cred);
            var info = legacySender?.GetLogMessage(display, deviceInfo, cred);
            // When there is no legacy sender, display is null, so a non-null appearance number is
            // overwritten with null and saved.
            if (display != cred.GetAppearanceNo())
            {
                cred.SetAppearanceNo(display);
                session.Save(cred);
            }
            // Runs after the appearance number is saved; a mobile credential marks its card as
            // used only when this device issued it.
            RevokeMobileCredential(cred, device, cred.GetCard(), session);
            SendCredentialMessages(cred, device, display, info);
            return display;
        }

        private void SendCredentialMessages(ExternalCredentialData cred, IntegratedDevice d, string displayMessage, string messageInfo)
        {
            var user = cred.GetCard()?.GetUser();
            if (user == null)
            {
                return;
            }
            // Only mobile and photo credentials yield template data; other types give null, and
            // templates are then formatted against null.
            var fallBackMessage = ResolveCredentialDetails(cred, d, displayMessage, messageInfo);
            // Notifications need a cardholder and a device with notifications enabled; email and
            // SMS are each skipped when their field or the stored value is missing.
            if (!(d is ISendExternalCredentialChildConfig childConfig) || !childConfig.IsNotificationEnabled())
            {
                return;
            }
            if (childConfig.IsEmailEnabled())
            {
                if (childConfig.GetEmailAddressField() != null)
                {
                    var emailAddress = cred.GetCard()?.GetUser().GetFieldValues().GetValue(childConfig.GetEmailAddressField()) as string;
                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        EmailCommunicationMessage newMsg = new EmailCommunicationMessage();
                        newMsg.SetSubject(FormatMessageTemplate(childConfig.GetEmailSubjectTemplate(), fallBackMessage));
                        newMsg.SetBody(FormatMessageTemplate(childConfig.GetEmailBodyTemplate(), fallBackMessage));
                        newMsg.SetMessageType(childConfig.GetEmailBodyType());

                        if (childConfig.DoMarkdownEmails())
                        {
                            // The metadata parameter ties the markdown email to this credential's
                            // id.
                            newMsg.GetMetaData().AddMetadataParameter(Local.T("Client-Group-Name"), cred.GetId());
                        }

                        ScheduleCommunicationTask(childConfig.GetEmailInterface().GetId(), emailAddress, newMsg);
                    }
                }
            }

            if (childConfig.IsSmsEnabled())
            {
                if (childConfig.GetSmsNumberField() != null)
                {
                    var mobileNumber = cred.GetCard()?.GetUser().GetFieldValues().GetValue(childConfig.GetSmsNumberField()) as string;

                    if (!string.IsNullOrEmpty(mobileNumber))
                    {
                        var interfaceId = childConfig.GetSmsInterface().GetId();
                        var message = new SMSCommunicationMessage();
                        message.SetBody(FormatMessageTemplate(childConfig.GetSmsBodyTemplate(), fallBackMessage));

                        ScheduleCommunicationTask(interfaceId, mobileNumber, message);
                    }
                }
            }
        }

        private object ResolveCredentialDetails(ExternalCredentialData cred, IntegratedDevice d, string displayMessage, string messageInfo)
        {
            switch (cred)
            {
                case MobileCredentialData mobileCard:
                    return GetMobileData(cred.GetCard()?.GetUser(), mobileCard.GetCard(), d, displayMessage, messageInfo);
                case ImageCredentialCardData photoCard:
                    return GetPhotoData(cred.GetCard()?.GetUser(), photoCard.GetCard(), d);
                default:
                    return null;
            }
        }

        private string FormatMessageTemplate(string template, object fallBackMessage)
        {
            return InterfaceFunctions.ReplaceGtExpression(fallBackMessage, template).ToString();
        }

        private void ScheduleCommunicationTask(Guid interfaceId, string address, CommunicationMessage msg)
        {
            var action = new SendCommunicationMessageTaskAction();
            action.SetInterfaceId(interfaceId);
            action.SetCommunicationMessage(msg);
            // The recipient address goes in as a custom filter on the task's where expression, and
            // the task is saved through the global session rather than the caller's.
            action.GetWhereExpression().Add(WhereExpressionField.GeneralCustomFilter(address));
            action.Save(Server.Get().GetGlobalSession());
        }

        private static Card RevokeMobileCredential(ExternalCredentialData credential, IntegratedDevice device, Card card, ISession session)
        {
            switch (credential)
            {
                case MobileCredentialData mobile:
                    if (mobile.GetIssuingDeviceId() == device.GetId())
                    {
                        // card is used without a null check here, so a mobile credential issued by
                        // this device must have a card.
                        card.SetCredentialState(CredentialState.USED);
                        session.Save(card);
                    }

                    break;
            }

            return card;
        }
    }
}
