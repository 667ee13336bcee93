/*
 * Parses a fixed-layout header, given as a string of hex characters, into integer fields and
 * formats them for display. Only the constructor reads the string: it cuts out each field by
 * character offset and converts it from base 16. The public setters let callers overwrite values
 * later without updating EventString. ToString reports the current property values.
 */
using System;

namespace AiphonePlugin
{
    public class EventMessage_Header
    {
        string _EventString;
        int _ProgramType;
        int _SeqNo;
        int _EventType_int;
        int _exEventType;
        int _priority;
        public byte PacketDivFlag;
        int _PacketNumber;
        int _DestNumFlag;
        /// <summary>
        /// 构造函数，解析出数据头各个字段的值
        /// </summary>
        /// <param name="s"></param>
        public EventMessage_Header(string s)
        {
            // The input must have at least 30 characters or Substring throws
            // ArgumentOutOfRangeException, and a non-hex character in any slice that is read
            // throws FormatException. Characters 4–7 and 13–15 are never read.
            EventString = s;
            // The first four hex digits, so "00FF" gives 255.
            SeqNo = Convert.ToInt32(s.Substring(0, 4), 16);
            // Five digits, so the value ranges from 0 to 0xFFFFF (1048575).
            exEventType = Convert.ToInt32(s.Substring(8, 5), 16);
            priority = Convert.ToInt32(s.Substring(16, 4), 16);
            PacketNumber = Convert.ToInt32(s.Substring(20, 4), 16);
            ProgramType = Convert.ToInt32(s.Substring(24, 1), 16);
            // A single hex digit gives 0–15, which always fits in a byte.
            PacketDivFlag = (byte)Convert.ToInt32(s.Substring(25, 1), 16);
            EventType_int = Convert.ToInt32(s.Substring(26, 2), 16);
            // Two digits give an 8-bit mask, so "05" yields 5, which has two bits set.
            DestNumFlag = Convert.ToInt32(s.Substring(28, 2), 16);
        }
        /// <summary>
        /// 包头原始HEX字符数据
        /// </summary>
        public string EventString
        {
            get { return _EventString; }
            private set { _EventString = value; }
        }
        /// <summary>
        /// PLC型号
        /// </summary>
        public int ProgramType
        {
            get
            {
                return _ProgramType;
            }
            set { _ProgramType = value; }
        }
        /// <summary>
        /// 数据包发出方发送的事件序号,16进制
        /// </summary>
        public int SeqNo
        {
            get
            {
                return _SeqNo;
            }
            set { _SeqNo = value; }
        }
        /// <summary>
        /// 事件类型
        /// </summary>
        public int EventType_int
        {
            get
            {
                return _EventType_int;
            }
            set { _EventType_int = value; }
        }
        /// <summary>
        /// 事件分类
        /// </summary>
        public int exEventType
        {
            get { return _exEventType; }
            set { _exEventType = value; }
        }
        /// <summary>
        /// 优先级
        /// </summary>
        public int priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        /// <summary>
        /// 数据包计数
        /// </summary>
        public int PacketNumber
        {
            get { return _PacketNumber; }
            set { _PacketNumber = value; }
        }
        /// <summary>
        /// 每一位代表分机1-8的呼叫标志,1代表发送给该号码
        /// </summary>
        public int DestNumFlag
        {
            get { return _DestNumFlag; }
            set { _DestNumFlag = value; }
        }
        /// <summary>
        /// Gets a readable description of the header fields.
        /// </summary>
        /// <returns>The description.</returns>
        public override string ToString()
        {
            // The event type and sequence number share the first line, because only the later
            // formats start with a newline. Each value is right-aligned to a width of 6.
            return "事件包头信息如下:" + string.Format("\n事件类型:{0,6}", EventType_int)
                           + string.Format("序号　　:{0,6}", SeqNo)
                           + string.Format("\n优先级　:{0,6}", priority)
                           + string.Format("\n数据包计数:{0,6}", PacketNumber)
                           + string.Format("\nPLC型号　:{0,6}", ProgramType)
                           + string.Format("\n分割标志　:{0,6}", PacketDivFlag)
                           + string.Format("\n通知源　　:{0,6}", exEventType)
                           + string.Format("\n呼叫标志　:{0,6}", DestNumFlag);
        }
    }
}
