/*
 * Keeps an in-memory map from card templates to codec entries built from the database's card
 * formats, and rebuilds it when data changes. The constructor loads once and then subscribes to
 * messaging. LoadCardFormats links each card format, through a configured custom field, to a
 * second format by name, and validates that format. It then builds entries for templates whose
 * format was linked and swaps the whole map in at the end. Lookups read whichever map is current.
 * Change messages trigger reloads through a ThrottledAction, reload failures are logged, and
 * Dispose detaches the handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;

namespace Singletons
{
    public class VeldadexCardFormatCache : IDisposable
    {
        private DatabaseManager serverConnection;
        private VeldadexElevatorIntegrationServiceSettings settings;

        /// <summary>
        /// Never edited in place: each load assigns a complete new dictionary, so a lookup sees
        /// either the previous map or the finished new one.
        /// </summary>
        private ConcurrentDictionary<CardTemplate, CacheEntry>
            cacheEntries =
                new ConcurrentDictionary<CardTemplate, CacheEntry>();

        private ThrottledAction reloadAction;

        public VeldadexCardFormatCache(VeldadexElevatorIntegrationServiceSettings settings,
            DatabaseManager databaseManager)
        {
            serverConnection = databaseManager;
            this.settings = settings;
            reloadAction = new ThrottledAction(TimeSpan.FromSeconds(10));

            // The first load runs before subscribing and outside ReloadCardFormats, so an
            // exception here leaves the constructor instead of being logged.
            LoadCardFormats();

            serverConnection.MessagingServices.MessageReceived += OnMessageReceived;
        }


        void LoadCardFormats()
        {
            string format7Facility = settings.VeldadexCF_VeldadexCardFormatter;
            // With no custom field configured the method returns before the swap, so the current
            // map stays, which is empty on the first load.
            if (string.IsNullOrEmpty(format7Facility))
            {
                return;
            }

            // Entries collect in a local map so a load that fails partway never replaces the live
            // one.
            var cards = new ConcurrentDictionary<CardTemplate, CacheEntry>();

            var db = serverConnection.GetSession();
            try
            {
                var session = new TemplateFilter();

                // All formats are read into memory once, and the name search below runs over this
                // list rather than querying per format.
                var allFormats = db.CreateLinqQuery<CardFormat>().ToList();
                session.VeldadexFormats = new Dictionary<CardFormat, CardFormat>();
                foreach (var format in allFormats)
                {
                    var formatNameFilter = new FormatNameFilter();
                    // The custom field named by the setting holds the name of the format to use; a
                    // format whose field is empty or not a string is skipped.
                    formatNameFilter.FormatName =
                        format.CustomFieldAccessor.GetValue(format7Facility) as
                            string;
                    if (string.IsNullOrEmpty(formatNameFilter.FormatName))
                        continue;

                    // Names compare case-insensitively, so a field value "veldadex 26" matches a
                    // format named "VELDADEX 26"; if several names match, the first in the list
                    // wins.
                    var veldadexFormat = allFormats.FirstOrDefault(formatNameFilter.MatchesFormatName);

                    if (veldadexFormat == null)
                    {
                        Log.Write(LogLevel.Warning, string.Concat(new string[] { "Card format used by ", settings.Name, " settings, card format '", format.ToString(), "' named '", formatNameFilter.FormatName, "' is not assigned to any table entry with type Common > Card Formats > Card Formats > Veldadex Card Format. Have you saved a Veldadex Costa configuration file?" }));
                    }
                    else if (veldadexFormat.CardType != CardTypes.CustomSoftwareCodec ||
                             veldadexFormat.SoftwareCodecSrc == null)
                    {
                        Log.Write(LogLevel.Warning, string.Concat(new string[] { "Card format used by ", settings.Name,
                            " settings, named \'", veldadexFormat.ToString(), "\' is not defined as an input mask card type. Assign this format to a Veldadex Costa configuration file, or change the integration to use a different format." }));
                    }
                    else
                    {
                        if (!HasValidWiegandLengths(veldadexFormat))
                            continue;

                        // The key is the referencing format, not the Veldadex one, so templates
                        // are later looked up by their own Format.
                        session.VeldadexFormats.Add(format, veldadexFormat);
                    }
                }

                // This runs after the loop because IsSupportedTemplate reads the finished
                // VeldadexFormats; the filter delegate is created once and stored on the session
                // object.
                var facilityCodeTemplates =
                    db.CreateLinqQuery<CardTemplate>().ToList().Where(session.CardTemplateFilter ?? (session.CardTemplateFilter = session.IsSupportedTemplate));

                foreach (var facilityCodeTemplate in facilityCodeTemplates)
                {
                    // The filter already ensured the template's format is a key, so the three
                    // indexer reads cannot miss; TryAdd keeps the first entry for a template that
                    // repeats.
                    cards.TryAdd(facilityCodeTemplate, new CacheEntry()
                    {
                        VeldadexFormat = session.VeldadexFormats[facilityCodeTemplate.Format],
                        Codec = new CodeSnippetCardCodec(session.VeldadexFormats[facilityCodeTemplate.Format].SoftwareCodecSrc),
                        VersionedId = new CustomEnhancementVersionedID(session.VeldadexFormats[facilityCodeTemplate.Format].SoftwareCodecSrc),
                    });
                }

            }
            finally
            {
                // The session is disposed on success and on failure; after an exception the swap
                // below is skipped.
                db?.Dispose();
            }

            cacheEntries = cards;
            Log.Write(LogLevel.Information, string.Concat("Load card codecs completed for ", settings.Name, ": ", cacheEntries.Count));
        }

        /// <summary>
        /// Returns false and logs when either Wiegand setting name is empty, or when parsing the
        /// format's lengths throws FormatException. The parsed values are not kept; only whether
        /// parsing succeeds decides the result.
        /// </summary>
        bool HasValidWiegandLengths(CardFormat cardFormat)
        {

            string facilityCodeLength7Facility = settings.VeldadexCF_VeldadexMediaDefinitionId;
            string cardCodeLength7Facility = settings.VeldadexCF_VeldadexMediaApplicationIds;
            if ((string.IsNullOrEmpty(facilityCodeLength7Facility)) ||
                (string.IsNullOrEmpty(cardCodeLength7Facility)))
            {
                Log.Write(LogLevel.Warning,
                    string.Concat("Card format used by ",
                        settings.Name, " settings: Wiegand length configuration missing."));
                return false;
            }


            try
            {
                var facilityCodeBitLength = settings.GetCardFormatNumber(cardFormat);
                var cardCodeBitLength = settings.GetCardFormatNumbers(cardFormat);
            }
            catch (FormatException d)
            {
                Log.Write(LogLevel.Warning,
                    string.Concat(new string[] { "Card format used by ",
                        settings.Name, " settings: invalid regex for Wiegand length configuration in '",
                        cardFormat.ToString(), "'. Update the configuration value in Database Server > Configuration > ",
                        cardFormat.Name, ", value ", d.Message }));
                return false;
            }

            return true;
        }

        void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Only data-change messages matter, and ChangeType.None is ignored.
            var dataChangedMessage = e.Message as DataChangedMessage;
            if (dataChangedMessage == null)
                return;

            if (dataChangedMessage.ChangeType == ChangeType.None)
                return;

            // Identified custom enhancement is changed for VELDADEX elevator integration, card template or card format.
            if (typeof(CustomEnhancement).Equals(dataChangedMessage.EntityType) ||
                typeof(CardTemplate).Equals(dataChangedMessage.EntityType) ||
                typeof(CardFormat).Equals(dataChangedMessage.EntityType))
            {
                // Changes to custom enhancements, templates or formats can arrive in bursts, so
                // reloads go through the throttled action instead of running once per message.
                reloadAction.Debounce(ReloadCardFormats, true);
            }
        }

        public bool HasCardAccess(CardTemplate cardTemplate, Card card)
        {
            // A template missing from the cache, for example one whose format failed validation,
            // gives false without calling a codec.
            if (!cacheEntries.TryGetValue(cardTemplate, out var value))
                return false;

            Log.Write(LogLevel.Information, string.Concat(new string[] { "Card format used by ", settings.Name, " settings: card data with card assigned facility code is being overridden with local facility code ", card.ToString(), " when using the supplied card format template format ", value.VeldadexFormat.ToString(), "." }));

            // The decision rests with the codec built from the Veldadex format's source, which
            // receives the format, template and card.
            return value.Codec.ToCardData(value.VeldadexFormat, cardTemplate, card);
        }

        public bool HasCardFloorAccess(CardTemplate cardTemplate, Card card)
        {
            if (!cacheEntries.TryGetValue(cardTemplate, out var value))
                return false;

            Log.Write(LogLevel.Information, string.Concat(new string[] { "Card format used by ", settings.Name, " settings: card data with cardholder facility code is being overridden with configured facility code ", card.ToString(), " when using the supplied card format template format ", value.VeldadexFormat.ToString(), "." }));

            // Same lookup and codec call as HasCardAccess; only the logged wording differs.
            return value.Codec.ToCardData(value.VeldadexFormat, cardTemplate, card);
        }

        public CardFormat GetCardFormat(Card card)
        {
            // The lookup is keyed by card.CardType, and null means no cached entry.
            if (!cacheEntries.TryGetValue(card.CardType, out var value))
                return null;

            return value.VeldadexFormat;
        }

        public void Dispose()
        {
            ReleaseResources(true);
        }

        /// <summary>
        /// Detaches the message handler so the cache no longer reacts to changes, and disposes the
        /// reload action.
        /// </summary>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (disposing)
            {
                serverConnection.MessagingServices.MessageReceived -= OnMessageReceived;
                reloadAction?.Dispose();
            }
        }

        private void ReloadCardFormats()
        {
            try
            {
                // The try/catch means a failed reload keeps the previous map and only logs, unlike
                // the first load in the constructor.
                LoadCardFormats();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, string.Concat("Card format used by ", settings.Name, " settings: load veldadex format template failed."));
            }
        }

        /// <summary>
        /// One cached result per template: the resolved Veldadex format, the codec compiled from
        /// its source and an ID derived from the same source.
        /// </summary>
        private class CacheEntry
        {
            public CodeSnippetCardCodec Codec;
            public CustomEnhancementVersionedID VersionedId;
            public CardFormat VeldadexFormat { get; set; }

            /// <summary>
            /// Two entries match only when the format ID, the row version and the versioned ID all
            /// agree.
            /// </summary>
            internal bool MatchesEntry(CacheEntry other)
            {
                if (VeldadexFormat.ID == other.VeldadexFormat.ID &&
                    VeldadexFormat.RowVersion == other.VeldadexFormat.RowVersion)
                {
                    return VersionedId.Equals(other.VersionedId);
                }

                return false;
            }
        }

        /// <summary>
        /// Holds the state for one load: the map from referencing format to Veldadex format and the
        /// template filter built on it.
        /// </summary>
        private sealed class TemplateFilter
        {
            public Dictionary<CardFormat, CardFormat> VeldadexFormats;
            public Func<CardTemplate, bool> CardTemplateFilter;

            // We don't store codecs for templates that don't have the Veldadex format 7 facility code (or we can't load the format)
            internal bool IsSupportedTemplate(CardTemplate cardTemplate)
            {
                // A template with no card format is excluded, which also avoids a null key lookup
                // in VeldadexFormats.
                return cardTemplate.Format != null && VeldadexFormats.ContainsKey(cardTemplate.Format);
            }
        }

        /// <summary>
        /// Carries the looked-up name so MatchesFormatName can serve as a FirstOrDefault predicate.
        /// </summary>
        private sealed class FormatNameFilter
        {
            public string FormatName;

            internal bool MatchesFormatName(CardFormat cardFormat)
            {
                return string.Equals(cardFormat.Name, FormatName, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
