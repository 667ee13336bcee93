/*
 * Supplies the before, during and after hooks of AbstractSchemaManager. Each hook opens one
 * connection, builds an ordered list of script identifiers marked Embedded or Generated, has it
 * turned into script text, and runs every script on that connection before releasing it. The value
 * InstanceHolder12913 reads from this instance feeds the connection, the DatabaseManager and the
 * DomainScriptUpdater, which also gets its database name from it. HeartBeatMonitor is separate:
 * Start attaches a handler to an event source reached from a DatabaseManager and starts a timer,
 * and Stop undoes both. Each heartbeat message becomes a time offset, which is logged at a level
 * chosen by that offset when a registry switch is on.
 */
using IXLAVO.Logging;
namespace Singletons
{
    public partial class IntegritiSchemaManager : IXLAVO.SchemaManager.AbstractSchemaManager
    {
        public IntegritiSchemaManager(IXLAVO.ORM.Driver.DriverConfiguration driverConfig) : base(driverConfig)
        {
        }

        public override IXLAVO.ORM.SchemaInfoBase GetCurrentSchemaInfo()
        {
            // Built from the schema's DB_VERSION constant, a resource string and a chain of holder
            // calls that starts from this class's own type handle.
            return SingletonHolder12311.Invoke(IXLAVO.Integriti.DbObjects.SchemaInfo.DB_VERSION, ResourceStrings.FromMilliseconds(45351), ComponentSlot041.Call(SingletonHolder13118.Call(SingletonHolder11314.Call(InstanceHolder1017.Invoke(typeof(IntegritiSchemaManager).TypeHandle)))));
        }

        public override IXLAVO.ORM.BaseDBManager GetDBManager()
        {
            // Delegates to the virtual CreateDBManager, so an override changes what every caller
            // gets, ConfigureSchema included.
            return CreateDBManager();
        }

        protected virtual DatabaseManager CreateDBManager()
        {
            // Nothing is cached, so each call builds a separate DatabaseManager.
            return new DatabaseManager(InstanceHolder024.Invoke(InstanceHolder12913.Invoke(this)));
        }

