namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;

/// <summary>
/// Values follow declaration order from zero, so dial is the default for an unset field. Reordering
/// changes the number each name stands for.
/// </summary>
[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum JacquesCallType {
 [CommandLabel("Dial")] 
 dial,
 [CommandLabel("Normal")] 
 normal,
 [CommandLabel("Monitor")] 
 monitor,
 [CommandLabel("Master")] 
 master,
 /// <summary>
 /// Short member names stand as they are. Only the label carries the readable wording.
 /// </summary>
 [CommandLabel("Add To Group")] 
 grpadd,
 [CommandLabel("Remove From Group")] 
 grpdel,
 [CommandLabel("Group Call")] 
 group,
 [CommandLabel("Add To Announcement")] 
 annadd,
 [CommandLabel("Remove From Announcement")] 
 anndel,
 [CommandLabel("Make Announcement")] 
 announce,
 [CommandLabel("Make Announcement To Group")] 
 grpann
}
