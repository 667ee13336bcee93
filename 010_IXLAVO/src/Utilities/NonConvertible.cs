/*
 * Implements IConvertible so that every conversion fails: each conversion member throws
 * InvalidCastException, and only GetTypeCode answers, reporting Object.
 */
using System;


namespace Utilities
{
	public class NonConvertible : IConvertible
	{
		public NonConvertible() { }

		/// <summary>
		/// TypeCode.Object classes the value as a general object rather than a primitive type.
		/// </summary>
		TypeCode IConvertible.GetTypeCode() { return TypeCode.Object; }

		/// <summary>
		/// The members are implemented explicitly, so they are reachable only through an
		/// IConvertible reference such as the one Convert methods use; e.g. Convert.ToInt32 on an
		/// instance throws InvalidCastException.
		/// </summary>
		bool IConvertible.ToBoolean(IFormatProvider provider) { throw new InvalidCastException(); }
		byte IConvertible.ToByte(IFormatProvider provider) { throw new InvalidCastException(); }
		char IConvertible.ToChar(IFormatProvider provider) { throw new InvalidCastException(); }
		DateTime IConvertible.ToDateTime(IFormatProvider provider) { throw new InvalidCastException(); }
		decimal IConvertible.ToDecimal(IFormatProvider provider) { throw new InvalidCastException(); }
		double IConvertible.ToDouble(IFormatProvider provider) { throw new InvalidCastException(); }
		short IConvertible.ToInt16(IFormatProvider provider) { throw new InvalidCastException(); }
		int IConvertible.ToInt32(IFormatProvider provider) { throw new InvalidCastException(); }
		long IConvertible.ToInt64(IFormatProvider provider) { throw new InvalidCastException(); }
		sbyte IConvertible.ToSByte(IFormatProvider provider) { throw new InvalidCastException(); }
		float IConvertible.ToSingle(IFormatProvider provider) { throw new InvalidCastException(); }
		/// <summary>
		/// Even string conversion through IConvertible throws, though ToString() inherited from
		/// object is unaffected.
		/// </summary>
		string IConvertible.ToString(IFormatProvider provider) { throw new InvalidCastException(); }
		object IConvertible.ToType(Type conversionType, IFormatProvider provider) { throw new InvalidCastException(); }
		ushort IConvertible.ToUInt16(IFormatProvider provider) { throw new InvalidCastException(); }
		uint IConvertible.ToUInt32(IFormatProvider provider) { throw new InvalidCastException(); }
		ulong IConvertible.ToUInt64(IFormatProvider provider) { throw new InvalidCastException(); }
	}
}
