using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// Class to contain mapping information for various resources.
    /// </summary>
    public class ResourceVersionInfo
    {
        /// <summary>
        /// Gets or sets the JavaScript resource version for this server.
        /// </summary>
        public Version JavaScriptResourceVersion { get; set; }

        /// <summary>
        /// Gets or sets the CSS resource version for this server.
        /// </summary>
        public Version CssResourceVersion { get; set; }
    }
}
