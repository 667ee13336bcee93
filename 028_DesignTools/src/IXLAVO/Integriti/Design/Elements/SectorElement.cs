using System.Drawing;
using DesignTools;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Design.Elements
{
    public class SectorElement : BoundedElement
    {
        public double Radius { get; set; } = 1;

        /// <summary>
        /// The constructor sets Radius to 0, overriding its initialiser of 1.
        /// </summary>
        public SectorElement() : base()
        {
            StartAngle = 0;
            EndAngle = 0;
            Radius = 0;
        }


        #region Override

        public override ElementTypes ElementType
        {
            get { return ElementTypes.SectorElement; }
        }


        /// <summary>
        /// Sectors are drawn by the vector view (SchematicDocument sends them as VGFovSectorElement),
        /// so nothing is drawn onto the bitmap surface.
        /// </summary>
        protected override void RenderImpl(SurfaceRenderer args, Rectangle roi, Rectangle scaledRoi)
        {
        }

        #endregion

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }

        /// <summary>
        /// Angles are in the same unit as 360; a span of 360 or more draws as a full circle.
        /// </summary>
        public bool IsCircle()
        {
            return (EndAngle - StartAngle) >= 360;

        }
    }
}
