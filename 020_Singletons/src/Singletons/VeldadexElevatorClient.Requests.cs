using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;

namespace Singletons
{
    // Starts the resumable bodies held in VeldadexElevatorClient.StateMachines.cs: each method
    // fills its state machine, starts it and hands back the builder's task.
    public partial class VeldadexElevatorClient
    {
        private Task<TResponse> SendRequestAsync<TResponse>(RequestBase<TResponse> request, string url) where TResponse : ResponseBase
        {
            var machine = new SendRequestStateMachine<TResponse>();
            machine.Builder = AsyncTaskMethodBuilder<TResponse>.Create();
            machine.Client = this;
            machine.Request = request;
            machine.Url = url;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        private Task SetPersonAccessRightAsync(Guid accessRightId, PersonAccessRight accessRight)
        {
            var machine = new SetPersonAccessRightStateMachine();
            machine.builder = AsyncTaskMethodBuilder.Create();
            machine.owner = this;
            machine.accessRightId = accessRightId;
            machine.accessRight = accessRight;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        private Task RevokeFloorAccessAsync(Guid badgeId, string badgeNumber)
        {
            var machine = new RevokeFloorAccessStateMachine();
            machine.builder = AsyncTaskMethodBuilder.Create();
            machine.owner = this;
            machine.badgeId = badgeId;
            machine.badgeNumber = badgeNumber;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        private Task UpsertPersonAsync(Guid personId, Person person)
        {
            var machine = new UpdatePersonStateMachine();
            machine.builder = AsyncTaskMethodBuilder.Create();
            machine.owner = this;
            machine.personId = personId;
            machine.person = person;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        private partial struct SendRequestStateMachine<TResponse> where TResponse : ResponseBase
        {
            public int State;
            public AsyncTaskMethodBuilder<TResponse> Builder;
            public VeldadexElevatorClient Client;
            public RequestBase<TResponse> Request;
            public string Url;
            private HttpClient client;
            private IXLAVO.Logging.AutoLog log;
            private HttpResponseMessage response;
            private TaskAwaiter<HttpResponseMessage> awaiter;
            private TaskAwaiter unauthorizedAwaiter;
            private ConfiguredTaskAwaitable<string>.ConfiguredTaskAwaiter bodyAwaiter;
        }
    }
}
