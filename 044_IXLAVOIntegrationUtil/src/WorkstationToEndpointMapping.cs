/*
 * Pairs a workstation host name with an endpoint id for editing under the Mapping category. Two
 * mappings are equal when both strings match exactly, and the hash is built from both strings, so
 * mappings can act as set or dictionary keys.
 */
using IXLAVO.Util.Translation;

namespace IXLAVO.Integration.Util
{
    public class WorkstationToEndpointMapping
    {
        public WorkstationToEndpointMapping() { }

        [IRCategory("Mapping")]
        [IRDisplayName("Workstation Host Name")]
        [IRDescription("Select the host name of the workstation to associate with the selected endpoint id. This is the value that should be entered for the 'Workstation Host Name' property of any Workstation related commands.")]
        public string Workstation { get; set; }

        [IRCategory("Mapping")]
        [IRDescription("Select the Id of the Endpoint Point to associate with the selected Workstation Host Name. When the selected Workstation Host Name is selected in a Workstation related command, this is the Endpoint that the command should be performed upon.")]
        [IRDisplayName("Endpoint Id")]
        public string EndpointId { get; set; }

        public override string ToString()
        {
            return string.Format("Workstation '{0}' will be used for single camera commands on endpoint '{1}'", this.Workstation, this.EndpointId);
        }

        public override bool Equals(object obj)
        {
            WorkstationToEndpointMapping item = obj as WorkstationToEndpointMapping;
            // Null, or an object of any unrelated type, compares unequal.
            if (item == null)
            {
                return false;
            }
            return this.EndpointId == item.EndpointId && this.Workstation == item.Workstation;

        }
        public override int GetHashCode()
        {
            // The ?? applies last. If either string is null, the nullable sum is null and the hash
            // is 0; for example, a null Workstation gives 0 whatever the EndpointId.
            return this.Workstation?.GetHashCode() + this.EndpointId?.GetHashCode() ?? 0;
        }
    }
}
