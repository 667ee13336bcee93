/*
 * Mirrors a Windows Forms control into the element by drawing the control into a bitmap and
 * assigning it to the inherited Bitmap property. Assigning ControlToRender moves the Invalidated
 * subscription to the new control, sizes that control to the element and renders once. Later
 * control invalidations are debounced before re-rendering, and changes to the element's width or
 * height resize and refresh the control. Format updates replace the control instead of the image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.Util;
using DesignTools;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// An element based on icons that uses the rendered displayed of a control to display the appearance of the element.
    /// </summary>
    public class ControlRenderElement : IconElement
    {

        private Control m_controlToRender;
        private object m_renderUpdateLock = new object();

        // Need a throttle here because the diagnostics panel runs the control at speed and we get
        // bad feedback loops with render invalidations
        private ThrottledAction m_throttleRefresh = new ThrottledAction(TimeSpan.FromMilliseconds(100));

        public ControlRenderElement()
            : base()
        {
        }

        protected override string GetElementTypeDescription()
        {
            return "Control";
        }

        /// <summary>
        /// Gets/sets the control that will be rendered
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public Control ControlToRender
        {
            get
            {
                return m_controlToRender;
            }
            set
            {
                // Assigning the same control does nothing. Assigning null unsubscribes from the
                // old control and leaves the current bitmap in place.
                if (m_controlToRender != value)
                {
                    OnControlToRenderChanging();
                    m_controlToRender = value;
                    OnControlToRenderChanged();
                }
            }
        }

        private void OnControlToRenderChanging()
        {
            if (m_controlToRender != null)
            {
                m_controlToRender.Invalidated -= new InvalidateEventHandler(m_controlToRender_Invalidated);
            }
        }

        private void OnControlToRenderChanged()
        {
            if (m_controlToRender == null)
                return;

            m_controlToRender.Invalidated += new InvalidateEventHandler(m_controlToRender_Invalidated);
            m_controlToRender.Width = (int)(this.Width);
            m_controlToRender.Height = (int)(this.Height);
            UpdateControlRender();
        }

        void m_controlToRender_Invalidated(object sender, InvalidateEventArgs e)
        {
            m_throttleRefresh.Debounce(() => UpdateControlRender(), true);
        }

        private void UpdateControlRender()
        {
            // A fresh bitmap of the element's truncated size is drawn on the control's thread
            // through Invoke, then handed to the Bitmap setter, which disposes the previous one
            // unless it is the edit snapshot. Width and height must be at least 1 for the Bitmap
            // constructor.
            Bitmap tmpBitmap = new Bitmap((int)this.Width, (int)this.Height);

            ControlToRender.Invoke(
                (MethodInvoker)delegate { ControlToRender.DrawToBitmap(tmpBitmap, new Rectangle(new Point(0, 0), this.Size)); });
            this.Bitmap = tmpBitmap;

            this.Invalidate(this.Bounds);
        }

        protected override void OnWidthChanged()
        {
            base.OnWidthChanged();

            if (ControlToRender != null)
            {
                ControlToRender.Width = (int)(this.Width);
                // Refresh repaints the control, which raises Invalidated and so schedules a
                // throttled re-render at the new size.
                ControlToRender.Refresh();
            }
        }

        protected override void OnHeightChanged()
        {
            base.OnHeightChanged();

            if (ControlToRender != null)
            {
                ControlToRender.Height = (int)(this.Height);
                ControlToRender.Refresh();
            }
        }

        protected override void ProcessElementFormatUpdate(ElementFormatEventArgs2 e)
        {
            // This replaces the base handling entirely, so image format updates are ignored and
            // only ControlRenderArgs change this element.
            var control = (object)e as ControlRenderArgs;
            if (control == null)
                return;

            ControlToRender = control.ControlToRender;
        }

        protected override void Dispose(bool disposing)
        {
            // The control subscription is dropped only on explicit disposal. The throttle is
            // disposed in every case, before the base releases the bitmap and surface.
            if (disposing) OnControlToRenderChanging();
            m_throttleRefresh.Dispose();
            base.Dispose(disposing);
        }
    }
}
