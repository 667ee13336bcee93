/*
 * Free-form shape element that also carries field-of-view data: a fov type that starts as Fixed, a
 * parent element link, and a preset id. It reports its own element type and the description "Fov
 * Free Form".
 */
using IXLAVO.Integriti.Design.PDNStructures;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Design.Elements.Shapes
{
    public class FovFreeFormShapeElement : FreeFormShapeElement, IFovElement
    {
        public FovTypes FovType { get; set; } = FovTypes.Fixed;

        public FovFreeFormShapeElement() : base()
        {
        }

        #region Override

        public override ElementTypes ElementType
        {
            get { return ElementTypes.FovFreeFormShapeElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Fov Free Form";
        }

        #endregion

        /// <summary>
        /// Not written to or read from XML, so after deserialization this stays null until code
        /// sets it.
        /// </summary>
        [XmlIgnore]
        public Element ParentElement { get; set; }

        public string PresetId { get; set; }
    }
}
