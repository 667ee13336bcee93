using System;

namespace LumenWorks.Framework.IO.Csv
{
	#region ParseErrorEventArgs

	/// <summary>
	/// Provides data for a parse error event.
	/// </summary>
	public class ParseErrorEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ParseErrorEventArgs"/> class.
		/// </summary>
		/// <param name="error">The error that occurred.</param>
		/// <param name="defaultAction">The default action to take.</param>
		public ParseErrorEventArgs(MalformedCsvException error, ParseErrorAction defaultAction)
		{
			Error = error;
			// Action starts at the caller's default, and handlers may overwrite it to choose
			// another outcome. Error is fixed at construction.
			Action = defaultAction;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the error that occurred.
		/// </summary>
		public MalformedCsvException Error { get; }

		/// <summary>
		/// Gets or sets the action to take.
		/// </summary>
		public ParseErrorAction Action { get; set; }

		#endregion
	}

	#endregion
}
