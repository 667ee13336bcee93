/*
 * Stores six 64-bit row-version watermarks behind plain read/write properties, with no validation
 * or locking. The three "largest" values start at zero and the three "min highest" values start at
 * long.MaxValue, so each holds an extreme value until a caller assigns it.
 */
namespace Holders
{
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using System.Xml.Serialization;
	/// <summary>
	/// Setters overwrite the value unconditionally, so the caller decides whether a new value
	/// raises or lowers a watermark.
	/// </summary>
	public sealed class RowVersionWatermarks
	{
		private long largestRowVersionGenerated;
		private long largestAurmUserRowVersionGenerated;
		private long largestUserRowVersionGenerated;
		/// <summary>
		/// 9223372036854775807 is long.MaxValue, so an unset minimum compares greater than any
		/// other long.
		/// </summary>
		private long minHighestModelRowVersionGenerated = 9223372036854775807L;
		private long minHighestAurmUserModelRowVersionGenerated = 9223372036854775807L;
		private long minHighestUserModelRowVersionGenerated = 9223372036854775807L;
		
		public long MinHighestModelRowVersionGenerated
		{
			get
			{
				return this.minHighestModelRowVersionGenerated;
			}
			set
			{
				this.minHighestModelRowVersionGenerated = value;
			}
		}
		
		public long MinHighestAurmUserModelRowVersionGenerated
		{
			get
			{
				return this.minHighestAurmUserModelRowVersionGenerated;
			}
			set
			{
				this.minHighestAurmUserModelRowVersionGenerated = value;
			}
		}
		
		public long MinHighestUserModelRowVersionGenerated
		{
			get
			{
				return this.minHighestUserModelRowVersionGenerated;
			}
			set
			{
				this.minHighestUserModelRowVersionGenerated = value;
			}
		}
		
		/// <summary>
		/// Reads 0 until set, as do the other two largest values.
		/// </summary>
		public long LargestRowVersionGenerated
		{
			get
			{
				return this.largestRowVersionGenerated;
			}
			set
			{
				this.largestRowVersionGenerated = value;
			}
		}
		
		public long LargestAurmUserRowVersionGenerated
		{
			get
			{
				return this.largestAurmUserRowVersionGenerated;
			}
			set
			{
				this.largestAurmUserRowVersionGenerated = value;
			}
		}
		
		public long LargestUserRowVersionGenerated
		{
			get
			{
				return this.largestUserRowVersionGenerated;
			}
			set
			{
				this.largestUserRowVersionGenerated = value;
			}
		}
	}
}
