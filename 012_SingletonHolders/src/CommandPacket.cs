using System;
using System.Diagnostics.CodeAnalysis;

namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// WELLEVIO_COMMAND_T.WELLEVIO_ECHO_REQ_T
	/// WELLEVIO_COMMAND_T.WELLEVIO_ECHO_RSP_T
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public sealed class CommandPacket : ProtocolMessage, IEquatable<CommandPacket>
	{
		#region Properties

		public override IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command => ActualCommand;

		private IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T ActualCommand { get; set; }
		private IXLAVO.Integriti.IntegritiPlatformDefinitions.IC_FLAGS_T SubType { get; set; }
		public System.DateTimeOffset TimeSent { get; set; }
		public System.DateTimeOffset TimeReceived { get; set; }

		/// <summary>
		///     Check if the packet is a response to another packet.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns></returns>
		public bool Equals(CommandPacket other)
		{
			// Only the echo length and bytes are compared. Command, subtype and timestamps are
			// ignored, so a response matches its request by payload alone. Both EchoData arrays
			// must hold at least DataLength bytes.
			if (DataLength != other.DataLength) return false;

			for (int i = 0; i < DataLength; i++)
				if (EchoData[i] != other.EchoData[i])
					return false;

			return true;
		}

		/// <summary>
		/// This is meaningful only after TimeSent has been stamped by ToPayload or read from a
		/// frame, and TimeReceived has been set by the caller.
		/// </summary>
		public TimeSpan RoundTripTime => TimeReceived - TimeSent;

		/// <summary>
		///     Gets or sets the echo data.
		/// </summary>
		/// <value>The echo data.</value>
		public byte[] EchoData { get; set; }

		/// <summary>
		///     Gets or sets the length of the data.
		/// </summary>
		/// <value>The length of the data.</value>
		public int DataLength { get; set; }
		#endregion

		#region Constructor

		/// <summary>
		///     Initializes a new instance of the <see cref="CommandPacket" /> class.
		/// </summary>
		/// <param name="c">The channel.</param>
		/// <param name="d">The command.</param>
		public CommandPacket(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T c, IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T d) :
			base(c)
		{
			ActualCommand = d;
			// A packet built this way has no echo data until SetEchoData is called. ToPayload then
			// sends a zero length.
			EchoData = null;
		}

		/// <summary>
		///     Creates a new echo packet from the raw.
		/// </summary>
		/// <param name="c">The raw.</param>
		internal CommandPacket(Frame c)
		{
			ParseFrame(c);
		}

		/// <summary>
		///     Sets the echo data from an ASCII string.
		/// </summary>
		/// <param name="c">The text.</param>
		public void SetEchoData(string c)
		{
			System.Text.ASCIIEncoding d = new System.Text.ASCIIEncoding();
			EchoData = d.GetBytes(c);
		}

		#endregion

		#region Methods

		/// <summary>
		///     Reads the echo packet from the raw frame and copies the echo data.
		/// </summary>
		/// <param name="c">The data packet to read.</param>
		/// <returns><c>true</c> if the packet validated correctly, <c>false</c> otherwise.</returns>
		private bool ParseFrame(Frame c)
		{
			ActualCommand = c.Header.Command;
			SubType = c.SubType;
			TimeSent = PacketCodec.ReadTimestamp(c.Payload, 0);
			DataLength = PacketCodec.ReadInt32BigEndian(c.Payload, 6);
			// The frame holds a timestamp at offset 0, a big-endian length at offset 6, and echo
			// bytes from offset 10. A negative length, or one larger than the bytes left after
			// that 10-byte prefix, is rejected before anything is copied.
			if (DataLength < 0 || c.Payload.Length - 10 < DataLength)
			{
				LastParseError = string.Format(StringTable.GetString(7229), c.Payload.Length, DataLength);
				wasParsedCorrectly = false;
				return false;
			}

			// DataLength has been checked against the frame size, so the copy stays inside c.Data.
			EchoData = new byte[DataLength];
			System.Buffer.BlockCopy(c.Payload, 10, EchoData, 0, DataLength);
			// The command check happens after the copy, so a non-echo command still fills EchoData
			// but returns false.
			return Validate();
		}

		public override bool Validate()
		{
			if (ActualCommand != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_ECHO_REQ_T &&
				ActualCommand != IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_ECHO_RSP_T)
			{
				LastParseError = string.Format("Format of this packet is invalid. Command expected command: {0} to be either {1} or {2}.", ActualCommand, IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_ECHO_REQ_T, IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.WELLEVIO_ECHO_RSP_T);
				return false;
			}

			return base.Validate();
		}

		/// <summary>
		///     Constructs a data array that is contains the data within the packet itself.
		/// </summary>
		/// <returns>byte[].</returns>
		public override byte[] ToPayload()
		{
			// Each serialization restamps TimeSent, so the round trip is measured from the most
			// recent call.
			TimeSent = DateTimeOffset.Now;
			byte[] c = null;

			// DataLength is recomputed from EchoData rather than trusted. For example, 5 echo
			// bytes give a 15-byte payload (10 header bytes plus 5).
			DataLength = 0;
			if (EchoData != null)
				DataLength = EchoData.Length;

			c = new byte[10 + DataLength];
			//the time sent
			PacketCodec.WriteBigEndian(TimeSent, c, 0);
			//the length
			PacketCodec.WriteBigEndian(DataLength, c, 6);

			if (EchoData != null)
				System.Buffer.BlockCopy(EchoData, 0, c, 10, EchoData.Length);

			return c;
		}

		public override string Description
		{
			get
			{
				string c = string.Format(
					"Command: {0}, SubType: {1}, Ident: {2}, SeqNo: {3}",
					ActualCommand,
					SubType,
					TimeSent,
					TimeReceived);


				if (EchoData == null ||
					EchoData.Length == 0)
					return string.Format("{0} Data: No echo data.", c);

				bool d = true;
				foreach (byte b in EchoData)
				{
					// Control bytes and bytes of 128 or more make the data print as hex. A zero
					// byte ends the scan, so text followed by zero padding still prints as ASCII.
					if (b < 32 || b >= 128)
					{
						if (b == 0)
							break;

						d = false;
						break;
					}
				}

				if (d)
				{
					try
					{
						string s = new System.Text.ASCIIEncoding().GetString(EchoData);

						return string.Format("{0} Data: {1}.", c, s);
					}
					catch (System.ArgumentException)
					{
						//probably not ascii.
					}
				}

				// This is the hex fallback for non-printable data, shown as dash-separated pairs.
				return string.Format("{0} Data: {1}.", c, BitConverter.ToString(EchoData));
			}
		}
		#endregion
	}
}
