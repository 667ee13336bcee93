using System.Windows.Forms;
using App.Schematics;
using DevExpress.Portable.Input;
using DevExpress.Services;
using DevExpress.XtraRichEdit;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Enter in the code editor (EditorKeyboardHandler) starts the new line with the old line's
    /// leading whitespace, and nothing more.
    /// </summary>
    public class EditorKeyboardHandlerTests
    {
        static string PressEnterAt(string text, int caret)
        {
            using (var box = new RichEditControl())
            {
                box.Text = text;
                var handler = new EditorKeyboardHandler(box.GetService<IKeyboardHandlerService>(), box);
                box.Select(caret, 0);
                handler.OnKeyDown(new PortableKeyEventArgs(Keys.Enter));
                return box.Text;
            }
        }

        [Fact]
        public void EnterOnAnEmptyLineAddsOneLine()
        {
            Assert.Equal("a\n\n\nb", PressEnterAt("a\n\nb", 2));
        }

        [Fact]
        public void EnterAfterAnIndentedLineKeepsItsIndent()
        {
            Assert.Equal("    x\n    \ny", PressEnterAt("    x\ny", 5));
        }
    }
}
