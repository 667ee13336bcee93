/*
 * Skytunnel client connection for the mobile-access integration that introduces itself to the
 * server and turns tunnel activity into events. When the base class reports a finished handshake,
 * it sends a new-connection request as UTF-8 JSON with the protocol version, plugin identifier and
 * this connection's serial number. Incoming messages of the MA type are cast to MAMessage and
 * raised through GenericMessageReceived. Connect and disconnect callbacks become the Connected and
 * Disconnected events.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;

namespace CyvoLin.PluginDescription;

public class SkytunnelConnection : SkytunnelClientConnectionBase
{
    /// <summary>
    /// Fixed at construction and sent with every new-connection request.
    /// </summary>
    private readonly string _serialNumber;
    public SkytunnelConnection(IEnumerable<SkytunnelEndpoint> endpoints, bool autoConnectWhenDisconnected, string serialNumber) : base(endpoints, autoConnectWhenDisconnected)
    {
        _serialNumber = serialNumber;
    }

    public string SerialNumber 
    {
        get => _serialNumber;
    }

    /// <summary>
    /// Runs after the handshake, so the server learns the connection type and serial number before
    /// any MA traffic.
    /// </summary>
    protected override void OnHandshakeComplete()
    {
        var request = new NewConnectionRequest();
        request.ConnectionType = NewConnectionRequest.ConnectionTypes.IntegritiSwMobileAccess;
        request.Version = ProtocolVersion.ToString("D");
        request.ID = Sentinels.MobileCredentialPlugin.PluginIdentifier;
        request.SerialNumber = SerialNumber;

        this.SendMessage(SKY_MESSAGE_TYPE.SKY_NEW_CONNECTION_REQUEST, System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(request)));
    }

    protected override void OnSkyMessage(BaseMessage message)
    {
        // Messages of any other type are dropped without notice.
        if (message.PacketType() == SKY_MESSAGE_TYPE.SKY_MA_MESSAGE)
        {


            OnGenericMessageReceived((MAMessage)message);

        }

    }

    protected override void OnConnected()
    {
        Connected?.Invoke(this, EventArgs.Empty);
    }

    protected override void OnDisconnected()
    {
        Disconnected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raw tunnel packets are deliberately left unhandled by this connection.
    /// </summary>
    protected override void OnSkyTunnelPacket(SkytunnelPacket skyPacket)
    {
    }

    private void OnGenericMessageReceived(MAMessage e)
    {
        GenericMessageReceived?.Invoke(this, e);
    }

    public event EventHandler<MAMessage> GenericMessageReceived;

    // The integration's handlers for the tunnel session going up and down.
    public event EventHandler Connected;
    public event EventHandler Disconnected;

}
