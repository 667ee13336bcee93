using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
	/// Contains the event data for the push notification data.
	/// </summary>
    public class ListDataChangedEventArgs<ItemType> : EventArgs
    {
        List<DataChangedEventArgs<ItemType>> _items;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ListDataChangedEventArgs{ItemType}"/> class.
        /// </summary>
        public ListDataChangedEventArgs()
        {
            
        }
        #endregion  // Constructors

        public List<DataChangedEventArgs<ItemType>> Items {
            get => _items;
            set => _items = value;
        }
    }


    /// <summary>
	/// Contains the event data for the push notification data.
	/// </summary>
	public class DataChangedEventArgs<ItemType> : EventArgs
    {
        ItemType _item;
        ORM.ChangeType _changeType;
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="DataChangedEventArgs{ItemType}"/> class.
		/// </summary>
		/// <param name="changeType">The <see cref="ORM.ChangeType"/>.</param>
		/// <param name="item">The item that changed.</param>
        public DataChangedEventArgs(ORM.ChangeType changeType, ItemType item)
        {
            this.ChangeType = changeType;
            this.Item = item;
        }

        public ItemType Item
        {
            get => _item;
            private set => _item = value;
        }

        public ORM.ChangeType ChangeType
        {
            get => _changeType;
            private set => _changeType = value;
        }

        #endregion  // Constructors
    }
}
