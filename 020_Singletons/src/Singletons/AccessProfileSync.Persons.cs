/*
 * Turns person changes into person records for the elevator system and records failed syncs as
 * reviews. ProcessSyncRequest routes each change to a delete or a create-or-update. BuildPerson
 * maps an EntityRecord holding a User into a Person, using GetPermissionIds (filtered through
 * HasMatchingPermission) and BuildMediaList. Custom fields named in
 * veldadexClient.ElevatorSettings supply the mobile, name, floor and media values. Failures go
 * into transitionRecorder, which ReloadEntries later turns into tracked reviews and clears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;

namespace Singletons
{
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        #region Private Methods
        private void ReloadEntries()
        {
            // ToList takes a fixed snapshot of the grouped transitions before ClearEntries runs,
            // so the loop below works on that snapshot and not on the recorder after clearing.
            var reviews = this.transitionRecorder.GroupTransitions(this.GetUpdateSource).ToList();

            this.transitionRecorder.ClearEntries();

            foreach (var review in reviews)
            {
                // Each grouped review is stamped with its generation time before it is built and
                // handed to the current ORM provider.
                this.elevatorService.OrmSession.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
            }
        }

        private void ProcessSyncRequest(Change change)
        {
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(259783));

            // Holds the branch reached so the catch block can report the right kind of failure; it
            // keeps its default if the exception is thrown before either assignment.
            var transition = default(ReviewBase.Transitions);

            try
            {
                // Any operation other than Add, not only a removal, takes the delete path.
                if (change.Operation != Oper.Add)
                {
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(259884));
                    transition = ReviewBase.Transitions.VeldadexUserRemoved;
                    this.DeletePerson(change.EntityId);
                }
                else
                {
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(259957));
                    transition = ReviewBase.Transitions.VeldadexUserUpdated;
                    this.CreateOrUpdatePerson(change.Entity as Person, change.EntityId);
                }
            }
            catch (Exception ex)
            {
                // The recorded transition is the result of MapTransition on whichever branch was
                // reached, not the branch's own value.
                transition = MapTransition(transition);
                this.transitionRecorder.AddTransition(transition, string.Format(ResourceStrings.FromMilliseconds(171485), Convert.ToInt32(change.EntityId)));
                Log.WriteException(LogLevel.Warning, ex, ex.Message);
            }
        }

        private Person BuildPerson(EntityRecord record)
        {
            var integritiUser = record.Entity as User;

            var person = new Person();

            // The Integriti user ID, converted to int, becomes the external reference used to
            // match this person later.
            person.ExternalRefId = Convert.ToInt32(integritiUser.ID);
            person.DisplayName = string.Format(string.Concat(integritiUser.FirstName, ResourceStrings.FromMilliseconds(2954), integritiUser.SecondName));
            person.PermissionIds = this.GetPermissionIds(integritiUser);
            person.Media = this.BuildMediaList(integritiUser);

            var mobiex = new Mobiex();
            // Mobiex is enabled only when the setting names a field and that field's value is
            // true; an unset field value counts as false.
            mobiex.Enabled = !string.IsNullOrWhiteSpace(this.veldadexClient.ElevatorSettings.VeldadexCF_VeldadexMobiEx)
                             && (((bool?)integritiUser.CustomFieldAccessor.GetValue(this.veldadexClient.ElevatorSettings.VeldadexCF_VeldadexMobiEx)) ?? false);
            person.Mobiex = mobiex;

            if (person.Mobiex.Enabled)
            {
                // The display name is the first name, a separator and the second name, so this
                // fails only when that whole result is blank.
                if (string.IsNullOrWhiteSpace(person.DisplayName))
                {
                    throw new InvalidDataException(string.Format(ResourceStrings.FromMilliseconds(260054)));
                }

                var firstName = !string.IsNullOrWhiteSpace(this.veldadexClient.ElevatorSettings.FirstNameField)
                                ? integritiUser.CustomFieldAccessor.GetValue(this.veldadexClient.ElevatorSettings.FirstNameField) as string
                                : "";
                var lastName = !string.IsNullOrWhiteSpace(this.veldadexClient.ElevatorSettings.LastNameField)
                               ? integritiUser.CustomFieldAccessor.GetValue(this.veldadexClient.ElevatorSettings.LastNameField) as string
                               : "";

                // If either name setting is blank the name becomes an empty string, so enabling
                // Mobiex requires both name fields to be configured and both values to be
                // non-blank.
                if (string.IsNullOrWhiteSpace(firstName) || string.IsNullOrWhiteSpace(lastName))
                {
                    throw new InvalidDataException(string.Format("First and Last names must not be empty"));
                }

                person.FirstName = firstName;
                person.LastName = lastName;
            }

            LiftFloor liftFloor = !string.IsNullOrWhiteSpace(this.veldadexClient.ElevatorSettings.VeldadexCF_VeldadexUserHomeFloor)
                                  ? integritiUser.CustomFieldAccessor.GetValue(this.veldadexClient.ElevatorSettings.VeldadexCF_VeldadexUserHomeFloor) as LiftFloor
                                  : null;

            if (liftFloor != null)
            {
                // A home floor without a mapping is logged and skipped, so the person is still
                // sent without that floor instead of failing.
                if (!this.elevatorService.FloorMappings.TryGetValue(liftFloor.ID, out int veldadexFloorNumber))
                {
                    Log.Write(LogLevel.Warning, string.Concat(new string[] {
                        ResourceStrings.FromMilliseconds(260640), liftFloor.Name, ResourceStrings.FromMilliseconds(260707), integritiUser.Name, ResourceStrings.FromMilliseconds(260732)
                     }));
                }
                else
                {
                    person.LiftFloors.Add(veldadexFloorNumber);
                }
            }

            var overrideFloor = !string.IsNullOrWhiteSpace(this.veldadexClient.ElevatorSettings.OverrideFloorsField)
                                ? integritiUser.CustomFieldAccessor.GetValue(this.veldadexClient.ElevatorSettings.OverrideFloorsField) as string
                                : null;

            // The override string is set only when the field is configured and holds a string;
            // otherwise the Person keeps its own default.
            if (overrideFloor != null)
            {
                person.OverrideFloorsString = overrideFloor;
            }

            return person;
        }

        private List<int> GetPermissionIds(User integritiUser)
        {
            var returnValue = new List<int>();

            foreach (var permission in integritiUser.Permissions)
            {
                var permissionContainer = permission.What as IPermissionContainer;
                if (permissionContainer != null)
                {
                    if (this.HasMatchingPermission(permissionContainer))
                    {
                        var id = Convert.ToInt32(permission.What.ID);
                        // Negative IDs are left out even when the permission matches.
                        if (id >= 0)
                            returnValue.Add(id);
                    }
                }
            }

            return returnValue.ToList();
        }

        private bool HasMatchingPermission(IPermissionContainer container)
        {
            // One matching controller is enough. An empty ValidControllers returns false, so the
            // person then gets no permission IDs.
            foreach (var permissionId in this.ValidControllers)
            {
                if (PermissionCache.Instance.HasPermissionById(container, permissionId))
                {
                    return true;
                }
            }

            return false;
        }

        private List<Media> BuildMediaList(User integritiUser)
        {
            var returnValue = new List<Media>();

            // Only MobilePass cards become media; other card types are ignored.
            var cards = integritiUser.Cards.Where(c => c is MobilePass).ToList();

            foreach (var card in cards)
            {
                if (card == null)
                    continue;

                if (card.CardType == null)
                    continue;

                // A missing XSLT value becomes an empty string, while a blank media type skips the
                // card entirely.
                var xsltValue = card.CardType.CustomFieldAccessor?.GetValue(this.veldadexClient.ElevatorSettings.CardXsltField) as string ?? "";

                var mediaType = card.CardType.CustomFieldAccessor?.GetValue(this.veldadexClient.ElevatorSettings.VeldadexCF_VeldadexMediaType) as string;

                if (!string.IsNullOrWhiteSpace(mediaType))
                {
                    string mediaValue = this.RunSnippet(card, xsltValue, this.cardCodec);
                    var media = new Media
                    {
                        Value = mediaValue,
                        Type = mediaType,
                    };

                    // An expiry of MinValue means none was set, so no expiration token is sent; an
                    // expiry already past is sent as it is. Round-tripping through Unix seconds
                    // truncates the time to whole seconds, e.g. 10:00:05.9 becomes 10:00:05.
                    media.ExpirationIntegrityToken = card.ExpiryDateTime != DateTimeOffset.MinValue
                                                     ? DateTimeOffset.FromUnixTimeSeconds(card.ExpiryDateTime.ToUnixTimeSeconds())
                                                     : default(DateTimeOffset?);

                    // Same rule as the expiry: a MinValue start date sends no activation token.
                    // Otherwise the time is truncated to whole seconds, e.g. 08:30:00.4 becomes
                    // 08:30:00.
                    media.AutoActivateIntegrityToken = card.StartDateTime != DateTimeOffset.MinValue
                                                       ? DateTimeOffset.FromUnixTimeSeconds(card.StartDateTime.ToUnixTimeSeconds())
                                                       : default(DateTimeOffset?);

                    returnValue.Add(media);
                }
            }

            // The mobile ID credential is appended after any card media. Its dates are passed as
            // they stand, with no MinValue check and no truncation.
            if (this.veldadexClient.ElevatorSettings.SendMobileIdCredential)
            {
                var media = new Media();
                media.Value = integritiUser.MobileId;
                media.Type = "credential";
                media.ExpirationIntegrityToken = integritiUser.ExpiryDateTime;
                media.AutoActivateIntegrityToken = integritiUser.StartDateTime;
                returnValue.Add(media);
            }

            return returnValue;
        }

        #endregion
    }
}
