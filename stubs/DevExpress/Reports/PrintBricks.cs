// Stand-in for the DevExpress library (XtraPrinting bricks): the printed form of an editor's cell is a text
// brick holding the editor's display text of the cell value.
namespace DevExpress.XtraPrinting
{
    /// <summary>One printed element of a document.</summary>
    public class VisualBrick
    {
        public string Url { get; set; } = "";
    }
    public class TextBrick : VisualBrick
    {
        public string Text { get; set; } = "";
    }
    /// <summary>The cell that is being printed.</summary>
    public class PrintCellHelperInfo
    {
        public PrintCellHelperInfo(object editValue) { EditValue = editValue; }
        public object EditValue { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraPrinting;

    public partial class RepositoryItem
    {
        /// <summary>The brick a printed cell of this editor shows.</summary>
        public virtual VisualBrick GetBrick(PrintCellHelperInfo info) => CreateTextBrick(info);
        protected TextBrick CreateTextBrick(PrintCellHelperInfo info) => new TextBrick { Text = GetDisplayText(info.EditValue) };
    }
}

namespace DevExpress.Utils.Design
{
    /// <summary>Shows a bar code setting's sub-properties expanded in a property grid.</summary>
    public class LocalizableExpandableObjectTypeConverter : System.ComponentModel.ExpandableObjectConverter { }
}
