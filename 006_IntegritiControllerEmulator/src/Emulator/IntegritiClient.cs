using Singletons;

namespace Emulator
{
    /// <summary>
    /// The emulator's client session toward the server (Program reads it before either mode).
    /// </summary>
    internal static class IntegritiClient
    {
        /// <summary>
        /// Makes the given session the current one, which the client classes read.
        /// </summary>
        internal static void Read(ClientSession client)
        {
            ClientSession.SetCurrent(client);
        }

        /// <summary>
        /// Called after sign-in in the window mode; no list of mobile numbers is kept by the client
        /// code, so there is nothing to load.
        /// </summary>
        internal static void LoadMobileNumbers(this ClientSession client)
        {
        }
    }
}
