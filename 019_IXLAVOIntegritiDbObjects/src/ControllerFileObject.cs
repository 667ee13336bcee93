/*
 * Maps one controller file record to the ControllerFileObject table, with columns for its name,
 * size, timestamps, firmware details, target types, version and checksum. TargetType is a computed
 * label built from the two target type columns.
 */
namespace IXLAVO.Integriti.DbObjects;

using System;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;
using IXLAVO.Util;
using Newtonsoft.Json;

[Serializable]
[TableAttribute(Name="ControllerFileObject")]
public class ControllerFileObject : DBObject
{
	public ControllerFileObject()
	{
	}

	[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
	public long ID { get; set; }

	[Column()]
	public string FileName { get; set; }

	[Column()]
	public string Description { get; set; }

	[Column()]
	public long SizeBytes { get; set; } = 0;

	[Column()]
	public DateTime CreationTime { get; set; }

	[Column()]
	public DateTime LastModifiedTime { get; set; }

	[Column()]
	public bool IsFirmwareFile { get; set; } = false;

	[Column()]
	public ModuleType TargetModuleType { get; set; }

	[Column()]
	public LANModuleType LanModuleType { get; set; }

	[Column()]
	public UnibusType TargetUnibusType { get; set; }

	/// <summary>
	/// Carries no Column attribute and is recomputed from TargetModuleType and TargetUnibusType on
	/// every read.
	/// </summary>
	public string TargetType { get => GetTargetType(TargetModuleType, TargetUnibusType); }

	/// <summary>
	/// Joins the module description and the Unibus description with " - ". For example, a module
	/// type plus a Unibus type that is not in NotUniBusDevices gives "&lt;module&gt; - Unibus
	/// &lt;unibus&gt;", while a Unibus type alone that is in NotUniBusDevices gives just its
	/// description.
	/// </summary>
	public static string GetTargetType(ModuleType mt, UnibusType ut)
	{
		var l = "";
        if (mt != ModuleType.None)
        {
            l += EnumDescriptionTypeConverter.GetEnumDescription(mt);
        }
        if (ut != UnibusType.None)
        {
            if (l.Length > 0)
            {
                l += " - ";
            }
            if (!UnibusModule.NotUniBusDevices.Contains(ut))
            {
                l += "Unibus ";
            }
            l += EnumDescriptionTypeConverter.GetEnumDescription(ut);
        }
		// Reached with an empty label when both types are None, so the translated "None" is shown
		// instead of a blank.
		if(string.IsNullOrWhiteSpace(l))
		{
			l = TS.Translate("None");
		}
		return l;
	}

	[Column()]
	public string Version { get; set; }

	[Column()]
	public string InternalFileName { get; set; }

	[Column()]
	public FirmwareFileType FileType { get; set; }

	[Column()]
	public bool AutoCreated { get; set; } = false;

	[Column()]
	public uint CheckSum { get; set; } = 0;
}
