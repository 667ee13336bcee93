/*
 * Provides named single-bit masks for the 32 bits of a uint, visible only inside this assembly.
 */
namespace IXLAVO.Skytunnel.Common
{
	/// <summary>
	/// Combine masks with | and test them with &amp;. For example, DB3 | DB5 is 8 + 32 = 40, and
	/// (value &amp; DB5) != 0 checks bit 5.
	/// </summary>
	internal static class DataBits
	{
		public const uint DB0 = 1u << 0;
		public const uint DB1 = 1u << 1;
		public const uint DB2 = 1u << 2;
		public const uint DB3 = 1u << 3;
		public const uint DB4 = 1u << 4;
		public const uint DB5 = 1u << 5;
		public const uint DB6 = 1u << 6;
		public const uint DB7 = 1u << 7;
		public const uint DB8 = 1u << 8;
		public const uint DB9 = 1u << 9;
		public const uint DB10 = 1u << 10;
		public const uint DB11 = 1u << 11;
		public const uint DB12 = 1u << 12;
		public const uint DB13 = 1u << 13;
		public const uint DB14 = 1u << 14;
		public const uint DB15 = 1u << 15;
		public const uint DB16 = 1u << 16;
		public const uint DB17 = 1u << 17;
		public const uint DB18 = 1u << 18;
		public const uint DB19 = 1u << 19;
		public const uint DB20 = 1u << 20;
		public const uint DB21 = 1u << 21;
		public const uint DB22 = 1u << 22;
		public const uint DB23 = 1u << 23;
		public const uint DB24 = 1u << 24;
		public const uint DB25 = 1u << 25;
		public const uint DB26 = 1u << 26;
		public const uint DB27 = 1u << 27;
		public const uint DB28 = 1u << 28;
		public const uint DB29 = 1u << 29;
		public const uint DB30 = 1u << 30;
		/// <summary>
		/// This mask is 0x80000000. The unsigned literal 1u keeps this shift from landing in a sign
		/// bit, which int would do.
		/// </summary>
		public const uint DB31 = 1u << 31;
	}
}
