namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Util;
    using Microsoft.Win32;

    /// <summary>
    /// A Concurrent manager for controlling access to DB data in order to enable multiple concurrent imports
    /// </summary>
    public sealed class ImportDispatcher : IDisposable
    {
        /// <summary>
        /// Raised when one of the sub-controllers completes an import
        /// </summary>
        public event EventHandler<ImportResult> ImportCompleted;

        protected DatabaseManager connection;

        protected static int workerCount;

        protected Dictionary<int, ImportCoordinator> workers = new Dictionary<int, ImportCoordinator>();

        public ImportDispatcher( DatabaseManager connection )
        {
            this.connection = connection;
            // The count is static and used by GetSlot, so a second dispatcher would overwrite it
            // for every instance.
            workerCount = this.GetWorkerCountLimit();
        }

        /// <summary>
        /// Starts the controller by creating its sub-controllers
        /// </summary>
        public void Start() => this.CreateWorkers();

        /// <summary>
        /// Creates the concurrent sub-controllers
        /// </summary>
        protected void CreateWorkers()
        {
            // Worker keys run from 0 to workerCount - 1, matching the range GetSlot returns.
            for ( int i = 0; i < workerCount; i++ )
            {
                ImportCoordinator subController = new ImportCoordinator( this.connection );

                subController.ImportCompleted += new EventHandler<ImportResult>( this.OnWorkerCompleted );

                this.workers.Add( i, subController );
            }
        }

        /// <summary>
        /// Calculates the number of sub-controllers to create, defaults to 50% cpu core count or 8, whichever is lower, unless
        /// maximum concurrency is allowed in the registry
        /// </summary>
        private int GetWorkerCountLimit()
        {
            // Half the processor count, rounded down; for example 20 processors gives 10 workers,
            // which is capped to 8 unless the registry setting is 1.
            int numberOfConcurrentSubControllers =
                (int)Math.Floor( Environment.ProcessorCount * 0.5 ); // Don't max out potential processors until the client changes the "AllowMaximumIntegrationDbConcurrency" value

            // The value defaults to 0 when it is absent, so the cap of 8 applies unless the
            // setting is exactly 1.
            bool highConcurrencyConfigured = (int)RegistryPaths.GetValue( Registry.LocalMachine, RegistryPaths.ServerKey,
                RegistryValues.ALLOW_MAXIMUM_INTEGRATIONS_DB_CONCURRENCY, 0 ) == 1;

            if ( !highConcurrencyConfigured && numberOfConcurrentSubControllers > 8 )
            {
                return 8;
            }

            // A single processor floors to 0, so at least one worker is always created.
            return numberOfConcurrentSubControllers < 1 ? 1 : numberOfConcurrentSubControllers;
        }

        /// <summary>
        /// Queues the entities of an import on the sub-controller serving the sending device
        /// </summary>
        public Guid ImportEntities( IntegrationEntityImport entityImport )
        {
            // A device always maps to the same worker, so its imports are handled by one worker in
            // order.
            int controllerIndex = GetSlot( entityImport.CallingDevice.ID );

            // The lookup fails if Start has not been called, because the workers map is still
            // empty.
            if ( !this.workers.TryGetValue( controllerIndex, out ImportCoordinator subController ) )
            {
                throw new Exception( $"Attempt to import data using unsupported sub-controller, index='{controllerIndex}'" );
            }

            if ( subController.IsClosing )
            {
                throw new Exception( "Attempt to import data on a closing controller" );
            }

            // A device's rule is queued only on its first import; later imports with a different
            // EntityType keep the first rule.
            if ( !subController.DeviceRules.TryGetValue( entityImport.CallingDevice.ID, out IntegrationMappingImportSettings _ ) )
            {
                subController.QueueDeviceUpdate( entityImport.ImportSettings, entityImport.CallingDevice );
            }

            Guid newGuid = Guid.NewGuid();

            List<IntegrationEntityPropertyMappings> entities = entityImport.ToImport;

            subController.ImportEntities( entities, newGuid, entityImport );

            return newGuid;
        }

        /// <summary>
        /// Maps a device id to the index of the sub-controller serving it
        /// </summary>
        protected static int GetSlot( Guid id ) => Math.Abs( id.GetHashCode() ) % workerCount;

        private void OnWorkerCompleted( object sender, ImportResult e ) => this.ImportCompleted?.Invoke( this, e );

        /// <summary>
        /// Removes the pending imports of a device from its sub-controller
        /// Called when a device disconnects
        /// </summary>
        public void CloseImporter( DeviceInfo callingDevice )
        {
            int controllerIndex = GetSlot( callingDevice.ID );

            if ( !this.workers.TryGetValue( controllerIndex, out ImportCoordinator subController ) )
            {
                // Closing before Start, or for an unmapped slot, does nothing.
                return;
            }

            subController.RemoveDeviceImports( callingDevice );
        }

        /// <inheritdoc />
        public void Dispose()
        {
            foreach ( KeyValuePair<int, ImportCoordinator> worker in this.workers )
            {
                worker.Value.Dispose();
                worker.Value.ImportCompleted -= new EventHandler<ImportResult>( this.OnWorkerCompleted );
            }
        }
    }
}
