/*
 * Wraps one IntercomConnectionDetails, created fresh so Details starts non-null.
 */
using IXLAVO.Integration.Util;

namespace Axis2NPlugin
{
    public class Axis2NIntercomData
    {
        public IntercomConnectionDetails Details { get; set; }= new IntercomConnectionDetails();
    }
}
