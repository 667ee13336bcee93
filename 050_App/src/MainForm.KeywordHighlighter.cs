/*
 * Colors keyword matches in a RichEditControl's document. Execute takes the document text with one
 * table string removed and resets that many leading characters to plain black. It then calls
 * HighlightDocument and finds every case-insensitive occurrence of each keyword, coloring each one
 * by the keyword's position in the list. Until SetKeywords supplies a list, the keyword array is
 * empty and only the reset and HighlightDocument run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace App
{
    public sealed partial class MainForm : Form
    {
        #region Inner Classes
        private sealed partial class KeywordHighlighter : ISyntaxHighlightService
        {
            /// <summary>
            /// Array order decides each keyword's color in Execute.
            /// </summary>
            private string[] keywords = new string[0];
            private string pendingText = "";
            private RichEditControl editor;

            public KeywordHighlighter(RichEditControl editor)
            {
                this.editor = editor;
            }

            /// <summary>
            /// Gives the range blue-violet, bold, italic text with a blue underline color, inside a
            /// single BeginUpdateCharacters/EndUpdateCharacters pair.
            /// </summary>
            private void ResetCharacterStyle(Document document, int start, int length)
            {
                CharacterProperties properties = document.BeginUpdateCharacters(document.CreateRange(start, length));
                properties.UnderlineColor = new System.Nullable<Color>(Color.Blue);
                properties.ForeColor = new System.Nullable<Color>(Color.BlueViolet);
                properties.Bold = new System.Nullable<bool>(true);
                properties.Italic = new System.Nullable<bool>(true);
                document.EndUpdateCharacters(properties);
            }

            public void Execute()
            {
                Document document = this.editor.Document;
                // Match positions found below index this edited string and are passed straight to
                // CreateRange on the document.
                string text = document.Text.Replace(PackedStringTable.ReadPackedString(982), "");
                // The reset covers only the first text.Length characters, which is fewer than the
                // document holds whenever the removed string occurred.
                CharacterProperties properties = document.BeginUpdateCharacters(document.CreateRange(0, text.Length));
                properties.ForeColor = new System.Nullable<Color>(Color.Black);
                properties.UnderlineColor = new System.Nullable<Color>(Color.Black);
                properties.Bold = new System.Nullable<bool>(false);
                properties.Italic = new System.Nullable<bool>(false);
                document.EndUpdateCharacters(properties);
                // Called before the keyword loop, so the keyword colors set below are applied
                // after it.
                this.HighlightDocument(document);
                for (int k = 0; k < this.keywords.Length; k++)
                {
                    int start = 0;
                    do
                    {
                        // Each search resumes just past the previous match, so matches never
                        // overlap; keyword "ab" in "abab" is found at 0 and then at 2.
                        start = text.IndexOf(this.keywords[k], start, StringComparison.CurrentCultureIgnoreCase);
                        if (start < 0)
                            break;
                        CharacterProperties keywordProperties = document.BeginUpdateCharacters(document.CreateRange(start, this.keywords[k].Length));
                        // The first five keywords get distinct colors, and every keyword from
                        // index 5 onward shares GreenYellow.
                        if (k == 0)
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.OrangeRed);
                        else if (k == 1)
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.Brown);
                        else if (k == 2)
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.Purple);
                        else if (k == 3)
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.Green);
                        else if (k == 4)
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.Blue);
                        else
                            keywordProperties.ForeColor = new System.Nullable<Color>(Color.GreenYellow);
                        document.EndUpdateCharacters(keywordProperties);
                        // Searching stops once start reaches text.Length - 1; the guard below also
                        // stops the loop if the sum is not positive.
                        start += this.keywords[k].Length;
                        if (start <= 0)
                            break;
                    }
                    while (start < text.Length - 1);
                }
            }

            internal void SetKeywords(List<string> kwds)
            {
                // ToArray takes a snapshot, so later edits to the list have no effect until
                // SetKeywords is called again.
                this.keywords = kwds.ToArray();
            }

            internal void SetPendingText(string kwds)
            {
                this.pendingText = kwds;
            }

            public void ForceExecute()
            {
                Execute();
            }
        }
        #endregion Inner Classes

    }
}
