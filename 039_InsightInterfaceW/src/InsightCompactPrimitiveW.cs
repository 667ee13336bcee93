/*
 * Carries one compact primitive for COM: isList, listIndex, the four On and Off bytes, AuxNumber,
 * ModuleNumber and type store whatever is assigned, unchecked, while Name reads empty and
 * StructType and AbsoluteIndex read zero.
 */
using System.Runtime.InteropServices;
using InsightInterfaceW;

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("4EB6A002-A331-4FF6-A454-7B5C72558EED")]
	public class InsightCompactPrimitiveW : IInsightCompactPrimitiveW
	{
		public InsightCompactPrimitiveW()
		{
		}

		public byte isList { get; set; }

		public byte listIndex { get; set; }

		public byte OnOn { get; set; }

		public byte OnOff { get; set; }

		public byte OffOn { get; set; }

		public byte OffOff { get; set; }

		public string Name
		{
			get
			{
				return "";
			}
		}

		public byte AuxNumber { get; set; }

		public byte ModuleNumber { get; set; }

		public ModulTypeW type { get; set; }

		public byte StructType
		{
			get
			{
				return 0;
			}
		}

		public ushort AbsoluteIndex
		{
			get
			{
				return 0;
			}
		}
	}
}
