/*
 * Declares two dump directions with fixed numeric values: Rx 0, Tx 1.
 */
namespace ProtocolDumpViewer
{
    //自定义枚举
    public enum DumpDirection
    {
        Rx = 0,

        Tx = 1
    }
}
