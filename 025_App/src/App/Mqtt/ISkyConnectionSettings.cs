/*
 * Declares a writable service path and security token pair.
 */
namespace App.Mqtt
{
    public interface ISkyConnectionSettings
    {
        string SkyConnectionServicePath { get; set; }

        string SkyConnectionSecurityToken { get; set; }
    }
}
