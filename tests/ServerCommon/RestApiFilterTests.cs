using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM.Criteria;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The REST API's filter from query parameters (FilterBuilder.BuildFilter): a parameter that names a
    /// property of the queried type becomes a filter on that property.
    /// </summary>
    public class RestApiFilterTests
    {
        [Fact]
        public void BuildFilter_EnumPropertyValueBecomesAnEqualsFilterOnTheEnum()
        {
            var parameters = new NameValueCollection { { "State", "Lost" } };

            var filter = Assert.IsType<PropertyExpression>(FilterBuilder.BuildFilter(DBObjectTypeInfo.Get(typeof(Card)), parameters, null));

            Assert.Equal("State", filter.PropertyName);
            Assert.Equal(OperatorType.Equals, filter.OperatorType);
            Assert.Equal(CredentialState.Lost, Assert.Single(filter.Args));
        }

        [Fact]
        public void DaysToTimeSpan_CountsMinutes()
        {
            Assert.Equal(System.TimeSpan.FromMinutes(30), ApiUtilities.DaysToTimeSpan(30));
        }

        [Fact]
        public void NextPageUrl_CarriesAFilterValueWithAnAmpersandUnchanged()
        {
            var request = new PagedQueryRequest { Request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/restapi/User"), QueryParams = new PagedQueryParams(), FilterParams = new NameValueCollection { { "Name", "Tom & Jerry" } } };

            var result = new PagedQueryResult(request, new List<IXLAVO.ORM.DBObject>(), null, 100);

            Assert.Equal("Tom & Jerry", new Uri(result.NextPageUrl).ParseQueryString()["Name"]);
        }
    }
}
