/*
 * Wraps the spinning-spoke animation control so it can sit in a tool strip, and marks it as
 * available to the designer for every kind of tool strip.
 */
namespace App.Schematics
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class LoadingCircleHost : ToolStripControlHost
    {
        public LoadingCircleHost()
            : base(new EnrollingAnimation())
        {
        }

        /// <summary>
        /// Exposes the hosted control for designer editing; the cast yields the EnrollingAnimation
        /// passed to the base constructor.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EnrollingAnimation LoadingCircleControl => this.Control as EnrollingAnimation;

        /// <summary>
        /// Uses the hosted control's sizing, whose width comes from outer radius plus spoke
        /// thickness while the height stays as constrained.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            return this.LoadingCircleControl.GetPreferredSize(constrainingSize);
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
        }
    }
}
