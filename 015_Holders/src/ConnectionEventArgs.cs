/*
 * Event arguments that carry a ControllerConnection3, exposed through a publicly read-only
 * Connection property.
 */
using System;
namespace Holders {
    public sealed partial class ConnectionEventArgs : EventArgs {
    private ControllerConnection3 connection;
        public ConnectionEventArgs ( ControllerConnection3 connection ) {
       // The connection is not assigned here; it is passed with this instance to
       // InternalSingletonHolder089.
       InternalSingletonHolder089.c6d42727a81d8ac7743b18d76d716f596( this, connection );
    }
        public ControllerConnection3 Connection {
            get { return connection; }
            private set { connection = value; }
        }
}
}
