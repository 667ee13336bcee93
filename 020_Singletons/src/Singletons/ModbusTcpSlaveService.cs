/*
 * Runs a Modbus TCP slave host as a communication service, tracking its condition in currentState2
 * and raising state-change events. Start stores the incoming settings as slave settings, which
 * TryStart later needs. TryStart first resets any earlier host, then builds a bridge over context
 * and those settings and starts a new host. It reports Running on success and marks Level2.Maximum
 * on failure. Reset stops and drops the host, sets Level2.Off and reports Stopped.
 */
using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;

namespace Singletons;

public class ModbusTcpSlaveService : CommunicationServiceBase
{
    private ModbusTcpHost modbusHost;
    private ModbusTcpSlaveServiceSettings slaveSettings;

    public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
    {
        base.Start(serviceSettings, databaseManager);
        // The cast throws if the settings are of another type.
        slaveSettings = (ModbusTcpSlaveServiceSettings)serviceSettings;
    }

    protected override bool TryStart()
    {
        try
        {
            // Stops any host left from an earlier attempt before a new one replaces the field.
            Reset();
            currentState2 = Level2.On;

            ModbusSlaveBridge bridge = new ModbusSlaveBridge(context, slaveSettings);
            modbusHost = new ModbusTcpHost(bridge, InstanceHolder0862.Resolve(slaveSettings));

            // On a false result the unstarted host stays in modbusHost, so a later Reset still
            // calls Stop on it.
            if (!modbusHost.Start())
            {
                currentState2 = Level2.Maximum;
                return false;
            }

            RaiseStateChanged(
                new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Running, null),
                true
            );
            return true;
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown, so callers only see false.
            currentState2 = Level2.Maximum;
            SingletonHolder01312.Invoke(
                LogLevel.Error,
                ex,
                ResourceStrings.FromMilliseconds(186491),
                new object[] { NameResolver.Resolve(settings) }
            );
            return false;
        }
    }

    public override void Reset()
    {
        // While the state is still the default value, nothing is stopped and no Stopped event is
        // raised.
        if (currentState2 == default(Level2))
        {
            return;
        }

        currentState2 = Level2.Off;

        try
        {
            if (modbusHost != null)
            {
                modbusHost.Stop();
                modbusHost = null;
            }
        }
        catch (Exception ex)
        {
            // A failed stop is only logged, and the Stopped event below is still raised.
            SingletonHolder01312.Invoke(
                LogLevel.Error,
                ex,
                ResourceStrings.FromMilliseconds(186594),
                new object[] { NameResolver.Resolve(settings) }
            );
        }

        RaiseStateChanged(
            new ServiceStateEventArgs(SingletonHolder0746.Resolve(settings), RunningStates.Stopped, null),
            true
        );
    }
}
