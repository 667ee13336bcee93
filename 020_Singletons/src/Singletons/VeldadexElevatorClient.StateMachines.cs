/*
 * Sends typed JSON requests over HTTP and turns the replies into typed responses or exceptions,
 * written as hand-built async state machines. SendRequestStateMachine creates an HttpClient and a
 * log object, and sends the request. On a 401 reply it awaits owner.InitialiseAsync on the same
 * client and resends once. It then reads the body, logs it and deserializes it with an
 * IsoDateTimeConverter, throwing VeldadexResponseException on a 401 or a non-zero code. The other
 * three machines each fill one request DTO from their fields and await owner.SendRequestAsync with
 * an empty string as its second argument, keeping no response. Every machine uses -1 while
 * running, 0–3 while suspended at an await, and -2 once finished.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        private partial struct SendRequestStateMachine<TResponse> : IAsyncStateMachine where TResponse : ResponseBase
        {
            /// <summary>
            /// Resumes at whichever await the State field records: 0 is the first send, 1 is
            /// InitialiseAsync, 2 is the resend, 3 is the body read, and any other value is a fresh
            /// start. Each suspension stores its awaiter in a field and returns, and the builder
            /// calls this method again when that task completes.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                int state = State;
                VeldadexElevatorClient owner = Client;
                TResponse result;
                try
                {
                    // The unsigned cast makes -1 (4294967295) compare above 3, so only a fresh
                    // start creates the HttpClient; resumptions reuse the client field.
                    if ((uint)state > 3u)
                    {
                        HttpClient httpClient = owner.CreateHttpClient();
                        client = httpClient;
                    }
                    try
                    {
                        if ((uint)state > 3u)
                        {
                            // The log object is created once per request and kept in a field, so
                            // the body logged later goes through the same object after any number
                            // of suspensions.
                            IXLAVO.Logging.AutoLog autoLog = SingletonHolder02011.c6d42727a81d8ac7743b18d76d716f596(IXLAVO.Logging.LogLevel.Debug5, ResourceStrings.FromMilliseconds(1800), new object[1]
                            {
                                string.Concat(ResourceStrings.FromMilliseconds(167087), NameResolver.cb0e0a2ef5edde80d05008e5d2bce0aad(owner.serviceSettings), ResourceStrings.FromMilliseconds(285261), DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonHolder733.cb0e0a2ef5edde80d05008e5d2bce0aad(Request)), ResourceStrings.FromMilliseconds(285286))
                            });
                            log = autoLog;
                        }
                        try
                        {
                            // Resuming at 1 or 2 means a 401 has already been seen, so the retry
                            // branch must run without re-reading the status code.
                            bool retry = state == 1 || state == 2;
                            if (state == 0 || (uint)state > 3u)
                            {
                                TaskAwaiter<HttpResponseMessage> sendAwaiter;
                                if (state == 0)
                                {
                                    // Takes the stored awaiter and clears the field so the machine
                                    // no longer references the finished task; -1 marks it running
                                    // again.
                                    sendAwaiter = awaiter;
                                    awaiter = default(TaskAwaiter<HttpResponseMessage>);
                                    State = state = -1;
                                }
                                else
                                {
                                    sendAwaiter = HttpClientExtensions.SendRoutedAsync<RequestBase<TResponse>>(client, Request, Url).GetAwaiter();
                                    // When the send is still pending, the machine records state 0,
                                    // saves the awaiter and registers itself as the continuation.
                                    // Passing ref this lets the builder keep the struct, with all
                                    // its fields, alive across the suspension.
                                    if (!sendAwaiter.IsCompleted)
                                    {
                                        State = state = 0;
                                        awaiter = sendAwaiter;
                                        Builder.AwaitUnsafeOnCompleted(ref sendAwaiter, ref this);
                                        return;
                                    }
                                }
                                response = sendAwaiter.GetResult();
                                // Only 401 Unauthorized leads to re-initialisation; every other
                                // status goes straight on to body reading and deserialization.
                                retry = response.StatusCode == HttpStatusCode.Unauthorized;
                            }
                            if (retry)
                            {
                                // State 2 means InitialiseAsync already finished before the resend
                                // suspended, so it must not run twice.
                                if (state != 2)
                                {
                                    TaskAwaiter initAwaiter;
                                    if (state == 1)
                                    {
                                        initAwaiter = unauthorizedAwaiter;
                                        unauthorizedAwaiter = default(TaskAwaiter);
                                        State = state = -1;
                                    }
                                    else
                                    {
                                        // Re-initialises with the same client that got the 401, so
                                        // the resend below goes out on that client after
                                        // InitialiseAsync completes.
                                        initAwaiter = owner.InitialiseAsync(client).GetAwaiter();
                                        if (!initAwaiter.IsCompleted)
                                        {
                                            State = state = 1;
                                            unauthorizedAwaiter = initAwaiter;
                                            Builder.AwaitUnsafeOnCompleted(ref initAwaiter, ref this);
                                            return;
                                        }
                                    }
                                    // Rethrows any failure from InitialiseAsync, which skips the
                                    // resend and reaches the catch below through the finally
                                    // blocks.
                                    initAwaiter.GetResult();
                                }
                                TaskAwaiter<HttpResponseMessage> retryAwaiter;
                                if (state == 2)
                                {
                                    retryAwaiter = awaiter;
                                    awaiter = default(TaskAwaiter<HttpResponseMessage>);
                                    State = state = -1;
                                }
                                else
                                {
                                    // The resend happens exactly once; a second 401 is not retried
                                    // and ends in the exception thrown further down.
                                    retryAwaiter = HttpClientExtensions.SendRoutedAsync<RequestBase<TResponse>>(client, Request, Url).GetAwaiter();
                                    if (!retryAwaiter.IsCompleted)
                                    {
                                        State = state = 2;
                                        awaiter = retryAwaiter;
                                        Builder.AwaitUnsafeOnCompleted(ref retryAwaiter, ref this);
                                        return;
                                    }
                                }
                                // Replaces the first response, so the status check and body below
                                // refer to the resend.
                                response = retryAwaiter.GetResult();
                            }
                            ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter contentAwaiter;
                            if (state == 3)
                            {
                                contentAwaiter = bodyAwaiter;
                                bodyAwaiter = default(ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter);
                                State = state = -1;
                            }
                            else
                            {
                                // Only this await uses ConfigureAwait(false); the send and
                                // InitialiseAsync awaits keep the default behaviour.
                                contentAwaiter = response.Content.ReadAsStringAsync().ConfigureAwait(false).GetAwaiter();
                                if (!contentAwaiter.IsCompleted)
                                {
                                    State = state = 3;
                                    bodyAwaiter = contentAwaiter;
                                    Builder.AwaitUnsafeOnCompleted(ref contentAwaiter, ref this);
                                    return;
                                }
                            }
                            string content = contentAwaiter.GetResult();
                            // Logs the raw body together with the response type before any
                            // parsing, so the body is logged even when deserialization or the code
                            // check then throws.
                            Holder0792.cb0e0a2ef5edde80d05008e5d2bce0aad(log, ResourceStrings.FromMilliseconds(1800), new object[1]
                            {
                                string.Concat(ResourceStrings.FromMilliseconds(285317), DefaultHolder065.cb0e0a2ef5edde80d05008e5d2bce0aad(typeof(TResponse)), ResourceStrings.FromMilliseconds(285344), content)
                            });
                            // The same converter, with its configured DateTimeFormat, is used for
                            // both the error path and the success path.
                            IsoDateTimeConverter converter = new IsoDateTimeConverter();
                            converter.DateTimeFormat = ResourceStrings.FromMilliseconds(285351);
                            // A 401 that survives the resend is parsed only as the base
                            // ResponseBase, not as TResponse, and that object is carried by the
                            // thrown exception.
                            if (response.StatusCode == HttpStatusCode.Unauthorized)
                            {
                                throw new VeldadexResponseException(JsonConvert.DeserializeObject<ResponseBase>(content, converter));
                            }
                            TResponse deserialized = JsonConvert.DeserializeObject<TResponse>(content, converter);
                            // Any value other than 0 returned by
                            // ResponseCodeReader.cb0e0a2ef5edde80d05008e5d2bce0aad for the parsed
                            // response becomes a VeldadexResponseException holding the whole
                            // response.
                            if (ResponseCodeReader.cb0e0a2ef5edde80d05008e5d2bce0aad(deserialized) != 0)
                            {
                                throw new VeldadexResponseException(deserialized);
                            }
                            result = deserialized;
                        }
                        finally
                        {
                            // These finally blocks also run when the method returns to suspend.
                            // Because state is 0–3 then, the state < 0 check passes log to
                            // ReleaseEnumerator only after completion or failure, never while an
                            // await is pending.
                            if (state < 0 && log != null)
                            {
                                SingletonHolder595.ReleaseEnumerator(log);
                            }
                        }
                    }
                    finally
                    {
                        // Passes client to ReleaseEnumerator under the same rule, after the inner
                        // block has handled log.
                        if (state < 0 && client != null)
                        {
                            SingletonHolder595.ReleaseEnumerator(client);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // -2 marks the machine finished; the exception is stored in the returned task
                    // instead of escaping MoveNext.
                    State = -2;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                Builder.SetResult(result);
            }

            /// <summary>
            /// Forwards the boxed machine to the builder so later continuations resume that copy.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                Builder.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Despite the type name, this machine builds and sends an UnassignAccessRightRequest. It
        /// uses accessRightId and three values read from accessRight, and awaits it through
        /// SendRequestAsync. State is -1 before the first MoveNext, 0 while the send is pending and
        /// -2 when done.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct SetPersonAccessRightStateMachine : IAsyncStateMachine
        {
            public int state;
            public AsyncTaskMethodBuilder builder;
            public VeldadexElevatorClient owner;
            public Guid accessRightId;
            public PersonAccessRight accessRight;
            private TaskAwaiter<UnassignAccessRightResponse> awaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int currentState = state;
                VeldadexElevatorClient client = owner;
                try
                {
                    TaskAwaiter<UnassignAccessRightResponse> taskAwaiter;
                    // Any state other than 0 is the first entry, so the request is built only once
                    // even if MoveNext runs again after a suspension.
                    if (currentState != 0)
                    {
                        UnassignAccessRightRequest unassignAccessRightRequest = new UnassignAccessRightRequest();
                        SingletonHolder973.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignAccessRightRequest, accessRightId);
                        Holder0563.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignAccessRightRequest, ServiceHolder076.cb0e0a2ef5edde80d05008e5d2bce0aad(accessRight));
                        InstanceHolder0185.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignAccessRightRequest, Holder0413.cb0e0a2ef5edde80d05008e5d2bce0aad(accessRight));
                        c01dde0b7d6e8c7e6f9600c340eaf055c.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignAccessRightRequest, InstanceHolder0645.cb0e0a2ef5edde80d05008e5d2bce0aad(accessRight));
                        // An empty string is passed as SendRequestAsync's second argument, and the
                        // request object lives only in this first pass because nothing after the
                        // await needs it.
                        taskAwaiter = client.SendRequestAsync<UnassignAccessRightResponse>(unassignAccessRightRequest, "").GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            state = currentState = 0;
                            awaiter = taskAwaiter;
                            builder.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = awaiter;
                        awaiter = default(TaskAwaiter<UnassignAccessRightResponse>);
                        state = currentState = -1;
                    }
                    // The response is discarded; GetResult only rethrows a failure from
                    // SendRequestAsync, such as its VeldadexResponseException, which then faults
                    // this task.
                    taskAwaiter.GetResult();
                }
                catch (Exception exception)
                {
                    // Marks the machine finished and stores the exception in the returned task.
                    state = -2;
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Builds an UnassignBadgeRequest from badgeNumber and badgeId and awaits SendRequestAsync,
        /// completing with no value. States: -1 running, 0 awaiting the send, -2 finished.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct RevokeFloorAccessStateMachine : IAsyncStateMachine
        {
            public int state;
            public AsyncTaskMethodBuilder builder;
            public VeldadexElevatorClient owner;
            public string badgeNumber;
            public Guid badgeId;
            private TaskAwaiter<UnassignBadgeResponse> awaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int currentState = state;
                VeldadexElevatorClient client = owner;
                try
                {
                    TaskAwaiter<UnassignBadgeResponse> taskAwaiter;
                    // The request DTO is filled only on first entry; on resumption at state 0 only
                    // the stored awaiter is needed.
                    if (currentState != 0)
                    {
                        UnassignBadgeRequest unassignBadgeRequest = new UnassignBadgeRequest();
                        InstanceHolder052.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignBadgeRequest, badgeNumber);
                        SentinelHolder117.cb0e0a2ef5edde80d05008e5d2bce0aad(unassignBadgeRequest, badgeId);
                        // The same empty second argument is used as in the access-right machine,
                        // so this request takes the same send, 401 re-initialise and code-check
                        // path.
                        taskAwaiter = client.SendRequestAsync<UnassignBadgeResponse>(unassignBadgeRequest, "").GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            state = currentState = 0;
                            awaiter = taskAwaiter;
                            builder.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = awaiter;
                        awaiter = default(TaskAwaiter<UnassignBadgeResponse>);
                        state = currentState = -1;
                    }
                    // Rethrows any send or response failure so it reaches the catch and faults the
                    // task; a successful response is dropped.
                    taskAwaiter.GetResult();
                }
                catch (Exception exception)
                {
                    state = -2;
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Builds an UpdatePersonRequest from personId and four values read from person, then
        /// awaits SendRequestAsync. It follows the same state numbering as the other request
        /// machines.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct UpdatePersonStateMachine : IAsyncStateMachine
        {
            public int state;
            public AsyncTaskMethodBuilder builder;
            public VeldadexElevatorClient owner;
            public Guid personId;
            public Person person;
            private TaskAwaiter<UpdatePersonResponse> awaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int currentState = state;
                VeldadexElevatorClient client = owner;
                try
                {
                    TaskAwaiter<UpdatePersonResponse> taskAwaiter;
                    // Building happens only on first entry, so person is read once even when the
                    // send suspends.
                    if (currentState != 0)
                    {
                        UpdatePersonRequest updatePersonRequest = new UpdatePersonRequest();
                        SelfHolder057.cb0e0a2ef5edde80d05008e5d2bce0aad(updatePersonRequest, personId);
                        PersonCategory category = SingletonHolder98.cb0e0a2ef5edde80d05008e5d2bce0aad(person);
                        // A missing category is forwarded as a null int? instead of being
                        // dereferenced. For example, a person with no category gives categoryId =
                        // null, while a present category gives the int that
                        // SingletonHolder075.c6d42727a81d8ac7743b18d76d716f596 returns for it.
                        int? categoryId = ((category == null) ? default(int?) : new int?(SingletonHolder075.c6d42727a81d8ac7743b18d76d716f596(category)));
                        SharedInstanceHolderF.cb0e0a2ef5edde80d05008e5d2bce0aad(updatePersonRequest, categoryId);
                        SingletonHolder1416.cb0e0a2ef5edde80d05008e5d2bce0aad(updatePersonRequest, ce01b91a4ec923df6600e9d14884182c7.cb0e0a2ef5edde80d05008e5d2bce0aad(person));
                        c026b0646a5f6416a79db97b4041149ec.cb0e0a2ef5edde80d05008e5d2bce0aad(updatePersonRequest, SingletonHolder485.cb0e0a2ef5edde80d05008e5d2bce0aad(person));
                        StateHolder103.cb0e0a2ef5edde80d05008e5d2bce0aad(updatePersonRequest, SingletonHolder1216.cb0e0a2ef5edde80d05008e5d2bce0aad(person));
                        taskAwaiter = client.SendRequestAsync<UpdatePersonResponse>(updatePersonRequest, "").GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            state = currentState = 0;
                            awaiter = taskAwaiter;
                            builder.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = awaiter;
                        awaiter = default(TaskAwaiter<UpdatePersonResponse>);
                        state = currentState = -1;
                    }
                    // As in the other request machines, only the success or failure of the send
                    // matters; UpdatePersonResponse is not kept.
                    taskAwaiter.GetResult();
                }
                catch (Exception exception)
                {
                    // Stores the failure in the task and marks the machine finished so it is not
                    // resumed again.
                    state = -2;
                    builder.SetException(exception);
                    return;
                }
                state = -2;
                builder.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                builder.SetStateMachine(stateMachine);
            }
        }
    }
}
