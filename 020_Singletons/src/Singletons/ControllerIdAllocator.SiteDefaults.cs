using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;

namespace Singletons
{
    internal static partial class ControllerIdAllocator
    {
        /// <summary>
        /// A site's defaults: its own properties are the direct values, each parent site up the tree
        /// fills a value the site leaves unset (the nearest first).
        /// </summary>
        internal static SiteDefaults LoadSiteDefaults(ISession session, int siteDBID)
        {
            var defaults = new SiteDefaults();
            NavigationGroup site = session.GetObject<SiteKeyword>(siteDBID);
            defaults.Site = site as SiteKeyword;
            bool own = true;
            while (site != null)
            {
                var keyword = site as SiteKeyword;
                var props = keyword == null ? null : session.GetObject<SiteProperties>(keyword.ID);
                if (props != null)
                {
                    if (own)
                    {
                        defaults.CardFormat.DirectValue = props.CardFormat;
                        defaults.CardTemplate.DirectValue = props.CardTemplate;
                        if (props.OverrideParentReviewPlaybackBuffer) defaults.ReviewPlaybackBuffer.DirectValue = props.ReviewPlaybackBuffer;
                        if (props.OverrideParentSiteTimes) { defaults.SiteStartTime.DirectValue = props.SiteStartTime; defaults.SiteEndTime.DirectValue = props.SiteEndTime; }
                        defaults.DefaultCloudCredentialCommsService.DirectValue = props.DefaultCloudCredentialCommsService;
                        defaults.DefaultCloudCredentialPoolId.DirectValue = props.DefaultCloudCredentialPoolId;
                    }
                    else
                    {
                        defaults.CardFormat.SetInheritedIfNotSet(props.CardFormat, keyword);
                        defaults.CardTemplate.SetInheritedIfNotSet(props.CardTemplate, keyword);
                        if (props.OverrideParentReviewPlaybackBuffer) defaults.ReviewPlaybackBuffer.SetInheritedIfNotSet(props.ReviewPlaybackBuffer, keyword);
                        if (props.OverrideParentSiteTimes) { defaults.SiteStartTime.SetInheritedIfNotSet(props.SiteStartTime, keyword); defaults.SiteEndTime.SetInheritedIfNotSet(props.SiteEndTime, keyword); }
                        defaults.DefaultCloudCredentialCommsService.SetInheritedIfNotSet(props.DefaultCloudCredentialCommsService, keyword);
                        defaults.DefaultCloudCredentialPoolId.SetInheritedIfNotSet(props.DefaultCloudCredentialPoolId, keyword);
                    }
                }
                own = false;
                site = site.Parent;
            }
            return defaults;
        }
    }
}
