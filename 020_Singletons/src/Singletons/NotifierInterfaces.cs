using System;
using App.Mqtt;

namespace Singletons
{
    /// <summary>
    /// Told by ForwarderManager when forwarding faults (Initialize) and when its status text
    /// changes again (Release).
    /// </summary>
    public interface INotifier
    {
        void Initialize();

        void Release();
    }

    /// <summary>
    /// Takes a change to the stored audit position; the implementation applies it and publishes
    /// the result.
    /// </summary>
    public interface IHandlerRegistry
    {
        void RegisterHandler(Action<IUserLinkAudit> handler);
    }
}
