namespace Emulator
{
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the emulator's name and version (MainForm's info button).
    /// </summary>
    public sealed class AboutForm : DevExpress.XtraEditors.XtraForm
    {
        public AboutForm()
        {
            var name = Assembly.GetExecutingAssembly().GetName();
            Text = name.Name;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = name.Name + " " + name.Version });
        }
    }
}
