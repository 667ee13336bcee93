/*
 * Records a timeline of named states with tags and writes it as one log entry when disposed. The
 * constructor stamps Start in UTC ticks, and ChangeState appends each state with its offset from
 * Start. Dispose fixes Duration and then passes the text from SerialiseForLog to Log.WriteNamed,
 * at the level and category chosen through LogType. The fluent setters return the same instance,
 * so they can be chained before use.
 */
using System.Collections.Generic;
using System.IO.Compression;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace IXLAVO.Logging
{
   public class TimelineLog : IDisposable
   {
      public string PlotId { get; private set; }
      
      public string Description { get; set; }
      
      public long Start { get; private set; }

      public long Duration { get; private set; }

      public IReadOnlyDictionary<string, string> Tags { get; private set; }
      
      private LogLevel _logLvl = LogLevel.Trace;
      private string _category = "";
      
      private readonly LinkedList<TimelineDTO.State> _states;
      private readonly Dictionary<string, string> _tags;
      private bool _compress = false;
      
      
      public TimelineLog(string plotId, string desc = null)
      {
         PlotId = plotId;
         Description = desc;
         _states = new LinkedList<TimelineDTO.State>();
         // Tags and _tags are the same dictionary, so tags added later through SetTag show up in
         // Tags.
         Tags = _tags = new Dictionary<string, string>();
         Start = DateTime.UtcNow.Ticks;
      }


      public void ChangeState(string name)
      {
         // Time is an offset in ticks from Start, not an absolute time; a state added 2 ms after
         // construction stores 20000.
         var _ = _states.AddLast(new TimelineDTO.State
         {
            Name = name,
            Time = DateTime.UtcNow.Ticks - Start
         });
      }

      public TimelineLog SetTag(string key, string val)
      {
         _tags[key] = val;
         return this;
      }

      public TimelineLog SetTag(string key, object val)
      {
         // A null object stores a null tag value; any other object is stored as its ToString text.
         return SetTag(key, val?.ToString());
      }

      public TimelineLog SetCompress(bool compress = true)
      {
         _compress = compress;
         return this;
      }

      public TimelineLog LogType(LogLevel level, string category = "")
      {
         _category = category;
         _logLvl = level;
         return this;
      }


      public void Dispose()
      {
         Duration = DateTime.UtcNow.Ticks - Start;
         Log.WriteNamed(_logLvl, _category ?? "", SerialiseForLog());
      }

      public static implicit operator string(TimelineLog tl) => tl.SerialiseForLog();

      /// <summary>
      /// Duration stays 0 until Dispose runs, so calling this earlier, including through the
      /// implicit string conversion, reports T:0.
      /// </summary>
      public string SerialiseForLog()
      {
         var dto = new TimelineDTO
         {
            PlotId = PlotId,
            Description = Description,
            Start = Start,
            Duration = Duration,
            States = _states.ToList(),
            Tags = _tags
         };
         var durationTimeSpan = TimeSpan.FromTicks(Duration);
         var json = JsonConvert.SerializeObject(dto,
            Formatting.None, new JsonSerializerSettings
            {
               NullValueHandling = NullValueHandling.Ignore
            });
         if (_compress)
         {
            return $"[{PlotId}] {serialiseBase64Gzip(json)} T:{durationTimeSpan.TotalMilliseconds}";
         }
         else
         {
            return $"{json} T:{durationTimeSpan.TotalMilliseconds}";
         }
         
      }

      private static string serialiseBase64Gzip(string text)
      {
         var bytes = Encoding.UTF8.GetBytes(text);
         using (var msi = new MemoryStream())
         {
            // The GZipStream must be disposed before msi is read, because disposing it writes the
            // remaining compressed bytes and the gzip footer.
            using (var gs = new GZipStream(msi, CompressionLevel.Fastest))
            {
               gs.Write(bytes, 0, bytes.Length);
            }
            return Convert.ToBase64String(msi.ToArray());
         }
      }
   }
}
