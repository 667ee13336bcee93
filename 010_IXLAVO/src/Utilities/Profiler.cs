/*
 * Times a unit of work and writes it as one log entry. A Plot stamps its start at construction,
 * records named checkpoints as ticks elapsed since then, and gathers string tags. On Dispose it
 * fixes its duration and logs a JSON snapshot built as a PlotSnapshot. PlotRotator hands one
 * shared Plot to many callers, replacing it after a set number of acquisitions or when an idle
 * period armed by ResetIdleTimer ends, so each Plot covers a batch of operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Timer = System.Threading.Timer;
using System.IO;
using System.IO.Compression;
using System.Text;
using IXLAVO.Logging;

namespace Utilities
{
	public class PlotSnapshot
	{
		public string PlotId { get; set; }
		public string Description { get; set; }

		public long Start { get; set; }
		public long Duration { get; set; }

		public class StateEntry
		{
			/// <summary>
			/// Each state serializes as an object with keys N for the name and T for the elapsed
			/// ticks.
			/// </summary>
			[JsonProperty("N")]
			public string Name { get; set; }
			[JsonProperty("T")]
			public long Elapsed { get; set; }
		}

		public List<StateEntry> States { get; set; }

		public Dictionary<string, string> Tags { get; set; }
	}

	public class Plot : IDisposable
	{
		public string PlotId { get; private set; }
		public string? Description { get; set; }

		public long Start { get; private set; }
		public long Duration { get; private set; }

		private readonly LinkedList<PlotSnapshot.StateEntry> _states;
		public IReadOnlyDictionary<string, string>? Tags { get; private set; }
		private readonly Dictionary<string, string> _tags;

		public Plot(string plotId, string? description = null)
		{
			PlotId = plotId;
			Description = description;

			_states = new LinkedList<PlotSnapshot.StateEntry>();
			// Tags exposes the same dictionary that SetTag writes to, so later tag changes are
			// visible through it.
			Tags = _tags = new Dictionary<string, string>();

			Start = DateTime.UtcNow.Ticks;
		}

		public void AddState(string name)
		{
			// Elapsed is in 100 ns ticks relative to Start; a state added 3 ms after construction
			// stores 30000.
			_states.AddLast(new PlotSnapshot.StateEntry
			{
				Name = name,
				Elapsed = DateTime.UtcNow.Ticks - Start
			});
		}

		public Plot SetTag( string key,  string? value)
		{
			// Indexer assignment overwrites an existing key rather than throwing on a duplicate.
			_tags[key] = value;
			return this;
		}

		public Plot SetTag(string key, object? value)
		{
			// A null object stays null; anything else is stored as its ToString text.
			return SetTag(key, value?.ToString());
		}

		private bool _includeId;

		public Plot SetIncludeId(bool includeId = true)
		{
			_includeId = includeId;
			return this;
		}

		private string _writeSessionUsingMsg = "";
		private LogLevel _writeSessionUsingSev = LogLevel.Trace;

		public Plot SetLevel(LogLevel sev, string msg = "")
		{
			_writeSessionUsingMsg = msg;
			_writeSessionUsingSev = sev;
			return this;
		}

		public void Dispose()
		{
			// Write to Log

			Duration = DateTime.UtcNow.Ticks - Start;

			// Each Dispose call recomputes Duration and writes another entry; the message set by
			// SetLevel is passed as the name argument.
			Log.WriteNamed(_writeSessionUsingSev, _writeSessionUsingMsg ?? "", FormatMessage());
		}

		/// <summary>
		/// Converting before Dispose reports a Duration of 0, because Duration is only set in
		/// Dispose.
		/// </summary>
		public static implicit operator string(Plot plot)
		{
			return plot.FormatMessage();
		}

		public string FormatMessage()
		{
			var sp = new PlotSnapshot
			{
				PlotId = PlotId,
				Description = Description,

				Start = Start,
				Duration = Duration,

				States = _states.ToList(),
				Tags = _tags
			};

			var d = TimeSpan.FromTicks(Duration);

			var json = JsonConvert.SerializeObject(sp, Formatting.None, new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
			});

			var usedJson = json;

			// With a Duration of 25,000,000 ticks the suffix reads 2500ms. When _includeId is set,
			// the JSON is gzip-compressed and Base64-encoded inside a wrapper keyed by PlotId;
			// otherwise it is emitted as plain text.
			return _includeId  
				? $"\"??\" = {{" +
				  $"\"{PlotId}\" = \"\"{Compress(usedJson)}\"\" " +
				  $"//{d.TotalMilliseconds}ms" +
				  $"}}"
				: $"{usedJson} // {d.TotalMilliseconds}ms"; 
		}

		private static string Compress(string json)
		{
			var compressed = Encoding.UTF8.GetBytes(json);
			using (var ms = new MemoryStream())
			{
				// The GZip stream must be disposed before ToArray so its final block and footer
				// are flushed into ms.
				using (var gZipStream = new GZipStream(ms, CompressionLevel.Fastest))
				{
					gZipStream.Write(compressed, 0, compressed.Length);
				}

				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public class PlotRotator : IDisposable
	{
		private readonly string _id;
		private readonly Action<Plot>? _startNewPlot;
		private readonly int _reuseCount;
		private readonly TimeSpan _sessionTimeout;
		private int _count;
		private Plot? _session;
		private readonly Timer? _doEndPlot;

		private readonly object _lock = new object();

		public PlotRotator(string id, Action<Plot>? startNewPlot, int reuseCount = 100, TimeSpan? sessionTimeout = null)
		{
			_id = id;
			_startNewPlot = startNewPlot;
			_reuseCount = reuseCount;
			_sessionTimeout = sessionTimeout ?? TimeSpan.FromSeconds(5);
			// The timer starts disarmed and fires only after ResetIdleTimer arms it.
			_doEndPlot = new Timer(DoEndPlot, null, Timeout.Infinite, Timeout.Infinite);
		}

		public void ResetIdleTimer()
		{
		   // Arms the timer for one shot: if _sessionTimeout passes (5 s by default) with no
		   // further Acquire, DoEndPlot logs and drops the current Plot.
		   _doEndPlot?.Change((int)_sessionTimeout.TotalMilliseconds, Timeout.Infinite);
		}

		private void DoEndPlot(object? _ = null)
		{
			try
			{
				// This runs on a timer thread, so it takes the same lock as Acquire. Exceptions
				// are swallowed because an unhandled exception in a Timer callback would end the
				// process.
				lock (_lock)
				{
					_session?.Dispose();
					_session = null;
				}
			}
			catch
			{
			}
		}

		private Plot CreateNew()
		{
			var session = new Plot(_id);
			session.SetIncludeId();
			// The callback sees the new Plot before any caller does, for example to set tags, and
			// the count restarts at 1 for this first acquisition.
			_startNewPlot?.Invoke(session);

			_count = 1;
			return session;
		}

		public Plot Acquire()
		{
			lock (_lock)
			{
				try
				{
					if (_session == null)
					{
						_session = CreateNew();
						return _session;
					}

					// With reuseCount 100, the first call creates the Plot at count 1, and calls 2
					// to 100 raise the count to 100. Call 101 then logs the old Plot and starts a
					// new one.
					if (_count >= _reuseCount)
					{
						_session.Dispose();
						_session = CreateNew();
						return _session;
					}

					_count++;
					return _session;
				}
				finally
				{
					// Every Acquire disarms the idle timer, so callers must call ResetIdleTimer
					// after their work for the idle close to happen.
					_doEndPlot?.Change(Timeout.Infinite, Timeout.Infinite);
				}
			}
		}

		public void Dispose()
		{
			// Disposing the timer first keeps new idle callbacks from being scheduled while the
			// last Plot is logged.
			_doEndPlot?.Dispose();
			_session?.Dispose();
			_session = null;
		}
	}

}
