namespace Singletons
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using IXLAVO.Integriti.Common.ImportExport;
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Logging;
    using IXLAVO.ORM;

    /// <summary>
    /// One worker of the ImportDispatcher: runs the imports queued for the devices mapped to it in
    /// order, on its own thread, writing each entity through an ImportRecordProcessor, and reports
    /// each finished import with the Integriti ids of the third-party entities.
    /// </summary>
    public sealed class ImportCoordinator : IDisposable
    {
        public event EventHandler<ImportResult> ImportCompleted;

        private readonly DatabaseManager connection;
        private readonly List<PendingImport> pending = new List<PendingImport>();
        private readonly Thread worker;

        /// <summary>The import settings of each device served, by device id.</summary>
        public ConcurrentDictionary<Guid, IntegrationMappingImportSettings> DeviceRules { get; } = new ConcurrentDictionary<Guid, IntegrationMappingImportSettings>();

        public bool IsClosing { get; private set; }

        public ImportCoordinator( DatabaseManager connection )
        {
            this.connection = connection;
            this.worker = new Thread( this.Run ) { IsBackground = true, Name = nameof( ImportCoordinator ) };
            this.worker.Start();
        }

        public void QueueDeviceUpdate( IntegrationMappingImportSettings rule, DeviceInfo device ) => this.DeviceRules[device.ID] = rule;

        public void ImportEntities( List<IntegrationEntityPropertyMappings> entities, Guid importId, IntegrationEntityImport entityImport )
        {
            lock ( this.pending )
            {
                this.pending.Add( new PendingImport { Device = entityImport.CallingDevice, ImportId = importId, Entities = entities ?? new List<IntegrationEntityPropertyMappings>() } );
                Monitor.Pulse( this.pending );
            }
        }

        public void RemoveDeviceImports( DeviceInfo device )
        {
            lock ( this.pending )
            {
                this.pending.RemoveAll( p => p.Device.ID == device.ID );
            }
            this.DeviceRules.TryRemove( device.ID, out _ );
        }

        private void Run()
        {
            while ( true )
            {
                PendingImport next;
                lock ( this.pending )
                {
                    while ( this.pending.Count == 0 && !this.IsClosing )
                    {
                        Monitor.Wait( this.pending );
                    }
                    if ( this.IsClosing )
                    {
                        return;
                    }
                    next = this.pending[0];
                    this.pending.RemoveAt( 0 );
                }

                try
                {
                    ImportResult result = this.Import( next );
                    this.ImportCompleted?.Invoke( this, result );
                }
                catch ( Exception ex )
                {
                    Log.WriteException( LogLevel.Error, ex, "Import {0} from device {1} failed", next.ImportId, next.Device.Name );
                }
            }
        }

        private ImportResult Import( PendingImport import )
        {
            var result = new ImportResult
            {
                DeviceID = import.Device.ID,
                CompletedImports = new List<Guid> { import.ImportId },
                SavedEntityIDMap = new Dictionary<string, long>(),
                IncompleteImportIDs = new List<string>()
            };

            if ( !this.DeviceRules.TryGetValue( import.Device.ID, out IntegrationMappingImportSettings rule ) || rule == null )
            {
                result.IncompleteImportIDs.AddRange( import.Entities.Where( e => e != null ).Select( e => e.ThirdPartyID ) );
                return result;
            }

            IntegritiMappingSettings settings = IntegrationEntityImportHelper.ConvertToIntegritiMappingSettings( rule );
            settings.TypeName = rule.TypeName;
            settings.NavigationGroupSerialized = rule.NavigationGroupSerialized;

            var processor = new ImportRecordProcessor( this.connection, this.connection, settings );
            List<IntegritiEntityPropertyMapping> rows = IntegrationEntityImportHelper.ConvertToIntegritiImportMappings( import.Entities );

            using ( ISession session = this.connection.GetSession() )
            {
                processor.Import( session );
                foreach ( IntegritiEntityPropertyMapping row in rows.Where( r => r != null ) )
                {
                    try
                    {
                        processor.TryImportRowWithValue( ToColumn( row ), session, out object id );
                        if ( id != null )
                        {
                            result.SavedEntityIDMap[row.ThirdPartyID] = Convert.ToInt64( id );
                            continue;
                        }
                    }
                    catch ( Exception ex )
                    {
                        Log.WriteException( LogLevel.Warning, ex, "Import of entity {0} from device {1} failed", row.ThirdPartyID, import.Device.Name );
                    }
                    result.IncompleteImportIDs.Add( row.ThirdPartyID );
                }
            }

            return result;
        }

        /// <summary>An entity's mapped values as the record the ImportRecordProcessor imports.</summary>
        private static ImportColumn ToColumn( IntegritiPropertyMappingEntry entry )
        {
            var column = new ImportColumn { TableName = entry.TypeName };
            foreach ( IntegritiColumnValueMapping mapping in entry.Mappings.Where( m => m != null ) )
            {
                column.Nodes.Add( new MappingNode( mapping.mapping, mapping.Values, mapping.NestedMappings == null ? null : ToColumn( mapping.NestedMappings ) ) );
            }
            return column;
        }

        public void Dispose()
        {
            lock ( this.pending )
            {
                this.IsClosing = true;
                this.pending.Clear();
                Monitor.PulseAll( this.pending );
            }
        }

        private sealed class PendingImport
        {
            public DeviceInfo Device;
            public Guid ImportId;
            public List<IntegrationEntityPropertyMappings> Entities;
        }
    }
}
