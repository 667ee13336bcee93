/*
 * Swaps in the given cursor until Dispose restores the cursor saved at construction.
 */
using System;
using System.Windows.Forms;

namespace App.Schematics
{
	public class WaitCursorScope : IDisposable
	{
		readonly Cursor previousCursor;

		public WaitCursorScope(Cursor cursor)
		{
			previousCursor = Cursor.Current;
			Cursor.Current = cursor;
		}

		public void Dispose()
		{
			Cursor.Current = previousCursor;
		}
	}
}
