namespace Holders
{
    // The setter is private, so this stands inside the class its caller is in.
    public sealed partial class ConnectionEventArgs
    {
        private static class InternalSingletonHolder089 { internal static void c6d42727a81d8ac7743b18d76d716f596(ConnectionEventArgs o, ControllerConnection3 value) => o.Connection = value; }
    }
}
