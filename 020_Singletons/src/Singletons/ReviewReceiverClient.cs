/*
 * Receives text over a stream, accumulates it, cuts out each message found between a start marker
 * and an end marker, raises MessageReceived for it and writes a reply line. Start(stream,
 * settings) must run first: it connects through the base class, takes the buffered stream and
 * creates readThread from BeginReading. Start() and Stop() pass false or true to InstanceHolder484
 * under syncRoot, which ProcessReceived also holds. Each completed read is decoded, processed,
 * then followed by the next read, so reads form a chain until zero bytes arrive or an error
 * occurs.
 */
using System;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;
using System.Text;
using System.IO;
using System.Net.Sockets;

namespace Singletons {
  internal sealed partial class ReviewReceiverClient : SecureConnectionBase {
#pragma warning disable 0414, 0169, 0219
    ReviewReceiverServiceSettings settings;
    private System.IO.Stream stream;
    private System.Threading.Thread readThread;
    /// <summary>
    /// Holds decoded text across reads until a complete marked message arrives; ProcessReceived
    /// drops consumed and stale text from the front.
    /// </summary>
    private readonly System.Text.StringBuilder received = new System.Text.StringBuilder(4096);
    private readonly byte[] readBuffer = new byte[4096];
    /// <summary>
    /// Chooses where ProcessReceived resumes: Idle searches for the start marker first, Reading
    /// goes straight to the end marker.
    /// </summary>
    private ReadState state;
    public enum ReadState : byte {
      Idle = 0,
      Reading = 1
    }

    private System.EventHandler<EventArgs<string>> messageReceived;
#pragma warning restore

    public ReviewReceiverClient() {}

    public ReviewReceiverServiceSettings Settings{
      get {return settings;}
      private set {settings = value;}
    }
    public void Start(System.IO.Stream connectionStream, ReviewReceiverServiceSettings serviceSettings) {
      SingletonHolder0715.Invoke(this, serviceSettings);
      // Checked before connecting because ProcessReceived and the reply line both read their
      // markers and reply text from this same result.
      if (SingletonHolder10015.Invoke(this) == null) {
        throw SingletonHolder13411.Invoke(ResourceStrings.FromMilliseconds(159755));
      }
      base.Connect(connectionStream, InstanceHolder1066.Call(serviceSettings));
      stream = GetBufferedStream();
      readThread = SharedHolder036.Invoke(BeginReading);
      state = ReadState.Idle;
    }

    /// <summary>
    /// Does nothing when SingletonHolder735 returns false; otherwise resets state to Idle under
    /// syncRoot and hands readThread to InstanceHolder1214.
    /// </summary>
    public override void Start() {
      ThrowIfDisposed();
      if (!SingletonHolder735.Invoke(this)) {
        return;
      }
      object a = syncRoot;
      
      bool c = false;
      // c becomes true only once InstanceHolder084 has run on syncRoot, so the finally block calls
      // SingletonHolder142 only when that step completed.
      try {
        InstanceHolder084.Invoke(a, ref c);
        InstanceHolder484.Invoke(this, false);
        state = ReadState.Idle;
        InstanceHolder1214.Call(readThread);
      } finally {
        if (c) {
          SingletonHolder142.Invoke(a);
        }
      }
    }

    public override void Stop() {
      ThrowIfDisposed();
      object a = syncRoot;
      
      bool c = false;
      try {
        InstanceHolder084.Invoke(a, ref c);
        InstanceHolder484.Invoke(this, true);
      } finally {
        if (c) {
          SingletonHolder142.Invoke(a);
        }
      }
    }

    private void BeginReading() {
      System.IAsyncResult a = ServiceHolder059.Call(stream, readBuffer, 0, readBuffer.Length, OnReadCompleted, null);
    }

    private void OnReadCompleted(System.IAsyncResult result) {
      try {
        int a = InstanceHolder1120.Call(stream, result);
        
        // A count of 0 ends the read chain through OnClosed without issuing another read.
        if (a == 0) {
          OnClosed();
          return;
        } else {
          AppendHolder.Call(received, SingletonHolder07810.Call(EncodingHolder.Invoke(), readBuffer, 0, a));
        }
        
        ProcessReceived();
        
        // The next read starts only after processing, so there is at most one outstanding read and
        // readBuffer is never filled by two reads at once.
        System.IAsyncResult i = ServiceHolder059.Call(stream, readBuffer, 0, readBuffer.Length, OnReadCompleted, null);
      } catch {
        // Any failure while decoding, processing or starting the next read ends the chain through
        // OnClosed.
        OnClosed();
      }
    }

