/*
 * Shape element kinds: an abstract base that adds nothing to VGElement, and two concrete shapes
 * that only set their ElementType name.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public abstract class VGShapeElement : VGElement
    {
        /// <summary>
        /// Passes the id straight to VGElement and adds no state, so shapes can be handled as one
        /// group.
        /// </summary>
        public VGShapeElement(Guid id) : base(id) { }
    }

    public class VGRectangleElement : VGShapeElement
    {
        public VGRectangleElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGRectangleElement";
        }
    }

    public class VGEllipseElement : VGShapeElement
    {
        public VGEllipseElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGEllipseElement";
        }
    }
}
