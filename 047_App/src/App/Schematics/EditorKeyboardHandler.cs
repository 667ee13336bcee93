using DevExpress.Services;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using System;
using System.Linq;
using System.Media;
using System.Text.RegularExpressions;
using DevExpress.Portable.Input;
using DevExpress.Utils.Commands;

namespace App.Schematics
{
	public class EditorKeyboardHandler : KeyboardHandlerServiceWrapper
	{
		RichEditControl control;
		string lastFind = "";
		public EditorKeyboardHandler(IKeyboardHandlerService wrappedService, RichEditControl control) : base(wrappedService)
		{
			this.control = control;

		}

		public override void OnKeyDown(PortableKeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case PortableKeys.Tab:
					IndentAllSelectedLinesByOneTabCharacterAndSelectAllModifiedLines(e);
					// Tab returns without falling through, so the default handler never inserts
					// its own tab after the lines are reindented.
					return;
				case PortableKeys.Enter:
					CreateANewLineAndMirrorTheLiningCharactersFromLastNewLine(e);
					break;
				case PortableKeys.F3:
					FindPreviousUsingTheLastTextIfNoTextSelected(e);
					break;
				default:
					base.OnKeyDown(e);
					break;
			}
		}

		private Document DC => control.Document;

		/// <summary>
		/// Note this is not the normal tab indenting as that is over written when a line is selected and adds a \t for each selected line.
		/// 
		/// This selects all the lines and then adds 4 spaces not a tab "    " which is 4 characters
		/// When shift is held down it removes one level of indentation from each selected line
		/// </summary>
		/// <param name="e"></param>
		private void IndentAllSelectedLinesByOneTabCharacterAndSelectAllModifiedLines(PortableKeyEventArgs e)
		{
			var s = DC.GetText(DC.Selection);

			// Handle multiple lines
			int lines = Regex.Matches(s, Environment.NewLine).Count;

			// Doubleclicking will select a word then adds an extra \t for this so the new Selection is longer then it needs to be.
			// Take one more away
			bool adjustForwhitespaceForDoubleClick = (s.Length - lines) == DC.Selection.Length - 1;

			bool shiftDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) ||
							 System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);


			// Without Shift and without a line break in the selection, Tab keeps its default
			// behaviour; Shift+Tab always goes through the line-wise path.
			if (shiftDown == false && s.Contains(Environment.NewLine) == false)
			{
				// For a one liner do normal thing
				base.OnKeyDown(e);
				return;
			}



			// Set the caret back to the start of the selection so the below doesnt move the caret
			// also handles the situation where the SelectedStart is in the middle of a row of text


			#region Dynamic

			StartOfLineCommand commandStart = new StartOfLineCommand(control);
			var originalCaret = DC.CaretPosition;

			int selectedStart = DC.Selection.Start.ToInt();
			int selectedLength = DC.Selection.Length;

			DC.CaretPosition = DC.Selection.Start;
			commandStart.Execute();

			// If Selection doesnt start at the begining or a linebreak part way through
			int brokeLength = Math.Max(0, DC.CaretPosition.ToInt() - Environment.NewLine.Length);
			// The first line has no line break before it, so it is shifted on its own
			int firstLineShift = DC.CaretPosition.ToInt() == 0 ? ShiftFirstLine(shiftDown) : 0;

			// The length grows by how far the range start moved back, so it still ends where the
			// selection ended.
			int Length = selectedLength + (selectedStart - brokeLength) + firstLineShift;

			if (adjustForwhitespaceForDoubleClick && s.Length > Environment.NewLine.Length)
			{
				Length--;
			}
			// Handle the indentation using .Replace

			DocumentRange range = DC.CreateRange(brokeLength, Length);

			if (shiftDown)
			{
				// Incase it has "\n    " os like when it is a new line and has been indented before due to 4 characters in the preprocessor
				DC.ReplaceAll(Environment.NewLine + "    ", Environment.NewLine + "\t", SearchOptions.None, range);
				DC.ReplaceAll(Environment.NewLine + "\t", Environment.NewLine, SearchOptions.None, range);
			}
			else
			{
				// Indenting inserts four spaces after each line break, not a tab character.
				DC.ReplaceAll(Environment.NewLine, Environment.NewLine + "    ", SearchOptions.None, range);
			}

			if (s.Length > 0)
			{
				// Get new length after the above Replace for the caret SelectedEnd to get fixed and highlight the selected text
				int newLength = range.Length - (selectedStart - brokeLength);
				if (adjustForwhitespaceForDoubleClick)
				{
					newLength++;
				}
				DocumentRange range2 = DC.CreateRange(selectedStart, newLength);

				DC.Selection = range2;
			}
			else
			{
				// With nothing selected the caret is put back, undoing the move to the line start.
				DC.CaretPosition = originalCaret;
			}


			#endregion
		}


		private int ShiftFirstLine(bool shiftDown)
		{
			if (shiftDown == false)
			{
				DC.InsertText(DC.Range.Start, "    ");
				return 4;
			}
			string head = DC.GetText(DC.CreateRange(0, Math.Min(4, DC.Length)));
			int width = head.StartsWith("    ") ? 4 : head.StartsWith("\t") ? 1 : 0;
			if (width > 0)
				DC.Delete(DC.CreateRange(0, width));
			return -width;
		}


		/// <summary>
		/// Finds the selected text, or the last searched text when nothing is selected; Shift searches backwards
		/// </summary>
		/// <param name="e"></param>
		private void FindPreviousUsingTheLastTextIfNoTextSelected(PortableKeyEventArgs e)
		{
			string s = DC.GetText(DC.Selection);
			if (string.IsNullOrEmpty(s))
				s = lastFind;

			if (string.IsNullOrEmpty(s))
				return;

			lastFind = s;

			bool shiftDown = System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) ||
							 System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift);

			// The two ranges split the document just after the selection start; forward search
			// tries the tail then wraps to the head, and Shift reverses that.
			int split = Math.Min(DC.Selection.Start.ToInt() + 1, DC.Length);
			DocumentRange range1 = DC.CreateRange(0, split);
			DocumentRange range2 = DC.CreateRange(split, DC.Length - split);

			if (shiftDown == false)
			{
				if (DoFind(s, range2, true) == false)
					DoFind(s, range1, true);
			}
			else
			{
				if (DoFind(s, range1, false) == false)
					DoFind(s, range2, false);
			}

			// The sound plays after every search, whether or not a match was found.
			System.Media.SystemSounds.Asterisk.Play();
		}


		private bool DoFind(string s, DocumentRange range, bool forward)
		{
			DocumentRange[] ranges = DC.FindAll(s, SearchOptions.None, range);

			if (ranges.Count() > 0)
			{
				DC.Selection = forward ? ranges.First() : ranges.Last();
				control.ScrollToCaret(0.5f);
				return true;
			}
			return false;
		}


		private void CreateANewLineAndMirrorTheLiningCharactersFromLastNewLine(PortableKeyEventArgs e)
		{
			var originalCaret = DC.CaretPosition;


			// Move to the Start
			StartOfLineCommand commandStart = new StartOfLineCommand(control);
			commandStart.Execute();
			int CaretPositionStart = DC.CaretPosition.ToInt();
			// Move to the End
			EndOfLineCommand commandEnd = new EndOfLineCommand(control);
			commandEnd.Execute();
			int CaretPositionEnd = DC.CaretPosition.ToInt();

			// One character past the line end is included, which takes in the line break when
			// there is one.
			var rangeToken = DC.CreateRange(CaretPositionStart, 1 + CaretPositionEnd - CaretPositionStart);

			string line = DC.GetText(rangeToken);

			// Move back to where it was
			DC.CaretPosition = originalCaret;
			// The default Enter runs only after the caret is restored, so the break goes where the
			// user pressed.
			base.OnKeyDown(e);

			// Only the leading whitespace of the old line is copied onto the new line.
			string newString = new string(line.TakeWhile(c => (char.IsWhiteSpace(c) && c != '\r' && c != '\n')).ToArray());

			DC.InsertText(DC.CaretPosition, newString);
		}

	}
}
