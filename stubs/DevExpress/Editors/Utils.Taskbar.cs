// Stand-in for the DevExpress library (DevExpress.Utils.Taskbar): the taskbar button of a window
// (progress, overlay icon, flashing). Kept as state; there is no Windows taskbar here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Taskbar.Core;

namespace DevExpress.Utils.Taskbar.Core
{
    public enum TaskbarButtonProgressMode { NoProgress, Indeterminate, Normal, Error, Paused }
}

namespace DevExpress.Utils.Taskbar
{
    [Flags]
    public enum FlashFlags { Stop = 0, Caption = 1, Taskbar = 2, All = 3, Timer = 4, TimerNoForeground = 12, TaskbarAndCaption = 3 }

    public class TaskbarAssistant : Component
    {
        public TaskbarAssistant() { }
        public TaskbarAssistant(IContainer container) : this() { container?.Add(this); }
        public Control ParentControl { get; set; }
        public TaskbarButtonProgressMode ProgressMode { get; set; }
        public int ProgressCurrentValue { get; set; }
        public int ProgressMaximumValue { get; set; }
        public Image OverlayIcon { get; set; }
        public FlashFlags LastFlash { get; private set; }
        /// <summary>Draws attention to the window: it is activated if it is not.</summary>
        public void FlashWindow(FlashFlags flags, int count, int timeout)
        {
            LastFlash = flags;
            var form = ParentControl?.FindForm();
            if (form != null && flags != FlashFlags.Stop && Form.ActiveForm != form && form.IsHandleCreated && form.Visible) form.Activate();
        }
        public void Refresh() { }
    }
}
