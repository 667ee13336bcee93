/*
 * Server-side utility operations for messaging users and maintaining cards. SendMessageToUser asks
 * GetUserMessageServices for up to one email and one SMS sender, then schedules one immediate send
 * action for each sender and each matching destination field the user has filled in.
 * GeneratePinForUser returns a site PIN together with an operator permission flag.
 * BulkCardCreation saves a run of consecutively numbered cards, optionally giving each its own new
 * user. RegenerateCredentials and RegenerateCardNumbers recompute data for every card of a
 * template, keep going past per-card failures, and then write a review entry with the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using Singletons;

namespace App.Reporting
{
    #region Utility services

    public sealed partial class SupportDataService : IUtilityServices, IRPCInterface
    {
        /// <summary>
        /// returns true if a comm service could be found to send the message to the user. This does NOT mean the message was received.
        /// </summary>
        public bool SendMessageToUser(User user, string message, string subject)
        {
            // Counts actions handed to the scheduler; the return value only tests it for being
            // above zero.
            int messages = 0;
            using (var session = ServerApplication.Current.OpenOperatorSession())
            {
                var systemSettings = DatabaseManager.GetSystemSettings(session);
                foreach (var commSender in GetUserMessageServices(session, systemSettings))
                {
                    // Email services are matched with email-destination custom fields and every
                    // other service with address fields, so an SMS service reads
                    // DestinationValueAddress fields.
                    CustomFieldEditorType fieldType = CustomFieldEditorType.DestinationValueAddress;
                    if (commSender.HandlerType == CommunicationHandlerType.EXCHANGE_EMAIL)
                    {
                        fieldType = CustomFieldEditorType.DestinationValueEmail;
                    }

                    // Definitions are filtered in the database by the user's runtime type and the
                    // field type, then in memory to those holding a non-empty string for this
                    // user; each such field is one destination, so a user with two filled email
                    // fields gets two emails per email service.
                    foreach (var cusf in session.CreateQuery<CustomFieldDefinition>().Where(Filter.And(Filter.Equal(nameof(CustomFieldDefinition.EntityTypeName), user.GetType().FullName), Filter.Equal(nameof(CustomFieldDefinition.FieldType), fieldType))).List().Where(x => !string.IsNullOrEmpty(user.CustomFieldAccessor.GetValue(x.ID) as string)))
                    {

                        SendCommunicationMessageTaskAction messageTask = new SendCommunicationMessageTaskAction();
                        string finalMessage = message;
                        // Only these three handler types create a message; any other type leaves
                        // Message null, and the check below skips that field without counting it.
                        // SMS has no subject, so it is prefixed to the text: subject "Alarm" and
                        // message "Door open" give "Alarm - Door open".
                        switch (commSender.HandlerType)
                        {
                            case CommunicationHandlerType.EXCHANGE_EMAIL:
                                messageTask.Message = new EmailCommunicationMessage() { Subject = subject };
                                break;
                            case CommunicationHandlerType.SMS_EAGLE:
                            case CommunicationHandlerType.CLICK_SEND_API:
                                messageTask.Message = new SMSCommunicationMessage();
                                finalMessage = subject + " - " + message;
                                break;
                        }

                        if (messageTask.Message != null)
                        {
                            messageTask.Message.Content = finalMessage;
                            messageTask.Message.SenderToUse = commSender;
                            messageTask.Destinations.Add(new ConstantMessageDestination(user.CustomFieldAccessor.GetValue(cusf.ID) as string));
                            messageTask.SenderID = messageTask.SenderID;
                            // Runs the action immediately rather than queuing it for later, with a
                            // context that carries the user and a description of the message.
                            Scheduling.SchedulerService.Instance.SchedulerInstance.ExecuteActionNow(messageTask, new GenericContext()
                            {
                                User = user,
                                Message = $"Use Message - {subject}: {message}",
                            });
                            messages++;
                        }
                    }
                }
            }

            return messages > 0;
        }

        /// <summary>
        /// Builds zero, one or two senders depending on the two system-setting flags, with email
        /// first. An explicitly configured sender wins; otherwise the most recently modified
        /// service of a matching handler type is used, and none is added if no such service exists.
        /// </summary>
        private List<CommunicationService> GetUserMessageServices(ISession session, SystemSettings systemSettings)
        {
            List<CommunicationService> results = new List<CommunicationService>();

            if (systemSettings.UserMessageViaEmail)
            {
                if(systemSettings.UserMessageEmailSender != null)
                {
                    results.Add(systemSettings.UserMessageEmailSender);
                }
                else
                {
                    CommunicationService foundItem = session.CreateLinqQuery<CommunicationService>().Where(x => x.HandlerType == CommunicationHandlerType.EXCHANGE_EMAIL).OrderByDescending(x => x.ModifiedDate).FirstOrDefault();
                    if (foundItem != null)
                    {
                        results.Add(foundItem);
                    }
                }
            }
            if (systemSettings.UserMessageViaSMS)
            {
                if (systemSettings.UserMessageSMSSender != null) 
                {
                    results.Add(systemSettings.UserMessageSMSSender);
                }
                else
                {
                    // The SMS fallback considers both SMS handler types together and takes the
                    // newest by ModifiedDate across them.
                    CommunicationService foundItem = session.CreateLinqQuery<CommunicationService>().Where(x => x.HandlerType == CommunicationHandlerType.SMS_EAGLE || x.HandlerType == CommunicationHandlerType.CLICK_SEND_API).OrderByDescending(x => x.ModifiedDate).FirstOrDefault();
                    if (foundItem != null)
                    {
                        results.Add(foundItem);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The PIN comes from the site and the qualify flag; the second value is read from the
        /// current operator's permissions, not from the session or the site.
        /// </summary>
        public (string, bool) GeneratePinForUser(SiteKeyword site, bool bQualifyPin)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {

                string pin = PermissionQuery.GetGeneratedPinForSite(session, site, bQualifyPin);

                bool hasUserEditPermission = OperatorContext2.OperatorContext.Permissions.HasFeaturePermission(x => x.CanSetAnyPIN);

                return (pin, hasUserEditPermission);
            }
        }

        public void BulkCardCreation(SiteKeyword Site, string startNumber, int count, CardTemplate template, bool bAddUsers, PermissionGroup primaryPermissionsForUser)
        {
            using (var session = ServerApplication.Current.OpenOperatorSession())
            {
                // UInt64.Parse rejects empty, non-numeric, negative or too-large text with an
                // exception before any card is saved, and drops leading zeros, so "000120" numbers
                // cards from "120".
                var startNumberNum = UInt64.Parse(startNumber);

                // A count of zero or less creates nothing.
                for (int i = 0; i < count; i++)
                {
                    // Numbers are start plus offset written in decimal: start "1000" and count 3
                    // give "1000", "1001" and "1002".
                    Card newCard = new Card() { Site = Site, CardType = template, CardNumber = (startNumberNum + (ulong)i).ToString() };
                    session.Save(newCard);

                    if (bAddUsers)
                    {
                        // The ID is allocated within the site's partition, or partition 0 when
                        // Site is null, and the name is built from the card's Name.
                        User newUser = new User() { ID = Singletons.ControllerIdAllocator.FindAllocatedId(session, (ushort)(Site?.PartitionID ?? 0), typeof(User)), Site = Site, Name = TS.TranslateFS("User {0}", newCard.Name) };
                        newUser.Cards.Add(newCard);

                        // When no group is passed, the new user keeps whatever primary group it
                        // was constructed with.
                        if (primaryPermissionsForUser != null)
                        {
                            newUser.PrimaryPermissionGroup = primaryPermissionsForUser;
                        }

                        session.Save(newUser);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the template only to name it in the review text, then updates the data of every
        /// card whose CardType ID matches, saving each card on its own.
        /// </summary>
        public void RegenerateCredentials(long cardTemplateId)
        {
            int foundCount = 0;
            int updatedCount = 0;
            int failedCount = 0;

            CardTemplate foundItem;
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {

                foundItem = session.CreateLinqQuery<CardTemplate>().Where(x => x.ID == cardTemplateId).FirstOrDefault();

                // The filter uses the nested property path CardType.ID, so cards are matched by
                // the template's ID without loading the template.
                foreach (Card card in session.CreateQuery<Card>().Where(Filter.Equal(nameof(Card.CardType) + ".ID", cardTemplateId)).List())
                {
                    try
                    {
                        string oldCardData = card.CardDataHex;
                        card.UpdateCardData();
                        session.Save(card);

                        // A card counts as updated only when its hex data actually changed; one
                        // that regenerates to the same value is saved but not counted.
                        if (oldCardData != card.CardDataHex)
                        {
                            updatedCount++;
                        }

                        // Counts only cards that did not throw; a card that throws is logged and
                        // counted as failed, and the loop carries on.
                        foundCount++;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.ERROR, ex, "Failed to regenerate credential for card {0}", card.Name);
                        failedCount++;
                    }
                }

            }

            // The reported total is successes plus failures: 10 matching cards with 2 throwing and
            // 5 changed report found 10, updated 5, failed 2. The template's ID stands in for its
            // name when no template was found.
            var history = TS.TranslateFS("Regenerate Credentials For Card Template {0}.\r\nCards Found: {1}.\r\nUpdated {2}, Failed {3}.", foundItem == null ? cardTemplateId.ToString() : foundItem.Name, foundCount + failedCount, updatedCount, failedCount);
            // Written after the session is closed and even when no cards matched.
            this.LogReview(history, ReviewBase.Transitions.SERVER_ACTION_RAN, ReviewBase.Levels.SERVER);
        }

        /// <summary>
        /// Follows the same steps as RegenerateCredentials, but recomputes the card number and
        /// counts a card as updated only when the number string changed.
        /// </summary>
        public void RegenerateCardNumbers(long cardTemplateId)
        {
            int foundCount = 0;
            int updatedCount = 0;
            int failedCount = 0;

            CardTemplate foundItem;
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                foundItem = session.CreateLinqQuery<CardTemplate>().Where(x => x.ID == cardTemplateId).FirstOrDefault();

                foreach (Card card in session.CreateQuery<Card>().Where(Filter.Equal(nameof(Card.CardType) + ".ID", cardTemplateId)).List())
                {
                    try
                    {
                        string oldCardNumber = card.CardNumber;
                        card.UpdateCardNumber();
                        session.Save(card);

                        if (oldCardNumber != card.CardNumber)
                        {
                            updatedCount++;
                        }

                        foundCount++;
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.ERROR, ex, "Failed to regenerate card number for card {0}", card.Name);
                        failedCount++;
                    }
                }
            }
            
            // The total again adds failures back in, and the ID is shown when the template is
            // missing.
            var history = TS.TranslateFS("Regenerate Card Numbers For Card Template {0}.\r\nCards Found: {1}.\r\nUpdated {2}, Failed {3}.", foundItem == null ? cardTemplateId.ToString() : foundItem.Name, foundCount + failedCount, updatedCount, failedCount);
            this.LogReview(history, ReviewBase.Transitions.SERVER_ACTION_RAN, ReviewBase.Levels.SERVER);
        }

    }
    #endregion
}
