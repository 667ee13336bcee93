using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;

namespace App
{
    /// <summary>
    /// A frame that carries several sub-commands; WellevioPacket lists each one with its value and data.
    /// </summary>
    public class CommandFrame : ProtocolMessage
    {
        public class SubCommandEntry
        {
            public WELLEVIO_COMMAND_T Command { get; set; }
            public int Value { get; set; }
            public byte[] Data { get; set; }
        }

        public List<SubCommandEntry> SubCommands { get; } = new List<SubCommandEntry>();
    }
}
