/*
 * Builds the list of time zones known to the SDK from serialized strings supplied by an
 * ISystemTimeInfoSerializer.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class SystemTimeManager : ISystemTimeManager
    {
        private readonly ISystemTimeInfoSerializer systemTimeInfoSerializer;

        internal SystemTimeManager(ISystemTimeInfoSerializer systemTimeInfoSerializer)
        {
            this.systemTimeInfoSerializer = systemTimeInfoSerializer;
        }

        /// <summary>
        /// The server entry is always present and first; the client entry follows only when the
        /// client string is not empty. Any failure, such as a string
        /// TimeZoneInfo.FromSerializedString cannot parse, is wrapped in SdkException, and no
        /// partial list is returned.
        /// </summary>
        public IEnumerable<SystemTimeInfo> GetSystemTimeInfo()
        {
            try
            {
                var result = new List<SystemTimeInfo>();

                var serverTimeZoneInfo = TimeZoneInfo.FromSerializedString(this.systemTimeInfoSerializer.ServerTimeZoneInfo);
                result.Add(new SystemTimeInfo(serverTimeZoneInfo, SystemInfoKind.Server));

                string clientTimeZoneInfo = this.systemTimeInfoSerializer.ClientTimeZoneInfo;
                if (!string.Empty.Equals(clientTimeZoneInfo))
                {
                    var clientSystemTimeZoneInfo = TimeZoneInfo.FromSerializedString(clientTimeZoneInfo);
                    result.Add(new SystemTimeInfo(clientSystemTimeZoneInfo, SystemInfoKind.Client));
                }

                return result;
            }
            catch (Exception exception)
            {
                throw new SdkException(exception);
            }
        }
    }
}
