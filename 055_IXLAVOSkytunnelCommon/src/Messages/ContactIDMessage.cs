/*
 * Holds one Contact ID event (qualifier, event code, group and point) on top of the shared
 * BaseASMessage fields, and renders it two ways. FormatASMessage builds the wire line from RL,
 * ClientCode and these fields, and ToString builds a readable sentence. Both methods look the
 * event code up through ContactIDLookup.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    [Serializable]
    public class ContactIDMessage : BaseASMessage
    {
        /// <summary>
        /// The underlying values are the bytes 1, 3 and 6. QualChar maps each one to a letter, and
        /// any other value reads as 'E', including the 0 left by the parameterless constructor.
        /// </summary>
        public enum EventQualCode : byte
        {
            NewEventOrOpening = 1,
            NewRestoreOrClose = 3,
            PreviousCondition = 6,
        }

        private EventQualCode m_qual;
        private ushort m_code;
        private byte m_group;
        private ushort m_point;

        public ContactIDMessage(string serialNumber,
            long acknowledgeID,
            string text,
            DateTime messageTime,
            string rl,
            string clientCode,
            EventQualCode qual,
            ushort code,
            byte group,
            ushort point)
        : base(serialNumber, acknowledgeID, text, messageTime, rl, clientCode)
        {
            m_qual = qual;
            m_code = code;
            m_group = group;
            m_point = point;
        }

        /// <summary>
        /// Stamps the message with DateTime.Now, the local clock at construction, instead of a time
        /// supplied by the caller.
        /// </summary>
        public ContactIDMessage(
            string rl,
            string clientCode,
            EventQualCode qual,
            ushort code,
            byte group,
            ushort point)
        : base(DateTime.Now, rl, clientCode)
        {
            m_qual = qual;
            m_code = code;
            m_group = group;
            m_point = point;
        }

        public ContactIDMessage()
        {
        }

        public override MessageFormat MessageType => MessageFormat.ContactID;

        public EventQualCode Qual
        {
            get { return m_qual; }
            set { m_qual = value; }
        }

        public char QualChar
        {
            get
            {
                switch (m_qual)
                {
                    case EventQualCode.NewEventOrOpening:
                        return 'E';
                    case EventQualCode.NewRestoreOrClose:
                        return 'R';
                    case EventQualCode.PreviousCondition:
                        return 'P';
                    default:
                        return 'E';
                }
            }
        }

        public ushort Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public byte Group
        {
            get { return m_group; }
            set { m_group = value; }
        }

        public ushort Point
        {
            get { return m_point; }
            set { m_point = value; }
        }

        /// <summary>
        /// Example: RL = 0x12, ClientCode 1234, Qual NewEventOrOpening, Code 130, Group 1 and Point
        /// 15 give LF, then "12 1234 18 E130 01 ?015", then CR, where ? is the data-type character
        /// from the lookup. The 000 and 00 formats pad with zeros but never cut, so a Code of 1234
        /// prints all four digits.
        /// </summary>
        public override string FormatASMessage()
        {
            // EN 50136-1-1 Messages start with LF and end with CR
            int h = RL >> 4; // High source code
            int l = RL & 0xf; // Low priority code
            var description = ContactIDLookup.GetEvent(Code);
            return $"\n{h:X}{l:X} {ClientCode} 18 {QualChar}{Code:000} {Group:00} {(char)description.DataType}{m_point:000}\r";
        }

        public override string ToString()
        {
            CIDEventCode desc = ContactIDLookup.GetEvent(m_code);
            CIDEventCategory cat = ContactIDLookup.GetCategory(m_code);
            // Open/close categories name the group as an area and the point as a user. Every other
            // category names the point as an input, using the same qualifier-based transition
            // text.
            if (cat.TransitionType == CIDTransitionClass.OpenClose)
            {
                return $"{ClientCodeString} {ContactIDLookup.GetTransitionDescription(cat.TransitionType, Qual)} ({m_code}: {desc.Description}) of Area {m_group} by User {m_point}";
            }
                        
            return $"{ClientCodeString} {ContactIDLookup.GetTransitionDescription(cat.TransitionType, Qual)} ({m_code}: {desc.Description}) in Area {m_group} on Input {m_point}";
        }
    }
}
