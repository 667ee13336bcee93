using DevExpress.XtraVerticalGrid.Rows;
using System;
using System.ComponentModel;

namespace IXLAVO.UI
{
	/// <summary>
	/// Called when calculating whether a given row in a property grid
	/// should be visible
	/// </summary>
	public class RowVisibleEventArgs : EventArgs
	{
		/// <summary>
		/// Property may be null for category rows, so handlers must check it before use.
		/// </summary>
		public RowVisibleEventArgs(BaseRow row, object owner, PropertyDescriptor propDescriptor){

			// All three values are fixed here and read-only afterwards; only Handled and Visible
			// are for handlers to set.
			Row = row;
			Owner = owner;
			Property = propDescriptor;
		}

		/// <summary>
		/// The row that control is being returned over
		/// </summary>
		public BaseRow Row { get; private set; }

		/// <summary>
		/// The object owner of the <see cref="Row"/>
		/// </summary>
		public object Owner { get; private set; }

		/// <summary>
		/// The underlying property used to create the <see cref="Row"/>.  Value
		/// may be null if the row is a <see cref="CategoryRow"/>.
		/// </summary>
		public PropertyDescriptor Property { get; private set; }

		/// <summary>
		/// Whether you want to stop further processing and have control of the visibility
		/// </summary>
		public bool Handled { get; set; }

		/// <summary>
		/// Whether you want to show <see cref="Row"/> in the property grid or whether you
		/// want to hide it.  This will be ignored if <see cref="Handled"/> is not set.
		/// </summary>
		public bool Visible { get; set; }
	}
}
