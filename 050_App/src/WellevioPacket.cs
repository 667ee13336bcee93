/*
 * Turns one tab-separated dump line into a grid row. The constructor splits the line into flags,
 * channel, WELLEVIO sequence, command, sub-packet number and hex fields, removing a fixed label
 * from each, then turns the hex into a printable contents string and raw bytes. ParseFrame
 * rebuilds a Frame from the command and channel text and asks ProtocolMessage.Create to decode it;
 * the sub-commands of a CommandFrame fill subData and AsText. The other properties expose these
 * fields and the optional PacketRecord, giving fixed text or -1 when there is no record.
 */
#pragma warning disable 1591

namespace App
{
	
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Text;
	using DevExpress.XtraEditors;
	using IXLAVO.Integriti.IntegritiPlatformDefinitions;
	using ProtocolDumpViewer;
	using IXLAVO.Util;
	using IXLAVO.Integriti.WELLEVIO;

	public sealed class WellevioPacket
	{
		
		/// <summary>
		/// Shared by all instances, so instanceId numbers packets in construction order from 0.
		/// </summary>
		private static int instanceCounter;
		/// <summary>
		/// Starts empty so Raw, DetailedText and DetailedDescription still work when the line has
		/// no hex field.
		/// </summary>
		private string rawHex = "";
		
		public int instanceId =
			instanceCounter++;
		
		/// <summary>
		/// May be null; every record-backed property checks it before use.
		/// </summary>
		private PacketRecord record;
		
		public WellevioPacket (
			string line,
			string controller,
			bool isOutgoing,
			int sequence,
			int size,
			PacketRecord packetRecord) {
			
			// A bad line still yields an object: properties set before the exception keep their
			// values and the rest stay at their defaults.
			try {
				
				this.
					Controller = controller;
				// Created before any parsing, so the sub-command list exists even when parsing
				// fails later.
				this.
					subData = new List<CodeDescription>();
				
				this.record =
					packetRecord;
				
				this.Direction = isOutgoing ?
					DumpDirection.
						Tx : DumpDirection.Rx;
				
				this.
					Sequence = sequence;
				
				this.
					Size = size;
				
				const char separator = '\t';
				
				// Trimming first stops leading or trailing whitespace from creating empty edge
				// fields. Fields are read in fixed order, and fieldIndex only advances when a
				// field exists, so missing trailing fields leave their properties at their
				// defaults.
				string[] fields = line.
					Trim() .
						Split(new char[] { separator });
				
				int fieldIndex = 0;
				
				if(fields.Length > fieldIndex)
					Flags =
						fields[fieldIndex++]
						.Replace(PackedStringTable.ReadPackedString(27), "");
				
				if(fields.Length > fieldIndex)
					Channel =
						fields[fieldIndex++]
						.Replace(PackedStringTable.ReadPackedString(891), "");
				
				// The label is removed before ParseIntOrDefault sees the text, so only the value
				// part is parsed.
				if(fields.Length > fieldIndex)
					WELLEVIOSequence =
						PacketRecord.ParseIntOrDefault(
							fields[fieldIndex++]
							.Replace(PackedStringTable.ReadPackedString(918), ""));
				
				if(fields.Length > fieldIndex)
					Command =
						fields[fieldIndex++]
						.Replace(PackedStringTable.ReadPackedString(927), "");
				
				if(fields.Length > fieldIndex)
					SubPacketNumber =
						PacketRecord.ParseIntOrDefault(
							fields[fieldIndex++]
							.Replace(PackedStringTable.ReadPackedString(68), ""));
				
				byte[] bytes = null;
				
				if(fields.Length > fieldIndex) {
					
					this.rawHex =
						fields[fieldIndex++];
					
					// Non-hex characters are stripped first so spacing inside the hex column does
					// not break the conversion.
					bytes =
						HexConverter.FromHex(HexConverter.StripNonHexChars(this.rawHex));
					
					// Bytes outside 32–126 become '.', so for example 0x41 0x0D 0x42 displays as
					// "A.B".
					bytes =
						bytes
						.Select(
							b =>
							b >= 32 &&
							b <= 126 ?
							b :
							(byte)'.'
						).ToArray();
					
					this.CommandContents = Encoding.ASCII.GetString(bytes);
					
					// Decoded again because the array was overwritten by the masked copy;
					// ParseFrame needs the original byte values.
					bytes =
						HexConverter.FromHex(HexConverter.StripNonHexChars(this.rawHex));
				
				}
				
				// Reset so the appends below start from empty; it stays empty when the line had no
				// hex field or no frame was decoded.
				AsText =
					"";
				
				if(null != bytes) {
				
					// Sequence and Size here are the constructor arguments, not the WELLEVIO
					// sequence read from the line.
					ProtocolMessage frame = ParseFrame(
						Command,
						Channel,
						Sequence,
						Controller,
						Size,
						bytes
					);
					
					if(null != frame) {
						
						CommandFrame multiCommand = frame as CommandFrame;
						
						if(null != multiCommand) {
							
							// Pre-incremented below, so sub-command rows are numbered from 1.
							int subIndex = 0;
							
							foreach(
								CommandFrame.SubCommandEntry subCommand in
								multiCommand.SubCommands
							) {
								// Each sub-command name is followed by a fixed separator; the
								// frame description is appended after the loop.
								AsText =
									AsText + subCommand.Command.ToString() + PackedStringTable.ReadPackedString(940);
								
								// The row text combines the sub-command name, its value and the
								// longest printable run in its data bytes.
								string description = string.Format(
									PackedStringTable.ReadPackedString(945),
									subCommand.Command.ToString(),
									(object)subCommand.Value,
									LongestPrintableRun(subCommand.Data)
								);
								
								subData.Add(
									new CodeDescription(
										(++subIndex).ToString(),
										description
									)
								);
							}
						}
						
						// The frame description has one fixed token replaced before it is
						// appended.
						AsText =
							AsText + frame.Description.Replace(
								PackedStringTable.ReadPackedString(982),
								PackedStringTable.ReadPackedString(836)
							);
						
					}
					
				}
				
			} catch(Exception ex) {
				
				// The flag is static, so only the first failing line among all packets shows a
				// dialog; later failures are silent. The dialog includes the exception message and
				// the offending line.
				if(!corruptFileReported) {
					
					corruptFileReported = true;
					
					XtraMessageBox.Show(
						string.Format(
							PackedStringTable.ReadPackedString(985),
							ex.Message,
							line
						)
					);
					
				}
				
			}
			
		}
		
