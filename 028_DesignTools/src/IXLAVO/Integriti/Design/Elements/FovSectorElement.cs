/*
 * Sector element that also carries field-of-view data: a fov type that starts as Fixed, a link to
 * a parent element, and a preset id.
 */
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Design.Elements
{
    public class FovSectorElement : SectorElement, IFovElement
    {
        public FovTypes FovType { get; set; } = FovTypes.Fixed;

        public FovSectorElement() : base()
        {
        }


        #region Override

        public override ElementTypes ElementType
        {
            get { return ElementTypes.FovSectorElement; }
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
