/*
 * Holds one text message: a numeric id, a one-byte type and a list of string parameters. Parse
 * slices the input at offset 0 (length 3) for the id, at offset 3 (length 2) for the type, and
 * from offset 5 to the end for the parameters, which are split on '|'. ToString formats id and
 * type through a resource format string, then appends every parameter.
 */
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    internal class Message2
    {
        /// <summary>
        /// The byte values are what Parse casts the two-character type field to, so renumbering
        /// changes the meaning of parsed messages.
        /// </summary>
        public enum MessageType : byte
        {
            Unknown = 0,
            Login = 1,
            Logout = 2,
            Poll = 3,
            Status = 4,
            Command = 5,
            Event = 6,
            Ping = 7,
            Pong = 8,
            Error = 9,
            Ack = 10,
            Nack = 11,
            Reset = 12,
        }

        private int msgId;

        private MessageType fType;

        private List<string> parameters;

        public int MsgID
        {
            get
            {
                return msgId;
            }
            set
            {
                msgId = value;
            }
        }

        public MessageType FType
        {
            get
            {
                return fType;
            }
            set
            {
                fType = value;
            }
        }

        public List<string> Params
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        public Message2()
        {
            // Gives each instance its own empty list, so Params is not null before Parse or a
            // caller sets it.
            SingletonHolder121.Call(this, new List<string>());
        }

        public override string ToString()
        {
            var stringBuilder = SingletonHolder10510.Call(Sentinel1112.Call(ResourceStrings.FromMilliseconds(163394), DualHolder056.Call(this), (byte)SingletonHolder11012.Call(this)));
            // The enumerator is passed by reference to each call so the next call sees each
            // advance.
            var enumerator = Holder0473.Invoke(SingletonHolder342.Call(this));
            try
            {
                while (InstanceHolder1239.Call(ref enumerator))
                {
                    var current = SingletonHolder03911.Call(ref enumerator);
                    // Every parameter is followed by the separator, so the text also ends with one
                    // after the last parameter.
                    TokenHolder078.Invoke(stringBuilder, current);
                    TokenHolder078.Invoke(stringBuilder, ResourceStrings.FromMilliseconds(163419));
                }
            }
            finally
            {
                // Runs even if appending throws.
                enumerator.Dispose();
            }
            return StringBuilderText.Invoke(stringBuilder);
        }

        public static Message2 Parse(string message)
        {
            var result = new Message2();
            SingletonHolder1004.Invoke(result, IronMarker.Call(SingletonHolder05510.Invoke(message, 0, 3)));
            SingletonHolder12510.Invoke(result, (MessageType)SingletonHolder135.Call(SingletonHolder05510.Invoke(message, 3, 2)));
            // The parameter slice length is the message length minus 5; for a 12-character message
            // that is 7 characters starting at offset 5.
            SingletonHolder121.Invoke(result, SingletonHolder12216.Invoke(SingletonHolder05510.Invoke(message, 5, StringLength.Invoke(message) - 5), new char[] { '|' }).ToList());
            return result;
        }
    }
}
