using System;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;

namespace App
{
    public sealed partial class MainForm : Form
    {
        private sealed partial class KeywordHighlighter
        {
            /// <summary>
            /// Marks the pending text (the packet at the other end of a multi-row selection) where
            /// it occurs in the document. Nothing is marked while no text is pending.
            /// </summary>
            private void HighlightDocument(Document document)
            {
                if (this.pendingText.Length == 0)
                    return;
                int start = document.Text.IndexOf(this.pendingText, StringComparison.CurrentCultureIgnoreCase);
                if (start >= 0)
                    ResetCharacterStyle(document, start, this.pendingText.Length);
            }
        }
    }
}
