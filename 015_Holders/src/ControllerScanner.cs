/*
 * Probes IP addresses for controllers by keeping a pool of web clients busy with asynchronous
 * downloads, where each client's completion parses the reply, raises ControllerFound, reports
 * progress and hands that same client the next address. ScanAddresses walks an explicit list,
 * while ScanRange and ScanSubnet walk consecutive addresses from a start address. Counters shared
 * between callers and completion callbacks are guarded by _lock. Finish() cancels a running scan,
 * and SendRequest separately posts one envelope synchronously.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using IntegritiControllerServer.ControllerDiscovery;

namespace Holders
{
	public sealed class ControllerScanner : IDisposable
	{
		public event EventHandler<ControllerFoundEventArgs> ControllerFound;

		void OnIntegritiControllerDiscovered (IPAddress address, IntegritiControllerBasicInfo discoveredController)
		{
			var handler = ControllerFound;
			if (handler != null)
				handler (this, new ControllerFoundEventArgs (address, discoveredController));
		}

		public event EventHandler<ProgressEventArgs> ScanProgress;

		void OnIpScanTiming (int count, int ipCount, IPAddress address)
		{
			var handler = ScanProgress;
			if (handler != null)
				handler (this, new ProgressEventArgs (count, ipCount, string.Format (StringResources.GetString (12018), address)));
		}

		public event EventHandler ScanCompleted;

		void OnFinished ()
		{
			var handler = ScanCompleted;
			if (handler != null)
				handler (this, EventArgs.Empty);
		}

		#region Fields

		bool _IsComplete;
		IPAddress CurrentIP;
		/// <summary>
		/// Total number of addresses that must complete before ScanCompleted is raised.
		/// </summary>
		int _ipCount;
		/// <summary>
		/// Completed responses so far, reported as the progress count.
		/// </summary>
		int _workstationsAdded;
		/// <summary>
		/// Requests currently in flight; incremented when a download starts and decremented in its
		/// completion.
		/// </summary>
		int _workstationCountInBatch;
		List<IPAddress> _ipListForDiscovery;
		/// <summary>
		/// Requests started so far, used as the index into the list or as the limit on the range
		/// walk.
		/// </summary>
		int _scanCountInBatch;
		/// <summary>
		/// Next address to hand out in a range walk, advanced in place by IncrementIPBytes.
		/// </summary>
		byte[] CurrentIpBytes;
		readonly List<WebClient> _webClientList = new List<WebClient> ();
		readonly object _lock = new object ();

		#endregion

		#region Constructor

		public ControllerScanner ()
		{
			UserName = StringResources.GetString (12175);
			Password = StringResources.GetString (12194);
		}

		#endregion

		#region Properties

		public string UserName { get; set; }

		public string Password { get; set; }

		#endregion

		#region StartScan

		public void ScanAddresses (List<IPAddress> ips, int maxConcurrent)
		{
			lock (_lock)
			{
				_IsComplete = false;
				_scanCountInBatch = 0;
				_workstationsAdded = 0;
				_ipCount = ips.Count;

				MaxConcurrent(maxConcurrent);
				_ipListForDiscovery = ips;
			}

			// Each pooled client is given one address to start; clients beyond the number of
			// addresses get none and stay idle.
			foreach (var ws in _webClientList)
			{
				ws.Credentials = new NetworkCredential (UserName, Password);
				Finish (ws);
			}

			// An empty list starts no request, so no completion would ever end the scan.
			if (ips.Count == 0)
				OnFinished ();
		}

		public void ScanRange(IPAddress address, IPAddress networkMask, int maxConcurrent)
		{
			var prefLen = GetPrefixLength(networkMask);
			var hostLen = networkMask.GetAddressBytes().Length * 8 - prefLen;
			var max = (int)Math.Pow(2, hostLen);
			address = address.And(networkMask);

			ScanSubnet(address, max, maxConcurrent);
		}

		public void ScanSubnet(IPAddress startAddress, int max, int maxConcurrent )
		{
			lock (_lock)
			{
				_IsComplete = false;
				_scanCountInBatch = 0;
				_workstationsAdded = 0;
				CurrentIP = startAddress;
				_ipCount = max;

				CurrentIpBytes = CurrentIP.GetAddressBytes();
				MaxConcurrent(maxConcurrent);
				_ipListForDiscovery = null;
			}

			foreach (var ws in _webClientList)
			{
				ws.Credentials = new NetworkCredential (UserName, Password);
				Finish (ws);
			}
		}

		/// <summary>
		/// Adds or removes web clients until the list contains the required
		/// number of web clients.
		/// </summary>
		void MaxConcurrent (int maxConcurrent)
		{
			// Removes from the end, unhooking the completion handler before disposing so a removed
			// client cannot feed the scan.
			while (_webClientList.Count > maxConcurrent)
			{
				_webClientList[_webClientList.Count - 1].DownloadStringCompleted -= BeginWebScanCompleted;
				_webClientList[_webClientList.Count - 1].Dispose ();
				_webClientList.RemoveAt (_webClientList.Count - 1);
			}

			while (_webClientList.Count < maxConcurrent)
			{
				var ws = new TimeoutWebClient ();
				ws.Timeout = 7000;
				ws.DownloadStringCompleted += BeginWebScanCompleted;
				_webClientList.Add (ws);
			}
		}

		public string SendRequest (IPAddress targetIpAddress, SkytunnelEnvelope message)
		{
			using (var ws = new WebClient ())
			{
				var binaryData = new byte[message.Length];
				var offset = 0;
				// The envelope is serialized into a buffer sized from message.Length before the
				// upload.
				message.TryWriteTo (binaryData, ref offset);
				ws.Credentials = new NetworkCredential (UserName, Password);

				try
				{
					var bytes = ws.UploadData (string.Format (StringResources.GetString (12057), targetIpAddress), binaryData);
					// Returns only the ASCII text before the first NUL character.
					return Encoding.ASCII.GetString (bytes).Split ('\0')[0];
				}
				catch(WebException error)
				{
					if (error.Response != null)
					{
						var responseStream = error.Response.GetResponseStream();
						var buffer = new byte[1024];
						// A single Read of at most 1024 bytes of the error body becomes the
						// exception message.
						int bytesRead = responseStream.Read(buffer, 0, buffer.Length);
						var exceptionMessage = Encoding.ASCII.GetString(buffer, 0, bytesRead).Split('\0')[0];

						throw new ControllerRequestException(error, exceptionMessage);
					}
					// Errors without a response are rethrown unchanged.
					throw;
				}
			}
		}

		public void Finish ()
		{
			lock (_lock)
			{
				foreach (var ws in _webClientList)
					((TimeoutWebClient)ws).CancelRequest ();
				// Marks the scan complete only while requests are in flight, so the last cancelled
				// completion raises ScanCompleted; with none in flight the flag stays false.
				if (_workstationCountInBatch != 0)
					_IsComplete = true;
			}
		}

		void BeginWebScanCompleted (object sender, DownloadStringCompletedEventArgs e)
		{
			var webClient = (WebClient)sender;
			var ip = e.UserState as IPAddress;

			// Completions whose user state is not an IPAddress are ignored without touching the
			// counters.
			if (ip == null)
				return;

			IntegritiControllerBasicInfo discoveredController;
			if (e.Error == null && e.Result != null)
			{
				discoveredController = IntegritiControllerBasicInfo.LoadFromXml(e.Result);
				if (discoveredController != null)
				{
					if (Equals (discoveredController.LocalIPAddress, IPAddress.None))
						discoveredController.LocalIPAddress = ip;

					OnIntegritiControllerDiscovered (ip, discoveredController);
				}
			}

			lock (_lock)
			{
				_workstationCountInBatch--;

				// After cancellation, ScanCompleted is raised once the last in-flight request
				// drains.
				if (_IsComplete && _workstationCountInBatch == 0)
				{
					OnFinished ();
					return;
				}

				if (!_IsComplete)
				{
					// Reuses the finished client for the next address before counting this one as
					// done.
					Finish (webClient);

					_workstationsAdded++;
					OnIpScanTiming (_workstationsAdded, _ipCount, ip);

					// Example: with 256 addresses, the 256th completion raises ScanCompleted.
					if (_workstationsAdded == _ipCount)
						OnFinished ();
				}
			}
		}

		void Finish(WebClient webClient)
		{
			lock (_lock)
			{
				if (_IsComplete)
					return;

				IPAddress ip = null;

				// A non-null list takes priority; ScanSubnet clears it, so a later subnet
				// scan walks the address range.
				if (_ipListForDiscovery != null && _scanCountInBatch < _ipListForDiscovery.Count)
				{
					ip = _ipListForDiscovery[_scanCountInBatch];
				}
				else if (_scanCountInBatch < _ipCount)
				{
					ip = new IPAddress(CurrentIpBytes);
					IncrementIPBytes(CurrentIpBytes);
				}

				if (ip != null)
				{
					var scanUrl = new Uri(string.Format(StringResources.GetString(12118), ip.ToString()));
					// The address travels as user state so the completion handler knows which host
					// answered.
					webClient.DownloadStringAsync(scanUrl, ip);
					_scanCountInBatch++;
					_workstationCountInBatch++;
				}
			}
		}

		int GetPrefixLength(IPAddress networkMask)
		{
			var numBits = 0;
			var maskBytes = networkMask.GetAddressBytes();

			for (var i = 0; i < maskBytes.Length * 8; i++)
			{
				var thisByte = maskBytes[i / 8];
				var mask = 1 << (7 - (i % 8));
				var result = (thisByte & mask);
				if (result != 0)
					numBits++;
				else
					return numBits;
			}
			return numBits;
		}

		void IncrementIPBytes(byte[] bytes)
		{
			for (var i = 0; i < bytes.Length; i++)
			{
				if (bytes[(bytes.Length - 1) - i]++ != 255)
					return;
			}
		}

		#endregion

		#region IDisposable implementation

		/// <summary>
		/// Dispose of the class
		/// </summary>
		public void Dispose()
		{
			foreach(var webClient in _webClientList)
				webClient.Dispose();
		}

		#endregion
	}
}
