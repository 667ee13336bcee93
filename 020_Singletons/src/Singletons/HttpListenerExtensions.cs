using System.Net;

namespace Singletons
{

    /// <summary>
    /// Describes extensions to assist with communications
    /// </summary>
    internal static class HttpListenerExtensions
    {
		/// <summary>
		/// The enum value is cast straight to its integer status code.
		/// </summary>
		internal static void SetStatusCode(this HttpListenerResponse response, HttpStatusCode code)
        {
            response.StatusCode = (int)code;
        }
    }
}
