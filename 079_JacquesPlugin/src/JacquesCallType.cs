/*
 * Enumerates the call kinds, each member with an IRDescription label, and routes conversions
 * through EnumDescriptionTypeConverter.
 */
namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum JacquesCallType {
 [IRDescription("Dial")] 
 dial,
 [IRDescription("Normal")] 
 normal,
 [IRDescription("Monitor")] 
 monitor,
 [IRDescription("Master")] 
 master,
 [IRDescription("Add To Group")] 
 grpadd,
 [IRDescription("Remove From Group")] 
 grpdel,
 [IRDescription("Group Call")] 
 group,
 [IRDescription("Add To Announcement")] 
 annadd,
 [IRDescription("Remove From Announcement")] 
 anndel,
 [IRDescription("Make Announcement")] 
 announce,
 /// <summary>
 /// The values are implicit, running from dial at 0 to grpann at 10, so adding members after this
 /// one leaves every earlier value unchanged.
 /// </summary>
 [IRDescription("Make Announcement To Group")] 
 grpann
}
