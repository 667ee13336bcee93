/*
 * Identifies a port by its serial number and port number, with value equality so that instances
 * can be compared or used as keys, and carries one such identity in event arguments.
 */
using System;

namespace Holders
{
    public sealed class PortIdentity
    {
        private string serialNumber;
        private string portNumber;

        public PortIdentity(string sN, string p)
        {
            SerialNumber = sN;
            PortNumber = p;
        }

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }

            set
            {
                serialNumber = value;
            }
        }

        public string PortNumber
        {
            get
            {
                return portNumber;
            }

            set
            {
                portNumber = value;
            }
        }

        /// <summary>
        /// Combines both field hashes with XOR, matching Equals, which compares the same two
        /// fields. Because both setters are public, changing either value while the object is a
        /// dictionary key alters its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCodes.Hash(SerialNumber)
                ^ HashCodes.Hash(PortNumber);
        }

        public override bool Equals(object obj)
        {
            var that = obj as PortIdentity;
            return that != null
                && Strings.AreEqual(this.PortNumber, that.PortNumber)
                && Strings.AreEqual(this.SerialNumber, that.SerialNumber);
        }
    }

    public sealed class PortEventArgs : EventArgs {
        public PortEventArgs(PortIdentity port) {
            this.Port = port;
        }

        private PortIdentity port;

        /// <summary>
        /// Set only through the constructor, so handlers cannot swap the identity the arguments
        /// carry.
        /// </summary>
        public PortIdentity Port
        {
            get
            {
                return port;
            }

            private set
            {
                port = value;
            }
        }
    }
}
