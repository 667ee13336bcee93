/*
 * History command rotating a fixed list of elements by a stored angle. Ungroup adds the angle to
 * each element's RotateAngle and Restore subtracts it; both send the new value to the document
 * through UpdateElementProperties and then select the elements. Group changes RotateAngle on the
 * elements without telling the document.
 */
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using System.Collections.Generic;

namespace DesignTools
{
    public partial class RotateElementsCommand2 : IGroupingCommand
    {
        private SchematicDocument _Doc;
        private double _Angle;
        private List<Element> _Elements;

        public RotateElementsCommand2(SchematicDocument doc, List<Element> elements, double angle)
        {
            _Doc = doc;
            _Angle = angle;
            _Elements = elements;
        }

        public void Ungroup(VectorDocumentViewBase schemeControl)
        {
            if (_Doc == null) return;

            foreach (Element item in _Elements)
            {
                ElementFormat format = new ElementFormat();
                // The angle is truncated to int each time, e.g. 45.7 adds 45, so a matching
                // Restore subtracts the same 45.
                item.RotateAngle += (int)_Angle;
                format.RotateAngle = item.RotateAngle;
                _Doc.UpdateElementProperties(item, format);
            }

            _Doc.SelectElements(_Elements);
        }

        public void Restore(VectorDocumentViewBase schemeControl)
        {
            if (_Doc == null) return;

            foreach (Element item in _Elements)
            {
                ElementFormat format = new ElementFormat();
                item.RotateAngle -= (int)_Angle;
                format.RotateAngle = item.RotateAngle;
                _Doc.UpdateElementProperties(item, format);
            }

            _Doc.SelectElements(_Elements);
        }

        public void Group(VectorDocumentViewBase schemeControl)
        {
            foreach (Element item in _Elements)
            {
                item.RotateAngle += (int)_Angle;
            }
        }
    }
}
