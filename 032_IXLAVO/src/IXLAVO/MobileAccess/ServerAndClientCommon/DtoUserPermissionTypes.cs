/*
 * Static registry of the user permission types. The static constructor builds each permission
 * once, exposes it through a get-only property and files it in a dictionary keyed by its
 * descriptive ID. Callers read permissions through the properties, look one up by descriptive ID,
 * or join a set of them into a display string. Because all setup happens in the type initializer,
 * the first touch of any member builds the whole set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public static class DtoUserPermissionTypes
    {
        /// <summary>
        /// Keyed by DescriptivePermissionId rather than the short PermissionId, using the default
        /// case-sensitive comparer, so looking up "CfgRdr" fails while "ConfigureReaders" succeeds.
        /// The field initializer runs before the static constructor body, which is why the
        /// dictionary already exists when the Add calls reach it.
        /// </summary>
        private static Dictionary<string, DtoUserPermissionType> m_dictPermissions
            = new Dictionary<string, DtoUserPermissionType>();

        /// <summary>
        /// Get-only static auto-properties can be assigned only in the static constructor, so after
        /// type initialization each of these properties keeps referring to the same permission
        /// object.
        /// </summary>
        public static DtoUserPermissionType ConfigureReaders { get; }

        #region Newly-defined permissions:

        /// <summary>
        /// Each block creates one permission and registers it straight away. Registration order
        /// here does not follow DisplaySequence, which runs from 100 (ManageBusinessAccount) to 900
        /// (AccessAllCustomerSystems), so any ordered display has to sort on that number. A
        /// duplicate descriptive ID would make Add throw, and the failure would surface as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        static DtoUserPermissionTypes()
        {
            ConfigureReaders = new DtoUserPermissionType()
            {
                PermissionId = "CfgRdr",
                PermissionName = "Manage Readers",
                DisplaySequence = 600,
                ForBusinessOrCustomerSystem = false,
                ForTechsupport = true,
                DescriptivePermissionId = "ConfigureReaders",
            };
            // Registers under the descriptive ID set just above. A permission created without this
            // line would be reachable through its property but not through
            // GetPermissionByDescriptiveId.
            m_dictPermissions.Add(ConfigureReaders.DescriptivePermissionId, ConfigureReaders);

            // Unlike ConfigureReaders, this one is flagged for a business or customer system but
            // not for tech support.
            ManageIndividualsAccessToSystems = new DtoUserPermissionType()
            {
                PermissionId = "IndvAcssCs",
                PermissionName = "Can edit System managers (individuals)",
                DisplaySequence = 650,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = false,
                DescriptivePermissionId = "ManageIndividualsAccessToSystems",
            };
            m_dictPermissions.Add(ManageIndividualsAccessToSystems.DescriptivePermissionId, ManageIndividualsAccessToSystems);

            ManageBusinessAccount = new DtoUserPermissionType()
            {
                PermissionId = "MngAcct",
                PermissionName = "Can manage your Business account",
                DisplaySequence = 100,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = false,
                DescriptivePermissionId = "ManageBusinessAccount",
            };
            m_dictPermissions.Add(ManageBusinessAccount.DescriptivePermissionId, ManageBusinessAccount);

            ManageSystemUsersAndCredentials = new DtoUserPermissionType()
            {
                PermissionId = "MngCrdn",
                PermissionName = "Can edit System users and credentials",
                DisplaySequence = 500,
                ForBusinessOrCustomerSystem = false,
                ForTechsupport = true,
                DescriptivePermissionId = "ManageSystemUsersAndCredentials",
            };
            m_dictPermissions.Add(ManageSystemUsersAndCredentials.DescriptivePermissionId, ManageSystemUsersAndCredentials);

            ManageSystemSettings = new DtoUserPermissionType()
            {
                PermissionId = "MngCSAcct",
                PermissionName = "Can edit System settings",
                DisplaySequence = 400,
                ForBusinessOrCustomerSystem = false,
                ForTechsupport = true,
                DescriptivePermissionId = "ManageSystemSettings",
            };
            m_dictPermissions.Add(ManageSystemSettings.DescriptivePermissionId, ManageSystemSettings);

            ManageDealerAccessToSystems = new DtoUserPermissionType()
            {
                PermissionId = "MngCSDlr",
                PermissionName = "Can edit System managers (businesses)",
                DisplaySequence = 700,
                ForBusinessOrCustomerSystem = false,
                ForTechsupport = true,
                DescriptivePermissionId = "ManageDealerAccessToSystems",
            };
            m_dictPermissions.Add(ManageDealerAccessToSystems.DescriptivePermissionId, ManageDealerAccessToSystems);

            AddCustomerSystems = new DtoUserPermissionType()
            {
                PermissionId = "MngCSs",
                PermissionName = "Can add new Systems",
                DisplaySequence = 200,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = false,
                DescriptivePermissionId = "AddCustomerSystems",
            };
            m_dictPermissions.Add(AddCustomerSystems.DescriptivePermissionId, AddCustomerSystems);

            DeleteCustomerSystems = new DtoUserPermissionType()
            {
                PermissionId = "DelCSs",
                PermissionName = "Can delete systems",
                DisplaySequence = 250,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = false,
                DescriptivePermissionId = "DeleteCustomerSystems",
            };
            m_dictPermissions.Add(DeleteCustomerSystems.DescriptivePermissionId, DeleteCustomerSystems);

            // This is the only permission with both ForBusinessOrCustomerSystem and ForTechsupport
            // set to false.
            RequestCustomerSystemSupport = new DtoUserPermissionType()
            {
                PermissionId = "RqstCsSupt",
                PermissionName = "Can request support for Systems",
                DisplaySequence = 750,
                ForBusinessOrCustomerSystem = false,
                ForTechsupport = false,
                DescriptivePermissionId = "RequestCustomerSystemSupport",
            };
            m_dictPermissions.Add(RequestCustomerSystemSupport.DescriptivePermissionId, RequestCustomerSystemSupport);

            // ProvideCustomerSystemSupport is flagged for a business or customer system, but its
            // ForTechsupport flag is false.
            ProvideCustomerSystemSupport = new DtoUserPermissionType()
            {
                PermissionId = "TechSupt",
                PermissionName = "Can Support Customer Systems",
                DisplaySequence = 300,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = false,
                DescriptivePermissionId = "ProvideCustomerSystemSupport",
            };
            m_dictPermissions.Add(ProvideCustomerSystemSupport.DescriptivePermissionId, ProvideCustomerSystemSupport);

            // This permission and AccessAllCustomerSystems are the only two with both flags true.
            ViewInternalAdminPage = new DtoUserPermissionType()
            {
                PermissionId = "IntlAdmnPg",
                PermissionName = "View internal admin page",
                DisplaySequence = 800,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = true,
                DescriptivePermissionId = "ViewInternalAdminPage",
            };
            m_dictPermissions.Add(ViewInternalAdminPage.DescriptivePermissionId, ViewInternalAdminPage);

            AccessAllCustomerSystems = new DtoUserPermissionType()
            {
                PermissionId = "AllBusSys",
                PermissionName = "Access all customer systems",
                DisplaySequence = 900,
                ForBusinessOrCustomerSystem = true,
                ForTechsupport = true,
                DescriptivePermissionId = "AccessAllCustomerSystems",
            };
            m_dictPermissions.Add(AccessAllCustomerSystems.DescriptivePermissionId, AccessAllCustomerSystems);
        }

        /// <summary>
        /// Declared after the constructor but still assigned in it; having no initializers, their
        /// placement does not affect when they are set.
        /// </summary>
        public static DtoUserPermissionType ManageIndividualsAccessToSystems { get; }

        public static DtoUserPermissionType ManageBusinessAccount { get; }

        public static DtoUserPermissionType ManageSystemUsersAndCredentials { get; }

        public static DtoUserPermissionType ManageSystemSettings { get; }

        public static DtoUserPermissionType ManageDealerAccessToSystems { get; }

        public static DtoUserPermissionType AddCustomerSystems { get; }

        public static DtoUserPermissionType DeleteCustomerSystems { get; }

        public static DtoUserPermissionType RequestCustomerSystemSupport { get; }

        public static DtoUserPermissionType ProvideCustomerSystemSupport { get; }

        public static DtoUserPermissionType AccessAllCustomerSystems { get; }

        public static DtoUserPermissionType ViewInternalAdminPage { get; }

        /// <summary>
        /// Demonstrative method for a Web Page to use to get the meaningful permission names from
        /// their permissions.
        /// </summary>
        /// <param name="permissions">Permissions in an array</param>
        /// <returns>A comma-delimited, human-readable list of all the permissions in the array</returns>
        public static string GetMeaningfulNames(DtoUserPermissionType[] permissions)
        {
            StringBuilder builder = new StringBuilder();

            // The flag suppresses the separator before the first item only.
            bool isFirstConcatenation = true;
            // Each name is wrapped in double quotes and separated by ", ". For example,
            // ManageBusinessAccount then AddCustomerSystems give "Can manage your Business
            // account", "Can add new Systems", each name in quotes. An empty array yields an empty
            // string, and a null array or a null element throws NullReferenceException.
            foreach (var perm in permissions)
            {
                if (!isFirstConcatenation)
                    builder.Append(", ");

                builder.Append("\"" + perm.PermissionName + "\"");
                isFirstConcatenation = false;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets a permission object by the "self-readable" version of the Id
        /// </summary>
        /// <param name="descriptivePermissionId">"self-readable" version of the Id</param>
        /// <returns>The permission with that Id</returns>
        public static DtoUserPermissionType GetPermissionByDescriptiveId(string descriptivePermissionId)
        {
            // Throws KeyNotFoundException for an unknown ID and ArgumentNullException for null,
            // rather than returning null.
            return m_dictPermissions[descriptivePermissionId];
        }
        #endregion
    }
}
