/*
 * Builds a 64-bit millisecond clock on top of the 32-bit Environment.TickCount. TickCount64 keeps
 * a shared static base whose low half is the last raw reading and whose high half counts
 * wrap-arounds. Tick wraps that count. Its operators shift it by TimeSpans, subtract two Ticks
 * into a TimeSpan, and compare by count. A wrap is only detected if TickCount is read at least
 * once per 32-bit period of about 49.7 days.
 */
using System.Threading;

namespace IXLAVO.Util
{
	/// <summary>
	/// Guaranteed to rise uninterrupted and 64bit over system uptime in contrast to Environment.TickCount which
	/// overflows after 49 days and enters negative values.
	/// </summary>
	public struct Tick: System.IComparable
	{
		public static Tick	Now	{	get { return new Tick(TickCount64.TickCount);}	}
		private readonly long	tickCount;
		public long	TickCount	{	get { return tickCount;}	}

		public Tick	( long lTickCount) { tickCount= lTickCount;}

		/// <summary>
		/// The cast truncates fractional milliseconds, so subtracting 1.9 ms moves the count by 1.
		/// </summary>
		public static Tick	operator -(Tick lhs, System.TimeSpan	rhs){ return new Tick(lhs.TickCount - (long)rhs.TotalMilliseconds);}
		public static System.TimeSpan		operator -(Tick lhs, Tick	rhs){ return System.TimeSpan.FromMilliseconds(lhs.TickCount - rhs.TickCount);}
		public static Tick	operator +(Tick lhs, System.TimeSpan	rhs){ return new Tick(lhs.TickCount + (long)rhs.TotalMilliseconds);}
		public static System.TimeSpan		operator +(Tick lhs, Tick	rhs){ return System.TimeSpan.FromMilliseconds(lhs.TickCount + rhs.TickCount);}

		public static bool	operator ==( Tick	lhs, Tick	rhs){ return lhs.TickCount==	rhs.TickCount;}
		public static bool	operator !=( Tick	lhs, Tick	rhs){ return lhs.TickCount!=	rhs.TickCount;}
		public static bool	operator < ( Tick	lhs, Tick	rhs){ return lhs.TickCount< rhs.TickCount;}
		public static bool	operator > ( Tick	lhs, Tick	rhs){ return lhs.TickCount> rhs.TickCount;}
		public static bool	operator <=( Tick	lhs, Tick	rhs){ return lhs.TickCount<=	rhs.TickCount;}
		public static bool	operator >=( Tick	lhs, Tick	rhs){ return lhs.TickCount>=	rhs.TickCount;}

		/// <summary>
		/// To allow Tick to be used as a key in hashtables.
		/// </summary>
		public override int GetHashCode()
		{
			return TickCount.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is Tick))
			{
				return false;
			}
			return TickCount.Equals(((Tick)obj).TickCount);
		}
		#region IComparable Members
		public int CompareTo(object value)
		{
			if (value == null)
			{
				// Null sorts before every Tick, and a non-Tick argument throws.
				return 1;
			}
			if (!(value is Tick))
			{
				throw new System.ArgumentException("Object must be of type Tick.");
			}

			return CompareTo((Tick)value);
		}

		public int CompareTo(Tick value)
		{
			if (TickCount > value.TickCount)
			{
				return 1;
			}
			else if (TickCount < value.TickCount)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// These bounds cover every count TickCount64 can produce, since it starts from 0 and only
		/// rises.
		/// </summary>
		public static Tick	MinVal= new Tick( 0);
		public static Tick	MaxVal= new Tick( System.Int64.MaxValue);
		#endregion
	};

	public class TickCount64
	{
		/// <summary>
		/// The last 64-bit value handed out. Interlocked reads and writes keep it from tearing on
		/// 32-bit processes.
		/// </summary>
		private static long TickCount64Base = 0;
		/// <summary>
		/// The source of the raw 32-bit reading, kept as a public static so another provider can be
		/// put in.
		/// </summary>
		public static IXLAVO.Util.IEnvironmentSystemTimeProvider SysTimeProvider = new Annotations.EnvironmentSystemTimeProvider();
		public static long TickCount
		{
			get
			{
				long tickCountBase64 = Interlocked.Read(ref TickCount64Base);
				uint tickCountBase32Top = (uint)((tickCountBase64 >> 32) & 0xFFFFFFFF);
				uint tickCountBase32Bot = (uint)((tickCountBase64) & 0xFFFFFFFF);
				// Casting to uint turns negative readings into the upper half of the range, so -1
				// becomes 4294967295 and the value keeps rising until it wraps to 0.
				uint tickCountCur32 = (uint)SysTimeProvider.Ticks();
				if(tickCountCur32 == tickCountBase32Bot)
				{
					// The low 32 bits have not changed.
					return tickCountBase64;
				}
				// Example of a wrap: the top half is 0, the bottom is 4294967000 and the current
				// reading is 200. Since 200 is below the bottom, the top becomes 1 and the result
				// is 4294967496.
				long tickCountTmp64;
				// The low 32 bits have risen. Do not increment top.
				if (tickCountCur32 > tickCountBase32Bot)
					tickCountTmp64 = ((long)tickCountBase32Top << 32) | (long)tickCountCur32;
				// The low 32 bits have wrapped around. Increment top.
				else
					tickCountTmp64 = (((long)tickCountBase32Top + 1) << 32) | (long)tickCountCur32;

				// Store the new base.
				long OrigTickCount64Base = Interlocked.Exchange(ref TickCount64Base, tickCountTmp64);
				// The new base has already been published, so the next call compares against this
				// reading.
				return tickCountTmp64;
			}
		}
	}
}

namespace Annotations
{
	/// <summary>
	/// The default provider returns Environment.TickCount, the milliseconds since system start.
	/// </summary>
	internal class EnvironmentSystemTimeProvider : IXLAVO.Util.IEnvironmentSystemTimeProvider
	{
		public int Ticks()
		{
			return System.Environment.TickCount;
		}
	}
}
