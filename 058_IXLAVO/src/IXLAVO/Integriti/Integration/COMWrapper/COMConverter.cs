/*
 * Converts data between the InsightCCTVWrapperLib COM wrapper types and the integration layer's
 * own types: DVR attribute descriptions, device and camera records, key/value attribute sets, and
 * playback and PTZ commands. The class keeps no state, and every method builds a new result from
 * its argument. Camera and device attributes live on DeviceInfo in serialized form. Reading a
 * camera turns the COM attribute list into KeyValuePairAttribute entries and serializes them, and
 * writing one deserializes them and adds each pair to a new COM attribute object.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.LegacyData.Attributes;
using IXLAVO.Integriti.Integration.LegacyData.AttributeDetails;

namespace IXLAVO.Integriti.Integration.COMWrapper
{
	public static class COMConverter
	{
		/// <summary>
		/// Tests the runtime type in the order text, combobox, checkbox, hidden, and passes on to
		/// the first match. A null or unmatched attribute returns null. Each as-cast has a concrete
		/// static type, so it binds to the typed overload below rather than calling this method
		/// again.
		/// </summary>
		private static CCTVAttributeDetail ConvertAttributeDetail(InsightCCTVWrapperLib.IDvrAttribute attribute)
		{
			if (attribute is InsightCCTVWrapperLib.DvrTextAttribute)
				return ConvertAttributeDetail(attribute as InsightCCTVWrapperLib.DvrTextAttribute);
			if (attribute is InsightCCTVWrapperLib.DvrComboboxAttribute)
				return ConvertAttributeDetail(attribute as InsightCCTVWrapperLib.DvrComboboxAttribute);
			if (attribute is InsightCCTVWrapperLib.DvrCheckboxAttribute)
				return ConvertAttributeDetail(attribute as InsightCCTVWrapperLib.DvrCheckboxAttribute);
			if (attribute is InsightCCTVWrapperLib.DvrHiddenAttribute)
				return ConvertAttributeDetail(attribute as InsightCCTVWrapperLib.DvrHiddenAttribute);
			return null;
		}

		private static CCTVAttributeDetail ConvertAttributeDetail(InsightCCTVWrapperLib.DvrTextAttribute attribute)
		{
			if (attribute == null)
				return null;
			var result = new TextboxAttribute();
			result.KeyName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).KeyName;
			result.DisplayName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).DisplayName;
			// The text default is copied as is. Only the combobox and checkbox overloads reshape
			// their values.
			result.DefaultValue = attribute.DefaultValue;
			return result;
		}

		private static CCTVAttributeDetail ConvertAttributeDetail(InsightCCTVWrapperLib.DvrComboboxAttribute attribute)
		{
			if (attribute == null)
				return null;
			var result = new ComboboxAttribute();
			result.KeyName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).KeyName;
			result.DisplayName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).DisplayName;
			result.DefaultValue = attribute.DefaultValue;
			// DisplayOptions and ValueOptions are read by the same index, so ValueOptions must be
			// at least as long as DisplayOptions or GetValue throws. For example, display
			// {"Low","High"} with values {"0","1"} gives the options ("Low","0") and ("High","1").
			for (int i = 0; i < attribute.DisplayOptions.Length; i++)
			{
				result.Options.Add(new ComboboxOptionData((string)attribute.DisplayOptions.GetValue(i), (string)attribute.ValueOptions.GetValue(i)));
			}
			return result;
		}

		private static CCTVAttributeDetail ConvertAttributeDetail(InsightCCTVWrapperLib.DvrCheckboxAttribute attribute)
		{
			if (attribute == null)
				return null;
			var result = new CheckboxAttribute();
			result.KeyName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).KeyName;
			result.DisplayName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).DisplayName;
			// The string default becomes a bool by exact comparison with TrueString. With
			// TrueString "1", a default of "1" gives true, and any other text, including
			// FalseString, gives false. Both strings are kept for converting back.
			result.DefaultValue = attribute.DefaultValue == attribute.TrueString;
			result.TrueString = attribute.TrueString;
			result.FalseString = attribute.FalseString;
			return result;
		}

		private static CCTVAttributeDetail ConvertAttributeDetail(InsightCCTVWrapperLib.DvrHiddenAttribute attribute)
		{
			if (attribute == null)
				return null;
			var result = new HiddenAttribute();
			result.KeyName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).KeyName;
			result.DisplayName = ((InsightCCTVWrapperLib.IDvrAttribute)attribute).DisplayName;
			// A hidden attribute carries a fixed value instead of a default.
			result.Value = attribute.value;
			return result;
		}

		public static InsightCCTVWrapperLib.DeviceInfoUDT CreateDeviceInfo(DeviceInfo device)
		{
            InsightCCTVWrapperLib.DeviceInfoUDT result = new InsightCCTVWrapperLib.DeviceInfoUDT();
			// A null device yields a new, unfilled DeviceInfoUDT rather than null.
			if (device == null)
				return result;
			// The COM id is the int hash code of device.ID, not the ID itself. Parents are hashed
			// the same way, so parentId and deviceId values can be compared.
			result.deviceId = device.ID.GetHashCode();
			result.deviceName = device.Name;
			// deviceNo is set only when Id holds a long. Convert.ToInt32 throws OverflowException
			// for values outside the int range.
			if (device.Id is long)
				result.deviceNo = Convert.ToInt32(device.Id);
            // -1 marks a device without a parent.
            result.parentId = device.Parent != null ? device.Parent.ID.GetHashCode() : -1;
            // Reverses the serialization done when a camera is read, and the COM-side overload
            // below then copies the pairs.
            result.attributes = ConvertAttributes(Util.SerializeHelper.DeserializeItem<CCTVAttributes>(device.Attributes));
			return result;
		}

		public static InsightCCTVWrapperLib.DeviceInfoAttributes ConvertAttributes(CCTVAttributes attributes)
		{
            // Builds a new COM collection, so a null input gives an empty collection rather than
            // null.
            InsightCCTVWrapperLib.DeviceInfoAttributes result = new InsightCCTVWrapperLib.DeviceInfoAttributesClass();
		    if (attributes != null)
		    {
		        foreach (var attribute in attributes)
		        {
		            // Only key/value entries can be expressed on the COM side, and any other
		            // attribute kind is skipped.
		            if (attribute is KeyValuePairAttribute)
		            {
                        result.AddAttribute(((KeyValuePairAttribute) attribute).Key,
		                    ((KeyValuePairAttribute) attribute).Value);
		            }
		        }
		    }
			return result;
		}

		public static CCTVAttributes ConvertAttributes(InsightCCTVWrapperLib.DeviceInfoAttributes attributes)
		{
			CCTVAttributes result = new CCTVAttributes();
            // Each entry of the COM collection is a pointer that is marshalled into a
            // DeviceInfoAttributeUDT copy before its key and value are read. A null argument
            // throws on Count.
            for (int i = 0; i < attributes.Count; i++)
			{
                InsightCCTVWrapperLib.DeviceInfoAttributeUDT item = (InsightCCTVWrapperLib.DeviceInfoAttributeUDT)System.Runtime.InteropServices.Marshal.PtrToStructure(attributes[i], typeof(InsightCCTVWrapperLib.DeviceInfoAttributeUDT));
				result.Add(new KeyValuePairAttribute() { Key = item.key, Value = item.value });
			}
			return result;
		}

		public static DeviceInfo ConvertCCamera(InsightCCTVWrapperLib.CCameraUDT camera)
		{
			DeviceInfo result = new DeviceInfo();
			// The camera's ordinal number becomes the device Id, and every camera read this way is
			// typed as DeviceType.Camera.
			result.Id = camera.ordinalNumber;
			result.Type = DeviceType.Camera;
			result.Name = camera.cameraName;
			// Attributes are stored in serialized form, and CreateDeviceInfo and the overload
			// below deserialize them.
			result.Attributes = Util.SerializeHelper.SerializeItem(ConvertAttributes(camera.attributes));
			return result;
		}

		public static InsightCCTVWrapperLib.CCameraUDT ConvertCCamera(DeviceInfo camera)
		{
            InsightCCTVWrapperLib.CCameraUDT result = new InsightCCTVWrapperLib.CCameraUDT();
			result.cameraName = camera.Name;
			result.attributes = ConvertAttributes(Util.SerializeHelper.DeserializeItem<CCTVAttributes>(camera.Attributes));
			// ordinalNumber is set only when Id holds a long, and otherwise it keeps its initial
			// value.
			if (camera.Id is long)
			{
				result.ordinalNumber = (uint)(long)camera.Id;
			}
			// The default is IP, and only DeviceType.Camera switches it to analog, so every other
			// device type is sent as an IP camera.
			result.cameraType = InsightCCTVWrapperLib.ECameraTypeWrap.E_CAMERA_IP;
			if (camera.Type == DeviceType.Camera)
				result.cameraType = InsightCCTVWrapperLib.ECameraTypeWrap.E_CAMERA_ANALOG;
			return result;
		}

		/// <summary>
		/// Several wrapper commands map to the same value. E_PLAY and E_FAST_FORVARD both give
		/// Play, and both delta commands give Reverse, so converting back cannot recover which one
		/// was sent. Unlisted commands give None.
		/// </summary>
		public static PlaybackCommand ConvertPlaybackCommand(InsightCCTVWrapperLib.PlaybackCommandWrap command)
		{
			switch (command)
			{
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_PLAY: return PlaybackCommand.Play;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_FAST_FORVARD: return PlaybackCommand.Play;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_PAUSE: return PlaybackCommand.Pause;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_STOP: return PlaybackCommand.Stop;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_SINGLE_BACKWARD: return PlaybackCommand.StepBack;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_BACKWARD: return PlaybackCommand.STARTVIDEO;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_FORVARD: return PlaybackCommand.ENDVIDEO;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_BACKWARD_DELTA: return PlaybackCommand.Reverse;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_FORVARD_DELTA: return PlaybackCommand.Reverse;
				case InsightCCTVWrapperLib.PlaybackCommandWrap.E_BACKWARD: return PlaybackCommand.StepFwd;
				default: return PlaybackCommand.None;
			}
		}

		/// <summary>
		/// Not the exact inverse of the method above. Reverse goes back as E_FRAME_BACKWARD_DELTA
		/// only, PREVIUOS shares E_FRAME_BACKWARD with STARTVIDEO, and None and unlisted commands
		/// give E_SINGLE_BACKWARD, the same as StepBack.
		/// </summary>
		public static InsightCCTVWrapperLib.PlaybackCommandWrap ConvertPlaybackCommand(PlaybackCommand command)
		{
			switch (command)
			{
				case PlaybackCommand.Play: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_PLAY;
				case PlaybackCommand.Pause: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_PAUSE;
				case PlaybackCommand.Stop: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_STOP;
				case PlaybackCommand.StepBack: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_SINGLE_BACKWARD;
				case PlaybackCommand.STARTVIDEO: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_BACKWARD;
				case PlaybackCommand.ENDVIDEO: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_FORVARD;
				case PlaybackCommand.Reverse: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_BACKWARD_DELTA;
				case PlaybackCommand.StepFwd: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_BACKWARD;
				case PlaybackCommand.PREVIUOS: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_FRAME_BACKWARD;
				case PlaybackCommand.None: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_SINGLE_BACKWARD;
				default: return InsightCCTVWrapperLib.PlaybackCommandWrap.E_SINGLE_BACKWARD;
			}
		}

		/// <summary>
		/// A one-to-one mapping for the ten listed commands. Any other value gives E_PTZ_UNKNOWN.
		/// </summary>
		public static InsightCCTVWrapperLib.PtzControlWrap ConvertPtzCommand(PtzCommand command)
		{
			switch (command)
			{
				case PtzCommand.Up: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_UP;
				case PtzCommand.Down: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_DOWN;
				case PtzCommand.Left: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_LEFT;
				case PtzCommand.Right: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_RIGHT;
				case PtzCommand.ZoomOut: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_ZOOM_OUT;
				case PtzCommand.ZoomIn: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_ZOOM_IN;
				case PtzCommand.FOCUSIN: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_FOCUS_IN;
				case PtzCommand.FOCUSOUT: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_FOCUS_OUT;
				case PtzCommand.BrarozoOpen: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_BRAROZO_OPEN;
				case PtzCommand.BrarozoClose: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_BRAROZO_CLOSE;
				default: return InsightCCTVWrapperLib.PtzControlWrap.E_PTZ_UNKNOWN;
			}
		}
	}
}
