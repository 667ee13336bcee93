/*
 * Holds one intercom queue entry: the parent and queue type, the originating and destination
 * devices with their names and IDs, the message text, when it was added and whether it has been
 * removed. Identity rests on ElementId alone, so two entries with the same element compare and
 * hash equal whatever their other fields hold.
 */
using System;

namespace IXLAVO.Integriti.SharedTypes
{
	public class IntercomQueueData
	{
		private Guid _ParentId;

		private IntercomQueueType _QueueType;

		/// <summary>
		/// Typed as object so any identifier kind can serve; its own Equals and GetHashCode decide
		/// entry equality.
		/// </summary>
		private object _ElementId;

		private Guid _OriginDeviceId;

		private string _OriginName;

		private object _OriginId;

		private Guid _DestinationDeviceId;

		private string _DestinationName;

		private object _DestinationId;

		private string _MessageText;

		private DateTime _TimeAdded;

		private bool _Removed;

		public object DestinationId
		{
			get
			{
				return this._DestinationId;
			}
			set
			{
				this._DestinationId = value;
			}
		}

		public Guid DestinationDeviceId
		{
			get
			{
				return this._DestinationDeviceId;
			}
			set
			{
				this._DestinationDeviceId = value;
			}
		}

		public string DestinationName
		{
			get
			{
				return this._DestinationName;
			}
			set
			{
				this._DestinationName = value;
			}
		}

		public object ElementId
		{
			get
			{
				return this._ElementId;
			}
			set
			{
				this._ElementId = value;
			}
		}

		public string MessageText
		{
			get
			{
				return this._MessageText;
			}
			set
			{
				this._MessageText = value;
			}
		}

		public object OriginId
		{
			get
			{
				return this._OriginId;
			}
			set
			{
				this._OriginId = value;
			}
		}

		public Guid OriginDeviceId
		{
			get
			{
				return this._OriginDeviceId;
			}
			set
			{
				this._OriginDeviceId = value;
			}
		}

		public string OriginName
		{
			get
			{
				return this._OriginName;
			}
			set
			{
				this._OriginName = value;
			}
		}

		public Guid ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				this._ParentId = value;
			}
		}

		public IntercomQueueType QueueType
		{
			get
			{
				return this._QueueType;
			}
			set
			{
				this._QueueType = value;
			}
		}

		public bool Removed
		{
			get
			{
				return this._Removed;
			}
			set
			{
				this._Removed = value;
			}
		}

		public DateTime TimeAdded
		{
			get
			{
				return this._TimeAdded;
			}
			set
			{
				this._TimeAdded = value;
			}
		}

		public override bool Equals(object obj)
		{
			IntercomQueueData other = obj as IntercomQueueData;
			if (other == null)
			{
				return false;
			}
			// object.Equals treats two null ElementIds as equal, so entries without an element all
			// match one another.
			return object.Equals(this.ElementId, other.ElementId);
		}

		/// <summary>
		/// Derived from ElementId only, so changing ElementId while the entry sits in a hashed
		/// collection makes it unfindable there.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ElementId == null ? 0 : this.ElementId.GetHashCode();
		}
	}
}
