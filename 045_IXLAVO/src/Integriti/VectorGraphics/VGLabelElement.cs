/*
 * Label element kind that only sets its ElementType name.
 */
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class VGLabelElement : VGElement
    {
        public VGLabelElement(Guid id) : base(id)
        {
            m_elementFormat.ElementType = "VGLabelElement";
        }
    }
}
