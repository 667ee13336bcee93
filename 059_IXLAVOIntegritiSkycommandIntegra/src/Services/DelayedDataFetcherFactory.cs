/*
 * Builds long-poll waiters that run a supplied fetch either when a matching database message
 * arrives or when a timeout expires. The factory attaches three handlers to the session's
 * message-received event; each filters by message type and signals every registered triggering
 * condition whose predicate accepts the message. CreateDelayedDataFetcher registers a condition
 * under a fresh Guid and gives the fetcher a disposable that removes it, so the fetcher stops
 * receiving signals once it is signalled, finishes fetching or is disposed. FetchData waits the
 * minimum delay, then until a signal or the maximum delay, and hands the triggering message, or
 * null on timeout, to the fetch.
 */
#nullable enable
using System;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using Microsoft.Extensions.Options;
using Message = IXLAVO.ORM.Message;


namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public class DelayedDataFetcherFactory: IDelayedDataFetcherFactory
    {
        private readonly ISessionProvider _dbm;
        private readonly LongPollConfig _config;
        
        // To ensure completion when item is added to database
        private readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, DelayedDataFetcherTriggeringCondition> _fetcherTriggers = new System.Collections.Concurrent.ConcurrentDictionary<Guid, DelayedDataFetcherTriggeringCondition>();
        

        public DelayedDataFetcherFactory(ISessionProvider dbm, IOptions<LongPollConfig> config)
        {
            _dbm = dbm;
            // All three handlers read the same registry, so a message can signal any fetcher whose
            // predicate accepts it, whichever handler matched its type.
            _dbm.MessagingServices.MessageReceived += ToTriggerScReview;
            _dbm.MessagingServices.MessageReceived += ToTriggerReviewInserted;
            _dbm.MessagingServices.MessageReceived += ToTriggerCustomDataFetch;
            _config = config.Value;
        }

        private void ToTriggerScReview(object? sender, MessageReceivedEventArgs e)
        {
            if (e.Message is DataChangedMessage changed)
            {
                // Copies the values before iterating because SignalToRun disposes the fetcher's
                // unsubscriber, which removes entries from this dictionary while the loop runs.
                foreach (var dataFetcherTriggeringCondition in _fetcherTriggers.Values.ToList().Where(w => w.SatisfiedBy(changed)))
                {
                  dataFetcherTriggeringCondition.Target?.SignalToRun(changed);
                }
            }
        }

        private void ToTriggerReviewInserted(object sender, MessageReceivedEventArgs e)
        {
            if(e.Message is ReviewInsertedMessage re)
            {
                foreach (var dataFetcherTriggeringCondition in _fetcherTriggers.Values.ToList().Where(w => w.SatisfiedBy(re)))
                {
                  dataFetcherTriggeringCondition.Target?.SignalToRun(re);
                }
                
            }
        }
        private void ToTriggerCustomDataFetch(object? sender, MessageReceivedEventArgs e)
        {
            if (e.Message is InvokeActionStatusMessage received )
            {
                foreach (var dataFetcherTriggeringCondition in _fetcherTriggers.Values.ToList().Where(w => w.SatisfiedBy(received)))
                {
                  dataFetcherTriggeringCondition.Target?.SignalToRun(received);
                }
                
            }
            // This is a separate check rather than an else, so the message is tested against both
            // types.
            if (e.Message is SkycommandActionStatusMessage skycommandReceived)
            {
                foreach (var dataFetchTask in _fetcherTriggers.Values.ToList().Where(w => w.SatisfiedBy(skycommandReceived))) 
                {
                    dataFetchTask.Target?.SignalToRun(skycommandReceived);
                }
            }
        }

        /// <summary>
        /// With immediateCompletion the maximum equals the minimum, so FetchData waits only the
        /// minimum delay and then Task.Delay(0) ends the wait. For example, min 100 and max 10000
        /// give 100 ms plus up to 9900 ms more, while immediate completion gives 100 ms plus 0 ms.
        /// </summary>
        public DelayedDataFetcher CreateDelayedDataFetcher(Func<Message?,Task> fetchingTask, Func<Message?, bool> triggeringCondition, bool immediateCompletion = false)
        {
            var dataFetcher = new DelayedDataFetcher(fetchingTask)
            {
                MaxDelayMs  =  immediateCompletion ? _config.MinLongPollDelayMs: _config.MaxLongPollDelayMs,
                MinDelayMs = _config.MinLongPollDelayMs
            };
            var fetchingCondition = new DelayedDataFetcherTriggeringCondition()
            {
                SatisfiedBy = message =>
                {
                    // Turning an exception into false keeps a faulty predicate from breaking the
                    // handler loop that checks the other fetchers.
                    try
                    {
                        return triggeringCondition(message);
                    }
                    catch
                    {
                        //Continue listening even if exception
                        return false;
                    }
                   
                },
                Target = dataFetcher
            };
            
            // The condition is registered first, and then the unsubscriber captures its Id.
            // Unsubscriber must be set before SignalToRun, FetchData or Dispose run, because each
            // of them disposes it.
            _fetcherTriggers[fetchingCondition.Id] = fetchingCondition;
            dataFetcher.Unsubscriber = System.Reactive.Disposables.Disposable.Create(() =>
            {
                // TryRemove does nothing when the entry is already gone, so disposing again from
                // SignalToRun, FetchData's finally block or Dispose does no harm.
                _fetcherTriggers.TryRemove(fetchingCondition.Id, out var _);
            } );
            return dataFetcher;
        }
        
    }
    public class DelayedDataFetcherTriggeringCondition
    {
        DelayedDataFetcher? _target;
        readonly Guid _Id;
        Func<Message?,bool> _satisfiedBy;

        public DelayedDataFetcherTriggeringCondition()
        {
            _Id = Guid.NewGuid();
            // Until SatisfiedBy is assigned, the condition rejects every message.
            _satisfiedBy = _=>false;
        }

        public DelayedDataFetcher? Target
        {
            get => _target;
            set => _target = value;
        }

        public Guid Id
        {
            get => _Id;
        }

        public Func<Message?, bool> SatisfiedBy
        {
            get => _satisfiedBy;
            set => _satisfiedBy = value;
        }
    }

    public class DelayedDataFetcher: IDisposable
    {
        System.IDisposable? _unsubscriber;
        private readonly Func<Message?,Task> _fetchingTask;
        private int _maxDelayMs = 10000;//Default
        private int _minDelayMs = 100;

        /// <summary>
        /// Holds the first message passed to SignalToRun; FetchData races its task against the
        /// remaining timeout.
        /// </summary>
        protected TaskCompletionSource<Message?> completionSource = new TaskCompletionSource<Message?>();

        public DelayedDataFetcher(Func<Message?,Task> duty)
        {
            _fetchingTask = duty;
        }

        public System.IDisposable Unsubscriber
        {
            get => _unsubscriber!;
            set => _unsubscriber = value;
        }
        
        /// <summary>
        /// Sets the maximum amount of milliseconds to ensure that long poll is being answered after.
        /// </summary>
        public int MaxDelayMs
        {
            get => _maxDelayMs;
            set => _maxDelayMs = value;
        }
        /// <summary>
        /// Sets the minimum amount of milliseconds to ensure that long poll is being answered after.
        /// </summary>
        public int MinDelayMs
        {
            get => _minDelayMs;
            set => _minDelayMs = value;
        }

        public Func<Message?,Task> FetchingTask => _fetchingTask;

        public void SignalToRun(Message? message)
        {
           // TrySetResult keeps only the first message, and later signals leave the result
           // unchanged.
           var success = completionSource.TrySetResult(message);
           Unsubscriber.Dispose();
        }

        public async Task FetchData()
        {
            try
            {
                await Task.Delay(MinDelayMs);
                // A signal that arrived during the minimum delay has already completed the source,
                // so WhenAny returns it at once. Otherwise the total wait is capped at MaxDelayMs.
                var firstOfTasks = await Task.WhenAny(Task.Delay(MaxDelayMs - MinDelayMs), completionSource.Task);
                var triggeringMessage = default(Message?);
                // On timeout the message stays null, so the fetch runs without a triggering
                // message.
                if (firstOfTasks == completionSource.Task)
                    triggeringMessage = completionSource.Task.Result;

                await FetchingTask(triggeringMessage);
            }
            finally
            {
                // Deregisters the condition even if the delay or the fetch throws.
                Unsubscriber.Dispose();
            }
            
        }
        public void Dispose()
        {
            Unsubscriber.Dispose();
        }
    }
}
