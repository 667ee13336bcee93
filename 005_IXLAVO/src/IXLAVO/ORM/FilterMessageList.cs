/*
 * Serializable message carrying a list of filter messages, which starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM
{
	[Serializable]
	public class FilterMessageList : Message
	{
		public FilterMessageList() : base()
		{
			FilterMessages = new List<FilterMessage>();
		}

		public List<FilterMessage> FilterMessages { get; set; }
	}
}
