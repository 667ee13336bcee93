using System.Reflection;
using Singletons;
using Xunit;
using Veldadex1000 = IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using VeldadexAci = IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Security.Tests
{
    /// <summary>
    /// The lift-system requests name their HTTP method and path in a route attribute, which the
    /// clients' senders turn into the request line.
    /// </summary>
    public class ElevatorRequestRouteTests
    {
        [Fact]
        public void LiftRequests_CarryVerbAsMethod_AndPathAsRoute()
        {
            var persons = typeof(Veldadex1000.GetPersonsRequest).GetCustomAttribute<RouteAttribute2>();
            Assert.Equal("GET", persons.Method);
            Assert.Equal("person/all", persons.RouteTemplate);

            var overwrite = typeof(Veldadex1000.OverwriteAllPersonsRequest).GetCustomAttribute<RouteAttribute2>();
            Assert.Equal("POST", overwrite.Method);

            var logout = typeof(VeldadexAci.LogoutRequest).GetCustomAttribute<HttpRouteAttribute>();
            Assert.Equal("POST", logout.Method);
            Assert.EndsWith("logoutMyself", logout.RouteTemplate);
        }
    }
}
