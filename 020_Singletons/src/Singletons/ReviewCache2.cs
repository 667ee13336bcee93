/*
 * Buffers review records and controller timestamp updates in a fixed set of shards, each with its
 * own concurrent queue, wake-up event and worker thread. AddReview routes each entry by its
 * ShardIndex, so items with the same controller, actor or id land on the same shard and are
 * handled in queue order. The worker loop wakes on the shard's event and drains a batch. It fills
 * in missing review fields, writes reviews grouped by fiscal quarter, and merges timestamp entries
 * into a map that it persists at most every 45 seconds. A counter and clock on the owner let one
 * shard claim each periodic database maintenance run.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using static IXLAVO.Integriti.DbObjects.EntityManager;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Singletons
{
  public class ReviewCache2
  {
    private ReviewCacheBase reviewManager;
    /// <summary>
    /// One shard per slot, created in the constructor; the length is fixed by ShardCount at type
    /// initialization.
    /// </summary>
    private ReviewCache2.CacheShard[] shards = new ReviewCache2.CacheShard[ShardCount];
    private object flushLock = new object();
    /// <summary>
    /// Starts at 10000, above the 2500 threshold in TryAcquireFlush, so the first worker to wake
    /// claims a maintenance run; ResetCounter restores the same value to force another.
    /// </summary>
    private long reviewsSinceFlush = 10000L;
    private DateTime lastFlush = DateTime.Now;

    public ReviewCache2(
      ReviewCacheBase reviewManager)
    {
      this.ReviewManager = reviewManager;
      // Each shard gets its index and a back-reference to this cache, which it uses for the review
      // manager, the flush gate and re-queuing.
      for (int index = 0; index < ShardCount; ++index)
        this.shards[index] = new ReviewCache2.CacheShard(index, this);
    }

    public static object SharedLock = new object();
    internal static int ShardCount = ComputeShardCount();

    private static int ComputeShardCount()
    {
      // Half the logical processors, rounded with Math.Round's default to-even rule: 12 processors
      // give 6, 5 give 2 (2.5 rounds to 2), and 1 gives 0, which is raised to 1 below.
      int count = (int) Math.Round(Environment.ProcessorCount * 0.5);
      object value;
      // A missing key yields 0, the same as an absent value.
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPaths.ServerKey))
        value = key?.GetValue(ResourceStrings.FromMilliseconds(41900), 0) ?? 0;
      // Unless the registry value equals 1, the count is capped at 8; for example 24 processors
      // give 12, reduced to 8.
      if ((int) value != 1 && count > 8)
        return 8;
      if (count < 1)
        return 1;
      return count;
    }

    public void AddReview(Review review)
    {
      // Only full review objects count toward the maintenance threshold; the timestamp overload
      // below leaves the counter unchanged.
      this.Enqueue(new ReviewCache2.ReviewEntry(review));
      Interlocked.Increment(ref this.reviewsSinceFlush);
    }

    /// <summary>
    /// Queues a timestamp-only entry; ReviewItem stays null, so the worker sends it to
    /// UpdateControllerTimestamps instead of saving it, and shards it by reviewId.
    /// </summary>
    public void AddReview(
      long reviewId,
      long controllerId,
      DateTimeOffset timestamp)
    {
      this.Enqueue(new ReviewCache2.ReviewEntry(reviewId, controllerId, timestamp));
    }

    /// <summary>
    /// Sums each shard's current count; the queues change concurrently, so the total is only a
    /// snapshot.
    /// </summary>
    public int QueuedCount => this.shards.Sum(shard => shard.QueueLength);

    private void Enqueue(
      ReviewCache2.ReviewEntry entry)
    {
      this.shards[entry.ShardIndex].Enqueue(entry);
    }

    public void ExecuteReviewUpdate(
      DbCommand command,
      Review review)
    {
      // Passes the manager's table name and the server instance ID as text to the dialect's
      // SaveReviewRecord, using the command's own connection.
      ProviderExtensions.ToDialect(command.Connection).SaveReviewRecord(command, review, this.ReviewManager.GetTableName(), ResourceStrings.FromMilliseconds(41965), this.ReviewManager.Context.ServerInstance.ID.ToString(), true);
    }

    internal ReviewCacheBase ReviewManager
    {
      get => this.reviewManager;
      set => this.reviewManager = value;
    }

    /// <summary>
    /// Blocks on each shard's worker thread in turn, in shard order.
    /// </summary>
    public void JoinAll()
    {
      foreach (ReviewCache2.CacheShard shard in this.shards)
        shard.Join();
    }

    internal void ResetCounter() => Interlocked.Exchange(ref this.reviewsSinceFlush, 10000L);

    internal bool TryAcquireFlush()
    {
      lock (this.flushLock)
      {
        // Declines while at most 2500 reviews have arrived since the last claim and no more than
        // five minutes have passed; 3000 reviews after one minute, or 10 reviews after six
        // minutes, both claim.
        if (Interlocked.Read(ref this.reviewsSinceFlush) <= 2500L && !((DateTime.Now - this.lastFlush).TotalMinutes > 5.0))
          return false;
        // Zeroing the counter and stamping the time inside the lock means only the caller that
        // wins this check runs maintenance; callers right after it see 0 and a fresh time.
        Interlocked.Exchange(ref this.reviewsSinceFlush, 0L);
        this.lastFlush = DateTime.Now;
        return true;
      }
    }

    /// <summary>
    /// Holds either a full Review or, when ReviewItem is null, a timestamp record made of id,
    /// controller and time.
    /// </summary>
    internal class ReviewEntry
    {
      public Review ReviewItem;
      public long ReviewId;
      public long ControllerId;
      public DateTimeOffset Timestamp;

      public ReviewEntry(Review review) => this.ReviewItem = review;

      public ReviewEntry(
        long reviewId,
        long controllerId,
        DateTimeOffset timestamp)
      {
        this.ReviewId = reviewId;
        this.ControllerId = controllerId;
        this.Timestamp = timestamp;
      }

      /// <summary>
      /// Reviews are sharded by Controller_ID when it is positive, otherwise by Actor_ID; timestamp
      /// entries are sharded by ReviewId. With 4 shards, Controller_ID 10 maps to shard 2, and
      /// Controller_ID 0 with Actor_ID 7 maps to shard 3.
      /// </summary>
      public int ShardIndex => this.ReviewItem != null ? (this.ReviewItem.Controller_ID <= 0 ? (int) this.ReviewItem.Actor_ID % ReviewCache2.ShardCount : this.ReviewItem.Controller_ID % ReviewCache2.ShardCount) : (int) this.ReviewId % ReviewCache2.ShardCount;
    }

    private class CacheShard
    {
      private ReviewCache2 owner;
      private Thread workerThread;
      private int shardIndex;
      private ConcurrentQueue<ReviewCache2.ReviewEntry> queue = new ConcurrentQueue<ReviewCache2.ReviewEntry>();
      /// <summary>
      /// Auto-reset, so several Enqueue calls before one WaitOne release it only once; Dequeue
      /// re-signals when items remain.
      /// </summary>
      private EventWaitHandle signal = new AutoResetEvent(false);
      /// <summary>
      /// Keyed by the entry's ReviewId. Each value holds the newest timestamp, the controller id,
      /// and the local time the value last changed, which IsChangedSinceLastPersist compares with
      /// lastPersist.
      /// </summary>
      private ConcurrentDictionary<long, (DateTimeOffset, long, DateTime)> lastTimestamps = new ConcurrentDictionary<long, (DateTimeOffset, long, DateTime)>();
      /// <summary>
      /// MinValue lets the first UpdateControllerTimestamps call pass the 45-second throttle.
      /// </summary>
      private DateTime lastPersist = DateTime.MinValue;

      public CacheShard(
        int shardIndex,
        ReviewCache2 owner)
      {
        this.shardIndex = shardIndex;
        this.owner = owner;
        this.workerThread = new Thread(new ThreadStart(this.Run));
        this.workerThread.IsBackground = true;
      }

      internal int QueueLength => this.queue.Count;

      public void Join()
      {
        this.workerThread.Join();
      }

      internal void Enqueue(
        ReviewCache2.ReviewEntry entry)
      {
        this.queue.Enqueue(entry);
        this.signal.Set();
      }

      private void Run()
      {
        // Read once when the loop starts, so later changes in the manager do not reach this shard.
        int batchSize = this.owner.ReviewManager.GetBatchSize();
        while (true)
        {
          this.signal.WaitOne();
          try
          {
            // Maintenance runs before the batch, on whichever shard claims the owner's flush gate.
            if (this.owner.TryAcquireFlush())
              this.RunMaintenance();
            List<ReviewCache2.ReviewEntry> entries = this.Dequeue(batchSize);
            // Lazy queries over the same list, filtered again by each consumer; PrepareReviews
            // changes the same Review objects that SaveReviews then writes.
            IEnumerable<Review> reviews = entries.Select(entry => entry.ReviewItem).Where(review => review != null);
            IEnumerable<ReviewCache2.ReviewEntry> timestampEntries = entries.Where(entry => entry.ReviewItem == null);
            this.PrepareReviews(reviews);
            this.SaveReviews(reviews);
            this.UpdateControllerTimestamps(timestampEntries);
          }
          catch (Exception ex)
          {
            // Entries taken in a failed pass are not re-queued; the one-second pause keeps a
            // repeating error from spinning the loop.
            Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(280837), this.shardIndex);
            Thread.Sleep(1000);
          }
        }
      }

      private List<ReviewCache2.ReviewEntry> Dequeue(
        int maxCount)
      {
        List<ReviewCache2.ReviewEntry> entries = new List<ReviewCache2.ReviewEntry>();
        for (int index = 0; index < maxCount; ++index)
        {
          ReviewCache2.ReviewEntry entry = null;
          if (!this.queue.TryDequeue(out entry))
            break;
          entries.Add(entry);
        }
        // Re-signal when items remain beyond maxCount, so the next WaitOne returns at once instead
        // of waiting for a new Enqueue.
        if (!this.queue.IsEmpty)
          this.signal.Set();
        return entries;
      }

      private void PrepareReviews(IEnumerable<Review> reviews)
      {
        foreach (Review review in reviews)
        {
          // A zero actor becomes the server instance's actor, or null when there is no server
          // instance.
          if (review.Actor_ID == 0L)
          {
            ServerInstance server = this.owner.ReviewManager.Context.ServerInstance;
            review.SetActor(server != null ? server.Actor : null);
          }
          // An unset transition takes the first one the oracle lists for the review type; if it
          // lists none, the transition stays default.
          if (review.Transition == default (ReviewBase.Transitions))
          {
            List<ReviewBase.Transitions> source = new List<ReviewBase.Transitions>(TransitionMetadataOracle.GetTransitionsFromType(review.Type));
            if (source.Any<ReviewBase.Transitions>())
              review.Transition = source.First<ReviewBase.Transitions>();
          }
        }
        IEnumerable<Review> source1 = reviews.Where<Review>(review => review.m_bNeedsShortNameExpansion);
        this.ExpandShortNames(source1);
      }

      private void RunMaintenance()
      {
        using (ISession session = this.owner.ReviewManager.Context.GetSession())
          ProviderExtensions.ToDialect(session).RunMaintenance(session, this.owner.ReviewManager.Context.ServerInstance);
      }

      private void ExpandShortNames(IEnumerable<Review> reviews)
      {
        if (!reviews.Any<Review>())
          return;
        try
        {
          using (ISession session = this.owner.ReviewManager.Context.GetSession())
          {
            ProviderExtensions.ToDialect(session).ExecuteRawScript(session, ResourceStrings.FromMilliseconds(17961));
            Regex regex = new Regex(ResourceStrings.FromMilliseconds(280908), RegexOptions.Compiled);
            foreach (Review e in reviews)
            {
              // Cleared first, so a review is not expanded again even if a later lookup throws.
              e.m_bNeedsShortNameExpansion = false;
              ushort controllerID = (ushort) e.Controller_ID;
              // For foreign-controller reviews, lookups use that controller, and TranslateId moves
              // the entity ids into its partition.
              if (e.m_nForeignControllerID > 0)
              {
                controllerID = (ushort) e.m_nForeignControllerID;
                e.Entity_1_ID = this.TranslateId(e.Entity_1_ID, e.m_nForeignControllerID);
                e.Entity_2_ID = this.TranslateId(e.Entity_2_ID, e.m_nForeignControllerID);
                e.Entity_3_ID = this.TranslateId(e.Entity_3_ID, e.m_nForeignControllerID);
                e.Entity_4_ID = this.TranslateId(e.Entity_4_ID, e.m_nForeignControllerID);
                e.Entity_5_ID = this.TranslateId(e.Entity_5_ID, e.m_nForeignControllerID);
              }
              foreach (Match match in regex.Matches(e.Text))
              {
                string str = match.Groups[0].Value;
                // Shorter matches are skipped; the first and last characters are dropped, so a
                // 6-character match passes its 4 inner characters to ResolveShortName.
                if (str.Length >= 4)
                {
                  try
                  {
                    long num = this.ResolveShortName(e, controllerID, str.Substring(1, str.Length - 2));
                    // Zero means unresolved. The text changes only when the query returns a
                    // non-empty value, and Replace swaps every occurrence of the matched text.
                    if (num != 0L)
                    {
                      object obj = session.ExecuteScalar(ResourceStrings.FromMilliseconds(280927), num);
                      if (obj != null)
                      {
                        string s = obj.ToString();
                        if (s.Length > 0)
                          e.Text = e.Text.Replace(str.ToString(), s);
                      }
                    }
                  }
                  catch (Exception)
                  {
                  }
                }
              }
            }
          }
        }
        catch (Exception)
        {
        }
      }

      private long ResolveShortName(Review review, ushort controllerID, string shortName)
      {
        bool flag = false;
        // A leading '&' is stripped and marks the lookup for partition 0.
        if (shortName[0] == '&')
        {
          flag = true;
          shortName = shortName.Substring(1, shortName.Length - 1);
        }
        // The name must have at least two characters, start with a letter, end with a digit and
        // contain neither excluded substring; anything else resolves to 0.
        if (shortName.Length < 2)
          return 0;
        if (!char.IsLetter(shortName[0]))
          return 0;
        if (!char.IsDigit(shortName[shortName.Length - 1]))
          return 0;
        if (shortName.Contains(ResourceStrings.FromMilliseconds(281010)))
          return 0;
        // Precedence makes the condition (m_partitionID != 0) & flag; '&AB12' on partition 3 is
        // looked up as 'AB12' in partition 0, while 'AB12' stays in partition 3.
        return shortName.Contains(ResourceStrings.FromMilliseconds(281019)) ? 0L : EntityManager.GetNaturalKey(review.m_partitionID != 0 & flag ? (ushort) 0 : (ushort) review.m_partitionID, controllerID, shortName);
      }

      private long TranslateId(long id, int foreignControllerID)
      {
        if (id == 0L)
          return id;
        // Only controller-entity and module-point ids get the foreign controller's id as their
        // partition; other types pass through unchanged.
        switch (EntityManager.GetEntityInfo(NaturalKey.GetEntityType(id)).IdentityType)
        {
          case EntityManager.EntityIdentityType.ControllerEntity:
            return NaturalKey.SetPartition(id, (ushort) foreignControllerID);
          case EntityManager.EntityIdentityType.ModulePoint:
            return NaturalKey.SetPartition(id, (ushort) foreignControllerID);
          default:
            return id;
        }
      }

      private void UpdateControllerTimestamps(
        IEnumerable<ReviewCache2.ReviewEntry> entries)
      {
        // New keys are stored. An existing key is replaced, stamped with DateTime.Now, when the
        // controller differs or the timestamp is later. Otherwise the old tuple and its old change
        // time are kept, so it is not persisted again.
        foreach (ReviewCache2.ReviewEntry entry in entries)
        {
          (DateTimeOffset, long, DateTime) valueTuple = this.lastTimestamps.AddOrUpdate(entry.ReviewId, key => (entry.Timestamp, entry.ControllerId, DateTime.Now), (key, existing) => existing.Item2 != entry.ControllerId || existing.Item1 < entry.Timestamp ? (entry.Timestamp, entry.ControllerId, DateTime.Now) : existing);
        }
        // Merged values wait until 45 seconds after the last persist; a later pass picks them up,
        // since every pass calls this method even when it has no timestamp entries.
        if (DateTime.Now < this.lastPersist.AddSeconds(45.0))
          return;
        // Lazy, so Any, Count, First and the loop each re-evaluate it; they agree because only
        // this shard's thread writes the map.
        IEnumerable<KeyValuePair<long, (DateTimeOffset, long, DateTime)>> source = this.lastTimestamps.Where<KeyValuePair<long, (DateTimeOffset, long, DateTime)>>(this.IsChangedSinceLastPersist);
        if (!source.Any<KeyValuePair<long, (DateTimeOffset, long, DateTime)>>())
          return;
        using (new AutoLog(LogLevel.Information, ResourceStrings.FromMilliseconds(281030), this.shardIndex, source.Count<KeyValuePair<long, (DateTimeOffset, long, DateTime)>>(), source.First<KeyValuePair<long, (DateTimeOffset, long, DateTime)>>().Key, source.First<KeyValuePair<long, (DateTimeOffset, long, DateTime)>>().Value.Item2))
        {
          using (ISession session = this.owner.ReviewManager.Context.GetSession())
          {
            // Each key is cast to int for the controller argument, with the stored timestamp and
            // controller id wrapped as jobs.
            foreach (KeyValuePair<long, (DateTimeOffset, long, DateTime)> keyValuePair in source)
              ControllerStateCache.UpdateController((int) keyValuePair.Key, ResourceStrings.FromMilliseconds(281188), new ControllerStateCache.TimestampJob(keyValuePair.Value.Item1, new ControllerStateCache.ValueJob(keyValuePair.Value.Item2, null)), false, false);
          }
        }
        // Reached only after every update succeeds; if one throws, lastPersist stays put and the
        // same values are sent again later.
        this.lastPersist = DateTime.Now;
      }

      private void SaveReviews(IEnumerable<Review> reviews)
      {
        // Grouping by the quarter id of each UTC time lets each group be written through one
        // quarter's connection.
        foreach (IGrouping<string, Review> group in reviews.GroupBy<Review, string>(review => FiscalQuarter.ComputeId(review.UTCTimeGenerated)))
        {
          FiscalQuarter quarter = DateKeyedCache.GetOrAddEntry(group.First<Review>().UTCTimeGenerated);
          this.SaveReviewGroup(group, quarter);
        }
      }

      private void SaveReviewGroup(
        IEnumerable<Review> reviews,
        FiscalQuarter quarter)
      {
        // Logs shard, group size and what is still queued on this shard; it warns past 600 ms and
        // errors past 1500 ms.
        using (AutoLog autoLog = new AutoLog(LogLevel.Information, ResourceStrings.FromMilliseconds(281201), this.shardIndex, reviews.Count<Review>(), this.QueueLength))
        {
          autoLog.WarningIfLongerThanMS(600L);
          autoLog.ErrorIfLongerThanMS(1500L);
          List<Review> recordsToSave1 = new List<Review>();
          List<Review> recordsToSave2 = new List<Review>();
          DriverConfiguration driverConfiguration = quarter.GetDriverConfiguration(this.owner.ReviewManager);
          using (IDbConnection connection = driverConfiguration.Driver.CreateConnection(driverConfiguration.ConnectionString))
          {
            connection.Open();
            // SyncReviews fills two lists: recordsToSave2 goes to the manager's ProcessReviews,
            // and recordsToSave1 is re-queued below.
            if (!ProviderExtensions.ToDialect(connection).SyncReviews(connection, this.owner, reviews, this.shardIndex.ToString(), false, out recordsToSave2, out recordsToSave1))
            {
              this.owner.ReviewManager.ProcessReviews(recordsToSave2, this.shardIndex);
              return;
            }
            autoLog.AppendToMessage(ResourceStrings.FromMilliseconds(281343), Array.Empty<object>());
            if (recordsToSave2.Count != 0)
              this.owner.ReviewManager.ProcessReviews(recordsToSave2, this.shardIndex);
            // The quarter's load lock is released after a one-second pause and before re-queuing.
            Thread.Sleep(1000);
            quarter.ReleaseLoadLock();
            // Goes back through the owner, so each review returns to the shard its ShardIndex
            // selects and counts toward the maintenance threshold again.
            foreach (Review review in recordsToSave1)
              this.owner.AddReview(review);
          }
        }
      }

      private bool IsChangedSinceLastPersist(
        KeyValuePair<long, (DateTimeOffset, long, DateTime)> pair)
      {
        // MinValue makes every stored entry count as changed on the first persist.
        return pair.Value.Item3 > this.lastPersist;
      }
    }
  }
}
