using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Singletons
{
    // The plain GET reads of the elevator client (GetAccessRights, GetHomeFloors, GetCallTypes,
    // GetPersonById, ...): the reply body as text, read from the service's base address plus url,
    // and its JSON turned into the type the caller asks for.
    public partial class VeldadexElevatorClient
    {
        private async Task<string> SendRequestAsync(string url = "")
        {
            using (var http = CreateHttpClient())
            using (var response = await http.GetAsync(url).ConfigureAwait(false))
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        private static T Deserialize<T>(string raw) => JsonConvert.DeserializeObject<T>(raw);
    }
}
