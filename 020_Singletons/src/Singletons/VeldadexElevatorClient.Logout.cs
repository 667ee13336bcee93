/*
 * Sends a logout request through a newly created HTTP client and, when asked, reads the JSON reply
 * and checks its response code. The client lives only for this call and is disposed on every exit
 * path.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.Util;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        public async Task LogoutAsync(bool readBody)
        {
            var client = CreateHttpClient();

            try
            {
                var httpResponseMessage = await client.SendRoutedAsync<LogoutRequest>(new LogoutRequest(), "");

                // With readBody false the reply is never read, so a nonzero response code reaches
                // no caller.
                if (!readBody)
                {
                    return;
                }

                var result = httpResponseMessage.Content.ReadAsStringAsync();
                // The reply body is read as text and deserialized as a LogoutResponse before its
                // code is checked.
                var logoutResponse = JsonConvert.DeserializeObject<LogoutResponse>(await result.ConfigureAwait(false));

                // Only a zero response code counts as success; any other code throws with the
                // whole response attached.
                if (logoutResponse.ResponseCode != 0)
                {
                    throw new VeldadexResponseException(logoutResponse);
                }
            }
            finally
            {
                // Runs on every path, including the early return and a thrown
                // VeldadexResponseException, so the client is always disposed.
                client?.Dispose();
            }
        }
    }
}
