/*
 * Links a schematic layer entry to a SchematicMapLayer database object through a serializable
 * typed identifier, and resolves and caches that object on demand. Lookups go through the owning
 * SchematicMapDocument when there is one, and otherwise straight to a data services query.
 */
namespace IXLAVO.Integriti.Client.UI.Modules.Schematics
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Design.Utilities;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using System;
    using System.Xml.Serialization;

    public class SchematicLayerInfo : LayerInfo
    {
        private SchematicMapLayer m_assocLayer;

        public SchematicLayerInfo()
        {
        }

        public SchematicLayerInfo(int id) : base(id)
        {
        }

        /// <summary>
        /// Null when the base document is missing or is not a SchematicMapDocument, and that null
        /// sends AssociatedLayer to a direct query.
        /// </summary>
        [XmlIgnore]
        public global::App.Schematics.SchematicMapDocument VGDocumentWorkspace
        {
            get
            {
                return (base.VGDocument as global::App.Schematics.SchematicMapDocument);
            }
        }

        [XmlIgnore]
        public SchematicMapLayer AssociatedLayer
        {
            get
            {
                if(this.AssociatedLayerTypedId == null)
                {
                    return null;
                }
                // Fetch again when nothing is cached, or when the cache no longer matches the
                // identifier's type or ID, for example after AssociatedLayerTypedId is reassigned.
                // A result that is not a SchematicMapLayer leaves the cache null.
                if(((this.m_assocLayer == null) || !this.AssociatedLayerTypedId.Type.IsInstanceOfType(this.m_assocLayer)) || !this.AssociatedLayerTypedId.ID.Equals(this.m_assocLayer.GetIdentity()))
                {
                    if(this.VGDocumentWorkspace != null)
                    {
                        this.m_assocLayer = this.VGDocumentWorkspace.GetDbObject(this.AssociatedLayerTypedId) as SchematicMapLayer;
                    }
                    else
                    {
                        this.m_assocLayer = global::ClientContext.ClientSession.DataServices.CreateQuery(this.AssociatedLayerTypedId.Type).Where(Filter.Equal("ID", this.AssociatedLayerTypedId.ID)).FirstResult() as SchematicMapLayer;
                    }
                }
                return this.m_assocLayer;
            }
            set
            {
                // Assigning the same non-null layer does nothing. Null always clears the
                // identifier, and a new layer records its runtime type and identity and copies its
                // Name.
                if((this.m_assocLayer != value) || (value == null))
                {
                    this.m_assocLayer = value;
                    if(this.m_assocLayer == null)
                    {
                        this.AssociatedLayerTypedId = null;
                    }
                    else
                    {
                        this.AssociatedLayerTypedId = new TypedIdentifier(this.m_assocLayer.GetType(), this.m_assocLayer.GetIdentity());
                        base.Name = this.m_assocLayer.Name;
                    }
                }
            }
        }

        public TypedIdentifier AssociatedLayerTypedId { get; set; }

        public override bool IsViewable
        {
            get
            {
                // True when no layer is linked; once an identifier is set, true only if the lookup
                // yields a SchematicMapLayer.
                return ((this.AssociatedLayerTypedId == null) || (this.AssociatedLayer != null));
            }
        }
    }
}
