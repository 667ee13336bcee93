using DevExpress.XtraVerticalGrid.Rows;
using System;
using DevExpress.XtraEditors.Repository;

namespace IXLAVO.UI
{
	/// <summary>
	/// Used to give the implementer a chance to return their own <see cref="RepositoryItem"/>
	/// instance when displaying a row in the property grid
	/// </summary>
	public class CustomRepositoryEditorEventArgs : EventArgs
	{
		/// <summary>
		/// The row is fixed at construction; handlers only set Handled and RepositoryItem.
		/// </summary>
		public CustomRepositoryEditorEventArgs(RowProperties p)
		{
			// Stored as given, so handlers should allow for a null row if the caller passes one.
			RowProperties = p;
		}

		/// <summary>
		/// The property that is being displayed
		/// </summary>
		public RowProperties RowProperties { get; private set; }

		/// <summary>
		/// Whether you want to stop further processing and have control over the replacement
		/// value in the property grid
		/// </summary>
		public bool Handled { get; set; }

		/// <summary>
		/// The repository editor that should be displayed in the property grid.  Must be
		/// set if you choose to <see cref="Handled"/>
		/// </summary>
		public RepositoryItem RepositoryItem { get; set; }
	}
}
