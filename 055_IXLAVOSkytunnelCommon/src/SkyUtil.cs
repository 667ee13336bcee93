/*
 * Holds the protocol version this side reports and the helper that turns a SKY_MESSAGE packet into
 * a typed message object.
 */
using System;
using System.Text;
using Newtonsoft.Json; 
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common
{
    public class SkyUtil
    {
        /// <summary>
        /// Sent as ProtocolVersion in the handshake's CryptConfirm.
        /// </summary>
        public static int CurrentSkyTunnelProtocolVersion = 2;

        //! Common function used to convert the contents of a skytunnel packet with a payload
        //! type of SKY_MESSAGE
        public static MsgType MessageFromPacket<MsgType>( SkytunnelPacket packet ) where MsgType : Messages.BaseMessage
        {
            if( packet.Header.m_type != SKY_PACKET_PAYLOAD_T.SKY_MESSAGE )
                throw new ArgumentException( "packet does not contain a MESSAGE payload." );

            if( packet.PayloadData.Length < 4 )
                throw new ArgumentException( "MESSAGE packet is too short." );

            // The first 4 payload bytes are skipped and the rest is decoded as UTF-8 JSON; a
            // payload of exactly 4 bytes gives an empty string.
            string msg = System.Text.Encoding.UTF8.GetString(packet.PayloadData, 4, packet.PayloadData.Length - 4);

            // The concrete message type comes from the packet's parsed payload header, not from
            // the JSON.
            return Messages.BaseMessage.FromJson<MsgType>( msg, packet.Payload.m_message.m_type );
        }       
    }
}
