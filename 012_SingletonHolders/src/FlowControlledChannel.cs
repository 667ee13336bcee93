/*
 * Meters outgoing protocol messages on one channel against a byte window set through ResizeWindow.
 * Send stamps each message with the next 16-bit sequence number and enqueues it. TryDequeue hands
 * out the first queued message that fits the remaining window, or a ChannelRequest frame when none
 * fits. RecordSent counts sent bytes and, for primary-flagged frames, marks a window request
 * pending until ResizeWindow applies the new window and credit, retunes the threshold and rebuilds
 * the sent count. queueLock guards sequencing and enqueueing, and windowLock guards the window
 * counters.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
namespace IXLAVO.Integriti.WELLEVIO {
	public sealed class FlowControlledChannel {
		public const int MaxThresholdPercent = 85;
		private WaitableQueue<ProtocolMessage> queue;
		private WELLEVIO_CHANNEL_TYPES_T channelType;
		private string logName;
		private uint windowSize;
		private uint sentBytes;
		private uint thresholdPercent;
		/// <summary>
		/// Holds sentBytes as it stood at the first primary-flagged frame after the last resize; 0
		/// is treated as "none recorded".
		/// </summary>
		private uint sentAtWindowRequest;
		private bool overThreshold;
		private bool windowRequestPending;
		private ushort sequenceNumber;
		public object queueLock;
		/// <summary>
		/// Set once a ChannelRequest frame is handed out and cleared by the next dequeued message,
		/// so only one such frame is issued while nothing fits.
		/// </summary>
		private bool windowRequestQueued;
		private object windowLock;
		public const int MinThresholdPercent = 65;
		public const int DefaultThresholdPercent = 80;
		private uint thresholdBytes;
		public WaitableQueue<ProtocolMessage> Queue => queue;
		internal uint SentBytes => sentBytes;
		public uint WindowSize {
			get {
				return windowSize;
			}
			set {
				windowSize = value;
				// For example, a 2000-byte window at 80 percent gives a threshold of 1600 bytes.
				ThresholdBytes = thresholdPercent * windowSize / 100u;
				if (!windowRequestPending && sentBytes > ThresholdBytes) {
					overThreshold = true;
				}
			}
		}
		internal uint ThresholdPercent {
			get {
				return thresholdPercent;
			}
			set {
				// A value over 100 is reported and ignored, so the previous percent and threshold
				// stay in force.
				if (value > 100) {
					InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(17252), logName, value);
					return;
				}
				thresholdPercent = value;
				ThresholdBytes = thresholdPercent * WindowSize / 100u;
			}
		}
		internal uint ThresholdBytes
		{
			get {
				return thresholdBytes;
			}
			set {
				thresholdBytes = value;
			}
		}
		public bool HasThresholdHeadroom {
			get {
				// For example, a 4000-byte window at 80 percent leaves 800 bytes above the
				// threshold, which is short of 1008, so this is false.
				return WindowSize - ThresholdBytes >= 1008u;
			}
		}
		internal uint SentAtWindowRequest => sentAtWindowRequest;
		public bool IsOverThreshold => overThreshold;
		public bool IsWindowRequestPending => windowRequestPending;
		public object WindowLock => windowLock;
		public FlowControlledChannel(WELLEVIO_CHANNEL_TYPES_T channelType, string name) {
			logName = InstanceHolder108.Invoke(StringTable.GetString(19276), name, channelType);
			queue = new WaitableQueue<ProtocolMessage>();
			this.channelType = channelType;
			WindowSize = 0u;
			sentBytes = 0u;
			// Set after WindowSize is 0, so the threshold starts at 0 bytes until a window is set.
			ThresholdPercent = 80u;
			sentAtWindowRequest = 0u;
			overThreshold = false;
			windowRequestPending = false;
			int defaultSequence = 0;
			// Seeds the sequence counter by passing the LocalMachine hive, the base subkey, a name
			// and a default of 0.
			sequenceNumber = (ushort)(int)SelfHolder65.c6d42727a81d8ac7743b18d76d716f596(Registry.LocalMachine, IRDefaults.REG_SUBKEY_BASE, StringTable.GetString(19291), defaultSequence);
			queueLock = new object();
			windowRequestQueued = false;
			windowLock = new object();
		}
		public ushort NextSequenceNumber() {
			lock (queueLock) {
				// The ushort wraps from 65535 back to 0.
				sequenceNumber = (ushort)(sequenceNumber + 1);
				return sequenceNumber;
			}
		}
		public int Send(ProtocolMessage message, Action onSequenced = null) {
			lock (queueLock) {
				// NextSequenceNumber takes queueLock again, which is allowed because Monitor locks
				// are reentrant on the same thread.
				InstanceHolder1332.cb0e0a2ef5edde80d05008e5d2bce0aad(message, NextSequenceNumber());
				if (onSequenced != null) {
					onSequenced();
				}
				return InstanceHolder1322.cb0e0a2ef5edde80d05008e5d2bce0aad(Queue, message);
			}
		}
		internal bool HasWindowFor(Frame frame) {
			if (frame.ContentLength == 0) {
				return true;
			}
			// If sentBytes exceeds the window, the uint difference wraps, and the int cast turns
			// it negative, so any non-empty frame is refused. For example, 1000 - 1100 becomes
			// -100.
			return (int)(WindowSize - sentBytes) >= frame.ContentLength;
		}
		internal bool FitsWithinThreshold(Frame frame) {
			if (!overThreshold) {
				if (sentBytes <= ThresholdBytes) {
					// True when this frame crosses the threshold. For example, with a threshold of
					// 800 and 700 bytes sent, a 150-byte frame reaches 850.
					return sentBytes + frame.ContentLength > ThresholdBytes;
				}
				return false;
			}
			return true;
		}
		public void RecordSent(Frame frame) {
			lock (windowLock) {
				if (frame.PrimaryFlag) {
					// sentAtWindowRequest keeps its first value, so later primary frames do not
					// move the baseline.
					if (windowRequestPending) {
						InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Info, StringTable.GetString(17398), frame.Header.Command);
					} else {
						sentAtWindowRequest = sentBytes;
					}
					windowRequestPending = true;
					overThreshold = false;
					if (frame.ContentLength == 0) {
						// A zero-length primary frame only marks the request and counts no bytes.
						return;
					}
				}
				sentBytes += (uint)frame.ContentLength;
				if (sentBytes > ThresholdBytes && !windowRequestPending) {
					overThreshold = true;
				}
			}
		}
		public bool ResizeWindow(uint newWindowSize, uint credit) {
			lock (windowLock) {
				// Cleared before validation, so a rejected resize still ends the pending request.
				windowRequestPending = false;
				if (newWindowSize < credit) {
					InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(17564), logName, newWindowSize, credit);
					return false;
				}
				uint previousWindowSize = 0u;
				if (WindowSize != 0u && WindowSize != newWindowSize) {
					InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(17740), logName, WindowSize, newWindowSize);
					previousWindowSize = WindowSize;
				}
				WindowSize = newWindowSize;
				if (previousWindowSize != 0u) {
					if (previousWindowSize > WindowSize) {
						// Steps down by 5 until headroom returns or 65 is reached. For a 4000-byte
						// window, 80 and 75 percent leave 800 and 1000 bytes of headroom, and 70
						// percent leaves 1200.
						while (!HasThresholdHeadroom && ThresholdPercent > 65u) {
							ThresholdPercent -= 5u;
							InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(17882), logName, WindowSize, ThresholdPercent);
						}
						if (!HasThresholdHeadroom) {
							InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(18188), logName, ThresholdBytes, 1008u);
						}
					}
				}
				if (previousWindowSize != 0u && previousWindowSize < WindowSize) {
					// A larger window restarts from the 85 percent ceiling before stepping down.
					ThresholdPercent = 85u;
					while (!HasThresholdHeadroom && ThresholdPercent > 65u) {
						ThresholdPercent -= 5u;
					}
					InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(18622), logName, WindowSize, ThresholdPercent);
					if (!HasThresholdHeadroom) {
						InstanceHolder135.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Warning, StringTable.GetString(18812), logName, ThresholdBytes, 1008u);
					}
				}
				uint sentSinceRequest = sentAtWindowRequest == 0u ? 0u : (sentBytes - sentAtWindowRequest);
				uint inFlight = newWindowSize - credit;
				// For example, a new window of 2000 with a credit of 1500 gives 500 bytes in
				// flight; adding 300 bytes sent since the request gives 800.
				sentBytes = inFlight + sentSinceRequest;
				sentAtWindowRequest = 0u;
				if (sentBytes > ThresholdBytes) {
					overThreshold = true;
				} else {
					overThreshold = false;
				}
				return true;
			}
		}
		public bool TryDequeue(out Frame frame) {
			lock (windowLock) {
				ProtocolMessage message = ChecksumCalc.cb0e0a2ef5edde80d05008e5d2bce0aad(Queue, (ProtocolMessage x) => HasWindowFor(new Frame(x)));
				if (message == null) {
					// A request frame is made only when messages are waiting and no request is
					// already queued or awaiting a resize.
					if (InstanceHolder033.cb0e0a2ef5edde80d05008e5d2bce0aad(Queue) == 0 || windowRequestQueued || IsWindowRequestPending) {
						frame = null;
						return false;
					}
					ChannelRequest request = new ChannelRequest(channelType);
					SelfHolder136.cb0e0a2ef5edde80d05008e5d2bce0aad(request, true);
					frame = new Frame(request);
					// This takes queueLock while windowLock is held, so any code taking both locks
					// must follow that order to avoid deadlock.
					frame.Header.Sequence = NextSequenceNumber();
					windowRequestQueued = true;
					return true;
				}
				frame = new Frame(message);
				if (FitsWithinThreshold(frame)) {
					frame.PrimaryFlag = true;
				}
				windowRequestQueued = false;
				return true;
			}
		}
	}
}
