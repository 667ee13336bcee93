/*
 * Gathers the server services the web controllers reach through one object: opening ORM sessions
 * for a web session, authentication, logout and password changes, OAuth provider lookup and token
 * requests, posting messages, submitting reviews, report generation, licence feature checks, and
 * entity and site lookups. Controllers get it from the hosting Web API configuration. Its three
 * events let listeners follow message, operator and status changes.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.ORM;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;

namespace ActionCommands
{
    public interface IWebInterfaceEnvironment
    {
        /// <summary>
        /// Takes no WebSession; the password-change action uses it to load an operator by ID.
        /// </summary>
        ISession CreateSession();
        ISession OpenSession(WebSession session);
        ISession OpenReadSession(WebSession session);
        ISession OpenWriteSession(WebSession session);

        long GetUtcTicks();
        event EventHandler<TypesChangedEventArgs> MessageReceived;
        event EventHandler<ControlMessageEventArgs> OperatorChanged;
        event EventHandler<GeneratedTimeEventArgs> StatusChanged;

        IMessagingServices GetMessagingServices();
        void PostMessage(Message message);
        AuthSessionState Authenticate(AuthSession credential);
        void Logout(WebSession session);
        void EndSession(WebSession session);
        void ChangePassword(Operator o, string oldPassword, string newPassword);
        ICollection<OAuthProviderInformation> GetOAuthProviders();
        WIUserController.GetOAuthTokenResponse RequestOAuthToken(string issuer, string clientId, bool forceLogin, HttpRequestMessage request);

        void SubmitReview(Review review);
        void SubmitReview(ReviewBase.Transitions transition, string comment, ReviewBase.Levels fromLevel);

        /// <summary>
        /// The returned generator is driven through Start and Cancel, and it reports its result
        /// through ReportGenerated.
        /// </summary>
        IReportGenerator CreateReportGenerator(WIReportController.GenerateReportRequest request);

        bool HasFeature(FeatureType feature);
        void EnableFeature(FeatureType feature);

        object LoadEntity(ISession session, int id, Type type);

        Card FindCard(ISession session, Card baseTemplate, int siteId);

        SiteKeyword FindSiteKeyword(ISession session, OperatorPermissionSet request, Type type, long id, object o);

        string GetSiteKeywordPath(SiteKeyword startingSite, bool plural);

        ProductType GetServerStatus();
    }
}
