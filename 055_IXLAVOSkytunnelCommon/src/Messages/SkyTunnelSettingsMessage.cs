/*
 * Wraps remote settings in a message whose packet type is fixed to the settings update.
 */
using System.Diagnostics.Contracts;



namespace IXLAVO.Skytunnel.Common.Messages
{
    public class SkyTunnelSettingsMessage : BaseMessage
    {
        /// <summary>
        /// Stays null until the setter runs, and nothing here checks it.
        /// </summary>
        SkyTunnelSettings_Remote mSettings;



        public SkyTunnelSettingsMessage() : base()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_UPDATE_SKYTUNNEL_SETTINGS;
        }

        public SkyTunnelSettings_Remote Settings
        {
            get { return mSettings; }
            set { mSettings = value; }
        }
    }
}
