/*
 * Records an integration event as a review and, when possible, saves an evidence item for it.
 * ProcessEvent builds the review source from the event, filling the actor, controller and device
 * ids through fallback chains, then copies further event values onto it. If the transition check
 * fails it stops before anything is tracked; otherwise it passes the source to TrackReview and
 * saves the evidence in its own session.
 */
using System;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
public sealed class ReviewEventHandler : IIntegrationEventSink, IDisposable
{
    private readonly DatabaseManager context;
    public ReviewEventHandler(DatabaseManager p)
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
        var timestamp = SharedHolder0792.Invoke(p);
        Actor actor = ActorReader.Invoke(p);
        // When the event carries no actor, the actor comes from the integration's owner; each step
        // yields null if the one before it does.
        if (actor == null)
        {
            var integration = SingletonToken038.Call();
            var package = integration != null ? SharedHolder0602.Invoke(integration) : null;
            var owner = package != null ? Sentinel53.Invoke(package) : null;
            actor = owner != null ? SentinelJay.Invoke(owner) : null;
        }
        var source = SingletonToken122.Call(timestamp, actor, SingletonHolder0912.Invoke(p), SharedHolder060.Invoke(p), SentinelIguana.Invoke(p), ControllerReader.Invoke(p));
        ControllerBase controller = ControllerReader.Invoke(p);
        // Uses SharedHolder0992 of the event only when the event has no controller.
        ReviewControllerSetter.Invoke(source, controller == null ? SharedHolder0992.Invoke(p) : SharedHolder1112.Call(controller));
        Sentinel62.Invoke(source, Sentinel134.Invoke(p) ?? (SentinelHare.Invoke(p) is DeviceInfo primaryDevice ? Sentinel74.Call(primaryDevice) : (Guid?)null));
        // This id falls back through Sentinel121 and then SharedHolder1212, skipping SentinelHare,
        // unlike the id set on the line above.
        SingletonToken074.Invoke(source, SingletonHolder0722.Invoke(p) ?? ((Sentinel121.Invoke(p) ?? SharedHolder1212.Invoke(p)) is DeviceInfo fallbackDevice ? Sentinel74.Call(fallbackDevice) : (Guid?)null));

        DeviceInfo info = SentinelHare.Invoke(p) ?? Sentinel121.Invoke(p) ?? SharedHolder1212.Invoke(p);
        SingletonHolder091.Invoke(source, Sentinel02.Invoke(p));
        Rust.Invoke(source, SentinelBear.Invoke(p));
        SharedHolder006.Invoke(source, SharedHolder0332.Invoke(p));
        SharedHolder093.Invoke(source, Sentinel64.Invoke(p));
        SingletonToken018.Invoke(source, Sentinel18.Invoke(p));
        source.m_containsUserStateChange = SharedHolder014.Invoke(p);

        // Returning here leaves the review untracked and no evidence saved; the check applies only
        // when SharedHolder040 returns an ISpecifySupportedTransitions and the device gives a
        // non-null SingletonToken092 value.
        if (SharedHolder040.Invoke(p) is ISpecifySupportedTransitions && (info != null ? SingletonToken092.Call(info) : null) != null && !SingletonHolder007.Invoke(SingletonToken092.Invoke(info), (int) SharedHolder0022.Invoke(source)))
        {
            return;
        }

        this.context.CurrentProvider.TrackReview(source);
        // Looks up a camera linked to the device; the cast gives null when the result is not
        // an IntegratedDevice, and the evidence is then built with no receiver.
        IntegratedDevice receiver = info != null ? SharedHolder044.Call(SentinelFerret.Call(SingletonHolder016.Call(SingletonHolder1122.Invoke(info), IntegratedDeviceType.Camera))) as IntegratedDevice : null;
        if(receiver != null)
        {
            SentinelXenops.Invoke(receiver, Sentinel74.Invoke(info));
        }
        
        // FirstOrDefault passes null when SharedHolder064 gives an empty sequence.
        EvidenceItem evidence = SharedHolder126.Call(SingletonHolder022.Invoke(p), Ember.Invoke(source), receiver, SharedHolder064.Invoke(source).FirstOrDefault(), SharedHolder0022.Invoke(source), SharedHolder0422.Invoke(source));

        if(evidence != null)
        {
            // The session is disposed after the single Save, so nothing else is written with it.
            using (ISession session = SingletonHolder011.Invoke(this.context))
            {
                var id = SessionWriter.Save(session, evidence, SourceIdReader.Invoke(SingletonHolder022.Invoke(p)));
            }
        }
    }

    public void Dispose()
    {
    }
}
}
