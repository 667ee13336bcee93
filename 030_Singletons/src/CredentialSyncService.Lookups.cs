/*
 * Finds and revokes a user's external credentials that match device settings, turns device
 * settings into credential generation parameters, and selects which stored credentials, cards and
 * devices apply to one device sync. It also reads and refreshes cached credential entries held in
 * the keyed entries collection, and builds new entries for it. SyncExternalCredentials takes its
 * existing credentials from the caller, and BuildCredentialList produces a list of that same
 * element type for one device. Each method reads or changes only what it is given, apart from the
 * shared entries collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
    public sealed partial class CredentialSyncService : IEntitySync
    {
        void SyncExternalCredentials( IXLAVO.ORM.ISession session, IEnumerable<ThirdPartyDeviceSync.DeviceSettings> deviceSettings, IIntegrationSummary summary, User user, List<ExternalCredentialData> existingCredentials )
        {
            var check = new ExistingCredentialCheck();
            check.ExternalCredentials = existingCredentials;
            try
            {
                // Only settings that pass check.HasMatchingCredential against the existing
                // credentials are used, grouped by entity id so that each entity is checked once
                // against the user.
                foreach ( var group in deviceSettings.Where( check.HasMatchingCredential ).GroupBy( DelegateCache.Instance.GetEntityId ) )
                {
                    var filter = new CredentialGuidFilter();
                    if ( EntityCache2.Instance.Contains( group.Key, user, false ) )
                    {
                        // The filter holds the credential guids of every setting in this group, so
                        // a card's credentials are matched against all of them in one pass.
                        filter.CredentialIds = group.Select( DelegateCache.Instance.GetCredentialGuid ).ToList();
                        foreach ( var card in user.Cards.Where( DelegateCache.Instance.HasUsableState ) )
                        {
                            // ToList takes a snapshot, so removing items from
                            // card.ExternalCredentials in the loop below does not change the
                            // sequence being walked.
                            var removedCredentials = card.ExternalCredentials.Where( filter.ContainsGuid ).ToList();
                            if ( removedCredentials.Any() )
                            {
                                // The card is marked revoked and saved before its matching
                                // credentials are detached and deleted.
                                card.State = CredentialState.Revoked;
                                session.Save( card );
                                foreach ( var credential in removedCredentials )
                                {
                                    card.ExternalCredentials.Remove( credential );
                                    session.Delete( credential );
                                }
                                Log.Write( LogLevel.Info, StringTable.ReadString( 11961 ), summary.PluginName, user, card.Name );
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Any exception is logged as a warning with the plugin name and user and is not
                // rethrown, so the sync carries on with the caller.
                Log.WriteException( LogLevel.Warning, ex, StringTable.ReadString( 11862 ), summary.PluginName, user );
            }
        }
        GenerateExternalCredentialParams CreateGenerateParams( ThirdPartyDeviceSync.DeviceSettings settings )
        {
            GenerateExternalCredentialParams nrValue = null;
            // Only Mobile and Image types produce parameters; any other type leaves the result
            // null, which callers must handle.
            switch ( settings.AutoGenerateCredentialType )
            {
                case IXLAVO.Integriti.DbObjects.ExternalCredentialType.Mobile:
                    {
                        var egr = new GenerateMobileCredentialParams();
                        egr.SendInvitation = settings.Send3rdPartyInvitations;
                        egr.EmailAddressCustomFieldDefinitionKeyName = settings.EmailCustomFieldKeyName;
                        egr.MobileNumberCustomFieldDefinitionKeyName = settings.MobileNumberCustomFieldKeyName;
                        nrValue = egr;
                        break;
                    }

                case IXLAVO.Integriti.DbObjects.ExternalCredentialType.Image:
                    {
                        var egr = new GenerateImageCredentialParams();
                        egr.CredentialId = settings.CredentialId;
                        egr.Reference = settings.Reference;
                        egr.ValidUntil = settings.ValidUntil;
                        nrValue = egr;
                        break;
                    }
            }
            return nrValue;
        }
        List<IXLAVO.Integriti.DbObjects.ExternalCredentialData> BuildCredentialList( IXLAVO.Integriti.DbObjects.User user, ThirdPartyDeviceSync deviceSync )
        {
            List<ExternalCredentialData> iyd = new List<ExternalCredentialData>();
            foreach ( var card in user.Cards )
            {
                // Cards whose state is in CredentialStates are skipped with all their credentials.
                if ( !CredentialStates.Contains( card.State ) )
                {
                    foreach ( var credential in card.ExternalCredentials )
                    {
                        var entry = new CredentialEntry();
                        entry.Data = credential;
                        // Only credentials whose type is among the flags the device reports are
                        // decrypted and considered.
                        if ( GetCredentialType( deviceSync.Device.DeviceInfo ).HasFlag( entry.Data.ExternalCredentialType ) )
                        {
                            // The decrypted data is written back onto the credential, and its
                            // payload is parsed before the number checks below read it.
                            entry.Data.CredentialData = Decrypt( entry.Data.CredentialDataEncrypted );
                            entry.Data.ParsePayload();

                            // A credential generated by this same device is always included.
                            if ( Equals( entry.Data.GeneratedBy_ID, deviceSync.Device.DeviceInfo.ID ) )
                            {
                                iyd.Add( entry.Data );
                            }
                            else
                            {
                                if ( CredentialBase.IndividualAccessDeviceTypes.Contains( entry.Data.ExternalCredentialType ) )
                                {
                                    // For individual access device types, a credential number
                                    // equal to the link number template is included, and continue
                                    // stops it from being added a second time by the Mobile check.
                                    if ( string.Equals( entry.Data.CredentialNumber, deviceSync.Options.LinkNumberTemplate ) )
                                    {
                                        iyd.Add( entry.Data );
                                        continue;
                                    }
                                }
                                // Other Mobile credentials are included only when at least one
                                // child device matches through entry.MatchesDeviceCredential.
                                if ( entry.Data.ExternalCredentialType == IXLAVO.Integriti.DbObjects.ExternalCredentialType.Mobile )
                                {
                                    if ( deviceSync.Device.DeviceInfo.ChildDevices != null && deviceSync.Device.DeviceInfo.ChildDevices.Any( entry.MatchesDeviceCredential ) )
                                    {
                                        iyd.Add( entry.Data );
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return iyd;
        }
        Card FindActiveCard( List<Card> cards, ThirdPartyDeviceSync.DeviceSettings settings )
        {
            // Cards without a template are ignored, and the rest are tried in ascending template
            // number order, so the lowest-numbered match wins.
            foreach ( var card in cards.Where( DelegateCache.Instance.HasTemplate ).OrderBy( DelegateCache.Instance.GetTemplateNumber ) )
            {
                // An associated template id of 0 accepts any template. For example, with setting 0
                // and active cards on templates 3 and 5, the card on template 3 is returned.
                if ( settings.AssociatedCardTemplateID == 0 || card.CardType.ID == settings.AssociatedCardTemplateID )
                {
	                if ( CredentialBase.ActiveCredentialStates.Contains( card.State ) )
	                {
	                    return card;
	                }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns true as soon as any one of three conditions holds, checked in this order: a
        /// child device passes scope.CanDeviceAccess, the device is not an access reader, or a card
        /// entity id passes scope.HasPermission.
        /// </summary>
        bool IsDeviceExcluded( User user, DeviceInfo deviceInfo )
        {
            var scope = new DeviceAccessScope();
            scope.Owner = this;
            scope.User = user;
            // ChildDevices may be null, so the child check is skipped in that case instead of
            // failing.
            if ( deviceInfo.ChildDevices != null )
            {
                if ( deviceInfo.ChildDevices.Any( scope.CanDeviceAccess ) )
                {
                    return true;
                }
            }
            if ( deviceInfo.DeviceType != DeviceType.AccessReader )
            {
                return true;
            }
            if ( deviceInfo.EntityIds.Where( DelegateCache.Instance.IsCardEntity ).Any( scope.HasPermission ) )
            {
                return true;
            }
            return false;
        }
        public List<ExternalCredentialData> GetCachedCredentials( System.Guid p )
        {
            CachedCredential result;
            if ( entries.TryGetValue( p, out result ) )
            {
                // The entry's own list is returned.
                return result.CredentialsToAdd;
            }
            // An unknown id gives a new empty list, which is not stored in entries.
            return new List<ExternalCredentialData>();
        }
        public void InvalidateCache( System.Guid p )
        {
            CachedCredential result;
            if ( !entries.TryGetValue( p, out result ) )
            {
                // Unlike the two lookups beside it, an unknown id throws, with the id appended to
                // the message.
                throw new KeyNotFoundException( StringTable.ReadString( 12052 ) + p );
            }
            result.RefreshExpiry();
        }
        public System.DateTimeOffset GetCacheExpiry( System.Guid p )
        {
            CachedCredential result;
            if ( entries.TryGetValue( p, out result ) )
            {
                return result.Expiry;
            }
            // An unknown id reports DateTimeOffset.MaxValue.
            return DateTimeOffset.MaxValue;
        }
        CachedCredential CreateEntry( Guid id, Guid integrationId, String reference, IntegratedDevice device, User user )
        {
            var result = new CachedCredential( id );
            result.AssociatedUserID = user.ID;
            result.CardId = integrationId;
            result.CardNumber = reference;
            result.SiteId = user.Partition;
            // A device with no associated card template stores template id 0.
            result.CardTemplateId = device.AssociatedCardTemplate?.ID ?? 0;
            return result;
        }
    }

}
