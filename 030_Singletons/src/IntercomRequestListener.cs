/*
 * Listens on the event bus for IntercomQueueRequestMsg messages and serves each one for the device
 * it names. Subscribe reads serverInstanceId and then attaches Messages_MessageReceived to the
 * bus. Dispose detaches the same handler. For each request, the device is loaded in a fresh ORM
 * session and its plugin is resolved. If the plugin implements IHasIntercomQueue, it is passed to
 * a helper together with a value taken from the device.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using System;
using System.Reflection;
using System.Text;
using IXLAVO.Logging;

namespace Singletons
{
    public sealed class IntercomRequestListener : IDisposable
    {
        /// <summary>
        /// Stays Guid.Empty until Subscribe runs.
        /// </summary>
        private Guid serverInstanceId = Guid.Empty;
        public IntercomRequestListener()
        {
        }

        public void Subscribe()
        {
            serverInstanceId = SingletonToken045.cb0e0a2ef5edde80d05008e5d2bce0aad(Sentinel53.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder0602.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596())));

            // Dispose later removes this same method group.
            SingletonToken098.cb0e0a2ef5edde80d05008e5d2bce0aad(EventBusProvider.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder0602.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596())), Messages_MessageReceived);
        }

        private void Messages_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Messages of any other type, and null, fail the pattern match and are ignored.
            if (!(EventArgsExtractor.cb0e0a2ef5edde80d05008e5d2bce0aad(e) is IntercomQueueRequestMsg request))
            {
                return;
            }
            RequestIntercomQueue(SharedHolder085.cb0e0a2ef5edde80d05008e5d2bce0aad(request));
        }

        /// <summary>
        /// The using block disposes the session on every early return and after the catch.
        /// </summary>
        private void RequestIntercomQueue(Guid deviceId)
        {
            using (var session = SingletonToken038.c6d42727a81d8ac7743b18d76d716f596().OpenSession())
            {
                var device = session.GetObject<IntegratedDevice>(deviceId);
                // An unknown device id returns quietly, with nothing logged.
                if (device == null)
                {
                    return;
                }

                var plugin = Sentinel105.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder1072.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596()), SharedHolder018.cb0e0a2ef5edde80d05008e5d2bce0aad(device));
                // No plugin was resolved for the device, so a warning is logged with two device
                // values and the request is dropped.
                if (plugin == null)
                {
                    SingletonHolder1312.c6d42727a81d8ac7743b18d76d716f596(LogLevel.WARNING, StringTable.ReadString(5969), new object[] { SharedHolder0742.cb0e0a2ef5edde80d05008e5d2bce0aad(device), SharedHolder018.cb0e0a2ef5edde80d05008e5d2bce0aad(device) });
                    return;
                }

                // The plugin exists but does not implement IHasIntercomQueue. This case gets its
                // own warning text.
                var intercomQueue = plugin as IHasIntercomQueue;
                if (intercomQueue == null)
                {
                    SingletonHolder1312.c6d42727a81d8ac7743b18d76d716f596(LogLevel.WARNING, StringTable.ReadString(6213), new object[] { SharedHolder0742.cb0e0a2ef5edde80d05008e5d2bce0aad(device) });
                    return;
                }

                // Exceptions from the plugin call are logged at ERROR and swallowed, so they do
                // not propagate into the bus callback.
                try
                {
                    SingletonHolder099.cb0e0a2ef5edde80d05008e5d2bce0aad(intercomQueue, SingletonHolder001.c6d42727a81d8ac7743b18d76d716f596(device));
                }
                catch (Exception ex)
                {
                    SingletonToken043.c6d42727a81d8ac7743b18d76d716f596(LogLevel.ERROR, ex, StringTable.ReadString(6441), new object[] { SharedHolder0742.cb0e0a2ef5edde80d05008e5d2bce0aad(device), SharedHolder018.cb0e0a2ef5edde80d05008e5d2bce0aad(device) });
                }
            }
        }

        public void Dispose()
        {
            SharedHolder025.cb0e0a2ef5edde80d05008e5d2bce0aad(EventBusProvider.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder0602.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596())), Messages_MessageReceived);
        }
    }
}
