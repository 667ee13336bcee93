/*
 * Declares a disposable session contract around a Skytunnel client connection, plus a byte-backed
 * channel enumeration.
 */
using System;
using System.Threading.Tasks;
using IXLAVO.Skytunnel.Client;

namespace Singletons
{

    public interface ISkytunnelSession : IDisposable
    {
        GeneralSkytunnelClientConnection Client { get; }
        string SkytunnelPath { get; }
        string SkySerialNumber { get; }
        string SecurityToken { get; }
        /// <summary>
        /// Returns a task whose result is a client connection.
        /// </summary>
        Task<GeneralSkytunnelClientConnection> ConnectAsync();

        event EventHandler<ConnectionWelcomeEventArgs> DataReceived;
        event EventHandler<ClientConnectedEventArgs> Disconnected;
    }

    /// <summary>
    /// Byte-backed, so every member value must stay within 0 to 255.
    /// </summary>
    public enum ChannelKind : byte
    {
        Primary = 65,
        Secondary = 79,
    }
}
