/*
 * Static helper that queries Active Directory over LDAP and turns the results into strings, lists
 * and DataTables. BuildSearcher and BuildFilter assemble an escaped LDAP filter from account
 * identities. GetEntriesTable runs that search for the groups named by ResolveGroups and fills a
 * table through GetPropertyValues and DecodeValue. Distinguished names are turned into display
 * names through ResolveDistinguishedName, which shares a static cache with GetEntryDetails. The
 * UserAccountControlBits flag names act as pseudo-attributes: GetAttributeNames offers them, and
 * GetPropertyValues answers them by testing bits of an account-control value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Principal;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace Singletons
{
    public static class ActiveDirectoryHelper
    {
        #region cache - keeps the LDAP properties

        public const string UsnChanged = "uSNChanged";
        public const string UsnCreated = "uSNCreated";
        public const string UserAccountControl = "userAccountControl";
        public const string ObjectGuid = "objectGUID";
        public const string MemberOf = "memberOf";

        /// <summary>
        /// Shared by every caller for the life of the process and keyed by distinguished name.
        /// Entries are only added or overwritten here, never removed. GetEntryDetails and
        /// ResolveDistinguishedName both write it, and ResolveDistinguishedName returns any hit
        /// as-is without a lookup.
        /// </summary>
        private static readonly Dictionary<string, string> dnToCNCache = new Dictionary<string, string>();

        /// <summary>
        /// Builds a new list on every get, so callers may change it freely. The first entry is the
        /// attribute that BuildSearcher's paging filter compares against. The second is the
        /// attribute GetPropertyValues reads to answer UserAccountControlBits flag names.
        /// </summary>
        public static List<string> DefaultProperties
        {
            get
            {
                var standard = new List<string>();
                standard.Add(ResourceStrings.FromMilliseconds(177281));
                standard.Add(ResourceStrings.FromMilliseconds(177302));
                return standard;
            }
        }

        #endregion

        /// <summary>
        /// Combines a fixed base filter, an optional paging clause and an optional identity clause
        /// into one searcher. The searcher is returned undisposed, so the caller owns it;
        /// GetEntriesTable wraps it in a using. The connection argument is not read.
        /// </summary>
        public static DirectorySearcher BuildSearcher(List<AccountIdentity> identities, DirectoryEntry directoryEntry,
                                                      string[] propertiesToLoad, DirectoryConnection connection, long skip)
        {
            // Distinguished names and RIDs each become a sub-filter. An empty identity list yields
            // two empty strings and therefore no identity clause at all.
            var nameFilter = BuildFilter(ResourceStrings.FromMilliseconds(177339), identities.Select(identity => identity.DistinguishedName).ToList());
            var keyFilter = BuildFilter(ResourceStrings.FromMilliseconds(177356), identities.Select(identity => identity.RID).ToList());

            var identityFilter = string.Empty;
            if (!string.IsNullOrEmpty(nameFilter) || !string.IsNullOrEmpty(keyFilter))
            {
                // The two sub-filters are wrapped together in the same opening and closing pair
                // that BuildFilter uses around multiple values.
                identityFilter = string.Concat(ResourceStrings.FromMilliseconds(177385), nameFilter, keyFilter, ResourceStrings.FromMilliseconds(11049));
            }

            var pagingFilter = "";
            // Only a positive skip adds a clause; GetEntriesTable passes -1, so its searches have
            // none. The clause uses skip + 1 twice. For example, skip 1000 puts 1001 into both
            // placeholders, together with the first DefaultProperties attribute.
            if (skip > 0)
            {
                pagingFilter = string.Format(ResourceStrings.FromMilliseconds(177390),
                                             ResourceStrings.FromMilliseconds(177281), skip + 1,
                                             ResourceStrings.FromMilliseconds(177437), skip + 1);
            }

            var searcher = new DirectorySearcher(directoryEntry,
                                                 string.Concat(ResourceStrings.FromMilliseconds(177458), pagingFilter, identityFilter, ResourceStrings.FromMilliseconds(11049)),
                                                 propertiesToLoad);
            // Results come back in pages of 1000. Each time limit is 5 seconds, so a slow
            // directory ends the search early rather than blocking.
            searcher.PageSize = 1000;
            searcher.SearchScope = SearchScope.Subtree;
            searcher.ClientTimeout = TimeSpan.FromSeconds(5);
            searcher.ServerTimeLimit = TimeSpan.FromSeconds(5);
            searcher.ServerPageTimeLimit = TimeSpan.FromSeconds(5);

            return searcher;
        }

        /// <summary>
        /// Returns an empty string for no values. One value gives a single clause. Several values
        /// give one clause each, wrapped in the group opening and closing. For example, values [a,
        /// b] produce opening + clause(a) + clause(b) + closing. Every value passes through
        /// EscapeFilterValue first.
        /// </summary>
        private static string BuildFilter(string attributeName, List<string> values)
        {
            var results = "";

            if (values.Count == 1)
            {
                results = string.Concat(new[] { results, ResourceStrings.FromMilliseconds(177545), attributeName, ResourceStrings.FromMilliseconds(177548), EscapeFilterValue(values.First()), ResourceStrings.FromMilliseconds(11049) });
            }
            else if (values.Count > 1)
            {
                results = string.Concat(results, ResourceStrings.FromMilliseconds(177385));
                foreach (var value in values)
                {
                    results = string.Concat(new[] { results, ResourceStrings.FromMilliseconds(177545), attributeName, ResourceStrings.FromMilliseconds(177548), EscapeFilterValue(value), ResourceStrings.FromMilliseconds(11049) });
                }
                results = string.Concat(results, ResourceStrings.FromMilliseconds(11049));
            }

            return results;
        }

        /// <summary>
        /// Backslash must be replaced first; otherwise the backslashes added for the other
        /// characters would be escaped again. For example, a*(b) becomes a\2a\28b\29. A null or
        /// empty value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// Returns null when no principal has that GUID, or when its underlying object is not a
        /// DirectoryEntry.
        /// </summary>
        public static DirectoryEntry FindEntryByGuid(Guid objectGuid, DirectoryConnection connection)
        {
            var principal = Principal.FindByIdentity(connection.GetContext(), IdentityType.Guid, objectGuid.ToString());
            return (principal != null ? principal.GetUnderlyingObject() : null) as DirectoryEntry;
        }

        /// <summary>
        /// Returns the mandatory attribute names of one schema class, followed by every
        /// UserAccountControlBits flag name. Callers can list the flags as selectable columns, and
        /// GetPropertyValues later resolves them from the account-control bits.
        /// </summary>
        public static List<string> GetAttributeNames(DirectoryConnection connection)
        {
            var results = new List<string>();

            using (var identifyDomain = GetDomain(connection))
            {
                using (var activeDirectorySchema = identifyDomain.Forest.Schema)
                {
                    using (var activeDirectorySchemaClass = activeDirectorySchema.FindClass(ResourceStrings.FromMilliseconds(150441)))
                    {
                        foreach (ActiveDirectorySchemaProperty property in activeDirectorySchemaClass.MandatoryProperties)
                        {
                            // Each schema property object is disposed as soon as its name has been
                            // copied.
                            using (property)
                            {
                                results.Add(property.Name);
                            }
                        }
                    }
                }
            }

            foreach (UserAccountControlBits enumValue in Enum.GetValues(typeof(UserAccountControlBits)))
            {
                results.Add(enumValue.ToString());
            }

            return results;
        }

        /// <summary>
        /// Binds with the connection's credentials only when a user name is given, and turns a null
        /// password into an empty one. Otherwise the context uses the current process identity.
        /// </summary>
        public static Domain GetDomain(DirectoryConnection connection)
        {
            DirectoryContext domainContext;
            if (!string.IsNullOrEmpty(connection.UserName))
            {
                domainContext = new DirectoryContext(DirectoryContextType.Domain, connection.Path, connection.UserName, connection.Password ?? "");
            }
            else
            {
                domainContext = new DirectoryContext(DirectoryContextType.Domain, connection.Path);
            }

            return Domain.GetDomain(domainContext);
        }

        /// <summary>
        /// Reads every entry that matches a fixed filter and returns its GUID, distinguished name,
        /// SID suffix and last DN segment. Any failure is logged as critical, and whatever was
        /// collected before it is still returned. The [0] indexing assumes each result carries the
        /// first three requested attributes; a missing one throws and ends the loop.
        /// </summary>
        public static IEnumerable<ActiveDirectoryEntryDetails> GetEntryDetails(DirectoryConnection connection)
        {
            var results = new List<ActiveDirectoryEntryDetails>();
            try
            {
                using (var de = new DirectoryEntry(connection.DomainPath, connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
                {
                    using (var directorySearcher = new DirectorySearcher(de, ResourceStrings.FromMilliseconds(177551),
                                                                         new[]
                                                                         {
                                                                             ResourceStrings.FromMilliseconds(177590),
                                                                             ResourceStrings.FromMilliseconds(155120),
                                                                             ResourceStrings.FromMilliseconds(177625),
                                                                             ResourceStrings.FromMilliseconds(177644)
                                                                         }))
                    {
                        directorySearcher.PageSize = 1000;
                        using (var directorySearcherFindAll = directorySearcher.FindAll())
                        {
                            foreach (SearchResult searchResult in directorySearcherFindAll)
                            {
                                var objectGuid = searchResult.Properties[ResourceStrings.FromMilliseconds(155120)][0] as string;
                                var distinguishedName = searchResult.Properties[ResourceStrings.FromMilliseconds(177590)][0] as string;
                                var sidSuffix = GetSidSuffix(new SecurityIdentifier((byte[])searchResult.Properties[ResourceStrings.FromMilliseconds(177625)][0], 0));
                                var distinguishedNameToCN = GetLastSegment(distinguishedName);

                                var accountControlValues = searchResult.Properties[ResourceStrings.FromMilliseconds(177644)];
                                // This stores the number of values the attribute has, not the
                                // attribute's value.
                                var userAccountControl = accountControlValues == null ? 0 : accountControlValues.Count;

                                results.Add(new ActiveDirectoryEntryDetails(objectGuid, distinguishedName, sidSuffix, distinguishedNameToCN, userAccountControl));

                                // The entry is written under its distinguished name. Later
                                // ResolveDistinguishedName calls for that name return this stored
                                // value without querying the directory.
                                dnToCNCache[distinguishedName] = objectGuid;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Log.WriteException(LogLevel.CRITICAL, exception, ResourceStrings.FromMilliseconds(177657));
            }

            return results;
        }

        /// <summary>
        /// Keeps the text after the last separator of the SID string, which is the final
        /// sub-authority of the SID. If the separator is absent, LastIndexOf returns -1, so the
        /// whole string is returned.
        /// </summary>
        private static string GetSidSuffix(SecurityIdentifier sid)
        {
            return sid.Value.Substring(sid.Value.LastIndexOf(ResourceStrings.FromMilliseconds(177742)) + 1);
        }

        /// <summary>
        /// Checks the cache first, then looks the name up as a group and caches the outcome. A
        /// missing group and a failed lookup both cache and return the input itself, so neither is
        /// retried later. The cache lookup sits outside the try, so a null distinguishedName throws
        /// instead of being caught.
        /// </summary>
        public static string ResolveDistinguishedName(string distinguishedName, DirectoryConnection connection)
        {
            string result;

            if (dnToCNCache.TryGetValue(distinguishedName, out result))
            {
                return result;
            }

            try
            {
                using (var groupPrincipal = GroupPrincipal.FindByIdentity(connection.GetContext(), IdentityType.DistinguishedName, distinguishedName))
                {
                    if (groupPrincipal == null)
                    {
                        Log.Write(LogLevel.WARNING, ResourceStrings.FromMilliseconds(177745), distinguishedName);
                    }

                    // When the group is found, the key is the principal's own distinguished name.
                    // If that differs from the input, for example in letter case, a later call
                    // with the input text will miss the cache.
                    dnToCNCache[groupPrincipal?.DistinguishedName ?? distinguishedName] = (groupPrincipal?.Name ?? distinguishedName);
                    return groupPrincipal?.Name ?? distinguishedName;
                }
            }
            catch (Exception exception)
            {
                Log.WriteException(LogLevel.WARNING, exception, ResourceStrings.FromMilliseconds(177824), distinguishedName);
                dnToCNCache[distinguishedName] = distinguishedName;
                return distinguishedName;
            }
        }

        /// <summary>
        /// Splits the input on semicolons and drops empty parts, so "A;;B" resolves A and B. Each
        /// name is matched against any identity type. Names that are not found, or whose lookup
        /// throws, are logged and skipped. Null or empty input returns an empty list, but non-empty
        /// input where no name resolves throws.
        /// </summary>
        public static List<AccountIdentity> ResolveGroups(string groupNames, DirectoryConnection connection)
        {
            var results = new List<AccountIdentity>();

            if (string.IsNullOrEmpty(groupNames))
            {
                return results;
            }

            var groupNameList = groupNames.Split(';').Where(groupName => !string.IsNullOrEmpty(groupName));

            foreach (var groupName in groupNameList)
            {
                try
                {
                    using (var groupPrincipal = GroupPrincipal.FindByIdentity(connection.GetContext(), groupName))
                    {
                        if (groupPrincipal == null)
                        {
                            Log.Write(LogLevel.WARNING, string.Format(ResourceStrings.FromMilliseconds(177901), groupName));
                            continue;
                        }

                        // Each resolved group is returned as its name plus its RID, taken from the
                        // SID by GetSidSuffix.
                        results.Add(new AccountIdentity(groupPrincipal.Name, GetSidSuffix(groupPrincipal.Sid)));
                    }
                }
                catch (Exception exception)
                {
                    Log.WriteException(LogLevel.WARNING, exception, string.Format(ResourceStrings.FromMilliseconds(178008), groupName));
                }
            }

            if (!results.Any())
            {
                throw new Exception(string.Format(ResourceStrings.FromMilliseconds(178478), groupNames));
            }

            return results;
        }

        /// <summary>
        /// Works like GetEntryDetails but with its own filter and only the distinguished name and
        /// GUID. It does not write the distinguished-name cache. Errors are logged as critical, and
        /// the partial list is returned.
        /// </summary>
        public static IEnumerable<ActiveDirectoryEntryDetails> GetMemberEntries(DirectoryConnection connection)
        {
            var results = new List<ActiveDirectoryEntryDetails>();

            try
            {
                using (var de = new DirectoryEntry(connection.DomainPath, connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
                {
                    using (var directorySearcher = new DirectorySearcher(de, ResourceStrings.FromMilliseconds(178529),
                                                                         new[]
                                                                         {
                                                                             ResourceStrings.FromMilliseconds(177590),
                                                                             ResourceStrings.FromMilliseconds(155120)
                                                                         }))
                    {
                        directorySearcher.PageSize = 1000;
                        using (var directorySearcherFindAll = directorySearcher.FindAll())
                        {
                            foreach (SearchResult searchResult in directorySearcherFindAll)
                            {
                                var distinguishedName = searchResult.Properties[ResourceStrings.FromMilliseconds(177590)][0] as string;
                                var objectGuid = searchResult.Properties[ResourceStrings.FromMilliseconds(155120)][0] as string;

                                var distinguishedNameToCN = GetLastSegment(distinguishedName);

                                results.Add(new ActiveDirectoryEntryDetails(objectGuid, distinguishedName, distinguishedNameToCN));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Log.WriteException(LogLevel.CRITICAL, exception, ResourceStrings.FromMilliseconds(178594));
            }

            return results;
        }

        /// <summary>
        /// Builds one row per search result. A column is created the first time a property has a
        /// non-empty joined value. Rows added before that column existed hold DBNull in it.
        /// </summary>
        public static DataTable GetEntriesTable(string[] propertiesToSearch, string anrSearchString, DirectoryConnection connection)
        {
            var table = new DataTable();
            // With no properties requested, the searcher is given a null property list. With
            // properties requested, the DefaultProperties attributes are appended, so the
            // account-control attribute is always loaded for the flag columns.
            List<string> filters = null;
            if (propertiesToSearch != null)
            {
                filters = new List<string>(propertiesToSearch);
                filters.AddRange(DefaultProperties);
            }

            using (var de = new DirectoryEntry(connection.ConnectionUri, connection.UserName, connection.Password, AuthenticationTypes.Secure | AuthenticationTypes.FastBind))
            using (var directorySearcher = BuildSearcher(ResolveGroups(anrSearchString, connection), de, filters != null ? filters.ToArray() : null, connection, -1))
            using (var directorySearcherFindAll = directorySearcher.FindAll())
            {
                foreach (SearchResult searchResult in directorySearcherFindAll)
                {
                    var dataRow = table.NewRow();

                    foreach (string propertyName in searchResult.Properties.PropertyNames)
                    {
                        var value = string.Join(ResourceStrings.FromMilliseconds(10939), GetPropertyValues(searchResult, propertyName, connection));

                        if (!string.IsNullOrEmpty(value))
                        {
                            if (!table.Columns.Contains(propertyName))
                            {
                                table.Columns.Add(propertyName);
                            }

                            dataRow[propertyName] = value;
                        }
                    }

                    // The row is already in the table when the flag values below are set. DataRow
                    // values can still be set after the row is added.
                    table.Rows.Add(dataRow);

                    // When no properties were requested, every flag gets a column. Otherwise only
                    // the flags listed in the request do. A flag whose source attribute is absent
                    // gets an empty string, since joining an empty list yields one.
                    foreach (var flagName in Enum.GetNames(typeof(UserAccountControlBits)))
                    {
                        if (propertiesToSearch != null && !propertiesToSearch.Contains(flagName))
                        {
                            continue;
                        }

                        var value = string.Join(ResourceStrings.FromMilliseconds(10939), GetPropertyValues(searchResult, flagName, connection));

                        if (!table.Columns.Contains(flagName))
                        {
                            table.Columns.Add(flagName);
                        }

                        dataRow[flagName] = value;
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Returns every value of the property, decoded as text. When the attribute is absent but
        /// its name parses as a UserAccountControlBits member, it returns a single "True" or
        /// "False" instead. Any exception is rethrown wrapped, with the property name, or a
        /// fallback when the name is null, in the message.
        /// </summary>
        public static List<string> GetPropertyValues(SearchResult searchResult, string propertyName, DirectoryConnection connection)
        {
            var results = new List<string>();
            try
            {
                if (!searchResult.Properties.Contains(propertyName))
                {
                    UserAccountControlBits flag;
                    // Enum.TryParse is case-sensitive here and also accepts numeric text. For
                    // example, "2" parses as ACCOUNTDISABLE.
                    if (Enum.TryParse(propertyName, out flag))
                    {
                        if (searchResult.Properties.Contains(ResourceStrings.FromMilliseconds(177302)))
                        {
                            // For example, a stored value of 0x202 gives "True" for ACCOUNTDISABLE
                            // and for NORMAL_ACCOUNT, and "False" for LOCKOUT. If the
                            // account-control attribute is missing, the result list stays empty.
                            var userAccountControl = (UserAccountControlBits)searchResult.Properties[ResourceStrings.FromMilliseconds(177302)][0];
                            results.Add(userAccountControl.HasFlag(flag).ToString());
                        }
                    }

                    return results;
                }

                var propertyValues = searchResult.Properties[propertyName];
                if (propertyValues.Count == 0)
                {
                    return results;
                }

                for (int i = 0; i < propertyValues.Count; i++)
                {
                    results.Add(DecodeValue(propertyValues[i], propertyName, connection));
                }

                return results;
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format(ResourceStrings.FromMilliseconds(178697), propertyName ?? ResourceStrings.FromMilliseconds(178768)), exception);
            }
        }

        /// <summary>
        /// Type checks come before the name check. A byte array is therefore always shown as a GUID
        /// or as hex, even under the name that would otherwise go to ResolveDistinguishedName.
        /// </summary>
        private static string DecodeValue(object property, string propertyName, DirectoryConnection connection)
        {
            if (property is byte[])
            {
                if (propertyName.Equals(ResourceStrings.FromMilliseconds(178781), StringComparison.InvariantCultureIgnoreCase))
                {
                    return new Guid((byte[])property).ToString();
                }
                // BitConverter produces dash-separated hex pairs; for example, bytes 1, 171 become
                // "01-AB".
                return BitConverter.ToString((byte[])property);
            }

            if (property is long)
            {
                // Every long value is treated as a file time. The result's ToString can therefore
                // be a date, a raw number or the maximum date.
                return ConvertFileTime((long)property).ToString();
            }

            if (propertyName.Equals(ResourceStrings.FromMilliseconds(178802), StringComparison.InvariantCultureIgnoreCase))
            {
                // A value that is not a string becomes null here, and ResolveDistinguishedName
                // throws on a null name.
                return ResolveDistinguishedName(property as string, connection);
            }

            return Convert.ToString(property);
        }

        /// <summary>
        /// Returns one of three types: DateTime.MaxValue for zero, negative, long.MaxValue or
        /// too-large inputs; the raw long when the date falls on 1601-01-01 or conversion throws;
        /// otherwise a UTC DateTimeOffset. For example, 0 gives DateTime.MaxValue and 1 gives the
        /// long 1.
        /// </summary>
        public static object ConvertFileTime(long fileTime)
        {
            try
            {
                if (fileTime == long.MaxValue || fileTime <= 0L || DateTime.MaxValue.Ticks <= fileTime)
                {
                    return DateTime.MaxValue;
                }

                // FromFileTime yields local time, and the conversion below brings it back to UTC.
                var date = DateTime.FromFileTime(fileTime);
                var converted = date.Date;
                // A local date of 1601-01-01 means a small count of 100-nanosecond ticks, such as
                // an interval rather than a moment, so the number is returned as-is.
                if (converted.Equals(new DateTime(1601, 1, 1)))
                {
                    return fileTime;
                }

                return !date.Equals(DateTime.MaxValue) ? new DateTimeOffset(date).ToUniversalTime() : DateTimeOffset.MaxValue;
            }
            catch (Exception)
            {
                return fileTime;
            }
        }

        /// <summary>
        /// Reads a named property of a DBObject as a list of strings: each item if the value is an
        /// IList, otherwise the value itself. An unknown property or a null value gives an empty
        /// list.
        /// </summary>
        public static List<string> GetObjectValues(DBObject dbObject, string propertyName, string subPropertyName)
        {
            var results = new List<string>();

            DBObjectPropertyDescriptor propertyDescriptor = DBObjectTypeInfo.Get(dbObject.GetType()).GetPropertyDescriptor(propertyName);
            if (propertyDescriptor == null)
            {
                return results;
            }

            var value = propertyDescriptor.GetValue(dbObject);
            if (value == null)
            {
                return results;
            }

            var collection = value as IList;

            if (collection != null)
            {
                foreach (var item in collection)
                {
                    results.Add(item.ToString());
                }
            }
            else
            {
                results.Add(value.ToString());
            }

            // When a sub-property is named and the value is itself a DBObject, the list built
            // above is discarded. The sub-property's values are returned instead, and the
            // recursion goes only one level deep because it passes null.
            if (!string.IsNullOrEmpty(subPropertyName) && value is DBObject)
            {
                return GetObjectValues(value as DBObject, subPropertyName, null);
            }

            return results;
        }

        /// <summary>
        /// Returns the text after the last comma, or the whole string if there is none. For
        /// example, CN=A,OU=B,DC=x gives DC=x. A null name throws.
        /// </summary>
        private static string GetLastSegment(string distinguishedName)
        {
            var index = distinguishedName.LastIndexOf(',') + 1;
            return distinguishedName.Substring(index, distinguishedName.Length - index);
        }

        /// <summary>
        /// Bit values of the directory's account-control attribute. Member names double as
        /// pseudo-attribute names in GetAttributeNames, GetEntriesTable and GetPropertyValues, so
        /// renaming a member changes the column names callers see.
        /// </summary>
        [Flags]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum UserAccountControlBits
        {
            [IRDescription("Account Disabled")]
            ACCOUNTDISABLE = 0X000002,

            [IRDescription("Home Directory Required")]
            HOMEDIR_REQUIRED = 0X000008,

            [IRDescription("Account Locked Out")]
            LOCKOUT = 0X000010,

            [IRDescription("Password Not Required")]
            PASSWD_NOTREQD = 0X000020,

            [IRDescription("Password Cannot Change")]
            PASSWD_CANT_CHANGE = 0X000040,

            [IRDescription("Can Send Encrypted Password")]
            ENCRYPTED_TEXT_PASSWORD_ALLOWED = 0X000080,

            [IRDescription("Normal Account")]
            NORMAL_ACCOUNT = 0X000200,

            [IRDescription("Interdomain Trust Account")]
            INTERDOMAIN_TRUST_ACCOUNT = 0X000800,

            [IRDescription("Workstation Trust Account")]
            WORKSTATION_TRUST_ACCOUNT = 0X001000,

            [IRDescription("Server Trust Account")]
            SERVER_TRUST_ACCOUNT = 0X002000,

            [IRDescription("Don't Expire Password")]
            DONT_EXPIRE_PASSWD = 0X010000,

            [IRDescription("MNS Logon Account")]
            MNS_LOGON_ACCOUNT = 0X020000,

            [IRDescription("Smart Card Required")]
            SMARTCARD_REQUIRED = 0X040000,

            [IRDescription("Trusted For Delegation")]
            TRUSTED_FOR_DELEGATION = 0X080000,

            [IRDescription("Not Delegated")]
            NOT_DELEGATED = 0X100000,

            [IRDescription("Use DES Key Only")]
            USE_DES_KEY_ONLY = 0X200000,

            [IRDescription("Don't Require Pre-Authentication")]
            DONT_REQUIRE_PREAUTH = 0X400000,

            [IRDescription("Password Expired")]
            PASSWORD_EXPIRED = 0X800000,

            [IRDescription("Trusted To Authenticate For Delegation")]
            TRUSTED_TO_AUTHENTICATE_FOR_DELEGATION = 0X1000000,

            [IRDescription("Partial Secrets Account")]
            PARTIAL_SECRETS_ACCOUNT = 0X04000000
        }
    }
}
