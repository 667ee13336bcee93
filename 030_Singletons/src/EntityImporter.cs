namespace Singletons
{
    using IXLAVO.Integriti.Integration.IntegritiInterface;
    using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
    using IXLAVO.Util;
    using System;

    /// <summary>
    /// Type used to import related entities to the Integriti DB
    /// </summary>
    public sealed class EntityImporter : IEntityImporter
    {
        /// <inheritdoc />
        public event EventHandler<ImportResult> ImportCompleted;

        /// <summary>
        /// Every EntityImporter shares this one dispatcher, so imports from all instances go
        /// through the same fixed set of workers.
        /// </summary>
        private static ImportDispatcher ImportController => Singleton<ImportDispatcher>.Instance;

        /// <summary>
        /// Public constructor for the type, performs Event registration
        /// </summary>
        public EntityImporter() =>
            ImportController.ImportCompleted += this.OnImportCompleted;

        /// <summary>
        /// Forwards the dispatcher's event, so the sender is the dispatcher rather than this
        /// importer.
        /// </summary>
        private void OnImportCompleted( object sender, ImportResult e ) => this.ImportCompleted?.Invoke( sender, e );

        /// <inheritdoc />
        public void CloseImporter( DeviceInfo callingDevice )
        {
            ImportController.CloseImporter( callingDevice );
            // Unsubscribing here means no further ImportCompleted events reach this importer after
            // it is closed.
            ImportController.ImportCompleted -= this.OnImportCompleted;
        }

        /// <inheritdoc />
        public Guid ImportEntities( IntegrationEntityImport entityImport ) => ImportController.ImportEntities( entityImport );
    }
}
