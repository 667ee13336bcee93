using System.Runtime.CompilerServices;

// The relay client (049) reads its embedded resource through this assembly's ResourceStreamDecoder.
[assembly: InternalsVisibleTo("IXLAVO.Skytunnel.Client")]
