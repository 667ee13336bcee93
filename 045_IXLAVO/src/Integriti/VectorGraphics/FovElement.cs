/*
 * Two field-of-view element kinds that only write their type name into the inherited format's
 * ElementType after the base constructor runs.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class VGFovPathElement : VGElement
    {
        public VGFovPathElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGFovPathElement";
        }
    }

    public class VGFovSectorElement : VGElement
    {
        public VGFovSectorElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGFovSectorElement";
        }
    }
}
