using IXLAVO.Integriti.VectorGraphics;
using Newtonsoft.Json;
using System.Collections.Generic;
using IdeElement = IXLAVO.Integriti.Design.Elements.Element;

namespace DesignTools
{
    /// <summary>
    /// A layer can contain extra information on how to handle updating markers on the layer
    /// </summary>
    public class LayerUpdateFormat : LayerFormat
    {
        /// <summary>
        /// A list of markers to be added to a layer
        /// </summary>
        [JsonIgnore]
        public List<IdeElement> ToAddElements { get; set; }

        /// <summary>
        /// A list of markers to be removed from a layer
        /// </summary>
        [JsonIgnore]
        public List<IdeElement> ToRemoveElements { get; set; }

        /// <summary>
        /// Determines if there are any added or removed elemnet updates 
        /// </summary>
        public override bool ElementListUpdatesAvailable()
        {
            // True when either list is present even if it is empty, since only null counts as no
            // update; otherwise the base class decides.
            return ToAddElements != null || ToRemoveElements != null || base.ElementListUpdatesAvailable();
        }
    }
}
