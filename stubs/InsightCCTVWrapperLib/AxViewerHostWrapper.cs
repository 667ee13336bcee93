// Stand-in for the ActiveX host of the Insight CCTV viewer (AxInsightCCTVWrapperLib.AxViewerHostWrapper):
// a plain black control in place of the ActiveX window, raising no frame events. Only the members that
// Security calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using InsightCCTVWrapperLib;

namespace AxInsightCCTVWrapperLib
{
    public class _IViewerHostWrapperEvents_NotifyReceivedFrameEvent
    {
        public DateTime frameTime;
        public _IViewerHostWrapperEvents_NotifyReceivedFrameEvent(DateTime frameTime) { this.frameTime = frameTime; }
    }

    public delegate void _IViewerHostWrapperEvents_NotifyReceivedFrameEventHandler(object sender, _IViewerHostWrapperEvents_NotifyReceivedFrameEvent e);

    public class AxViewerHostWrapper : Control, ISupportInitialize
    {
        private readonly Host _host = new Host();

        public AxViewerHostWrapper()
        {
            BackColor = Color.Black;
        }

        [Browsable(false)]
        public AxHost.State OcxState { get; set; }

        public event EventHandler NotifyPlaybackModeChange;
        public event _IViewerHostWrapperEvents_NotifyReceivedFrameEventHandler NotifyReceivedFrame;
        public new event EventHandler OnClick;
        public new event EventHandler OnDoubleClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public ViewerHostWrapper fetchThisObject() => _host;

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            OnClick?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            OnDoubleClick?.Invoke(this, EventArgs.Empty);
        }

        private sealed class Host : ViewerHostWrapper
        {
        }
    }
}
