/*
 * Serves the search-box site tree one level at a time. Parent ID 0 returns the top level, meaning
 * sites whose NavigationGroupType equals 1. Any other ID returns the direct children of that site.
 * Each site becomes a SiteDataResult, whose Lazy flag tells the client whether the node has
 * children still to fetch. Deeper levels therefore come from further calls that pass a node's ID.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.Integriti.Common.Licensing;
using ActionCommands;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
    [ActionLoggingFilter]
    [RoutePrefix("api/Site")]
    public class WISiteController : WebInterfaceControllerBase
    {
        /// <summary>
        /// Used for search box site tree generation
        /// </summary>
        /// <param name="parentId"></param>
        [ControllerAuthorizationFilter]
        [HttpGet]
        [Route("siteData/{ParentId}")]
        public IHttpActionResult SiteData(int parentId)
        {
            var message = Request.CreateResponse();
            using (var session = CreateSession())
            {
                List<SiteKeyword> sites = new List<SiteKeyword>();
                // Both branches sort by Name ascending, so siblings always arrive in alphabetical
                // order whichever level is requested.
                if (parentId == 0)
                {
                    sites = session.CreateQuery<SiteKeyword>(Filter.Equal("NavigationGroupType", 1), new SortExpression("Name", SortOrder.Ascending)).List();
                }
                else
                {
                    sites = session.CreateQuery<SiteKeyword>(Filter.Equal("ParentID", parentId), new SortExpression("Name", SortOrder.Ascending)).List();
                }

                var result = sites.Select(r => new SiteDataResult(r));
                return Ok(result);
            }
        }

        public class SiteDataResult
        {
            public int Id;
            public int PartitionId;
            public string Name;
            public string NavigationGroupType;
            public string Icon;
            public List<SiteDataResult> Children = new List<SiteDataResult>();
            public bool Lazy = true;

            public SiteDataResult(SiteKeyword site, bool loadChildren = false)
            {
                Id = site.ID;
                PartitionId = site.PartitionID;
                Name = site.Name;
                NavigationGroupType = site.NavigationGroupType.ToString();
                // Partition sites get the area icon. Every other group type falls back to the zone
                // icon.
                if (site.NavigationGroupType == NavigationGroup.Types.Partition)
                {
                    Icon = "/Core/Icons/TreeSingleNodeArea.svg";
                }
                else
                {
                    Icon = "/Core/Icons/TreeSingleNodeZone.svg";
                }

                // Lazy stays true only when the site has at least one child, so a leaf is sent
                // with Lazy false. This constructor never fills Children, so nested nodes always
                // come from later requests.
                if (!site.Children.Any()) {
                    Lazy = false;
                }
            }
        }
    }
}
