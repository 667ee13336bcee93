using System;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Logging;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM.XML;

namespace Singletons
{
public sealed class ActionTriggerHandler : IIntegrationEventSink, IDisposable
{
    private readonly DatabaseManager context;
    public ActionTriggerHandler(DatabaseManager p)
    {
        this.context = p;
    }

    public bool IsActive
    {
        get
        {
            return true;
        }	
    }
    public void ProcessEvent(IntegrationEventDetails p)
    {
        DeviceInfo info = SentinelHare.Invoke(p) ?? SharedHolder1212.Invoke(p);
        IEnumerable<long> zones = info == null ? null : Sentinel93.Call(info)?.Where(id => SharedHolder123.Call(id) == EntityType.Output);
        // Stops when the device maps to no output, or when both transition sets are present and
        // neither holds the event's state. If only one set is present and it rejects the state,
        // the event still goes on.
        if (zones == null || !zones.Any() || (SingletonToken078.Invoke(info) != null && !SingletonHolder007.Invoke(SingletonToken078.Invoke(info), (int)SingletonHolder0912.Invoke(p))) && (SingletonHolder1372.Invoke(info) != null && !SingletonHolder007.Invoke(SingletonHolder1372.Invoke(info), (int)SingletonHolder0912.Invoke(p))))
        {
            return;
        }
        Operator op = null;

        using (var session = SingletonToken038.Call().OpenSession())
        {
            DBObjectXMLSerializer serializer = Sentinel41.Invoke(session);
            // op is always null here, so opXml is always null and each message carries no
            // operator.
            String opXml = (op != null ? SingletonHolder0082.Call(op) : null) == null ? null : SingletonToken029.Invoke(serializer, op != null ? SingletonHolder0082.Call(op) : null);
            // Falling only when the second transition set exists and does not hold the state; in
            // every other case the edge is Rising.
            ActionEdgeType edge = SingletonHolder1372.Invoke(info) != null && !SingletonHolder007.Invoke(SingletonHolder1372.Invoke(info), (int)SingletonHolder0912.Invoke(p)) ? ActionEdgeType.DeAssert : ActionEdgeType.Assert;

            TriggerInputAction action = SingletonHolder0742.Call();
            SentinelHummingbird.Invoke(action, ActionPredicate.Or);
            Nickel.Invoke(action, ActionPredicate.None);
            SingletonHolder0992.Invoke(action, GlobalState.Any);

            if (zones.Any())
            {
                SingletonHolder1312.Call(LogLevel.INF, SingletonHolder043.Call(new string[] { "Device is mapped to outputs: ", SingletonHolder0602.Invoke(info), ", Edge: ", SentinelCivet.Call(edge), ", State: ", SentinelCivet.Call(SingletonHolder0912.Invoke(p)), ", Mapped to: ", string.Join(", ", zones), "." }), Array.Empty<object>());
            }

            // One action object is reused for every output; each pass sets its target and
            // serializes it again before sending, so each message holds only that output.
            foreach (var output in zones)
            {
                SingletonToken007.Invoke(action, SharedHolder121.Call(output));
                SingletonHolder090.Invoke(action);
                InvokeActionMessage message = SingletonHolder018.Call(MessageIdSource.Call(), SharedHolder0122.Invoke(serializer, action), opXml, edge);
                // The bus is resolved again on each pass, once per message sent.
                MessageSender.Invoke(EventBusProvider.Invoke(SharedHolder0602.Invoke(SingletonToken038.Call())), message);
            }
        }
    }
    public void Dispose()
    {
    }
}
}
