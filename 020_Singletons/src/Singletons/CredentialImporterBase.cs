using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Handles importing of users and their credentials.
    /// </summary>
    public abstract class CredentialImporterBase
    {
        /// <summary>
        /// The block size to use when committing objects.
        /// </summary>
        private const int BLOCK_SIZE = 500;

        /// <summary>
        /// The session provider.
        /// </summary>
        protected ISessionProvider SessionProvider;

        protected DatabaseManager ImportSource;

        protected ISession Session;

        /// <summary>
        /// The objects to commit.
        /// </summary>
        protected List<IGrouping<Type, DBObject>> GroupedObjects;

        /// <summary>
        /// Gets a value indicating whether ShouldCancel.
        /// </summary>
        private volatile bool _shouldCancel;


        public event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// Import method constructor
        /// </summary>
        /// <param name="sessionProvider"></param>
        /// <param name="importSource"></param>
        public CredentialImporterBase(ISessionProvider sessionProvider, DatabaseManager importSource)
        {
            SessionProvider = sessionProvider;
            ImportSource = importSource;
        }

        /// <summary>
        /// Runs the import with the specified settings.
        /// </summary>
        /// <param name="importSettings">The import settings.</param>
        public abstract void Import(ImportSettings importSettings);

        /// <summary>
        /// Imports the specified file contents.
        /// </summary>
        /// <param name="data">The file contents.</param>
        /// <param name="validateOnly">The import option flag.</param>
        public abstract void ImportFile(byte[] data, bool validateOnly);

        /// <summary>
        /// Completes the import.
        /// </summary>
        public abstract void Complete();

        /// <summary>
        /// Progress
        /// </summary>
        protected ProgressTranslator ProgressTranslator = new ProgressTranslator();
        
        /// <summary>
        /// Objects to save.
        /// </summary>
        protected HashSet<DBObject> ProcessedObjects = new HashSet<DBObject>();

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="maximum">The maximum.</param>
        protected void ReportProgress(string action, int progress, int maximum)
        {
            // The translator may rewrite the action, the value and the maximum, all passed by ref,
            // before they are reported.
            ProgressTranslator.TranslateProgress(ref action, ref progress, ref maximum);

            // The handler is copied to a local so that a subscriber removed on another thread
            // cannot cause a null call between the check and the invoke.
            var progressChanged = Progress;
            if (progressChanged != null)
            {
                progressChanged(this, new ProgressEventArgs(ProgressEventArgs.ProgressStatus.InProgress, progress, maximum, text: action));
            }
        }

        /// <summary>
        /// Creates an appropriate import object based on the input settings.
        /// </summary>
        /// <param name="sessionProvider">
        /// The session provider.
        /// </param>
        /// <param name="importSource">
        /// The import source.
        /// </param>
        /// <param name="importSettings">
        /// The import settings.
        /// </param>
        /// <returns>
        /// The <see cref="CredentialImporterBase"/> Import object.
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// </exception>
        public static CredentialImporterBase Create(ISessionProvider sessionProvider, DatabaseManager importSource, ImportSettings importSettings)
        {
            // Only Xml and Csv import types have importers; any other type throws.
            switch (importSettings.ImportType)
            {
                case ImportSettings.ImportTypes.XMLTemplate:
                    return new XmlSiteImporter(sessionProvider, importSource);
                case ImportSettings.ImportTypes.CSVData:
                    return new CsvImporter(sessionProvider, importSource);
                default:
                    throw new NotSupportedException(string.Format(Resources.StaticHelper_Create_, importSettings.ImportType));
            }
        }

        /// <summary>
        /// Get the per type import settings.
        /// </summary>
        protected virtual Dictionary<string, TypeImportSettings> GetTypeSettings()
            => null;

        public void Cancel()
        {
            // The flag is volatile so that a Cancel from another thread is seen by the import
            // thread. It only takes effect where ThrowIfCancelled is called.
            _shouldCancel = true;
        }

        protected void ThrowIfCancelled()
        {
            if (_shouldCancel)
            {
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// Imports the specified cards into the specified database.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="credentialClashBehaviour">The credential clash behaviour.</param>
        public static void ImportUserCredentials(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour)
        {
            ImportCards(session, user, credentialClashBehaviour);
            ImportRemotes(session, user, credentialClashBehaviour);
        }

        /// <summary>
        /// Commit the cards for a user to the database
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <param name="credentialClashBehaviour"></param>
        internal static void ImportCards(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour)
        {
            // Every card is saved, dirty or not. Only dirty cards get the default site keyword and
            // the clash check.
            foreach (var card in user.Cards.ToList())
            {
                if (card.IsDirty)
                {
                    if (card.Site == null)
                    {
                        card.Site = user.Site;
                    }

                    var cardInDatabase = LookupCard(session, card, user);
                    if (cardInDatabase != null)
                    {
                        // Inactive incoming cards skip clash handling and are saved as they are.
                        if (CredentialBase.ActiveCredentialStates.Contains(card.State))
                        {
                            bool handled = CommitCard(session, user, credentialClashBehaviour, card, cardInDatabase);

                            if (handled)
                            {
                                continue;
                            }

                            throw new InvalidOperationException(string.Format(Resources.ImportMethod_CommitCredential_Credential_Code__0__Exists, user, cardInDatabase.User));
                        }
                    }

                    session.Save(card);
                }
                else
                {
                    session.Save(card);
                }
            }
        }

        /// <summary>
        /// "finds" a card in the system.
        /// first attempts the unique card id lookup, then the card code and site, or the card data.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="card"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private static Card LookupCard(ISession session, Card card, User user)
        {
            try
            {
                card.UpdateCardData();
            }
            catch
            {
            }

            // The unique id built from the card number and the user's site code is tried first. It
            // takes priority over the code or data match below.
            var cardByUniqueId = session.ToDialect().FindCardByNumber(session, GetUniqueCardId(card.CardNumber, user));
            if (cardByUniqueId != null)
            {
                return cardByUniqueId;
            }

            FilterExpression filter;
            // With no card data and no code, only the card's own Id can identify it. With no card
            // data but a code, the code is matched within the same primary site, or among cards
            // with no primary site.
            if (IsClearingCard(card.CardData) && string.IsNullOrEmpty(card.CardNumber))
            {
                filter = Filter.Equal(nameof(Card.ID), card.ID);
            }
            else if (IsClearingCard(card.CardData))
            {
                filter = card.Site != null
                    ? Filter.And(Filter.Equal(nameof(Card.CardNumber), card.CardNumber), Filter.Equal(nameof(Card.Site), card.Site.ID))
                    : Filter.And(Filter.Equal(nameof(Card.CardNumber), card.CardNumber), Filter.IsNull(nameof(Card.Site)));
            }
            else
            {
                filter = Filter.Equal(nameof(Card.CardData), card.CardData);
            }

            // Several rows can match the filter, so the order picks one: non-deleted rows first,
            // then the highest CredentialState value, then the lowest Id. The first row wins.
            var list = session.CreateQuery<Card>()
                .Where(filter)
                .OrderBy(nameof(Card.State), SortOrder.Descending)
                .OrderBy(nameof(Card.ID), SortOrder.Ascending).List();

            return list.FirstOrDefault();
        }

        /// <summary>
        /// Generates a unique id for the card based on the user's site code and card number.
        /// </summary>
        /// <param name="cardnumber">
        /// The cardnumber.
        /// </param>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <returns>
        /// Unique id.
        /// </returns>
        private static string GetUniqueCardId(string cardnumber, User user)
        {
            // Builds a 24-character id: a two-digit number system followed by the card number,
            // minus its first two characters, left-padded with zeros to 22. A SiteCode of 0 is
            // treated as 1. For example, SiteCode 0 and card number "AB1234" give "01" +
            // "000000000000000000" + "1234". SiteCode 5 gives the prefix "05". Because of {0:D2},
            // a SiteCode of 100 or more widens the prefix.
            int numberSystem = user.SiteCode == 0 ? 1 : user.SiteCode;
            // Card numbers shorter than two characters drop what they have, so the remainder is
            // empty and the result is the prefix plus 22 zeros.
            int prefixLength = cardnumber.Length < 2 ? cardnumber.Length : 2;
            var cardNumberUniqueId = cardnumber.Substring(prefixLength, cardnumber.Length - prefixLength).PadLeft(22, '0');
            return string.Format("{0:D2}{1}", numberSystem, cardNumberUniqueId);
        }

        /// <summary>
        /// Determines if the card data is missing or empty.
        /// </summary>
        /// <param name="nexaCard">Card data to check.</param>
        /// <returns>
        /// A bool indicating if the card data is missing or empty.
        /// </returns>
        private static bool IsClearingCard(byte[] nexaCard)
        {
            return nexaCard == null || nexaCard.Count() == 0;
        }

        /// <summary>
        /// Commit a card
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <param name="credentialClashBehaviour"></param>
        /// <param name="cardToSave"></param>
        /// <param name="cardInDatabase"></param>
        /// <returns></returns>
        private static bool CommitCard(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour, Card cardToSave, Card cardInDatabase)
        {
            // The incoming card may take the existing record's place if overwrite is chosen, if
            // the existing card is not active, if it has no user, or if it already belongs to this
            // user.
            if (credentialClashBehaviour == CredentialClashBehaviour.TakeExistingCredential
                || !CredentialBase.ActiveCredentialStates.Contains(cardInDatabase.State)
                || cardInDatabase.User == null
                || cardInDatabase.User.ID == user.ID)
            {
                // Same primary site, both null or equal: the incoming card takes over the existing
                // record by adopting its Id, so an update is made and no duplicate is added. If
                // the Ids already match, nothing is saved here and the caller skips its own save.
                if ((cardInDatabase.Site == null && cardToSave.Site == null)
                    || (cardInDatabase.Site != null && cardInDatabase.Site.Equals(cardToSave.Site)))
                {
                    if (cardToSave.ID.Equals(cardInDatabase.ID))
                    {
                        return true;
                    }

                    cardToSave.ID = cardInDatabase.ID;
                    session.Save(cardToSave);
                }
                else if (CredentialBase.ActiveCredentialStates.Contains(cardToSave.State))
                {
                    // Clash
                    cardInDatabase.State = CredentialState.Suspended;
                    session.Save(cardInDatabase);
                    session.Save(cardToSave);
                }

                return true;
            }

            // Under Continue, a clash with another user's active card is kept by suspending the
            // incoming card instead of failing.
            if (credentialClashBehaviour == CredentialClashBehaviour.RemoveOrInvalidateCredential)
            {
                cardToSave.State = CredentialState.Suspended;
                session.Save(cardToSave);
                return true;
            }

            // A false result makes ImportCards throw, which is the abort path.
            return false;
        }

        /// <summary>
        /// Commits the RfRemotes.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="credentialClashBehaviour">The credential clash behaviour.</param>
        internal static void ImportRemotes(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour)
        {
            // The filtered list is a snapshot because CommitRfRemote removes and adds entries in
            // user.RfRemotes during this loop.
            foreach (var rfRemote in user.RfRemotes.Where(x => x.IsDirty).ToList())
            {
                if (rfRemote.Site == null)
                {
                    rfRemote.Site = user.Site;
                }

                var rfRemoteInDatabase = session.CreateQuery<RfRemote>()
                    .Where(Filter.Equal(nameof(RfRemote.FobData), rfRemote.FobData))
                    .OrderBy(nameof(RfRemote.State), SortOrder.Descending)
                    .List().FirstOrDefault();

                if (rfRemoteInDatabase != null)
                {
                    if (CredentialBase.ActiveCredentialStates.Contains(rfRemote.State))
                    {
                        CommitRfRemote(session, user, credentialClashBehaviour, rfRemote, rfRemoteInDatabase);
                        continue;
                    }
                }

                session.Save(rfRemote);
            }
        }

        /// <summary>
        /// Commits a RF remote.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="user">The user.</param>
        /// <param name="credentialClashBehaviour">The credential clash behaviour.</param>
        /// <param name="remote">The remote.</param>
        /// <param name="rfRemoteInDatabase">The RF remote in database.</param>
        /// <returns>
        /// Whether the remote was handled.
        /// </returns>
        private static bool CommitRfRemote(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour, RfRemote remote, RfRemote rfRemoteInDatabase)
        {
            if (credentialClashBehaviour == CredentialClashBehaviour.TakeExistingCredential
                || !CredentialBase.ActiveCredentialStates.Contains(rfRemoteInDatabase.State)
                || rfRemoteInDatabase.User == null
                || rfRemoteInDatabase.User.ID == user.ID)
            {
                if ((rfRemoteInDatabase.Site == null && remote.Site == null)
                    || (rfRemoteInDatabase.Site != null && rfRemoteInDatabase.Site.Equals(remote.Site)))
                {
                    // On the same site, the incoming remote is swapped for the database record in
                    // the user's collection, so the existing record is reused. The remote is not
                    // saved here, and the database record is added only once.
                    var remotesByUser = user.RfRemotes;
                    remotesByUser.Remove(remote);
                    if (!remotesByUser.Any(x => rfRemoteInDatabase.ID.Equals(x.ID)))
                    {
                        remotesByUser.Add(rfRemoteInDatabase);
                    }
                }
                else if (CredentialBase.ActiveCredentialStates.Contains(remote.State))
                {
                    // Clash
                    rfRemoteInDatabase.State = CredentialState.Suspended;
                    session.Save(rfRemoteInDatabase);
                }

                return true;
            }

            if (credentialClashBehaviour == CredentialClashBehaviour.RemoveOrInvalidateCredential)
            {
                remote.State = CredentialState.Suspended;
                session.Save(remote);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Method will attempt to resolve a clash based on the Credential Clash Behaviour.
        /// </summary>
        /// <param name="session"></param>
        /// <param name="obj"></param>
        /// <param name="credentialClashBehaviour"></param>
        /// <param name="clashException"></param>
        /// <returns></returns>
        internal static bool TryResolveClash(ISession session, DBObject obj, CredentialClashBehaviour credentialClashBehaviour, CredentialClashException clashException)
        {
            // Abort never resolves a clash, whatever the object type.
            if (credentialClashBehaviour == CredentialClashBehaviour.SkipRow)
            {
                return false;
            }

            // Users are checked before credentials. Any other object type is reported as
            // unresolved.
            if (obj is User user)
            {
                return ResolveUserClash(session, user, credentialClashBehaviour, clashException);
            }
            else if (typeof(CredentialBase).IsAssignableFrom(obj.GetType()))
            {
                var credential = (CredentialBase)obj;
                return ResolveCredentialClash(session, credential, credentialClashBehaviour, clashException);
            }

            return false;
        }

        /// <summary>
        /// Attempt to resolve a clash of a User
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <param name="credentialClashBehaviour"></param>
        /// <param name="clashException"></param>
        /// <returns></returns>
        internal static bool ResolveUserClash(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour, CredentialClashException clashException)
        {
            if (clashException.ClashType == CredentialClashException.ClashTypes.CredentialCode)
            {
                return ResolveUserClashException(session, user, credentialClashBehaviour, clashException);
            }

            if (clashException.ClashType == CredentialClashException.ClashTypes.CardNumber)
            {
                if (clashException.ClashObject is Card)
                {
                    // The user's card is matched by its computed unique id rather than by its raw
                    // card number, matching the rule LookupCard uses.
                    var clashCode = GetUniqueCardId(((Card)clashException.ClashObject).CardNumber, user);
                    var userCard = user.Cards.FirstOrDefault(card => GetUniqueCardId(card.CardNumber, user) == clashCode);
                    return CommitCard(session, user, credentialClashBehaviour, userCard, clashException.ClashObject as Card);
                }
            }
            else if (clashException.ClashType == CredentialClashException.ClashTypes.RfSerialNumber)
            {
                if (clashException.ClashObject is RfRemote)
                {
                    // The user's remote is matched to the clashing one by Tag.
                    return CommitRfRemote(session, user, credentialClashBehaviour, user.RfRemotes.FirstOrDefault(remote => remote.FobData == ((RfRemote)clashException.ClashObject).FobData), clashException.ClashObject as RfRemote);
                }
            }

            return false;
        }

        /// <summary>
        /// Method to resolve a clash of a user code
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <param name="credentialClashBehaviour"></param>
        /// <param name="clashException"></param>
        /// <returns></returns>
        private static bool ResolveUserClashException(ISession session, User user, CredentialClashBehaviour credentialClashBehaviour, CredentialClashException clashException)
        {
            // Continue keeps the import going by clearing the incoming user's code. The existing
            // holder keeps it.
            if (credentialClashBehaviour == CredentialClashBehaviour.RemoveOrInvalidateCredential)
            {
                user.SecurityPin = string.Empty;

                return true;
            }

            // Overwrite clears and saves the existing holder's code so that the incoming user can
            // keep it. Without a known holder, the clash stays unresolved.
            if (credentialClashBehaviour == CredentialClashBehaviour.TakeExistingCredential)
            {
                if (clashException.ClashUser != null)
                {
                    var existingUser = clashException.ClashUser;
                    existingUser.SecurityPin = string.Empty;

                    session.Save(existingUser);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to resolve a clash of the credential code
        /// </summary>
        /// <param name="session"></param>
        /// <param name="credentialBase"></param>
        /// <param name="credentialClashBehaviour"></param>
        /// <param name="clashException"></param>
        /// <returns></returns>
        internal static bool ResolveCredentialClash(ISession session, CredentialBase credentialBase, CredentialClashBehaviour credentialClashBehaviour, CredentialClashException clashException)
        {
            // Credential-code clashes are never resolved at credential level. Only the user-level
            // path handles them.
            if (clashException.ClashType == CredentialClashException.ClashTypes.CredentialCode)
            {
                return false;
            }

            // Continue suspends the incoming credential but does not save it; the caller is left
            // to persist it.
            if (credentialClashBehaviour == CredentialClashBehaviour.RemoveOrInvalidateCredential)
            {
                credentialBase.State = CredentialState.Suspended;
            }
            else if (credentialClashBehaviour == CredentialClashBehaviour.TakeExistingCredential)
            {
                // Overwrite suspends and saves the clashing credential, and needs the clash object
                // to be known.
                if (clashException.ClashObject != null)
                {
                    var clashedCredential = clashException.ClashObject;
                    clashedCredential.State = CredentialState.Suspended;

                    session.Save(clashedCredential);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        protected void QueueReview(string auditMessage)
        {
            // Without a current operator there is no name to record, so no audit entry is queued.
            if (ImportSource.CurrentOperator == null)
            {
                return;
            }

            ImportSource.CurrentProvider.TrackReview(new Review(DateTimeOffset.Now, new OperatorActor { Name = ImportSource.CurrentOperator.Name }, ReviewBase.Transitions.Import, ReviewBase.Levels.Information, auditMessage));
        }
    }
}