		private static bool corruptFileReported;
		
		[DisplayName("Direction")]
		public DumpDirection Direction
		{
			get {
				return directionValue;
			}
			
			set {
				directionValue = value;
			}
		}
		
		private ProtocolDumpViewer.DumpDirection directionValue;
		
		[DisplayName("#")]
		public int WELLEVIOSequence
		{
			get {
				return wellevioSequenceValue;
			}
			
			set {
				wellevioSequenceValue = value;
			}
		}
		
		private int wellevioSequenceValue;
		
		[DisplayName("sub #")]
		public int SubPacketNumber
		{
			get {
				return subPacketNumberValue;
			}
			
			set {
				subPacketNumberValue = value;
			}
		}
		
		private int subPacketNumberValue;
		
		/// <summary>
		/// Hidden from the grid; joins the decoded text and the parsed header fields into one
		/// string to search.
		/// </summary>
		[Browsable(false)]
		public string SearchText
		{
			get {
				return string.Concat(AsText, Flags, Command, Channel);
			}
		}
		public string Controller
		{
			
			get {
				return controllerValue;
			}
			
			set {
				controllerValue = value;
			}
		}
		
		private string controllerValue;
		public string Command
		{
			
			get {
				return commandValue;
			}
			
			set {
				commandValue = value;
			}
		}
		
		private string commandValue;
		public string Channel
		{
			
			get {
				return channelValue;
			}
			
			set {
				channelValue = value;
			}
		}
		
		private string channelValue;
		public string Flags
		{
			
			get {
				return flagsValue;
			}
			
			set {
				flagsValue = value;
			}
		}
		
		private string flagsValue;
		public int Sequence
		{
			
			get {
				return sequenceValue;
			}
			
			set {
				sequenceValue = value;
			}
		}
		
		private int sequenceValue;
		public int Size
		{
			
			get {
				return sizeValue;
			}
			
			set {
				sizeValue = value;
			}
		}
		
		private int sizeValue;
		
		[DisplayName("Contents")]
		public string CommandContents
		{
			
			get {
				return commandContentsValue;
			}
			
			set {
				commandContentsValue = value;
			}
		}
		
		private string commandContentsValue;
		
		/// <summary>
		/// Shown in the grid as "Sub-Commands"; each entry pairs a 1-based index with its
		/// description.
		/// </summary>
		[DisplayName("Sub-Commands")]
		public List<CodeDescription> subData
		{
			get {
				return subDataValue;
			}
			
			set {
				subDataValue = value;
			}
		}
		private List<CodeDescription> subDataValue;
		
		/// <summary>
		/// Time since PacketRecord.BaseTime. Hours come from truncated TotalHours, so they can
		/// exceed 23, and the parts are not zero-padded: 26 h 5 m 3 s 40 ms gives "26", "5", "3",
		/// "40" joined by the fixed separators.
		/// </summary>
		[DisplayName("Relative Time")]
		public string RelTime
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(190);
				
