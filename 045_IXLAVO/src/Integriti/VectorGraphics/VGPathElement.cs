/*
 * Path element kind, grouped under shapes, that only sets its ElementType name.
 */
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class VGPathElement : VGShapeElement
    {
        public VGPathElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGPathElement";
        }
    }
}
