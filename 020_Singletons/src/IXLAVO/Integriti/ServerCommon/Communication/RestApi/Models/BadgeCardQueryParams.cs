/*
 * Holds the query options for a badge-card call: which response wait mode to use and how many
 * seconds to wait. ValidateWaitTime turns the wait time into a TimeSpan after checking that it is
 * in range.
 */
using System;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class BadgeCardQueryParams
    {
        private const int m_minWaitSeconds = 1;
        private const int m_maxWaitSeconds = 45;
        /// <summary>
        /// By default there is no waiting and the wait time is one second, which passes
        /// ValidateWaitTime.
        /// </summary>
        public BadgeCardQueryParams()
        {
            ResponseWaitMode = ResponseWaitModes.None;
            WaitTime = 1;
        }

        [System.ComponentModel.TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum ResponseWaitModes
        {
            [IXLAVO.Util.Translation.IRDescription("None")]
            None,
            [IXLAVO.Util.Translation.IRDescription("Wait for Action to Complete")]
            WaitForAction,
            [IXLAVO.Util.Translation.IRDescription("Wait for Access Review")]
            WaitForAccessReview,
        }

        [IXLAVO.Util.Translation.IRDescription("The Response Wait Mode")]
        public ResponseWaitModes ResponseWaitMode { get; set; }

        [IXLAVO.Util.Translation.IRDescription("The max time to wait in Seconds for the selected Response Wait Mode")]
        public int WaitTime { get; set; }

        /// <summary>
        /// Accepts 1 through 45 seconds inclusive. For example, WaitTime 45 returns a 45-second
        /// TimeSpan, while 0 or 46 throws HttpStatusException with status 400 Bad Request, its
        /// message formatted from resource text and the bounds 1 and 45.
        /// </summary>
        public TimeSpan ValidateWaitTime()
        {
            if (WaitTime < 1 || WaitTime > m_maxWaitSeconds)
            {
                throw new HttpStatusException(
                    string.Format(ResourceStrings.GetResource(223927), ResourceStrings.GetResource(223990),
                    1, m_maxWaitSeconds), System.Net.HttpStatusCode.BadRequest);
            }
            return TimeSpan.FromSeconds(WaitTime);
        }
    }
}
