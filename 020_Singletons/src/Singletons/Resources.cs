using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    internal static partial class Resources
    {
        // The words an API caller names an action's predicate with (ActionCommands.ParseActionPredicate): the
        // predicates' own names.
        internal const string String_ActionPredicateOn = nameof(IXLAVO.Integriti.DbObjects.ActionPredicate.On);
        internal const string String_ActionPredicateOff = nameof(IXLAVO.Integriti.DbObjects.ActionPredicate.Off);
        internal const string String_ActionPredicateOverall = nameof(IXLAVO.Integriti.DbObjects.ActionPredicate.Toggle);
        internal const string StaticHelper_Create_ = "Import type {0} is not supported.";
        internal const string ImportMethod_CommitCredential_Credential_Code__0__Exists = "The credential of {0} is already held by {1}.";
        internal const string Error_InvalidActionPredicatesParameter = "'{0}' is not a valid action; use '{1}', '{2}' or '{3}'.";

        /// <summary>Texts of the documentation's property tables.</summary>
        internal static class APIDocHelper
        {
            /// <summary>The name of an entity's embedded state object property.</summary>
            internal const string StateObjText = nameof(Entity.State);
            internal const string ReadOnly = "Read-Only";
            internal const string SubsetOnly = " (summary)";
        }
    }
}
