/*
 * Describes the address the integration listens on and builds it as a URL string. The expandable
 * converter lets the grid edit Hostname, Port and BasePath in place. UseHTTPForRequests is hidden
 * from normal view.
 */
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;

namespace SinePlugin
{
  [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
  public class SineURL
  {
    [DisplayName("Hostname")]
    [Description("The Hostname that the Integration will listen on")]
    public string Hostname { get; set; } = "0.0.0.0";
    
    [DisplayName("Port")]
    [Description("The Port that the Integration will listen on")]
    public string Port { get; set; } = "80";
    
    [DisplayName("Base Path")]
    [Description("The Base Path that the Integration will listen on")]
    public string BasePath { get; set; } = "ProvisionApi";

    [DisplayName("Use HTTP for Requests")]
    [Description("Use HTTP For Requests (for testing only)")]
    [Visibility(Level = VisLevel.Hiding)]
    public bool UseHTTPForRequests { get; set; }
    
    public override string ToString()
    {
      string path = UseHTTPForRequests ? "http" : "https";
      return path + "://" + Hostname + ":" + Port + "/" + BasePath.TrimEnd('/') + "/";
    }
  }
}
