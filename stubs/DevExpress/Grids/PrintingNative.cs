// Stand-in for the DevExpress library (XtraPrinting export-option dialogs): the settings of an export
// options object are edited in a property grid dialog.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Localization;

namespace DevExpress.XtraPrinting
{
    public enum ExportOptionKind { None }
    public enum RtfExportMode { SingleFile, SingleFilePageByPage }
    public enum DocxExportMode { SingleFile, SingleFilePageByPage }
    public enum HtmlExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public enum ImageExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public enum XlsExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }
    public enum XlsxExportMode { SingleFile, SingleFilePageByPage, DifferentFiles }

    public partial class ExportOptionsBase
    {
        /// <summary>Copies every writable property value of another options object of the same kind.</summary>
        public virtual void Assign(ExportOptionsBase source)
        {
            if (source == null) return;
            foreach (var p in GetType().GetProperties().Where(p => p.CanRead && p.CanWrite && p.DeclaringType.IsInstanceOfType(source)))
                p.SetValue(this, p.GetValue(source));
        }
    }
}

namespace DevExpress.XtraPrinting.Native
{
    public static class ExportOptionsHelper
    {
        public static T CloneOptions<T>(T options) where T : ExportOptionsBase
        {
            var copy = (T)Activator.CreateInstance(options.GetType());
            copy.Assign(options);
            return copy;
        }
    }
    public class AvailableExportModes
    {
        public AvailableExportModes(IEnumerable<RtfExportMode> rtf, IEnumerable<DocxExportMode> docx, IEnumerable<HtmlExportMode> html, IEnumerable<ImageExportMode> image, IEnumerable<XlsExportMode> xls, IEnumerable<XlsxExportMode> xlsx) { }
    }
    public static class DialogRunner { public static DialogResult ShowDialog(Form form) => form.ShowDialog(); }
}

namespace DevExpress.XtraPrinting.Native.Lines
{
    public class BaseLine { public BaseLine(object options, System.Reflection.PropertyInfo property) { Options = options; Property = property; } public object Options { get; } public System.Reflection.PropertyInfo Property { get; } }
    public class LineFactory { public BaseLine CreateLine(object options, System.Reflection.PropertyInfo property) => new BaseLine(options, property); }

    /// <summary>Edits the options behind the lines in a property grid, with OK and Cancel.</summary>
    public class LinesForm : Form
    {
        public LinesForm(BaseLine[] lines, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, string caption)
        {
            Text = caption;
            Size = new System.Drawing.Size(400, 320);
            StartPosition = FormStartPosition.CenterParent;
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = lines.FirstOrDefault()?.Options, ToolbarVisible = false, PropertySort = PropertySort.NoSort };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var bar = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bar.Controls.Add(ok); bar.Controls.Add(cancel);
            Controls.Add(grid); Controls.Add(bar);
            AcceptButton = ok; CancelButton = cancel;
        }
    }
}

namespace DevExpress.XtraPrinting.Native.ExportOptionsControllers
{
    public class ExportOptionsControllerBase
    {
        public static ExportOptionsControllerBase GetControllerByOptions(ExportOptionsBase options) => new ExportOptionsControllerBase();
        public PreviewStringId CaptionStringId => PreviewStringId.ExportOptionsCaption;
        /// <summary>One line per writable setting of the options.</summary>
        public IEnumerable<object> GetExportLines(ExportOptionsBase options, Lines.LineFactory factory, AvailableExportModes modes, List<ExportOptionKind> hidden)
            => options.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite).Select(p => (object)factory.CreateLine(options, p)).ToList();
    }
}
