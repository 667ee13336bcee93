/*
 * Places a hidden, full-size message label over a parent control, to be shown or hidden later with
 * a message.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Integration.Common
{
    public class VideoErrorControl
    {
        private Label label;

        public VideoErrorControl()
        {
            this.label = new Label();
        }


        public void Initialise(Control parent)
        {

            // The setup runs through parent.Invoke so the label joins the parent on its UI thread;
            // Invoke waits until the setup finishes and needs the parent's handle to exist.
            var vd = parent.Invoke(new MethodInvoker(
                () =>
                {
                    label.Dock = DockStyle.Fill;
                    label.TextAlign = ContentAlignment.MiddleCenter;
                    label.Text = "Video Error";
                    label.Font = new Font("Verdana", 24.0f);
                    label.Visible = false;
                    parent.Controls.Add(label);
                    label.BringToFront();
                }));
        }
        /// <summary>
        /// Show and Hide touch the label directly, so they must be called on the parent's UI thread
        /// after Initialise.
        /// </summary>
        public void Show(string message)
        {
            label.Text = message;
            label.Visible = true;
        }
        public void Hide()
        {
            label.Visible = false;
        }

    }
}
