/*
 * Event data holding an exception raised during a save, fixed at construction.
 */
using System;

namespace IXLAVO.ORM
{
	public class ErrorDuringSaveEventArgs : EventArgs
	{
		public ErrorDuringSaveEventArgs(Exception ex)
		{
			Exception = ex;
		}

		public Exception Exception { get; private set; }
	}
}
