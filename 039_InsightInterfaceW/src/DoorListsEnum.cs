/*
 * Specialises InsightEnumerator for door lists, passing the InsightDoorListsW container to the
 * base; hidden from COM.
 */
using System.Runtime.InteropServices;
using InsightInterfaceW;

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	internal class DoorListsEnum : InsightEnumerator<InsightDoorListsW, InsightDoorListW>
	{
		public DoorListsEnum(InsightDoorListsW doorlists)
			: base(doorlists)
		{
		}
	}

}
