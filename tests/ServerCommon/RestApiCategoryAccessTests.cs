using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Results;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using Singletons;
using Xunit;
using ApiCategories = App.Mqtt.PermissionRegistry;

namespace Security.Tests
{
    /// <summary>
    /// The REST API's per-category access table (EntityController.CheckAccess asks it).
    /// </summary>
    public class RestApiCategoryAccessTests
    {
        [Fact]
        public void HasAccess_GetGrantAlsoAllowsPost_ButNotDeleteOrOtherCategories()
        {
            Assert.True(ApiCategories.HasAccess(typeof(Alert), ApiCategories.ApiCategory.AlertManagement, ApiCategories.AccessOperation.Get));
            Assert.True(ApiCategories.HasAccess(typeof(Alert), ApiCategories.ApiCategory.AlertManagement, ApiCategories.AccessOperation.Post));
            Assert.False(ApiCategories.HasAccess(typeof(Alert), ApiCategories.ApiCategory.AlertManagement, ApiCategories.AccessOperation.Delete));
            Assert.False(ApiCategories.HasAccess(typeof(Alert), ApiCategories.ApiCategory.ReviewIO, ApiCategories.AccessOperation.Get));
        }

        [Fact]
        public void GetPropertiesForCategory_CardBadgingNeedsItsLabel()
        {
            Assert.Equal(new[] { "LabelKeyword" }, ApiCategories.GetPropertiesForCategory(typeof(Card), ApiCategories.ApiCategory.VirtualCardBadge));
            Assert.Empty(ApiCategories.GetPropertiesForCategory(typeof(Card), ApiCategories.ApiCategory.AlertManagement));
        }

        [Fact]
        public void GetEntity_PlainGetWithNoBody_IsAnsweredByTheAccessCheck()
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/restapi/Entities/User/1");
            request.SetConfiguration(new HttpConfiguration());
            var controller = new EntityController { Request = request, AccessLevel = ApiCategories.ApiCategory.AlertManagement };

            var result = Assert.IsType<ResponseMessageResult>(controller.GetEntity("User", "1", null).Result);

            Assert.Equal(HttpStatusCode.Unauthorized, result.Response.StatusCode);
        }
    }
}