        protected override void BeforeSchemaUpdate()
        {
            // One connection serves every script this hook runs, and the outer finally releases it
            // even if a later step throws.
            System.Data.Common.DbConnection connection = ConnectionHolder.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)));
            try
            {
                ComponentSlot011.Call(connection);
                System.Collections.Generic.List<IXLAVO.ORM.Driver.DriverConfiguration.SqlScriptID> scripts = InstanceHolder0597.Invoke();
                // Only one identifier is queued here, of the Generated kind.
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45410), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                // SharedHolder1113 turns the identifiers into script text using the value from
                // Holder0812, and the loop runs the strings in the order that call returns them.
                System.Collections.Generic.List<string>.Enumerator enumerator = Holder0473.Call(SharedHolder1113.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)), scripts));
                try
                {
                    while (InstanceHolder1239.Invoke(ref enumerator))
                    {
                        string script = SingletonHolder03911.Invoke(ref enumerator);
                        // Each script goes through InstanceHolder1179 with this manager and the
                        // shared connection. An exception ends the loop, and both finally blocks
                        // still dispose the enumerator and release the connection.
                        InstanceHolder1179.Invoke(this, script, connection, null);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            finally
            {
                // The null check keeps the release step from running when the connection call gave
                // back null.
                if (connection != null)
                {
                    SingletonHolder595.ReleaseEnumerator(connection);
                }
            }
        }

        protected override void RunCreateUpdateScripts(bool isNewDatabase)
        {
            System.Data.Common.DbConnection connection = ConnectionHolder.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)));
            try
            {
                ComponentSlot011.Call(connection);
                System.Collections.Generic.List<IXLAVO.ORM.Driver.DriverConfiguration.SqlScriptID> scripts = InstanceHolder0597.Invoke();
                // A new database gets one Embedded and one Generated entry, while an existing one
                // gets five Embedded entries instead. Two shared entries follow in either case, so
                // the list holds 4 identifiers for a new database and 7 for an existing one, kept
                // in the order added.
                if (isNewDatabase)
                {
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45497), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45572), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                }
                else
                {
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45635), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45710), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45789), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45868), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                    SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(45947), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                }
                // These shared entries are appended after the branch, so they come last, with the
                // Generated one at the very end.
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46026), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46105), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                System.Collections.Generic.List<string>.Enumerator enumerator = Holder0473.Call(SharedHolder1113.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)), scripts));
                try
                {
                    while (InstanceHolder1239.Invoke(ref enumerator))
                    {
                        string script = SingletonHolder03911.Invoke(ref enumerator);
                        InstanceHolder1179.Invoke(this, script, connection, null);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            finally
            {
                if (connection != null)
                {
                    SingletonHolder595.ReleaseEnumerator(connection);
                }
            }
        }

        protected override void AfterSchemaUpdate()
        {
            System.Data.Common.DbConnection connection = ConnectionHolder.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)));
            try
            {
                ComponentSlot011.Call(connection);
                System.Collections.Generic.List<IXLAVO.ORM.Driver.DriverConfiguration.SqlScriptID> scripts = InstanceHolder0597.Invoke();
                // Three Embedded identifiers are queued before three Generated ones, and all six
                // run in this order on the one connection.
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46188), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46255), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46312), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Embedded));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46363), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46460), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                SharedHolder134.Call(scripts, SingletonHolder08811.Invoke(ResourceStrings.FromMilliseconds(46541), IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.Generated));
                System.Collections.Generic.List<string>.Enumerator enumerator = Holder0473.Call(SharedHolder1113.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)), scripts));
                try
                {
                    while (InstanceHolder1239.Invoke(ref enumerator))
                    {
                        string script = SingletonHolder03911.Invoke(ref enumerator);
                        InstanceHolder1179.Invoke(this, script, connection, null);
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
            finally
            {
                if (connection != null)
                {
                    SingletonHolder595.ReleaseEnumerator(connection);
                }
            }
        }

        public IXLAVO.ORM.BaseDBManager ConfigureSchema()
        {
            // Both setup calls finish before GetDBManager, so the manager is created only after
            // them. The second call also takes the name that ValueHolder104 yields from the same
            // value.
            SingletonHolder1412.Call(InstanceHolder12913.Invoke(this));
            SingletonHolder0649.Call(Holder0812.Call(InstanceHolder12913.Invoke(this)), ValueHolder104.Call(InstanceHolder12913.Invoke(this)));
            return GetDBManager();
        }

        protected override IXLAVO.SchemaManager.ScriptUpdater GetScriptUpdater()
        {
            // The database name comes from the same ValueHolder104 call that ConfigureSchema uses.
            return new DomainScriptUpdater(InstanceHolder12913.Invoke(this), ValueHolder104.Call(InstanceHolder12913.Invoke(this)));
        }

        public override void CreateDatabase(IXLAVO.SchemaManager.AbstractSchemaManager.DBAuthoringMethod method)
        {
            // All work for the chosen authoring method is handed to SingletonHolder0525, together
            // with this manager.
            SingletonHolder0525.Invoke(this, method);
        }
    }

    internal partial class DomainScriptUpdater : IXLAVO.SchemaManager.ScriptUpdater
    {
        public DomainScriptUpdater(IXLAVO.ORM.Driver.DriverConfiguration driverConfig, string databaseName) : base(driverConfig, databaseName)
        {
        }

        public override System.Reflection.Assembly GetDomainAssembley()
        {
            // This chain starts from the DomainAssemblyIdentifier type handle, not from this
            // class's handle as in GetCurrentSchemaInfo.
            return SingletonHolder11314.Call(InstanceHolder1017.Invoke(typeof(IXLAVO.Integriti.DbObjects.DomainAssemblyIdentifier).TypeHandle));
        }

        protected override string GetDBName()
        {
            // The name is read through ValueHolder104 from m_DriverConfig, the same call
            // GetScriptUpdater uses for the databaseName argument.
            return ValueHolder104.Call(m_DriverConfig);
        }
    }

    public class HeartBeatMonitor
    {
        /// <summary>
        /// Source of the event that Start subscribes to and Stop unsubscribes from, set once by the
        /// constructor.
        /// </summary>
        private DatabaseManager serverConnection;
        /// <summary>
        /// True between Start and Stop, so Stop ignores calls made before Start or after an earlier
        /// Stop.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Null until Start creates it, and handed to StaticHolder042 by Stop.
        /// </summary>
        private IXLAVO.Util.NonReEntrantTimer heartBeatTimer;

        public HeartBeatMonitor(DatabaseManager connection)
        {
            serverConnection = connection;
        }

        public void Start()
        {
            // The handler is attached before the flag and the timer are set, so a message can be
            // handled while Start is still running.
            SharedHolder83.Call(InstanceHolder1336.Call(serverConnection), new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived));
            isStarted = true;
            System.Threading.TimerCallback callback = new System.Threading.TimerCallback(OnTimer);
            string timerName = ResourceStrings.FromMilliseconds(46628);
            System.TimeSpan interval = SentinelHolder076.Invoke(3d);
            // The interval built from 3 is cast to int after conversion, which drops any fraction.
            heartBeatTimer = SelfInstanceHolder032.Invoke(callback, timerName, null, (int)StateHolder105.Invoke(ref interval));
        }

        public void Stop()
        {
            if (!isStarted)
            {
                return;
            }
            // The timer is handled first and the handler is removed second. The new delegate
            // passed for removal compares equal to the one added in Start because it wraps the
            // same method and instance.
            StaticHolder042.Call(heartBeatTimer);
            SelfInstanceHolder107.Call(InstanceHolder1336.Call(serverConnection), new System.EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived));
            isStarted = false;
        }

        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs args)
        {
            // A payload of any other type, or a null one, fails the as cast and is ignored.
            IXLAVO.Integriti.DbObjects.Messages.HeartBeatMessage message = SingletonHolder1395.Call(args) as IXLAVO.Integriti.DbObjects.Messages.HeartBeatMessage;
            if (message == null)
            {
                return;
            }
            double offset;
            // offset stays 0 when the check on the sent time fails. Otherwise it is the current
            // time minus the sent time, converted by InstanceHolder944.
            System.Nullable<System.DateTime> sentTime = SingletonHolder886.Call(message);
            if (!SingletonHolder6.Invoke(ref sentTime))
            {
                offset = 0d;
            }
            else
            {
                System.DateTime now = InstanceHolder733.Invoke();
                sentTime = SingletonHolder886.Call(message);
                System.TimeSpan difference = SentinelHolder047.Invoke(now, SingletonHolder0424.Invoke(ref sentTime));
                offset = InstanceHolder944.Invoke(ref difference);
            }
            // Nothing is logged unless the value at RegistryPaths.ServerKey reads as nonzero, and
            // the int cast throws if the returned object is not a boxed int.
            if ((int)InstanceHolder1135.Invoke(Microsoft.Win32.Registry.LocalMachine, RegistryPaths.ServerKey, ResourceStrings.FromMilliseconds(46667), 0) != 0)
            {
                // For example, an offset of 12 or -6 gives Warning, and an offset of 8, -3 or the
                // default 0 gives Debug; the band from -5 to 10 inclusive counts as normal.
                IXLAVO.Logging.LogLevel level = offset > 10d || offset < -5d ? IXLAVO.Logging.LogLevel.Warning : IXLAVO.Logging.LogLevel.Debug;
                string format = ResourceStrings.FromMilliseconds(46694);
                object[] logArgs = new object[2];
                logArgs[0] = SingletonHolder11115.Call(message);
                sentTime = SingletonHolder886.Call(message);
                string offsetText;
                if (!SingletonHolder6.Invoke(ref sentTime))
                {
                    // Used when the sent time check fails, which matches the zero offset set
                    // above.
                    offsetText = ResourceStrings.FromMilliseconds(46805);
                }
                else
                {
                    System.DateTime now = InstanceHolder733.Invoke();
                    sentTime = SingletonHolder886.Call(message);
                    // The current time is read again here, so the logged difference can differ
                    // slightly from the offset that picked the level.
                    offsetText = SingletonHolder0493.Invoke(SentinelHolder047.Invoke(now, SingletonHolder0424.Invoke(ref sentTime)));
                }
                logArgs[1] = offsetText;
                Log.Write(level, format, logArgs);
            }
        }

        private void OnTimer(object state)
        {
        }
    }
}
