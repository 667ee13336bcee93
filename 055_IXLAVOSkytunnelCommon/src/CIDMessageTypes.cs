/*
 * Two byte-backed enums whose member values are the ASCII codes of single letters, such as 'C'
 * being 67.
 */
namespace IXLAVO.Skytunnel.Common
{


	public enum CIDDataType : byte
	{
		Input = (byte)'C',
		User = (byte)'U',
		System = (byte)'S'
	}

	public enum CIDTransitionClass : byte
	{
		OpenClose = (byte)'O',
		AlarmRestore = (byte)'A',

	}
}