    private void ProcessReceived() {
      object a = syncRoot;
      
      bool c = false;
      
      try {
        InstanceHolder084.Invoke(a, ref c);
        int d;
        
        string e, f;
        
        bool searchStart;
        switch (state) {
        case ReadState.Idle:
          searchStart = true;
          break;
        case ReadState.Reading:
          searchStart = false;
          break;
        default:
          throw SingletonHolder13410.Invoke(ResourceStrings.FromMilliseconds(159864));
        }
        // Loops so that several complete messages arriving in one read are all handled before
        // returning.
        for (; ;) {
          if (searchStart) {
            e = DeltaHandle.Invoke(SingletonHolder0362.Call(SingletonHolder10015.Invoke(this)));
            d = SingletonHolder1366.Invoke(received, e);
            if (d < 0) {
              // With BufferSize 4096, a 5-character marker and 4095 buffered characters, 4095 >
              // 4091, so SharedHolder0692 gets start 0 and count 4090, leaving the last 5
              // characters, which may hold the start of a split marker.
              if (ServiceHolder037.Call(received) > BufferSize - StringLength.Call(e)) {
                SharedHolder0692.Call(received, 0, ServiceHolder037.Call(received) - StringLength.Call(e));
              }
              return;
            }
            // Passes count d, the number of characters before the start marker, so the marker is
            // then expected at index 0.
            SharedHolder0692.Call(received, 0, d);
          }
          searchStart = true;
          e = DeltaHandle.Invoke(SingletonHolder0922.Call(SingletonHolder10015.Invoke(this)));
          d = SingletonHolder1366.Invoke(received, e);
          if (d < 0) {
            return;
          }
          // If the start marker has 3 characters and the end marker is found at d = 10, this takes
          // 7 characters from index 3: the text between the markers.
          f = SingletonHolder0926.Call(received, StringLength.Call(SingletonHolder0362.Call(SingletonHolder10015.Invoke(this))), d - StringLength.Call(SingletonHolder0362.Call(SingletonHolder10015.Invoke(this))));
          // Passes count d plus the end marker length, covering the whole message including both
          // markers.
          SharedHolder0692.Call(received, 0, d + StringLength.Call(e));
          RaiseMessageReceived(f);
          // A reply line is written after each message is raised, before the next message is
          // searched for.
          WriteLine(InstanceHolder824.Call(SingletonHolder10015.Invoke(this)));
        }
      } finally {
        if (c) {
          SingletonHolder142.Invoke(a);
        }
      }
    }

    public void WriteLine(string text) {
      try {
        string a = DeltaHandle.Invoke(text);
        
        // The count passed is the character count of the text given to SelfHolder055, not a count
        // of encoded bytes.
        System.IAsyncResult n = SingletonHolder0167.Call(stream, SelfHolder055.Call(EncodingHolder.Invoke(), a), 0, StringLength.Call(a), OnWriteCompleted, null);
      } catch (System.Exception) {
        OnClosed();
      }
    }

    private void OnWriteCompleted(System.IAsyncResult result) {
      try {
        InstanceHolder1072.Call(stream, result);
      } catch {
        OnClosed();
      }
      
    }

    public event System.EventHandler<EventArgs<string>> MessageReceived {
      add {
        // Retries until CompareExchange confirms the field still held the snapshot c, so
        // concurrent add and remove calls do not overwrite each other's changes.
        System.EventHandler<EventArgs<string>> current = messageReceived;
        
        System.EventHandler<EventArgs<string>> c;
        do {
          c = current;
          
          System.EventHandler<EventArgs<string>> d = (System.EventHandler<EventArgs<string>>)Singleton012.Invoke(c, value);
          current = System.Threading.Interlocked.CompareExchange<System.EventHandler<EventArgs<string>>>(ref messageReceived, d, c);
        }
        while ((object)current != c);
      }
      remove {
        System.EventHandler<EventArgs<string>> current = messageReceived;
        
        System.EventHandler<EventArgs<string>> c;
        do {
          c = current;
          
          System.EventHandler<EventArgs<string>> d = (System.EventHandler<EventArgs<string>>)ValueHolder108.Invoke(c, value);
          current = System.Threading.Interlocked.CompareExchange<System.EventHandler<EventArgs<string>>>(ref messageReceived, d, c);
        }
        while ((object)current != c);
      }
    }

    
    private void RaiseMessageReceived(string message) {
      // Copied to a local so a concurrent remove cannot make the field null between the check and
      // the call.
      System.EventHandler<EventArgs<string>> a = messageReceived;
      
      if (a != null){
        ServiceHolder098.Call(a, this, MarkerDp.Invoke(message));
      }
    }

    public override void Dispose() {
      SharedHolder139.Invoke(this);
    }
  }
}
