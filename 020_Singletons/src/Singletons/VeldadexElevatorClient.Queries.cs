/*
 * Wraps the elevator system's query calls as async methods. Each one builds a request object and a
 * query string, passes both to SendRequestAsync, and returns the list held in the typed response.
 * Access-log queries are filtered by timestamp, index and count. GetAccessDoors builds a filter of
 * profile access-right types and hands it to GetAccessRightsFiltered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        public async Task<List<AccessLogEntry>> GetAccessLogEntries(DateTimeOffset lastLogUpdated, long lastLogIndex, int maxLogs, bool useAlternateQuery)
        {
            // useAlternateQuery only selects which of two resource strings becomes the leading
            // query text.
            var query = useAlternateQuery ? ResourceStrings.FromMilliseconds(284174) : ResourceStrings.FromMilliseconds(145819);
            // The timestamp is escaped so that characters in the formatted offset, such as ':' or
            // '+', stay intact inside the query string.
            var entriesSince = Uri.EscapeDataString(lastLogUpdated.ToString(ResourceStrings.FromMilliseconds(284181)));
            // The format arguments fill positions 0 to 3 in this order: query, maxLogs, escaped
            // timestamp, lastLogIndex.
            var response = await SendRequestAsync<GetAccessLogEntriesResponse>(new GetAccessLogEntriesRequest(), string.Format(ResourceStrings.FromMilliseconds(284228), query, maxLogs, entriesSince, lastLogIndex));
            return response.value;
        }
        
        public async Task<List<AccessEvent>> GetAccessEventTypes()
        {
            var response = await SendRequestAsync<GetAccessLogEventTypesResponse>(new GetAccessLogEventTypesRequest(), "");
            return response.Value.AccessEvents.ToList();
        }
        
        public async Task<List<AccesRightDomainService>> GetAccessDoors()
        {
            // Enum ToString yields member names such as "Profile", joined by the same separator
            // resource string and wrapped by opening and closing strings.
            var accessRightTypesString = string.Concat(new[]
            {
                ResourceStrings.FromMilliseconds(284408),
                AccessRightTypeEnum.Profile.ToString(),
                ResourceStrings.FromMilliseconds(284465),
                AccessRightTypeEnum.ProfileCollection.ToString(),
                ResourceStrings.FromMilliseconds(284465),
                AccessRightTypeEnum.ProfileSuperCollection.ToString(),
                ResourceStrings.FromMilliseconds(170231)
            });

            return await GetAccessRightsFiltered(accessRightTypesString);
        
        }
        
        public async Task<List<AccesRightDomainService>> GetAccessRightsFiltered(string typesList)
        {
            // typesList is sent unchanged as the query string, so callers must supply it already
            // formatted.
            var response = await SendRequestAsync<GetAccessRightsResponse>(new GetAccessRightsRequest(), typesList);

            return response.AccesRightDomainServices;
        
        }
        
        public async Task<List<CallType>> GetCallTypesResponse()
        {
            var response = await SendRequestAsync<GetCallTypesResponse>(new GetCallTypesRequest(), "");
            return response.value;
        }
    }
}
