/*
 * Imports the rows of a CSV file into the database as objects of one configured type. Import must
 * run first: it stores the settings, swaps the serialized navigation group for a live one and
 * makes sure some column is used as the key lookup. ImportFile then optionally decrypts the data,
 * resolves the column transforms and parses the CSV twice. The first pass registers each row with
 * an ImportObjectGetter so it can be linked to existing records, and the second pass yields the
 * objects that are imported. Matching records may then be deleted, and a summary is queued and
 * logged; Complete afterwards reloads ids through the same getter.
 */
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using App.Mqtt;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Singletons
{
    public partial class CsvImporter : CredentialImporterBase
    {
        /// <summary>
        /// Set by Import and read by every later step, so Import has to be called before
        /// ImportFile, GetTypeSettings or the delete helpers.
        /// </summary>
        private CSVImportSettings CSVImportSettings;
        /// <summary>
        /// Created anew on each ImportFile call; GetTypeSettings reads its Settings, so it cannot
        /// run before ImportFile has set this.
        /// </summary>
        private CsvDbObjectImporter Serializer;
        /// <summary>
        /// Holds the row links and mappings built during ImportFile; Complete reuses it, so
        /// Complete is only meaningful after ImportFile.
        /// </summary>
        private ImportObjectGetter ObjectGetter;

        public CsvImporter(ISessionProvider session, DatabaseManager server) : base(session, server)
        {

        }

        public override void Import(ImportSettings importSettings)
        {
            // Any other settings subtype, or null, makes the cast yield null and ends in
            // NotSupportedException.
            CSVImportSettings = importSettings as CSVImportSettings;
            if (CSVImportSettings == null) throw new NotSupportedException();
            ResolveSite();
            EnsureIdentifierColumnEnabled();
        }

        /// <summary>
        /// Takes the first mapping whose column name matches either resource name. It becomes the
        /// key lookup only when no mapping is one yet, so an explicit key choice is kept; with no
        /// match nothing changes.
        /// </summary>
        private void EnsureIdentifierColumnEnabled()
        {
            var mappings = CSVImportSettings.ColumnMappings;

            var idMapping = mappings.FirstOrDefault(c => c.ColumnName == ResourceStrings.FromMilliseconds(3385) || c.ColumnName == ResourceStrings.FromMilliseconds(12441));

            if (idMapping != null)
            {
                if (!CSVImportSettings.ColumnMappings.Any(c => c.KeyLookupSet))
                {
                    idMapping.KeyLookupSet = true;
                }
            }
        }

        /// <summary>
        /// Loads the group by its serialized ID; when no object is found it falls back to the group
        /// with ID 1. The loaded object stays on the settings after the session is disposed.
        /// </summary>
        private void ResolveSite()
        {
            using (var session = SessionProvider.GetSession())
            {
                var settings = CSVImportSettings;

                var site = session.GetObject<NavigationGroup>(CSVImportSettings.NavigationGroupSerialized.ID);

                if (site == null)
                {
                    site = session.GetObject<NavigationGroup>(1);
                }

                settings.NavigationGroup = site;
            }
        }

        public override void ImportFile(byte[] data, bool isZipped)
        {
            var tracker = new AutoLog(LogLevel.Info, ResourceStrings.FromMilliseconds(114295));
            try
            {
                if (isZipped)
                {
                    const string attachmentKey = "00000000-0000-0000-0000-000000000000";
                    var decryption = new EasyCrypto(new Guid(attachmentKey));
                    decryption.Compress = true;
                    // Decryption also decompresses (Compress is set) using the import password; on
                    // failure the thrown exception reaches the catch below, which logs it and
                    // rethrows.
                    if (!decryption.TryDecrypt(data, out data, CSVImportSettings.Password, null))
                    {
                        throw new Exception("Unable to decrypt logon data");
                    }
                }

                ProgressTranslator.SetProgressScope(TS.Translate("Extracting zip"), 5, 10);

                ReportProgress("Extracting file", 0, 100);

                Serializer = new CsvDbObjectImporter(CSVImportSettings);

                using (var session = SessionProvider.GetSession())
                {
                    // Runs before parsing so constant values, entity maps and name lookups already
                    // hold live objects from this session when rows are read.
                    ApplyTransforms(session, CSVImportSettings.ColumnMappings);

                    ObjectGetter = new ImportObjectGetter();

                    var typeSettings = GetTypeSettings().Values;
                    // The source is dummy site 1. When the chosen group is not a SiteKeyword (a
                    // label, say), the target is dummy site 1 as well, so the site mapping changes
                    // nothing.
                    var source = NavigationGroup.DummySite<SiteKeyword>(1);
                    var target = CSVImportSettings.NavigationGroup as SiteKeyword;
                    if (target == null)
                    {
                        target = NavigationGroup.DummySite<SiteKeyword>(1);
                    }
                    ObjectGetter.LoadMappings(typeSettings, new ControllerMapping[0], new[] { new SiteMapping(source, target) });

                    ReportProgress("Parsing csv file", 10, 100);
                    // First pass over a fresh stream: each parsed object is registered under the
                    // type name and a 1-based row number, so the third record becomes (TypeName,
                    // 3).
                    using (Stream extractedStream = new MemoryStream(data))
                    {
                        int row = 1;
                        foreach (var dbobject in Serializer.ProcessRecords(extractedStream))
                        {
                            ObjectGetter.RegisterLink(new TypedIdentifier(CSVImportSettings.TypeName, row++), dbobject);
                        }
                    }

                    ReportProgress(ResourceStrings.FromMilliseconds(114563), 20, 100);
                    ObjectGetter.ApplyMappings(session);

                    // In CreateNew mode every row makes a new object, so links to existing records
                    // are neither resolved nor stored.
                    if (CSVImportSettings.UpdateMode != TypeImportBehaviour.CreateNew)
                    {
                        ReportProgress(ResourceStrings.FromMilliseconds(114604), 25, 100);
                        ObjectGetter.ResolveLinks(session);
                        ObjectGetter.StoreObjectGuids();
                    }

                    // Set before the second pass so the records parsed next take their identities
                    // from the getter's resolved links.
                    Serializer.SetIdentitySource(ObjectGetter);

                    ProgressTranslator.SetProgressScope(ResourceStrings.FromMilliseconds(114655), 30, 100);

                    List<DBObject> objects;
                    // A new stream is needed because the first pass consumed the previous one.
                    using (Stream extractedStream = new MemoryStream(data))
                    {
                        objects = Serializer.ProcessRecords(extractedStream).ToList();
                    }

                    var deletedIdentifiers = Serializer.ImportAffectedIdentities;
                    // Drops nulls and objects whose identity is among the identities to delete,
                    // then removes duplicates; for five parsed objects with one null and one
                    // marked for deletion, three remain.
                    objects = objects.Where(o => o != null && !deletedIdentifiers.Any(t => Equals(t.ID, o.GetIdentity()))).Distinct().ToList();

                    ImportObjects(session, objects, ObjectGetter, out int skipped);

                    // Marked identities are deleted in a separate session after the import, not
                    // imported.
                    DeleteObjects(deletedIdentifiers);

                    int? deletedMissing = null;
                    if (CSVImportSettings.ReSynchroniseNavigationGroup)
                    {
                        // Deletes objects of the type in the group that this import did not
                        // contain; left null when resynchronising is off, so it counts as zero
                        // below.
                        deletedMissing = DeleteMissingObjects(objects);
                    }

                    // Total deletions are the marked ones plus the missing ones, for example 2 + 3
                    // = 5; the imported count is objects.Count minus the skipped ones.
                    int deleted = deletedIdentifiers.Count;
                    if (deletedMissing.HasValue)
                    {
                        deleted += deletedMissing.Value;
                    }

                    QueueReview(string.Format(ResourceStrings.FromMilliseconds(114694), objects.Count - skipped, deleted, Serializer.NumRecordsSkipped, skipped, deletedIdentifiers.Count, deletedMissing.HasValue ? deletedMissing.Value : 0));
                    tracker.AppendToMessage(ResourceStrings.FromMilliseconds(114990), objects.Count - skipped, deleted, Serializer.NumRecordsSkipped, skipped, deletedIdentifiers.Count, deletedMissing.HasValue ? deletedMissing.Value : 0);
                }
            }
            catch (Exception ex)
            {
                tracker.IgnoreOnCustomCondition(() => true);
                // The failure is logged as a warning and a review message with its text is queued
                // before the exception is rethrown; the finally disposes the tracker on both
                // paths.
                Log.WriteException(LogLevel.Warning, ex, ResourceStrings.FromMilliseconds(115242));
                QueueReview(string.Format(ResourceStrings.FromMilliseconds(115277), ex.Message));
                throw;
            }
            finally
            {
                tracker.Dispose();
            }
        }

        public override void Complete()
        {
            using (var tracker = new AutoLog(LogLevel.Info, ResourceStrings.FromMilliseconds(115324)))
            {
                using (var session = SessionProvider.GetSession())
                {
                    // Uses the getter left by ImportFile to reload ids from a fresh session.
                    ObjectGetter.ReloadIds(session);
                    QueueReview(TS.Translate(ResourceStrings.FromMilliseconds(115365)));
                    tracker.AppendToMessage(ResourceStrings.FromMilliseconds(115482));
                }
            }
        }

        /// <summary>
        /// Depth-first: each mapping's own transform is handled before its nested columns are
        /// recursed into.
        /// </summary>
        private void ApplyTransforms(ISession session, IEnumerable<CSVColumnMapping> mappings)
        {
            foreach (var mapping in mappings)
            {
                ApplyTransforms(session, mapping.Transformation);
                ApplyTransforms(session, mapping.NestedColumns);
            }
        }

        /// <summary>
        /// Session-bound setup depends on the transform's type; Initialise then runs for every
        /// non-null transform, including types the switch does not match.
        /// </summary>
        private void ApplyTransforms(ISession session, CSVImportTransform transform)
        {
            if (transform == null)
            {
                return;
            }

            switch (transform)
            {
                case CSVTransformConstantValue constant:
                    {
                        if (constant.ValueID != null)
                        {
                            // Loads the constant by its type name and ID so it holds a live
                            // DBObject.
                            constant.Value = (DBObject)session.GetObject(ORMTypeInfo.Get(constant.TypeName).Type, constant.ValueID);
                        }
                        break;
                    }
                case CSVTransformMapStringToEntity map:
                    {
                        // Only entries that still lack an entity but have a target ID are handled.
                        // They are grouped by target type so a single AnyOf query per type fetches
                        // every ID, and entries whose ID is not found keep EntityTo null.
                        var groups = map.Entries
                            .Where(m => m.EntityTo == null && m.ToId != null)
                            .GroupBy(m => ORMTypeInfo.Get(m.ToType).Type);

                        foreach (var group in groups)
                        {
                            var ids = group.Select(m => m.ToId).Distinct();
                            var entities = session.CreateQuery(group.Key)
                                .Where(IXLAVO.ORM.Filter.AnyOf(ResourceStrings.FromMilliseconds(3385), ids))
                                .List()
                                .OfType<DBObject>()
                                .ToDictionary(o => o.GetIdentity());

                            foreach (var entityMapping in group)
                            {
                                if (entities.TryGetValue(entityMapping.ToId, out var entity))
                                {
                                    entityMapping.EntityTo = entity;
                                }
                            }
                        }
                        break;
                    }
                case CSVTransformNameLookup lookup:
                    {
                        if (lookup.DefaultSite != null)
                        {
                            // Reloads the default site by ID in this session, then loads keywords
                            // and hooks the allocator used for new IDs.
                            lookup.DefaultSite = session.GetObject<SiteKeyword>(lookup.DefaultSite.ID);
                        }

                        lookup.LoadKeywords(session);
                        lookup.GetNextID = ControllerIdAllocator.FindAllocatedId;
                        break;
                    }
            }

            transform.Initialise();
        }

        /// <summary>
        /// Builds a single entry keyed by the type name from the parser's settings; the navigation
        /// group is null when AllSites is set, otherwise it identifies the chosen group.
        /// </summary>
        protected override Dictionary<string, TypeImportSettings> GetTypeSettings()
        {
            var typeImportSettings = new Dictionary<string, TypeImportSettings>();

            var settings = Serializer.Settings;
            string typeName = settings.TypeName;

            TypeImportSettings importSettings = new TypeImportSettings();
            importSettings.TypeName = settings.TypeName;
            importSettings.Behaviour = settings.UpdateMode;
            importSettings.KeyFields = settings.MatchOn;

            TypedIdentifier site;
            if (!settings.AllSites)
            {
                site = new TypedIdentifier(settings.NavigationGroup);
            }
            else
            {
                site = null;
            }

            importSettings.NavigationGroup = site;

            typeImportSettings.Add(typeName, importSettings);

            return typeImportSettings;
        }

        /// <summary>
        /// Leaves any other object type untouched. Entities get the label group added when it is a
        /// label they lack (compared by ID, so no duplicate); users go through credential import
        /// with the configured clash behaviour.
        /// </summary>
        private void PrepareObject(ISession session, DBObject dbobject)
        {
            if (!(dbobject is AbstractIntegritiObject))
            {
                return;
            }

            if (dbobject is Entity entity)
            {
                var label = CSVImportSettings.NavigationGroup as LabelKeyword;
                if (label != null)
                {
                    if (!entity.Keywords.Any(l => l.ID == label.ID))
                    {
                        entity.Keywords.Add(label);
                    }
                }
            }

            if (dbobject is User user)
            {
                ImportUserCredentials(session, user, CSVImportSettings.CredentialClashBehaviour);
            }
        }

        /// <summary>
        /// Each identifier is deleted by type and ID inside one session of its own.
        /// </summary>
        private void DeleteObjects(IEnumerable<TypedIdentifier> identifiers)
        {
            using (var session = SessionProvider.GetSession())
            {
                foreach (var identifier in identifiers)
                {
                    session.Delete(identifier.Type, identifier.ID);
                }
            }
        }

        /// <summary>
        /// Only site or label groups are accepted, and anything else throws. A site is matched by
        /// equality on one field, a label by collection membership, and either is combined with
        /// NoneOf the imported identities. The count is taken before deleting, so 10 objects in a
        /// site with 7 imported deletes and returns 3.
        /// </summary>
        private int DeleteMissingObjects(IEnumerable<DBObject> imported)
        {
            Type type = ORMTypeInfo.Get(CSVImportSettings.TypeName).Type;

            using (var session = SessionProvider.GetSession())
            {
                if (!(CSVImportSettings.NavigationGroup is SiteKeyword))
                {
                    if (!(CSVImportSettings.NavigationGroup is LabelKeyword))
                    {
                        throw new NotSupportedException();
                    }
                }

                var siteFilter = CSVImportSettings.NavigationGroup is SiteKeyword
                    ? IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(11955), CSVImportSettings.NavigationGroup.ID)
                    : IXLAVO.ORM.Filter.CollectionContains(ResourceStrings.FromMilliseconds(27898), new int[] { CSVImportSettings.NavigationGroup.ID });

                var missingFilter = IXLAVO.ORM.Filter.NoneOf(ResourceStrings.FromMilliseconds(3385), imported.Select(o => o.GetIdentity()).Distinct());

                var query = session.CreateQuery(type).Where(IXLAVO.ORM.Filter.And(siteFilter, missingFilter));

                int count = query.Count();

                foreach (object missing in query.List())
                {
                    session.Delete(missing);
                }

                return count;
            }
        }
    }
}
