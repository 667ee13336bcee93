using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using Newtonsoft.Json;

namespace DesignTools
{
    public class ElementUpdateFormat : FovElementUpdateFormat
    {
        /// <summary>
        /// Marked JsonIgnore, so the element itself never goes into the serialized update; only the
        /// identifier and update type given to the base are written.
        /// </summary>
        [JsonIgnore]
        public Element TargetElement;


        /// <summary>
        /// When converting the element to an update, the what the element needs to do with the update must be specified, add, update or remove.
        /// </summary>
        public ElementUpdateFormat(string elementUniqueIdentifier, FovElementUpdateType fovElementUpdateType) : base(elementUniqueIdentifier, fovElementUpdateType)
        {

        }
    }



}
