/*
 * Lists the three ways an import may treat records, each with a description attribute for the
 * attached type converter.
 */
using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ImportMode 
	{
		[IRDescription("Insert & Update")]
		InsertAndUpdate,
		[IRDescription("Update Only")]
		UpdateOnly,
		[IRDescription("Insert Only")]
		InsertOnly
	}



}
