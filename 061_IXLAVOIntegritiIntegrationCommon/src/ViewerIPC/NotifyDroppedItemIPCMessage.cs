/*
 * Reports items dropped onto a viewer: a list of typed identifiers plus a window handle kept as an
 * int.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyDroppedItemIPCMessage : NotificationIPCMessage
	{
        public NotifyDroppedItemIPCMessage()
		{
		}

        public override RequestType Type => RequestType.NotifyDroppedItem;

        List<TypedIdentifier> droppedItems;
        public List<TypedIdentifier> DroppedItems { get => droppedItems; set => droppedItems = value; }
        /// <summary>
        /// Holds the window handle as a plain int value, not as a pointer type.
        /// </summary>
        int droppedWindowHandleInt;
        public int DroppedWindowHandleInt { get => droppedWindowHandleInt; set => droppedWindowHandleInt = value; }
    }
}
