/*
 * Sets up default access data: an administrator feature-permission set, a default site keyword and
 * partition, an admin operator type, and an import of settings from a file. The creation helpers
 * follow a get-or-create pattern, returning the first stored row or saving a new one through an
 * ORM session. The site keyword from the site helpers is what a newly created partition is
 * attached to. The import loads settings from the file, switches them to update-only, and then
 * passes them, together with the raw file bytes, to a credential importer.
 */
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Singletons
{
    public partial class AccessSetup
    {
        /// <summary>
        /// Builds an admin feature-permission set by assigning properties one by one while a change
        /// logger listens. It then throws if any display-named property was not recorded as
        /// changed, or if the finished set is not assignable.
        /// </summary>
        public static FeaturePermissions CreateFeaturePermissions()
        {
                var changes = new ChangedPropertyLog();
                var adminfeatures = new FeaturePermissions();
                changes.ChangedProperties = new List<string>();

                // From here on, property changes are recorded by name through this handler, so the
                // completeness check below can compare the recorded names against the required
                // ones.
                adminfeatures.PropertyChanged += changes.RecordPropertyName;
                adminfeatures.AccessBuilder = true;
                adminfeatures.MinReviewLevel = ReviewBase.Levels.Critical;
                adminfeatures.ClientTimeoutMode = ClientTimeoutMode.KillClient;
                adminfeatures.AccountPolicy = 2;
                adminfeatures.PasswordPolicy = 2;
                adminfeatures.InputModel = null;
                adminfeatures.WebMode = ViewReviewPermission.View;
                adminfeatures.CanGeneratePin = GeneratePinPermission.AnyPartition;
                adminfeatures.AccessEventHistory = true;
                adminfeatures.Configure = true;
                adminfeatures.Diagnostics = true;
                adminfeatures.HomePage = true;
                adminfeatures.InstallDbServer = true;
                adminfeatures.Maintenance = true;
                adminfeatures.Overrides_Arm = true;
                adminfeatures.Overrides_DoorLock = true;
                adminfeatures.Overrides_Door = true;
                adminfeatures.Overrides_Output = true;
                adminfeatures.Overrides_Sector = true;
                adminfeatures.Overrides_Utility = true;
                adminfeatures.Overrides_Zone = true;
                adminfeatures.AccessArlo = true;
                adminfeatures.AccessCustomer = true;
                adminfeatures.AccessItemView = true;
                adminfeatures.AccessLiveInputs = true;
                adminfeatures.AccessVideoView = true;
                adminfeatures.AccessVideoViewList = true;
                adminfeatures.Facilities = true;
                adminfeatures.PortalManage = true;
                adminfeatures.RfidInventory = true;
                adminfeatures.Sites = true;
                adminfeatures.AccessReview = true;
                adminfeatures.CctvEditCamera = true;
                adminfeatures.CctvEditCameraMaster = true;
                adminfeatures.CctvEditZone = false;
                adminfeatures.CctvViewUnassociatedCameras = false;
                adminfeatures.ControllerFileRead = false;
                adminfeatures.ControllerFileWrite = false;
                adminfeatures.ControllerRestart = false;
                adminfeatures.Devices = false;
                adminfeatures.ViewDevices = false;
                adminfeatures.DeviceSharingGroup = false;
                adminfeatures.ReviewDeviceSearch = false;
                adminfeatures.ViewEvents = false;
                adminfeatures.ReviewRulesEngines = false;
                adminfeatures.ViewSitePlan = false;
                adminfeatures.ViewVideo = false;
                adminfeatures.Portal = false;
                adminfeatures.SystemEvent = false;
                adminfeatures.PropertyChanged -= changes.RecordRawPropertyName;

                // Reflects over the object's properties and keeps only those the cache reports as
                // having a display name, mapped to their property names. These are the names that
                // must appear among the recorded changes.
                var existing = adminfeatures.GetType().GetProperties();
                var existingAllowedNames = existing.Where(CacheSlots.Instance.HasDisplayName).Select(CacheSlots.Instance.GetPropertyName).ToList();

                // TrimAtMarker cuts "FeaturePermissions2" at "Permission" (index 7). This adds
                // "Feature" to the recorded names, so a required name "Feature" is never reported
                // as missing.
                changes.ChangedProperties.Add(TrimAtMarker("FeaturePermissions2"));
                // Except yields every required name that was not recorded, without duplicates, and
                // all of them are joined into the exception message.
                var missing = existingAllowedNames.Except(changes.ChangedProperties).ToList();
                if (missing.Any())
                {
                    throw new Exception("Feature permissions not initialised: " + string.Join(", ", missing));
                }

                if (!IsFeatureAssignable(adminfeatures))
                {
                    throw new Exception("Feature permissions cannot be assigned");
                }

                return adminfeatures;
        }

        /// <summary>
        /// Returns the text before the first marker found, checking "Permission" first. Because
        /// "Permission" is a prefix of "Permissions", the second marker is only tried when the
        /// first is absent, and then it cannot match either. A name with no marker comes back
        /// unchanged.
        /// </summary>
        private static String TrimAtMarker(String name)
        {
            foreach (String marker in new[] { "Permission", "Permissions" })
            {
                if (name.Contains(marker))
                {
                    return name.Substring(0, name.IndexOf(marker));
                }
            }
            return name;
        }

        public static SiteKeyword GetOrCreateSiteKeyword(ISession session)
        {
            // Takes whichever site keyword the query yields first, so an existing keyword is
            // reused whatever its name; "Default Site" is used only when none is stored.
            SiteKeyword site = session.CreateQuery<SiteKeyword>()
                .FirstOrDefault();
            if (site == null)
            {
                site = new SiteKeyword { Name = "Default Site" };
                session.Save(site);
            }

            return site;
        }

        /// <summary>
        /// Opens a session just for the lookup or save and disposes it before returning.
        /// </summary>
        public static SiteKeyword GetOrCreateSiteKeyword(DatabaseManager connection)
        {
            using (ISession s = connection.GetSession())
            {
                return GetOrCreateSiteKeyword(s);
            }
        }

        /// <summary>
        /// The site argument is used only when no partition exists. An existing partition is
        /// returned whatever site it belongs to.
        /// </summary>
        public static Partition GetOrCreatePartition(DatabaseManager connection, SiteKeyword site)
        {
            ISession session = connection.GetSession();
            try
            {
                Partition partition = session.CreateQuery<Partition>().FirstOrDefault();
                if (partition == null)
                {
                    partition = new Partition { Site = site, Name="Default Partition", Notes="A partition for your Site. A Site can be divided into partitions" };
                    session.Save(partition);
                }
                return partition;
            }
            finally
            {
                // Disposing in finally releases the session even when the query or the save
                // throws.
                if (session != null) session.Dispose();
            }
        }

        #region Import / Export

        public static void ImportFromFile(DatabaseManager connection, String path)
        {
            var sw = Stopwatch.StartNew();
            var deserializer = new SettingsDeserializer();
            // The stream is closed right after loading, because the whole file is read again later
            // for the importer.
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                deserializer.Load(stream);
            }

            foreach (TypeImportSettings tis in deserializer.Settings.TypeSettings)
            {
                // Each type setting is forced to update-only import, whatever the file specified.
                tis.ImportBehaviour = TypeImportBehaviour.UpdateOnly;

                var keyAttr = AttributeHelper.GetFirstCustomAttribute<PrimaryKeyAttribute>(tis.Type, true);
                // Types whose primary-key attribute uses an identity generator get "Name" added to
                // their ignored properties, so Name is not imported for them.
                bool identityInsert = keyAttr != null && keyAttr.IdGeneratorType == IdentityGeneratorType.Identity;
                if (identityInsert)
                {
                    tis.IgnoredProperties.Add("Name");
                }
            }

            foreach (SiteMapping sm in deserializer.Settings.SiteMappings)
            {
                // Every site mapping has ThisSite set to 1 before the importer sees the settings.
                sm.ThisSite = 1;
            }

            CredentialImporterBase importer = CredentialImporterBase.Create(connection, connection, deserializer.Settings);
            importer.Import(deserializer.Settings);
            // The importer first gets the adjusted settings and then the file's full contents as
            // bytes, so the file is read twice in total.
            importer.ImportFile(File.ReadAllBytes(path), false);

            // Logs the file name without its directory and the elapsed time in seconds, measured
            // from before the file was opened.
            Log.Write(LogLevel.Debug, "import of {0} completed in {1}", new object[] { Path.GetFileName(path), sw.Elapsed.TotalSeconds });
        }

        #endregion

        #region ACL

        /// <summary>
        /// Matches on Name == "Admin"; when nothing matches, it builds a type from the instance's
        /// siteKeyword and saves it in the caller's session.
        /// </summary>
        private OperatorType GetOrCreateOperatorType(ISession session)
        {
            OperatorType orgAdmin = session.CreateQuery<OperatorType>().FirstOrDefault(c => c.Name == "Admin" );
            if (orgAdmin == null)
            {
                orgAdmin = CreateOperatorType(siteKeyword);
                session.Save(orgAdmin);
            }
            return orgAdmin;
        }

        private OperatorType CreateOperatorType(SiteKeyword site)
        {
            var orgAdmin = new OperatorType();
            // One site-level ACL is created: its bool properties start as true and IsGrant is set
            // to false.
            ACLSite acl = new ACLSite(orgAdmin, site);
            acl.InitializePrimitiveProperties(CacheSlots.Instance.IsBoolProperty, true);
            acl.IsGrant = false;
            orgAdmin.ACLList.Add(acl);

            foreach (Type t in IXLAVO.ORM.ORM.GetClassMappings().Where(CacheSlots.Instance.IsPermissionableEntityType))
            {
                // Only mapped permissionable types that carry ClassMappingAttribute directly, not
                // inherited, get an entry. Each entry starts with all of its permission-type
                // properties set to Deny.
                if (Attribute.IsDefined(t, typeof(ClassMappingAttribute), false))
                {
                    ACLEntityType obj = new ACLEntityType(t);
                    obj.InitializePrimitiveProperties(CacheSlots.Instance.IsPermissionTypeProperty, PermissionType.Deny);
                    acl.ACLEntityTypes.Add(obj);
                }
            }

            // Every bool feature permission is set to true; MinReviewLevel is then set separately
            // to Critical.
            orgAdmin.FeaturePermissions.InitializePrimitiveProperties(CacheSlots.Instance.HasBoolType, true);

            orgAdmin.FeaturePermissions.MinReviewLevel = ReviewBase.Levels.Critical;
            orgAdmin.Description = "Admin";
            return orgAdmin;
        }

        #endregion
    }
}
