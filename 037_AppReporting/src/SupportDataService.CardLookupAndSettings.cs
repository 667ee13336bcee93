/*
 * Finds or creates access cards from credential reviews and raw card data, and serves several
 * utility RPC calls. In CardfromReview, site-code transitions build a card from a template
 * matching the format ID in the review. Direct-entry transitions first resolve a card format
 * through GetCardFormatForContext, then pass the raw bytes to FindOrAddCardByRawData. Both paths
 * end in SaveCardIfNew, which reuses an existing card from the same site partition.
 * FindOrAddCardByRawData opens its own database session, so the card it returns is then handled in
 * CardfromReview's operator session. The other methods each open their own session or directory
 * connection to read settings, counts, audit type names or discovered readers, or to name fence
 * inputs.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Singletons;

namespace App.Reporting
{
    public sealed partial class SupportDataService : IUtilityServices, IRPCInterface
    {
        /// <summary>
        /// Find or add the most appropriate card for the specified <paramref name="rawData"/>
        /// </summary>
        public Tuple<Card, CredentialBase.FindResult> FindOrAddCardByRawData(CardFormat format, byte[] rawData, SiteKeyword suggestedCreationContext)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                // Loads every card template whose filtered property equals the given format. The
                // following lines reorder these templates before any manufacture is attempted.
                var templates = session.CreateQuery<CardTemplate>().Where(Filter.Equal(StringPool.ReadString(31371), format)).List();
                // Templates are appended in priority order: IsCardTypeThree, then IsCardTypeTwo,
                // HasUnknownCardType and IsCardTypeOne. A template passing none of these
                // predicates is left out. Manufacture stops at the first success, so this order
                // decides which template wins when several can decode the same raw data.
                var siteTemplates = templates
                    .Where(IsCardTypeThree)
                    .ToList();
                siteTemplates.AddRange(
                    templates
                        .Where(IsCardTypeTwo).ToList());

                siteTemplates.AddRange(
                    templates
                        .Where(HasUnknownCardType).ToList());

                siteTemplates.AddRange(
                    templates
                        .Where(IsCardTypeOne).ToList());


                // newCard is assigned inside the loop condition. A template that returns null
                // moves the loop on to the next one, and the break keeps the first non-null card.
                Card newCard = null;
                // find the first card manufacture callback that returns a new card
                foreach (var template in siteTemplates)
                    if (null != (newCard = template.ManufactureCardFromRawData(rawData)))
                    {
                        // set the site of the card to the highest site with create permissions from the suggested context
                        newCard.Site = GetHighestSiteWithCreatePermissions(typeof(Card), suggestedCreationContext.ID, newCard.ID);
                        break;
                    }

                // No template could decode the bytes, so the card slot is null. CardfromReview
                // checks for this result and does not save anything.
                if (null == newCard)
                {
                    return new Tuple<Card, CredentialBase.FindResult>(null, CredentialBase.FindResult.CouldNotManufacture);
                }

                // Looks for stored cards with the same card type and card number as the card just
                // manufactured.
                var matchesQuery = session.CreateQuery<Card>().Where(
                    Filter.And(
                        Filter.Equal(StringPool.ReadString(30898), newCard.CardType),
                        Filter.Equal(StringPool.ReadString(31384), newCard.CardNumber)
                    )
                ).List();

                // Drops matches that IsOtherPartitionCard places outside the suggested creation
                // context.
                matchesQuery.RemoveAll(v => IsOtherPartitionCard(v, suggestedCreationContext));

                foreach (var card in matchesQuery)
                    card.CardType = card.CardType;

                // Preference order: first a match with an active credential and no user, then any
                // remaining match, then the new card. For example, with two matches where neither
                // passes the predicate, the first in list order is returned as
                // UnattributedCardByRawDataCardType.
                var foundCard = matchesQuery.Where(HasActiveCredentialWithoutUser).FirstOrDefault();
                if (null != foundCard)
                {
                    return new Tuple<Card, CredentialBase.FindResult>(foundCard, CredentialBase.FindResult.ExistingCardByRawDataCardType);
                }
                
                if (matchesQuery.Count > 0)
                {
                    return new Tuple<Card, CredentialBase.FindResult>(matchesQuery.First(), CredentialBase.FindResult.UnattributedCardByRawDataCardType);
                }

                // otherwise use the newly manufactured card that was created from the raw data
                return new Tuple<Card, CredentialBase.FindResult>(newCard, CredentialBase.FindResult.NewCard);
            }
        }

        /// <summary>
        /// Returns the existing card with the same card data in the card's site partition, or saves the given card when there is none.
        /// </summary>
        internal Card SaveCardIfNew(Card card, ISession session)
        {
            // Looks up cards by card data, sorted by one field ascending and then another
            // descending, and filters them in memory to the given card's site partition. The sort
            // decides which duplicate is reused.
            var existing = session.CreateQuery<Card>()
                .Where(Filter.Equal(StringPool.ReadString(31405), card.CardData))
                .OrderBy(StringPool.ReadString(31422), SortOrder.Ascending)
                .OrderBy(StringPool.ReadString(31433), SortOrder.Descending)
                .List()
                .Where(v => IsInSitePartition(v, card))
                .FirstOrDefault();
            // Only a card with no existing match is saved. Otherwise the given card is not saved,
            // and the caller receives the existing instance instead.
            if (null == existing)
            {
                existing = card;
                session.Save(existing);
            }
            existing.User = existing.User;
            existing.CardType = existing.CardType;
            existing.State = existing.State;
            return existing;
        }

        /// <summary>
        /// Given a credential <see cref="Review"/>, find or create the matching <see cref="Card"/> and return it.
        /// </summary>
        public Card CardfromReview(Review rev, SiteKeyword suggestedCreationContext)
        {
            // Uses an operator session, not the plain database session the other methods open.
            using (var session = ServerApplication.Current.OpenOperatorSession())
            {
                // Reviews that are not credential reviews return null before any card is built.
                if (rev.Type != ReviewBase.ReviewTypes.Credential)
                {
                    return null;
                }

                // The card and its site are prepared before it is known whether any branch
                // applies. If neither branch succeeds, the card is discarded.
                Card newCard = new Card();
                newCard.Site = GetHighestSiteWithCreatePermissions(typeof(Card), suggestedCreationContext.ID, newCard.ID);

                if (ReviewBase.SiteCode_Transitions.Contains(rev.Transition))
                {
                    // handling for the site code method. We query the card templates whose card format is suitable for site code entry
                    var cardFormatID = Convert.ToInt32(rev.Object_2);
                    // The template must have this format ID and a format among SITE_CODE_TYPES.
                    // Only the first match is used.
                    var cardTemplate = session.CreateQuery<CardTemplate>().Where(
                        Filter.And(
                            Filter.Equal(StringPool.ReadString(31442), cardFormatID),
                            Filter.AnyOf(StringPool.ReadString(31471), CardFormat.SITE_CODE_TYPES)
                        )
                    ).List().FirstOrDefault();
                    // With no matching template, control falls through to the direct-entry check,
                    // which still applies if the transition is also in that set.
                    if (null != cardTemplate)
                    {
                        newCard.CardType = cardTemplate;
                        // Object_1 is stored as the card number in string form.
                        newCard.CardNumber = Convert.ToString(rev.Object_1);
                        return SaveCardIfNew(newCard, session);
                    }
                }
                if (ReviewBase.DirectEntry_Transitions.Contains(rev.Transition))
                {
                    // Only a byte array payload is handled. Any other Object_1 ends in the null
                    // return.
                    if (rev.Object_1 is byte[] rawData)
                    {
                        // handling for raw data. We don't know at this point which card format the raw data represents so we need to find it.
                        var cardFmt = GetCardFormatForContext(session, rev.Entity_1, suggestedCreationContext);
                        var found = FindOrAddCardByRawData(cardFmt, rawData, suggestedCreationContext);

                        var foundCard = found.Item1;
                        // Any result except CouldNotManufacture, including existing cards, goes
                        // through SaveCardIfNew. That call may return a different stored card with
                        // the same card data.
                        if (found.Item2 != CredentialBase.FindResult.CouldNotManufacture)
                        {
                            return SaveCardIfNew(foundCard, session);
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The card format is resolved in three steps: a default format shared by all RFID readers
        /// on a door access module, then the nearest site up the hierarchy with a configured
        /// format, then a fallback query.
        /// </summary>
        private static CardFormat GetCardFormatForContext(ISession session, Entity triggerLocation, SiteKeyword suggestedCreationContext)
        {
            if(triggerLocation is IDoorAccessModule)
            {
                // Reloads the trigger entity by ID through this session before reading its
                // readers.
                var dam2 = session.GetObject<Entity>(triggerLocation.ID) as IDoorAccessModule;
                if (null!= dam2)
                {
                    var formatsFromModule = dam2.Readers.Where(v => v is IRFID_Reader).Select(v => ((IRFID_Reader)v).DefaultCardFormat);
                    if (formatsFromModule.Any())
                    {
                        // A format is returned only when every RFID reader agrees. Formats A and A
                        // yield A, while A and B fall through to the site walk.
                        if (formatsFromModule.All(v => v.Equals(formatsFromModule.First())))
                        {
                            return formatsFromModule.First();
                        }
                    }
                    // Without a unanimous format, the module's own site replaces the suggested
                    // context as the starting point of the site walk.
                    suggestedCreationContext = (dam2 as Entity).Site;
                }
            }

            var allSites = session.CreateQuery<SiteKeyword>().List().ToDictionary(v => v.ID);
            // ToDictionary throws if two site property rows share an ID.
            var siteProperties = session.CreateQuery<SiteProperties>().List().ToDictionary(v => v.ID);
            SiteKeyword curSite = suggestedCreationContext;
            // Walks from the starting site through its parents, and the first site whose
            // properties carry a non-null format wins. The walk ends when Parent is not a
            // SiteKeyword, because the as cast then yields null.
            while (null != curSite)
            {
                if (siteProperties.TryGetValue(curSite.ID, out SiteProperties properties))
                {
                    if (null != properties.CardFormat)
                        return properties.CardFormat;
                }
                curSite = curSite.Parent as SiteKeyword;
            }
            // Fallback when no module or site supplies a format: the first card format whose
            // filtered field equals CardTypes.Card.
            return session.CreateQuery<CardFormat>().Where(Filter.Equal(StringPool.ReadString(30898), CardTypes.Card)).FirstResult();
        }

        /// <summary>
        /// Check connection with the server is active 
        /// </summary>
        public string CheckServerConnectivity()
        {
            // Returns the server application's string form, so any successful reply shows the RPC
            // channel reached the server.
            return ServerApplication.Current.ToString();
        }

        /// <summary>
        /// Retrieves settings relevant to the current system, such as static and dynamic session timeouts
        /// </summary>
        public SystemSettings GetSystemSettings()
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                return DatabaseManager.GetSystemSettings(session);
            }
        }

        /// <summary>
        /// Each call returns a new query object.
        /// </summary>
        public IModuleDashboardQuery CreateModuleQuery() => new ModuleDashboardQuery();

        public ActiveDirectorySchemaDetails GetADSchemaDetails(string adPath, string containerOU, string username, string passwordEncrypted)
        {
            // A blank or whitespace path is replaced by the resolved domain name. The path
            // actually used is returned in the result, so the caller can see it.
            var effectiveAdPath = string.IsNullOrWhiteSpace(adPath) ? Singletons.DomainLoginService.ResolveDomainName() : adPath;   // default path when blank
            using (var ad = new Singletons.DirectoryConnection(effectiveAdPath, null) { UserName = username })
            {
                // The OU and password are set on the connection before the three helper calls read
                // through it.
                ad.OU = containerOU;
                ad.SetPassword(passwordEncrypted);

                var users = Singletons.ActiveDirectoryHelper.GetAttributeNames(ad);
                var usersDetails = Singletons.ActiveDirectoryHelper.GetEntryDetails(ad);
                var groupsDetails = Singletons.ActiveDirectoryHelper.GetMemberEntries(ad);

                return new ActiveDirectorySchemaDetails(users, usersDetails, groupsDetails, effectiveAdPath);
            }
        }

        public DataTable TestImportFromActiveDirectorySettings(string adPath, string containerOU, string[] propertiesToImport, string groupNames, string username, string passwordEncrypted)
        {
            // Unlike GetADSchemaDetails, this method has no default path, so adPath is used
            // exactly as given.
            using (var ad = new Singletons.DirectoryConnection(adPath, null) { UserName = username })
            {
                ad.OU = containerOU;
                ad.SetPassword(passwordEncrypted);

                return Singletons.ActiveDirectoryHelper.GetEntriesTable(propertiesToImport, groupNames, ad);
            }
        }

        public int GetNumEntitiesMatchingQuery(Type entityType, FilterExpression toMatch)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                // Counts matching rows for the runtime entity type passed in, without loading the
                // entities.
                return session.CreateQuery(entityType).Where(toMatch).Count();
            }
        }

        public IEnumerable<string> GetAuditableTypeNames()
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var ret = new List<string>();
                // Runs a fixed SQL text from the string pool and collects the first column of each
                // row as a string.
                var reader = session.ExecuteReader(StringPool.ReadString(31502));
                while (reader.Read())
                    ret.Add(reader.GetString(0));
                return ret;
            }
        }

        public IEnumerable<IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader> GetDiscoveredSiferReadersInModule()
        {
            var ret = new List<IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader>();
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var lst = session.CreateQuery<IXLAVO.Integriti.DbObjects.DiscoveredSiferReader>().List();
                // Collects the serial numbers of SIFER readers whose filtered field is not null
                // into a hash set for constant-time lookup.
                var assgn = session.CreateQuery<SiferReader>().Where(Filter.IsNotNull(StringPool.ReadString(19970))).List().Select(v => v.SerialNumber);
                var lookup = new HashSet<string>(assgn);
                foreach (var it in lst)
                {
                    var insert = new IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader(it);
                    // A discovered reader whose serial number is in the set is marked in use. Both
                    // branches set an availability text from the string pool.
                    if (lookup.Contains(insert.SerialNumber))
                    {
                        insert.InUse = true;
                        insert.Availability = StringPool.ReadString(31585);
                    }
                    else
                    {
                        insert.InUse = false;
                        insert.Availability = StringPool.ReadString(31598);
                    }
                    ret.Add(insert);
                }
                return ret;
            }
        }
        public void AutoNameFenceCTInputs(IntrepidCTProgramming ct)
        {
            // A null programming object makes the call return without opening a session.
            if (ct == null)
                return;
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                // All seventeen fence maps name their inputs through the same session, in order
                // from 1 to 17.
                ct.FenceMap1.AutoNameInputs(session);
                ct.FenceMap2.AutoNameInputs(session);
                ct.FenceMap3.AutoNameInputs(session);
                ct.FenceMap4.AutoNameInputs(session);
                ct.FenceMap5.AutoNameInputs(session);
                ct.FenceMap6.AutoNameInputs(session);
                ct.FenceMap7.AutoNameInputs(session);
                ct.FenceMap8.AutoNameInputs(session);
                ct.FenceMap9.AutoNameInputs(session);
                ct.FenceMap10.AutoNameInputs(session);
                ct.FenceMap11.AutoNameInputs(session);
                ct.FenceMap12.AutoNameInputs(session);
                ct.FenceMap13.AutoNameInputs(session);
                ct.FenceMap14.AutoNameInputs(session);
                ct.FenceMap15.AutoNameInputs(session);
                ct.FenceMap16.AutoNameInputs(session);
                ct.FenceMap17.AutoNameInputs(session);
            }
        }
    }
}
