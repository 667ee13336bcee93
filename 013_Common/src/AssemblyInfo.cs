using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IXLAVO.Integration.Modbus")]
