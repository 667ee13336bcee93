/*
 * Builds a SetUserArea action from a request body that names a user, with the target area supplied
 * by the caller. CreateAction rejects a missing user ID with a 400 error, looks the user up by ID
 * or address in the given session, and returns a new action set to fire on assert.
 * GenerateDescription fills in a sample user ID for the documentation.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
    using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
    using IXLAVO.ORM;
    using IXLAVO.Util.Translation;
    using Singletons;
    using System;
    using System.Net;
    using System.Xml.Linq;

    public class SetUserAreaActionOptions : IDocDescriptionProvider
    {
        public SetUserAreaActionOptions() : base()
        {
        }

        [IRDescription("The ID/Address of the User to set the Area.")]
        public string UserID { get; set; }

        public SetUserAreaAction CreateAction(ISession session, Area area)
        {
            // Both null and "" are rejected with HTTP 400 before any lookup is made.
            if (string.IsNullOrEmpty(UserID))
                throw new HttpStatusException("User ID is required", HttpStatusCode.BadRequest);

            var user = (User)EntityController.FindByAddress(session, typeof(User), this.UserID);
            // The factory result is cast to SetUserAreaAction, which relies on
            // ActionType.SetUserArea producing that type; any other type would throw
            // InvalidCastException.
            SetUserAreaAction action = (SetUserAreaAction)IXLAVO.Integriti.DbObjects.Action.CreateAction(ActionType.SetUserArea);
            action.User = user;
            action.AreaOrLocation = area;
            // The action is set to run when its trigger asserts.
            action.OnAssert = ActionPredicate.On;
            return action;
        }

        public DocContent GenerateDescription(string description, DocController docController,
            ApiCategories.ApiCategory apiCatagory, DbObjectXmlReader serializer)
        {
            // This overwrites UserID on this instance, so the method should be called only on an
            // object created for documentation.
            this.UserID = "User ID is required";
            return DocBuilder.CreateObjectDoc(this, description, null, docController, serializer);
        }

        public XElement GetSampleXmlDoc(DbObjectXmlReader serializer)
        {
            throw new NotSupportedException();
        }
    }
}
