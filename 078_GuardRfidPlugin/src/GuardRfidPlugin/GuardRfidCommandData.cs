using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;

using Support;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Util.Translation;

namespace GuardRfidPlugin;

/// <summary>
/// Snapshot of one device's settings with the floors and staff tags read from it; Floors and
/// StaffTags stay null until filled.
/// </summary>
public class GuardRfidSystemData
{
    public GuardRfidDeviceData DeviceData { get; set; } = new();
    public Area[]? Floors { get; set; }
    public Tag[]? StaffTags { get; set; }
}

public class GuardRfidMapConfiguration
{
    [ReadOnly(true)]
    [IRDescription("The name of the Floor configured in the AllGuard server.")]
    [IRDisplayName("AllGuard Floor")]
	[IRCategory("Configuration")]
	public string FloorName { get; set; } = "";

    [IRDescription("Select the Integriti Schematics Map to use to convert the coordinates from the AllGuard system to GPS.")]
    [IRDisplayName("Coordinates Map")]
    [IRCategory("Configuration")]
    [Required(AllowEmptyStrings = false)]
    public SerializedIntegritiObjectRef<SchematicMap> IntegritiMap { get; set; } = new();

    /// <summary>
    /// Not decorated for display, so it is still serialized but carries no label or description.
    /// </summary>
    public int FloorId { get; set; }

    public override string ToString()
    {
        return "Floor Name: " + FloorName + " mapped to Integriti Map: " + IntegritiMap;
    }
}

/// <summary>
/// Lets the XML serializer write and read the listed derived type where a BaseCommand is declared.
/// </summary>
[XmlInclude(typeof(GuardRfidPageCommandData))]
public class BaseCommand
{

}

public class GuardRfidTagNumberCommandData : BaseCommand, IDynamicPropertyVisibility
{
    [IRDisplayName("Tag Serial Number")]
    [IRCategory("Command Details")]
    [IRDescription("The printed serial number of the tag for the command.")]
	public string TagNumber { get; set; } = "";

    [IRDisplayName("Target Tag Selection")]
    [IRCategory("Command Details")]
    [IRDescription("The printed serial number of the tag for the command.")]
	public TagSelectionMode SelectionMode { get; set; }

	[IRDisplayName("RTLS Asset")]
    [IRDescription("The printed serial number of the tag for the command.")]
	[IRCategory("Command Details")]
	public SerializedIntegritiObjectRef<RTLSAsset> RtlsAsset { get; set; } = new();

	public GuardRfidTagNumberCommandData()
    {

    }

    /// <summary>
    /// Returns the printed serial number either straight from TagNumber or by looking up the RTLS
    /// asset's tag.
    /// </summary>
    public string GetTagNumber(Guid deviceId, GuardRfidSystemData systemData)
    {
        if (SelectionMode == TagSelectionMode.ByTagNumber)
        {
            return TagNumber;
        }

        // The API handle is disposed when the method returns, including when one of the lookups
        // below throws.
        using var api = GuardRfidRefreshDevice.GetApi(deviceId);

        var assetRef = RtlsAsset.ID;
        if (assetRef == null)
        {
            throw new ArgumentException("Unable to Get RTLS Asset for Tag Number");
        }

        var asset = api.GetObject<RTLSAsset>(assetRef);

        // The asset's DeviceId must hold the numeric tag id as text; any other value makes
        // int.Parse throw.
        var tagId = int.Parse(asset.DeviceId);

        // StaffTags must already be loaded, as a null array fails here before the not-configured
        // check is reached.
        var tag = systemData.StaffTags.FirstOrDefault(t => t.ID == tagId)
            ?? throw new ArgumentException("Tag was not configured in plugin");

        return tag.Number;
    }

	public virtual bool IsPropertyVisible(string propertyName)
	{
		switch (propertyName)
        {
            case nameof(RtlsAsset):
                return SelectionMode == TagSelectionMode.ByRtlsAsset;
            case nameof(TagNumber):
                return SelectionMode == TagSelectionMode.ByTagNumber;
            default:
                return true;
        }
	}
}
