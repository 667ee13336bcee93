using System;
using System.Linq;

namespace IXLAVO.Util
{
	/// <summary>
	/// This class provides a base implementation of IConvertable that allows
	/// derived classes only to implement what they explicitly want.
	/// Classes derived from this one will throw InvalidCastException for all
	/// conversions unless they are overridden in the derived class.
	/// 
	/// This is useful to keep types from being easily converted for
	/// safety reasons or to provide type-specialized implementations of the
	/// conversion methods.
	/// </summary>
	public class ConvertibleBase : IConvertible
	{
		/// <summary>
		/// GetTypeCode also throws, so Convert and other framework code cannot pick a conversion
		/// path from it.
		/// </summary>
		TypeCode IConvertible.GetTypeCode()
		{
			throw new InvalidCastException();
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// Even IConvertible.ToString throws. Only the explicit interface path is blocked, and
		/// object.ToString is unaffected.
		/// </summary>
		string IConvertible.ToString(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// ToType throws for every target type, including the object's own type. Derived classes
		/// must override each conversion they want to allow.
		/// </summary>
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}
	}
}
