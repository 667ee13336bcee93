/*
 * Wraps a Guid-identified element around an ElementFormat whose Id is the Guid's string form. The
 * group subclass marks its format's ElementType as "g". FovElementUpdateFormat values are passed
 * straight on to that format.
 */
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class VGGroupElement : VGElement
    {
        public VGGroupElement(Guid id) : base(id)
        {
            // This runs after the base constructor, so m_elementFormat already exists here.
            m_elementFormat.ElementType = "g";
        }
    }

    public class VGElement
    {
        public Guid Id;
        protected ElementFormat m_elementFormat;

        public VGElement(Guid id)
        {
            Id = id;
            m_elementFormat = new ElementFormat();
            m_elementFormat.Id = Id.ToString();
        }

        public ElementFormat ElementFormat
        {
            get { return m_elementFormat; }
            set { m_elementFormat = value; }
        }

        public void AddFovElementUpdateFormat(IXLAVO.Integriti.VectorGraphics.FovElementUpdateFormat format)
        {
            m_elementFormat.AddFovElementUpdateFormat(format);
        }
    }
} //end of namespace
