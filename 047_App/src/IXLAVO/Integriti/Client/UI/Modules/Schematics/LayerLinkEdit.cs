using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics
{
    /// <summary>
    /// A layer format that also carries the map layer a layer is linked to.
    /// </summary>
    public class LayerLinkEdit : LayerFormat
    {
        public LayerItemReference AssociatedLayerItem { get; set; }

        public class LayerItemReference
        {
            public LayerItemReference(TypedIdentifier associatedLayerTypedId)
            {
                AssociatedLayerTypedId = associatedLayerTypedId;
            }

            public TypedIdentifier AssociatedLayerTypedId { get; }
        }
    }
}
