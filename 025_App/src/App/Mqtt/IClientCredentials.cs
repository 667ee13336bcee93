/*
 * Holds one settable client agent secret string.
 */
namespace App.Mqtt
{

    public interface IClientCredentials
    {
        string ClientAgentSecret { get; set; }
    }
}
