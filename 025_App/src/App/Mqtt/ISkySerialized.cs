/*
 * Requires a writable serial string on implementing types.
 */
namespace App.Mqtt
{
    public interface ISkySerialized
    {
        string SkySerial { get; set; }
    }
}