				TimeSpan elapsed =
					this.record.Time - PacketRecord.BaseTime;
				
				return string.Concat(new string[] {
					((int)elapsed.TotalHours).ToString(),
					PackedStringTable.ReadPackedString(195),
					elapsed.Minutes.ToString(),
					PackedStringTable.ReadPackedString(195),
					elapsed.Seconds.ToString(),
					PackedStringTable.ReadPackedString(198),
					elapsed.Milliseconds.ToString()
				});
				
			}
		}
		
		[DisplayName("Date / Time")]
		public System.DateTime Time
		{
			
			// DateTime.MinValue stands for "no record", matching the fallbacks of the other record
			// properties.
			get {
				if(this.record == null)
					return DateTime.MinValue;
				
				return
					this.record.Time;
			}
		}
		
		[DisplayName("Raw Hex")]
		public string Raw
		{
			
			get {
				return this.rawHex;
			}
		}
		/// <summary>
		/// Each string WELLEVIO_ property returns one fixed text when there is no record.
		/// </summary>
		public string WELLEVIO_PacketType
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(201);
				
				return
					this.record.PacketType;
			}
		}
		public string WELLEVIO_EncryptionType
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(201);
				
				return
					this.record.EncryptionType;
			}
		}
		public string WELLEVIO_Path
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(201);
				
				return
					this.record.Path;
			}
		}
		public string WELLEVIO_RXSeq
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(201);
				
				return
					this.record.RXSeq;
			}
		}
		public string WELLEVIO_TXSeq
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(201);
				
				return
					this.record.TXSeq;
			}
		}
		/// <summary>
		/// -1 marks "no record" for the numeric WELLEVIO_ columns, and the WELLEVIO_ string columns return
		/// a fixed text instead.
		/// </summary>
		public int WELLEVIO_Size
		{
			
			get {
				if(this.record == null)
					return -1;
				
				return
					this.record.Size;
			}
		}
		public int WELLEVIO_SubPacketCount
		{
			
			get {
				if(this.record == null)
					return -1;
				
				return
					this.record.SubPacketCount;
			}
		}
		public int WELLEVIO_Nonce
		{
			
			get {
				if(this.record == null)
					return -1;
				
				return
					this.record.Nonce;
			}
		}
		public int WELLEVIO_Version
		{
			
			get {
				if(this.record == null)
					return -1;
				
				return
					this.record.WELLEVIOVersion;
			}
		}
		public string WELLEVIO_Address
		{
			
			get {
				if(this.record == null)
					return PackedStringTable.ReadPackedString(232);
				
				return
					this.record.Address;
			}
		}
		/// <summary>
		/// Hidden text for a detail pane. The record section is added only when a record exists;
		/// the parsed line fields and the trimmed raw hex always follow.
		/// </summary>
		[DisplayName("Details")]
		[Browsable(false)]
		public string DetailedText
		{
			get {
				
				string returnValue = "";
				
				returnValue = returnValue + PackedStringTable.ReadPackedString(259);
				returnValue = returnValue + PackedStringTable.ReadPackedString(298);
				if(this.record != null) {
				returnValue = string.Concat(new string[] {
					returnValue,
					PackedStringTable.ReadPackedString(345),
					this.record.SubPacketCount.ToString(),
					PackedStringTable.ReadPackedString(372),
					this.record.Size.ToString()
				});
				returnValue = returnValue + PackedStringTable.ReadPackedString(389) + this.record.PacketType;
				returnValue = returnValue + PackedStringTable.ReadPackedString(420) + this.record.EncryptionType;
				
				// Outgoing packets show the record's RXSeq and incoming ones its TXSeq.
				if(this.Direction == DumpDirection.Tx)
					returnValue = returnValue + PackedStringTable.ReadPackedString(451) + this.record.RXSeq;
				else
					returnValue = returnValue + PackedStringTable.ReadPackedString(482) + this.record.TXSeq;
				
				returnValue = string.Concat(new string[] {
					returnValue,
					PackedStringTable.ReadPackedString(513),
					this.record.Path,
					PackedStringTable.ReadPackedString(544),
					this.record.Nonce.ToString()
				});
				returnValue = string.Concat(new string[] {
					returnValue,
					PackedStringTable.ReadPackedString(563),
					this.record.WELLEVIOVersion.ToString(),
					PackedStringTable.ReadPackedString(594),
					this.record.Address
				});
				}
				
				returnValue = returnValue + PackedStringTable.ReadPackedString(617);
				returnValue = returnValue + PackedStringTable.ReadPackedString(626);
				returnValue = returnValue + PackedStringTable.ReadPackedString(298);
				
				returnValue = returnValue + PackedStringTable.ReadPackedString(661) + this.Channel;
				returnValue = returnValue + PackedStringTable.ReadPackedString(696) + this.Command;
				returnValue = returnValue + PackedStringTable.ReadPackedString(731) + this.Size.ToString();
				returnValue = returnValue + PackedStringTable.ReadPackedString(766) + this.Sequence.ToString();
				returnValue = string.Concat(returnValue, PackedStringTable.ReadPackedString(801), this.Controller, PackedStringTable.ReadPackedString(836));
				returnValue = string.Concat(returnValue, PackedStringTable.ReadPackedString(836), this.AsText, PackedStringTable.ReadPackedString(836));
				returnValue = returnValue + PackedStringTable.ReadPackedString(841) + this.Flags;
				returnValue = returnValue + PackedStringTable.ReadPackedString(836);
				
				returnValue = returnValue + PackedStringTable.ReadPackedString(858) + this.rawHex.Trim();
				
				return returnValue;
				
			}
		}
		
		[DisplayName("Detailed Description")]
		[Browsable(false)]
		public string DetailedDescription
		{
			// The raw hex with two fixed token replacements applied.
			get {
				return this.rawHex
					.Replace(PackedStringTable.ReadPackedString(875), PackedStringTable.ReadPackedString(880))
					.Replace(PackedStringTable.ReadPackedString(883), PackedStringTable.ReadPackedString(836));
			}
		}
		
		public string AsText
		{
			get {
				return asTextValue;
			}
			set {
				asTextValue = value;
			}
		}
		private string asTextValue;
		/// <summary>
		/// Non-printable bytes become '¬' (itself outside 32–126), so splitting on it yields the
		/// printable runs and RemoveEmptyEntries drops the gaps.
		/// </summary>
		private string LongestPrintableRun(byte[] data) {
			byte[] source = data;
			
			string[] lines =
				new string(
					source.Select(
						b =>
						b >= 32 &&
						b <= 126 ?
						(char)b :
						'¬'
					).ToArray()
				).Split(new char[] { '¬' },StringSplitOptions.RemoveEmptyEntries);
			
			// Because of <=, the later run wins a tie: "AB", 0x00, "CD" gives "CD". Empty data or
			// data with no printable byte gives "".
			return lines.Aggregate("", (longest,candidate) =>
				longest.Length <= candidate.Length ?
					candidate : longest
			);
		}

		/// <summary>
		/// Returns null unless both the command and channel text contain the separator and a
		/// command byte other than the default is found.
		/// </summary>
		private ProtocolMessage ParseFrame(
			string command,
			string channel,
			int sequence,
			string controller,
			int size,
			byte[] data
		)
		{
			
			Frame packet =
				new Frame(new SubPacket {
					Sequence = (ushort)sequence,
					Size = (ushort)size
				},
				data
				);
			
			// Cleared to the default so the check at the end can tell whether a command byte was
			// parsed.
			packet.
				Header.Command = default(WELLEVIO_COMMAND_T);
			
			string separator = PackedStringTable.ReadPackedString(888);
			
			if(command.IndexOf(separator) < 0)
				return null;
			
			// Hex is taken from the separator onward, and only the first decoded byte is used: a
			// stripped "1A2B" gives command 0x1A.
			string commandHex =
				HexConverter.StripNonHexChars(
					command.Substring(command.IndexOf(separator))
				);
			
			if(commandHex.Length <= 0)
				return null;
			
			byte[] commandBytes =
				HexConverter.FromHex(commandHex);
			
			if(commandBytes.Length != 0)
				packet.Header.Command =
				(WELLEVIO_COMMAND_T)commandBytes[0];
			
			// A missing channel separator rejects the frame even when the command parsed.
			if(channel.IndexOf(separator) < 0)
				return null;
			
			StringBuilder digits = new StringBuilder();
			int channelNumber = 0;
			
			string channelText =
				channel.Substring(channel.IndexOf(separator));
			
			// Collects every digit after the separator, even non-adjacent ones, so "3a4" becomes
			// "34".
			for(int i = 0; i < channelText.Length; i++) {
				char character =
					channelText[i];
				
				if(char.IsDigit(character))
					digits.Append(character);
			}
			
			// TryParse fails on an empty digit string or on overflow, and the channel then stays
			// at its default.
			if(
				int.TryParse(
				digits.ToString(),
				out channelNumber
				)) {
				packet.Header.Channel = (WELLEVIO_CHANNEL_TYPES_T)(byte)channelNumber;
			}
			
			// A command byte equal to the default value is treated like no command. The message is
			// created with no struct registry.
			if(packet.Header.Command != default(WELLEVIO_COMMAND_T)) {
				return ProtocolMessage.Create(packet, (StructRegistry)null);
			}
			
			return null;
			
		}
	}
}
