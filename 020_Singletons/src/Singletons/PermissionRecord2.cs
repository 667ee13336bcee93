/*
 * Holds the raw fields of a permission record and turns them into a text summary. The code, flags,
 * number, kind and count fields are read and written only as hexadecimal strings. Message kind and
 * qualification code are set directly. BuildSummary reads those hex strings and the status letter,
 * looks up a message by number, and fills a resource format string with the results.
 */
using System;

namespace Singletons
{
    public class PermissionRecord2
    {
        public enum MessageKind : byte
        {
            Normal = 0x00,
            Extended = 0x01,
        }

        /// <summary>
        /// Members are not numbered in sequence, and none is zero, so the default value of
        /// m_qualCode matches no member.
        /// </summary>
        public enum QualificationCode : byte
        {
            Empty = 0x01,
            Restricted = 0x03,
            Partial = 0x06,
        }

        /// <summary>
        /// All five raw fields start at zero and change only through their Raw…Hex setters.
        /// </summary>
        byte m_code;
        uint m_flags;
        UInt16 m_number;
        byte m_kind;
        UInt16 m_count;
        MessageKind m_msgType;
        QualificationCode m_qualCode;


        public PermissionRecord2()
        {
        }

        public MessageKind MsgType
        {
            get => m_msgType;
            set => m_msgType = value;
        }

        public QualificationCode QualCode
        {
            get => m_qualCode;
            set => m_qualCode = value;
        }     

        public string RawCodeHex
        {
            // The byte fields share one resource format key, the 16-bit fields share another, and
            // the flags field has its own.
            get => m_code.ToString(ResourceStrings.FromMilliseconds(277934));
            // Base-16 parsing, so "1A" stores 26. Text that is not hex throws FormatException, and
            // a value above FF throws OverflowException.
            set => m_code = Convert.ToByte(value, 16);
        }

        public string RawFlagsHex
        {
            get => m_flags.ToString(ResourceStrings.FromMilliseconds(159313));
            set => m_flags = Convert.ToUInt32(value, 16);
        }

        public string RawNumberHex
        {
            get => m_number.ToString(ResourceStrings.FromMilliseconds(277939));
            set => m_number = Convert.ToUInt16(value, 16);
        }

        public string RawKindHex
        {
            get => m_kind.ToString(ResourceStrings.FromMilliseconds(277934));
            set => m_kind = Convert.ToByte(value, 16);
        }

        public string RawCountHex
        {
            get => m_count.ToString(ResourceStrings.FromMilliseconds(277939));
            set => m_count = Convert.ToUInt16(value, 16);
        }

        public char StatusLetter
        {
            get
            {
                switch (QualCode)
                {
                    case QualificationCode.Empty:
                        return 'E';
                    case QualificationCode.Restricted:
                        return 'R';
                    case QualificationCode.Partial:
                        return 'P';
                }
                // Reached by any value outside the three members, such as the default 0, so a new
                // record reports 'E'.
                return 'E';
            }
        }

        public string BuildSummary()
        {
            String query = ResourceStrings.FromMilliseconds(277944);
            // The order of entries sets the placeholder indices {0} to {7} in the format string.
            // The kind entry picks one of two resource strings. The module type is cast to byte
            // and then to char so it prints as one character.
            object[] parms = new object[]
            {
                RawCodeHex,
                RawFlagsHex,
                MsgType == MessageKind.Extended ? ResourceStrings.FromMilliseconds(278020) : ResourceStrings.FromMilliseconds(278015),
                StatusLetter,
                RawNumberHex,
                RawKindHex,
                (char)(byte)MessageTable.GetMessage(Convert.ToUInt16(RawNumberHex, 10)).ModuleType,
                RawCountHex
            };
            return string.Format(query, parms);
        }
    }
}
