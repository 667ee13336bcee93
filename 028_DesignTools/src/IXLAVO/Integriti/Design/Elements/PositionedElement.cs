using System.Drawing;

namespace IXLAVO.Integriti.Design.Elements
{
    public abstract class PositionedElement : Element
    {

        protected PositionedElement()
        {
        }

        /// <summary>
        /// The top-left point that Translate and Scale move; it is set from the mouse-down point
        /// when the element is added.
        /// </summary>
        public PointF Location { get; set; }


        /// <summary>
        /// This function fixes the default settings of the element.,
        /// overwrite in child classes 
        /// </summary>
        /// <param name="location">The Point in which the mouse
        /// went down</param>
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);
            this.Location = location;
        }
    }


}
