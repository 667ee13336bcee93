/*
 * Carries a viewer window handle and a device identifier as a drag-and-drop payload, using custom
 * serialization that writes and reads both values under the keys "DeviceId" and "ViewerHandle", so
 * those keys must match in both directions.
 */
using System;
using System.Runtime.Serialization;
using IXLAVO.ORM;
namespace IXLAVO.Integriti.Integration.Common.DTO
{
	[Serializable]
	public class CCTVViewerDragDropData : ISerializable
	{
		public CCTVViewerDragDropData(IntPtr viewerHandle, TypedIdentifier deviceId)
		{
			ViewerHandle = viewerHandle;
			DeviceId = deviceId;
		}

		protected CCTVViewerDragDropData(SerializationInfo info, StreamingContext context)
		{
			DeviceId = info.GetValue("DeviceId", typeof(TypedIdentifier)) as TypedIdentifier;
			// If the stored value is not an IntPtr, the as-cast yields null and the handle falls
			// back to IntPtr.Zero.
			ViewerHandle = (info.GetValue("ViewerHandle", typeof(IntPtr)) as IntPtr?) ?? IntPtr.Zero;
		}

		public IntPtr ViewerHandle { get; set; }
		public TypedIdentifier DeviceId { get; set; }

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("DeviceId", DeviceId);
			info.AddValue("ViewerHandle", ViewerHandle);
		}
	}
}
