/*
 * Event data carrying one change token, fixed at construction and read-only afterwards.
 */
using System;

namespace IXLAVO.ORM
{
	public class ChangeTokenEventArgs : EventArgs
	{
		public ChangeTokenEventArgs(Entity.Changes.ChangeToken changeToken)
		{
			ChangeToken = changeToken;
		}

		public Entity.Changes.ChangeToken ChangeToken { get; private set; }
	}
}
