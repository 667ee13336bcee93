using IXLAVO.Util;
using System.Reflection.Emit;
using Microsoft.Extensions.DependencyInjection;


namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class LongPollConfig
    {

        /// <summary>
        /// Longpoll requests get auto cancelled if there is no events for this long. This includes the initial wait for any events.
        /// </summary>
        public int MaxLongPollDelayMs { get; set; } = 30000;
        /// <summary>
        /// Defaults are in milliseconds, so 30000 is 30 seconds and 100 is 0.1 seconds.
        /// </summary>
        public int MinLongPollDelayMs { get; set; } = 100;

        /// <summary>
        /// If there are a lot of events for a longpoll client
        /// in flight, they will be paged into pages of this size
        /// </summary>
        public int ReviewPageSize { get; set; } = 50;


        /// <summary>
        /// Has no effect, so a config keeps its initialiser defaults.
        /// </summary>
        public static void ConfigureDefault(LongPollConfig config)
        { }

    }
}
