using System;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>Members that FilterBuilder names on outside classes and that exist nowhere.</summary>
    internal static class RestApiMembers
    {
        private static readonly ConditionalWeakTable<AutoLog, StrongBox<long>> resultCodes = new ConditionalWeakTable<AutoLog, StrongBox<long>>();

        extension(DBObjectPropertyDescriptor descriptor)
        {
            /// <summary>
            /// The generic enum expression type a property is filtered through; no property of the model declares one,
            /// so the filter converts to the property type.
            /// </summary>
            internal Type EnumExpressionType => null;
        }

        extension(Actor actor)
        {
            /// <summary>
            /// The actor an actor reports to (IntegritiXmlSerializer writes it on actor references); no actor of the model
            /// (server, controller, operator) records one.
            /// </summary>
            internal Actor Supervisor => null;
        }

        extension(Review review)
        {
            /// <summary>Whether a review sent to the REST API can be stored: it names a transition.</summary>
            internal bool Validate() => review.Transition != ReviewBase.Transitions.None;
        }

        extension(CredentialBase credential)
        {
            /// <summary>Whether a credential has changes not yet saved (CredentialImporterBase saves only those).</summary>
            internal bool IsDirty => credential.IsNew() || credential.GetChanges() != null;
        }

        extension(User user)
        {
            /// <summary>The numbering system of a user's cards (CredentialImporterBase.GetUniqueCardId): the partition of the user's site.</summary>
            internal int SiteCode => user.Site?.PartitionID ?? 0;
        }

        extension(AutoLog log)
        {
            /// <summary>The result code recorded on a log entry (FilterBuilder.WriteErrorResponse sets -1).</summary>
            internal long ResultCode
            {
                get => resultCodes.TryGetValue(log, out var box) ? box.Value : 0;
                set => resultCodes.GetOrCreateValue(log).Value = value;
            }
        }
    }
}
