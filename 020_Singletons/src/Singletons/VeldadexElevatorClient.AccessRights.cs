/*
 * Sends access-right and badge assignments to the Veldadex elevator service and holds helper types
 * that select cards and badges and compare access rights. ApplyPersonAccessRightAsync and
 * AssignBadgeAsync each build one request DTO and pass it to SendRequestAsync; the first ignores
 * or logs service error responses, the second lets every exception through. UserRightsScope turns
 * a user's start and expiry times into PersonAccessRight values and uses the two matcher classes
 * to tell whether a right is missing from the existing or the target list. Two rights count as the
 * same only when id, ValidFrom and ValidTo all match exactly.
 */
namespace Singletons
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
    using IXLAVO.Logging;
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;

    public partial class VeldadexElevatorClient
    {
        /// <summary>
        /// Gets the key of the given <see cref="Card"/>.
        /// </summary>
        /// <param name="card">The card.</param>
        private string FormatCard(Card card)
        {
            return this.ComputeCardCode(card);
        }

        private async Task ApplyPersonAccessRightAsync(Person person, PersonAccessRight accessRight)
        {
            // Only VeldadexResponseException is caught here. Any other exception from sending, such as
            // a transport failure, still propagates to the caller.
            try
            {
                AssignAccessRightRequest request = new AssignAccessRightRequest();
                request.PersonId = person.PersonBaseData.PersonId.Value;
                request.AccessRightId = accessRight.AccessRightId;
                request.ValidFrom = accessRight.ValidFrom;
                request.ValidTo = accessRight.ValidTo;
                await this.SendRequestAsync<AssignAccessRightResponse>(request, "");
            }
            catch (VeldadexResponseException ex)
            {
                // Error code 400011 is dropped without any log entry, and the method returns as if
                // the assignment had succeeded.
                if (ex.ErrorCode == 400011)
                {
                    return;
                }

                // Any other service error is only logged as a warning with the service name,
                // access-right id, person name, error code and message. It is not rethrown, so the
                // caller sees the call complete normally.
                Log.Write(
                    LogLevel.Warning,
                    string.Concat(new string[]
                    {
                        ResourceStrings.FromMilliseconds(167087),
                        this.serviceSettings.Name,
                        ResourceStrings.FromMilliseconds(283549),
                        accessRight.AccessRightId,
                        ResourceStrings.FromMilliseconds(283620),
                        person.PersonBaseData.FirstName,
                        ResourceStrings.FromMilliseconds(13032),
                        person.PersonBaseData.LastName,
                        ResourceStrings.FromMilliseconds(170231),
                        string.Format(ResourceStrings.FromMilliseconds(283643), ex.ErrorCode, ex.Message)
                    }),
                    Array.Empty<object>());
            }
        }

        /// <summary>
        /// Sends one badge-to-person assignment with targetId as the person. Unlike
        /// ApplyPersonAccessRightAsync it catches nothing, so a VeldadexResponseException reaches
        /// the caller.
        /// </summary>
        private async Task AssignBadgeAsync(string badgeCode, Guid targetId)
        {
            AssignBadgeRequest request = new AssignBadgeRequest();
            request.BadgeCode = badgeCode;
            request.PersonId = targetId;
            await this.SendRequestAsync<AssignBadgeResponse>(request, "");
        }

        /// <summary>
        /// Holds static delegate slots plus a shared Instance whose methods match those delegate
        /// signatures. The badge key and label methods both return BadgeName, and the other two are
        /// a card filter and a server-certificate check.
        /// </summary>
        internal sealed class Callbacks
        {
            public static Func<Badge, string> BadgeKeySelector;
            public static Func<Badge, string> BadgeLabelSelector;
            public static Func<Card, bool> CardFilter;
            public static RemoteCertificateValidationCallback CertificateValidator;
            public static readonly Callbacks Instance = new Callbacks();

            internal string GetBadgeKey(Badge badge)
            {
                return badge.BadgeName;
            }

            internal string GetBadgeLabel(Badge badge)
            {
                return badge.BadgeName;
            }

            /// <summary>
            /// Returns true only for a non-null card whose state is in
            /// CredentialBase.ActiveCredentialStates and whose CardType exists with CredType Card.
            /// A card with no template is rejected rather than causing an exception.
            /// </summary>
            internal bool IsActivePhysicalCard(Card card)
            {
                if (card != null && CredentialBase.ActiveCredentialStates.Contains(card.State))
                {
                    CardTemplate template = card.CardType;
                    if (template == null)
                    {
                        return false;
                    }

                    return template.CredType == CredentialType.Card;
                }

                return false;
            }

            /// <summary>
            /// Returns true only when SslPolicyErrors is None, so any chain, name or availability
            /// error makes the certificate fail validation.
            /// </summary>
            internal bool AcceptAnyCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            }
        }

        /// <summary>
        /// Carries one user's existing and target access-right lists so that each side can be
        /// checked against the other.
        /// </summary>
        private sealed class UserRightsScope
        {
            public User User;
            public List<PersonAccessRight> ExistingRights;
            public List<PersonAccessRight> TargetRights;
            public Func<PersonAccessRight, bool> ExistingRightPredicate;
            public Func<PersonAccessRight, bool> TargetRightPredicate;

            /// <summary>
            /// Guid.ToString gives the lowercase hyphenated form, and the matchers compare
            /// AccessRightId with case-sensitive string ==, so an id held elsewhere in uppercase
            /// would not match. The validity window is copied from the user's StartDateTime and
            /// ExpiryDateTime.
            /// </summary>
            internal PersonAccessRight BuildAccessRight(Guid accessRightId)
            {
                PersonAccessRight accessRight = new PersonAccessRight();
                accessRight.AccessRightId = accessRightId.ToString();
                accessRight.ValidFrom = this.User.StartDateTime;
                accessRight.ValidTo = this.User.ExpiryDateTime;
                return accessRight;
            }

            /// <summary>
            /// Returns true when no existing right equals targetRight on id, ValidFrom and ValidTo.
            /// For example, if the existing right A ends on the 30th and target A ends on the 31st,
            /// the two differ, so the target counts as absent. ExistingRights must not be null.
            /// </summary>
            internal bool IsNotInExistingRights(PersonAccessRight targetRight)
            {
                RightOverlapMatcher matcher = new RightOverlapMatcher();
                matcher.TargetRight = targetRight;
                return !this.ExistingRights.Any(matcher.OverlapsWith);
            }

            /// <summary>
            /// Mirrors IsNotInExistingRights: it checks sourceRight against TargetRights with the
            /// same three-field equality, and TargetRights must not be null.
            /// </summary>
            internal bool IsNotInTargetRights(PersonAccessRight sourceRight)
            {
                SourceRightOverlapMatcher matcher = new SourceRightOverlapMatcher();
                matcher.SourceRight = sourceRight;
                return !this.TargetRights.Any(matcher.OverlapsWithSource);
            }
        }

        /// <summary>
        /// Matches only when all three fields are exactly equal; date ranges that merely overlap do
        /// not match.
        /// </summary>
        private sealed class RightOverlapMatcher
        {
            public PersonAccessRight TargetRight;

            internal bool OverlapsWith(PersonAccessRight candidate)
            {
                return candidate.AccessRightId == this.TargetRight.AccessRightId
                    && candidate.ValidFrom == this.TargetRight.ValidFrom
                    && candidate.ValidTo == this.TargetRight.ValidTo;
            }
        }

        /// <summary>
        /// Makes the same comparison as RightOverlapMatcher with the operands swapped, so both
        /// directions give identical results.
        /// </summary>
        private sealed class SourceRightOverlapMatcher
        {
            public PersonAccessRight SourceRight;

            internal bool OverlapsWithSource(PersonAccessRight candidate)
            {
                return this.SourceRight.AccessRightId == candidate.AccessRightId
                    && this.SourceRight.ValidFrom == candidate.ValidFrom
                    && this.SourceRight.ValidTo == candidate.ValidTo;
            }
        }

        /// <summary>
        /// Card must be set before BuildApplicationDefinition is called. The method copies Card's
        /// CardNumber, together with the given application id, into a new definition.
        /// </summary>
        private sealed class BadgeContext
        {
            public Card Card;

            internal RefApplicationDefinition BuildApplicationDefinition(int applicationId)
            {
                RefApplicationDefinition definition = new RefApplicationDefinition();
                definition.BadgeNumber = this.Card.CardNumber;
                definition.ApplicationDefinitionFk = applicationId;
                return definition;
            }
        }
    }
}
