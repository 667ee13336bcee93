/*
 * Converts a list of entity records to and from a command payload, either as raw record bodies or
 * as byte-stuffed bodies, depending on DoRLE. Parsing runs from the internal constructor through
 * DeserialiseDataFromPacket, which reads each 8-byte record header, sizes the body from the
 * StructRegistry descriptor, decodes it and then calls Validate. Writing runs through ToPayload,
 * which resizes each body with fetchDataInflate, writes the header and the body, and pads to a
 * 4-byte boundary. The registry is shared by both directions, and StructRegistry.Instance is used
 * when none is passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using IXLAVO.Logging;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class EntityRecordCommand : ProtocolMessage
    {
        StructRegistry m_registry;
        bool m_bRLE;

        public List<EntityRecord> Records;
        /// <summary>
        /// Builds an empty outgoing command that starts unstuffed; callers fill Records and may set
        /// DoRLE before calling ToPayload.
        /// </summary>
        public EntityRecordCommand(WELLEVIO_CHANNEL_TYPES_T eType, StructRegistry theRegistry)
            : base(eType)
        {
            DoRLE = false;
            wasParsedCorrectly = true;
            Records = new List<EntityRecord>();
            m_registry = theRegistry ?? StructRegistry.Instance;
        }

        /// <summary>
        /// Parses a received frame straight away; a failed parse is only logged, so callers must
        /// check Validate or LastParseError before using Records.
        /// </summary>
        internal EntityRecordCommand(Frame thePacket, StructRegistry theRegistry)
        {
            wasParsedCorrectly = true;
            Records = new List<EntityRecord>();

            m_registry = theRegistry ?? StructRegistry.Instance;

            if (!DeserialiseDataFromPacket(thePacket))
            {
                Core.Logger.Log(LogLevel.APPERROR, "[{0}]", Identify());
            }
        }

        /// <summary>
        /// Orders records by the big-endian timestamp held in the first four bytes of each record's
        /// data.
        /// </summary>
        public static int CompareByTimestamp(EntityRecord theFirst, EntityRecord theSecond)
        {
            return (int)(theFirst.FetchTimestampID - theSecond.FetchTimestampID);
        }

        /// <summary>
        /// The command code and DoRLE go together: the parser turns on DoRLE when it sees
        /// WELLEVIO_CMD_ENDENTITY, and writing picks that code again whenever DoRLE is set.
        /// </summary>
        public override WELLEVIO_COMMAND_T Command { get { return DoRLE ? WELLEVIO_COMMAND_T.WELLEVIO_CMD_ENDENTITY : WELLEVIO_COMMAND_T.WELLEVIO_CMD_STREAMENTITY; } }

        public bool DoRLE { get => m_bRLE; set => m_bRLE = value; }

        /// <summary>
        /// Sent as the frame's get-request flag, which makes the controller answer the write with
        /// a status for its sequence (as the emulator's write handler does).
        /// </summary>
        public bool RequiresAck { get; set; }

        /// <summary>
        /// The flag is set after the base class writes the frame, so the frame always carries this
        /// command's RequiresAck value.
        /// </summary>
        public override void WriteTo(Frame frame)
        {
            base.WriteTo(frame);
            frame.PrimaryFlag = RequiresAck;
        }

        /// <summary>
        /// Counts 8 header bytes per record plus either the raw data length or the stuffed length
        /// of the data, with no 4-byte padding added.
        /// </summary>
        public int ComputeTotalSize()
        {
            int iReturn = 0;

            Records.ForEach(_TD =>
            {
                iReturn += 8;
                iReturn += DoRLE ? ByteStuffing.CountStuffedLength(_TD.FetchData, 0) : _TD.FetchData.Length;
            });

            return iReturn;
        }

        /// <summary>
        /// Each record is a 4-byte key, a 2-byte big-endian length, a 1-byte extended-record count
        /// and a 1-byte special state, followed by its body.
        /// </summary>
        bool DeserialiseDataFromPacket(Frame thePacket)
        {
            wasParsedCorrectly = true;

            if (thePacket.Header.Command == WELLEVIO_COMMAND_T.WELLEVIO_CMD_ENDENTITY)
                DoRLE = true;

            Records = new List<EntityRecord>();
            int iPos = 0;
            while (iPos < thePacket.Payload.Length)
            {
                // Fewer than 8 bytes left cannot hold a record header, so the loop stops and the
                // check after it handles those bytes.
                if (iPos + 8 > thePacket.Payload.Length)
                    break;

                EntityRecord theData = new EntityRecord();
                theData.TheId = new EntityKey();

                theData.TheId.Deserialize(thePacket.Payload, iPos);
                iPos += 4;
                Int16 RawLenPad32 = PacketCodec.ReadInt16BigEndian(thePacket.Payload, iPos);
                iPos += 2;

                // Registries with a version below 263 have no extended-record count, but the byte
                // is still skipped so the field layout does not change.
                if (m_registry.Version < 263u)
                {
                    theData.NumExtendedrecords = 0;
                }
                else
                {
                    theData.NumExtendedrecords = thePacket.payload[iPos];
                }
                iPos++;
                int iSpecialLen = m_registry.GetDescriptor(theData.TheId.StructType).Length;
                // The expected body is one descriptor length per entry: a 20-byte descriptor with
                // 2 extended records gives 20 + 40 = 60 bytes.
                iSpecialLen = iSpecialLen + ((iSpecialLen * theData.NumExtendedrecords));
                theData.SpecialState = thePacket.payload[iPos];
                iPos++;

                byte[] tempBuff = null;
                if (!DoRLE)
                {
                    // Unstuffed bodies have no length of their own, so the descriptor-derived
                    // length has to fit in the bytes that remain.
                    if (iSpecialLen < 0 || iSpecialLen > thePacket.Payload.Length - iPos)
                    {
                        LastParseError = string.Format("EOB @ [{0}+{1}] from {2}", Records.Count + 1, iSpecialLen, thePacket.Payload.Length);
                        wasParsedCorrectly = false;
                        return false;
                    }

                    // allocate a new structure to save it all into
                    tempBuff = new byte[iSpecialLen];
                    Buffer.BlockCopy(thePacket.Payload, iPos, tempBuff, 0, iSpecialLen);
                    iPos += iSpecialLen;
                }
                else
                {
                    // In stuffed mode the 2-byte header field gives the number of encoded bytes,
                    // and all of them must be in the payload.
                    if (iPos+RawLenPad32 > thePacket.Payload.Length)
                    {
                        LastParseError = string.Format("EOB @ [{0}+{1}] from {2}", Records.Count + 1, RawLenPad32, thePacket.Payload.Length);
                        wasParsedCorrectly = false;
                        return false;
                    }

                    //get a rough length of the data
                    int iRLELenOut = ByteStuffing.CountDecodedLength(thePacket.Payload, iPos, RawLenPad32);
                    // A record that decodes to nothing is rejected, and the error text includes a
                    // hex dump of its encoded bytes.
                    if (iRLELenOut == 0)
                    {
                        LastParseError = string.Format("ZL[{0}+{1}]", Records.Count + 1, PacketCodec.ToSpacedHex(thePacket.Payload, iPos, RawLenPad32));
                        wasParsedCorrectly = false;
                        return false;
                    }

                    // UnstuffBytes advances iPos by reference past the encoded bytes, so the next
                    // record's header follows on directly.
                    tempBuff = new byte[iRLELenOut];

                    // decompress
                    ByteStuffing.UnstuffBytes(thePacket.Payload, ref iPos, RawLenPad32, tempBuff, 0, false);

                    //we OVERCALCULATED the buffer length, shrink it!
                    if (iRLELenOut > iSpecialLen)
                    {
                        // Decoded bytes beyond the expected length must be valid padding; if they
                        // are not, the parse is marked failed, but the body is still trimmed and
                        // parsing goes on.
                        if (!ByteStuffing.IsPaddingValid(tempBuff, iSpecialLen))
                        {

                            LastParseError = string.Format("EDB[{0}+{1}]! Erroring...", Records.Count + 1, ToString());
                            wasParsedCorrectly = false;
                        }
                        byte[] rleFinal = new byte[iSpecialLen];
                        StreamHelper.FastByteArrayCopy(tempBuff, rleFinal, iSpecialLen);
                        tempBuff = rleFinal;
                    }
                }

                // set the data
                theData.FetchTimestampID = PacketCodec.ReadUInt32BigEndian(tempBuff, 0);
                // The body is resized to the length the descriptor expects, so short bodies are
                // filled with zeros and long ones are cut.
                theData.FetchData = fetchDataStretch(tempBuff, theData.TheId.StructType, theData.NumExtendedrecords);

                Records.Add(theData);
            }

            // Any leftover bytes, including a tail shorter than a header, must be valid padding or
            // the whole parse is marked failed.
            if (iPos < thePacket.Payload.Length)
            {
                if (!ByteStuffing.IsPaddingValid(thePacket.Payload, iPos))
                {
                    LastParseError = string.Format("Data not all deserialised [{0}] from {1}!", Records.Count, ToString());
                    wasParsedCorrectly = false;
                }
            }

            return Validate();
        }

        /// <summary>
        /// For rtUser the expected length grows by one descriptor length per extended record, up to
        /// five; other types always use the base descriptor length.
        /// </summary>
        byte[] fetchDataStretch(byte[] theBuffer, STRUCT_TYPE_T eType, int iNumExtended)
        {
            int iExpectedEntityLength = m_registry.GetDescriptor(eType).Length;

            if (eType == STRUCT_TYPE_T.rtUser)
            {
                if (iNumExtended > 0)
                    iExpectedEntityLength += iExpectedEntityLength * Math.Min(iNumExtended, 5);
            }

            if (theBuffer.Length == iExpectedEntityLength)
                return theBuffer;

            byte[] tempStretchBuffer = new byte[iExpectedEntityLength];

            StreamHelper.FastByteArrayCopy(theBuffer, tempStretchBuffer, Math.Min(theBuffer.Length, tempStretchBuffer.Length));

            return tempStretchBuffer;
        }

        /// <summary>
        /// Records that carry extended entries are written as they are; all others are cut or
        /// zero-filled to exactly the descriptor length.
        /// </summary>
        byte[] fetchDataInflate(EntityRecord theData)
        {
            if (theData.NumExtendedrecords > 0)
                return theData.FetchData;

            int iExpectedEntityLength = m_registry.GetDescriptor(theData.TheId.StructType).Length;

            if (theData.FetchData.Length == iExpectedEntityLength)
                return theData.FetchData;

            byte[] tempStretchBuffer = new byte[iExpectedEntityLength];

            Buffer.BlockCopy(theData.FetchData, 0, tempStretchBuffer, 0, Math.Min(theData.FetchData.Length, tempStretchBuffer.Length));

            return tempStretchBuffer;
        }

        /// <summary>
        /// Checks run in order: the parse flag, then a non-empty record list, then every record's
        /// own check, and only then the base class.
        /// </summary>
        public override bool Validate()
        {
            if (!wasParsedCorrectly)
                return false;

            if (Records.Count <= 0)
            {
                LastParseError = "No data was attempted to be decoded";
                return false;
            }

            foreach(EntityRecord theData in Records)
            {
                string sError;

                if (!theData.TryValidate(out sError))
                {
                    LastParseError = string.Format("Deserialise error for the {0}! [{1}]", theData.ToString(), sError);
                    return false;
                }
            }

            return base.Validate();
        }

        /// <summary>
        /// Records are written one after another into a fixed working buffer, and null is returned
        /// whenever a record would not fit.
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] pRawData = new byte[1016];
            int iCount = 0;

            foreach(EntityRecord theData in Records)
            {
                if(iCount >= pRawData.Length)
                    return null;

                //do for each of the objects in series
                int iStart = iCount;
                byte[] newDat = fetchDataInflate(theData);

                // SET the header id
                theData.TheId.Serialize(pRawData, iCount);
                iCount += Marshal.SizeOf(typeof(ENTITY_T));

                int iDataLen = newDat != null ? newDat.Length : 0;
                int iEncodedLen = DoRLE ? ByteStuffing.CountStuffedLength(newDat, 0) : iDataLen;
                // The record length is padded up to a multiple of 4: with a 4-byte key and 13
                // encoded bytes, 21 becomes 24, and the length field holds 24 - 4 - 4 = 16.
                int iRecordLen = Marshal.SizeOf(typeof(ENTITY_T)) + 4 + iEncodedLen;
                int iRecordLenPad32 = (iRecordLen % 4 == 0) ? iRecordLen : (iRecordLen / 4 + 1) * 4;
                int iPaddedDataLen = iRecordLenPad32 - Marshal.SizeOf(typeof(ENTITY_T)) - 4;

                if ((iStart + iRecordLenPad32) >= pRawData.Length)
                    return null;

                // The written length is the padded body length, which is the encoded byte count
                // the parser reads back in stuffed mode.
                PacketCodec.WriteBigEndian((short)iPaddedDataLen, pRawData, iCount);
                iCount += sizeof(UInt16);


                pRawData[iCount] = theData.NumExtendedrecords;
                iCount += sizeof(byte);

                pRawData[iCount] = theData.SpecialState;
                iCount += sizeof(byte);

                if (DoRLE)
                {
                    int iPos = iCount;
                    ByteStuffing.StuffBytes(newDat, 0, pRawData, ref iCount);

                    // A stuffed length that differs from CountStuffedLength would misplace the
                    // padding, so the payload is abandoned.
                    if (iCount - iPos != iEncodedLen)
                    {
                        return null;
                    }

                    //pad the length out
                    iCount += (iPaddedDataLen - iEncodedLen);
                }
                else
                {
                    // Unstuffed bodies are copied without the per-record padding that stuffed
                    // bodies get.
                    if ((iCount + iDataLen) >= pRawData.Length)
                        return null;

                    Buffer.BlockCopy(newDat, 0, pRawData, iCount, iDataLen);
                    iCount += iDataLen;
                }
            }


            // The total is rounded up to a multiple of 4: a count of 21 gives 24, and byte 21 then
            // receives the marker below.
            int iRawLenPad32 = (iCount % 4 != 0) ? (iCount + 4) - (iCount % 4) : iCount;
            byte[] tempTrimmed = new byte[iRawLenPad32];
            StreamHelper.FastByteArrayCopy(pRawData, tempTrimmed, iCount);

            if (iCount < iRawLenPad32)
            {
                // RLE END MARKER
                tempTrimmed[iCount] = 0x80;
            }

            return tempTrimmed;
        }

        /// <summary>
        /// Appends each record's description to the base description, numbering the records from 1.
        /// </summary>
        public override string Description
        {
            get
            {
                string sReturn = "";
                sReturn = base.Description;
                sReturn += string.Format("RECORDS:");

                int iData = 0;
                foreach (EntityRecord theData in Records)
                {
                    iData++;
                    sReturn += string.Format("DATA[{0}]=[{1}],", iData, theData.Description);
                }


                return sReturn;
            }
        }

        /// <summary>
        /// Holds one record's key, raw body, extended-record count and special state; the timestamp
        /// is read from and written to the body itself.
        /// </summary>
        public sealed class EntityRecord
        {
            EntityKey m_theId;
            byte[] m_fetchData;
            byte m_numExtendedRecords;
            byte m_specialState;

            public EntityRecord()
            {
                m_fetchData = null;
                m_theId = null;
            }

            public byte[] FetchData
            {
                get { return m_fetchData; }
                set { m_fetchData = value; }
            }

            /// <summary>
            /// The key is created on first access, so TheId never returns null.
            /// </summary>
            public EntityKey TheId
            {
                get
                {
                    if (m_theId == null)
                        m_theId = new EntityKey();

                    return m_theId;
                }
                set { m_theId = value; }
            }

            /// <summary>
            /// Reads and writes the first four body bytes as a big-endian value; with no body,
            /// reading gives 0 and writing does nothing.
            /// </summary>
            public uint FetchTimestampID
            {
                get
                {
                    if (m_fetchData != null)
                        return PacketCodec.ReadUInt32BigEndian(m_fetchData, 0);

                    return 0u;
                }
                set
                {
                    if (m_fetchData != null)
                        PacketCodec.WriteBigEndian(value, m_fetchData, 0);
                }
            }

            public byte NumExtendedrecords { get => m_numExtendedRecords; set => m_numExtendedRecords = value; }

            public byte SpecialState { get => m_specialState; set => m_specialState = value; }

            public override string ToString()
            {
                return string.Format("{0}@{1}", TheId.ToString(), FetchTimestampID);
            }

            /// <summary>
            /// Shows the key, the timestamp, and the body both as spaced hex and as printable text,
            /// with "null" when there is no body.
            /// </summary>
            public string Description
            {
                get
                {
                    string sHeader = string.Format("ID=[{0}],", TheId.ToString()) + string.Format("TS=[{0}],", FetchTimestampID);
                    string sHexFormat = "HEX=[{0}],";
                    string sHex;
                    if (m_fetchData == null)
                    {
                        sHex = "null";
                    }
                    else
                    {
                        sHex = PacketCodec.ToSpacedHex(m_fetchData);
                    }

                    return sHeader + string.Format(sHexFormat, sHex) + string.Format("TEXT=[{0}]", m_fetchData != null ? PacketCodec.ToPrintableString(m_fetchData) : "null");
                }
            }

            /// <summary>
            /// A record is valid only if it has a body, and a body of any length passes.
            /// </summary>
            public bool TryValidate(out string sError)
            {
                sError = "";

                if (m_fetchData == null)
                {
                    sError = "No data";
                    return false;
                }

                return true;
            }
        }
    }
}
