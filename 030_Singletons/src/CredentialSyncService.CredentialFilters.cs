/*
 * Nested helper classes for CredentialSyncService: two hold a CredentialId and test whether an
 * ExternalCredentialData's credential type Guid equals it, and one holds a single external
 * credential generator.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;

namespace Singletons
{
    public sealed partial class CredentialSyncService : IEntitySync
    {
        private sealed class ExternalCredentialIdFilter
        {
            public Guid CredentialId;
            internal bool MatchesCredentialId(ExternalCredentialData p)
            {
                // Compares the Guid of the item's M_CredentialType, reached through NotNull() on
                // both, with the stored CredentialId.
                return p.NotNull().M_CredentialType.NotNull().Guid == CredentialId;
            }
        }
        private sealed class CredentialLookup
        {
            public Guid CredentialId;
            public CredentialLookup()
            {
            }
            internal bool MatchesCredentialId(ExternalCredentialData p)
            {
                return p.NotNull().M_CredentialType.NotNull().Guid == CredentialId;
            }
        }
        private sealed class GeneratorHolder
        {
            /// <summary>
            /// Public field with no initializer, so it stays null until assigned.
            /// </summary>
            public IExternalCredentialGenerator Generator;
            public GeneratorHolder()
            {
            }
        }
    }
}
