using System;

// Namespace the entity manager's time period piece imports; nothing of it is used there, so it
// holds nothing here.
namespace TorreNo.DormakabaDLLWrapper
{
}

namespace TorreNo
{
    /// <summary>
    /// Raised by the entity manager when a synced entity has a third party id the host should
    /// store.
    /// </summary>
    public class DormakabaThirdPartyIDUpdate : EventArgs
    {
    }
}
