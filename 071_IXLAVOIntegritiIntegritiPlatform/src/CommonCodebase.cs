/*
 * Converts value-type structs to and from raw bytes, reads and writes their fixed-size character
 * fields as text, and maps between struct types, entity types, CLR types and module types through
 * StructInfo. The static constructor picks one text encoding when the type is first used, and
 * every text conversion here reads it. ToBytes and FromBytes do the marshalling that GetBytes, the
 * entity description and the list extraction build on. StringFromArr decodes through
 * ConvertFromTerminalString, and StringToArr encodes through ConvertToTerminalString, so both
 * directions use the same code page.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Globalization;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Every member is static. The only shared state is the encoding and part number that the
    /// static constructor sets.
    /// </summary>
    public class CommonCodebase
    {
		/// <summary>
		/// Set once by the static constructor and never reassigned afterwards. It is never null
		/// once the constructor has run, because each path ends with an encoding, ASCII in the
		/// catch.
		/// </summary>
		private static Encoding m_encoding;
		/// <summary>
		/// The number that follows "ISO-8859-" in the chosen encoding's body name, such as 15 for
		/// "iso-8859-15". It is 0 when the encoding is not in that family or when setup failed.
		/// </summary>
		private static int m_codepage;


		/// <summary>
		/// Callback that ExtractVariableSizedList invokes once for each whole struct it decodes
		/// from a buffer.
		/// </summary>
		public delegate void extracted_struct_delegate<s_type>( s_type instance );
		
		/// <summary>
		/// Tries three choices in order, stopping at the first that yields an encoding: the
		/// registry's OEM code page name, then an ISO 8859 encoding whose Windows code page matches
		/// the UI culture's ANSI code page, then ISO-8859-1. Any exception on the way leaves ASCII
		/// with part number 0.
		/// </summary>
		static CommonCodebase()
		{
			try
			{
				// If the key is missing, the null-conditional yields null. A missing value yields
				// the empty default, and a non-string value becomes null through the as cast. In
				// each case the lookup below finds nothing and control falls through to the
				// culture search.
				string encodingName = Microsoft.Win32.Registry.LocalMachine.OpenSubKey
								( "SYSTEM\\CurrentControlSet\\Control\\Nls\\CodePage" )
								?.GetValue( "OEMCP", "" ) as string;

				// The registry string is compared exactly with each EncodingInfo.Name. When
				// nothing equals it, registeredEncoding is null and the culture search runs.
				var registeredEncoding = Encoding.GetEncodings().FirstOrDefault( info => info.Name == encodingName );

				if ( registeredEncoding != null )
				m_encoding = Encoding.GetEncoding (registeredEncoding.CodePage );
				else
				{
				TextInfo textInfo = CultureInfo.CurrentUICulture.TextInfo;
				// Code pages 28591 to 28605 are the ISO 8859 encodings in .NET. They are tried in
				// ascending order, so the lowest matching code page wins.
				foreach ( EncodingInfo encodingInfo in Encoding.GetEncodings().Where( info => ( info.CodePage >= 28591) && ( info.CodePage <= 28605 )).OrderBy( info => info.CodePage) )
				{
				Encoding encoding = Encoding.GetEncoding (encodingInfo.CodePage );
				// WindowsCodePage maps each ISO encoding to its closest Windows code page. This
				// test therefore picks the ISO part that corresponds to the user's ANSI code page.
				if ( encoding.WindowsCodePage == textInfo.ANSICodePage )
				{
				m_encoding = encoding;
				break;
				}
				}
            }

				// Reached with m_encoding still null when the culture search found no match, or
				// when no encodings in that range were listed.
				if ( m_encoding == null )
				{
				m_encoding = Encoding.GetEncoding ("ISO-8859-1");
				}

				// BodyName is upper-cased so the test does not depend on the name's case. Example:
				// "iso-8859-2" becomes "ISO-8859-2", which contains the prefix.
				if ( m_encoding.BodyName.ToUpperInvariant().Contains( "ISO-8859-" ) )
				{
				// Strips the prefix and parses the rest. For "ISO-8859-15" this leaves "15",
				// giving 15. A suffix that is not numeric throws here and lands in the catch.
				m_codepage = Convert.ToInt32 (m_encoding.BodyName.ToUpperInvariant().Replace( "ISO-8859-", ""));
				}
				else
				{
                m_codepage = 0;
				}
			}
			catch (Exception )
			{
                // Any failure in the steps above, such as a registry access error or an
                // unavailable encoding, resets both fields together, so they never describe
                // different encodings.
                m_encoding = Encoding.ASCII;
                m_codepage = 0;
			}
		}
		
        
        /// <summary>
        /// Marshals a struct into a new byte array whose length is Marshal.SizeOf. The layout
        /// follows the struct's marshalling attributes.
        /// </summary>
        /// <summary>
        /// The value of a record field (031's door reader reads its time fields so).
        /// </summary>
        public static T FromBytes<T>(ref T field) where T : struct
        {
            return field;
        }

        /// <summary>
        /// Sets a record field (031's door writer sets its time fields so).
        /// </summary>
        public static void Assign<T>(ref T field, T value) where T : struct
        {
            field = value;
        }

        /// <summary>
        /// An IPv4 address held in a record's 32-bit field (031's general-program reader shows it so).
        /// </summary>
        public static System.Net.IPAddress ToIPAddress(uint address)
        {
            // The uint widens to the long overload, which takes the first octet from the lowest
            // byte. Example: 0x0100007F gives 127.0.0.1.
            return new System.Net.IPAddress(address);
        }

        /// <summary>
        /// The text form of a 16-byte IPv6 address.
        /// </summary>
        public static string ToIPv6String(byte[] address)
        {
            // IPAddress accepts a 4-byte or 16-byte array and throws ArgumentException for other
            // lengths, so a 4-byte array prints as IPv4.
            return new System.Net.IPAddress(address).ToString();
        }

        public static byte[] ToBytes<s_type>( s_type value ) where s_type : struct
		{
			// The size comes from the struct's marshalling layout, which can differ from its
			// managed size. The returned array always has exactly this length.
			int sizeValue = Marshal.SizeOf(value);
            IntPtr mem = Marshal.AllocHGlobal(sizeValue);
            // Passing false means no earlier contents at mem are freed first, which suits the
            // fresh, uninitialised block from AllocHGlobal.
            Marshal.StructureToPtr(value, mem, false);
            byte[] data = new byte[sizeValue];
            Marshal.Copy(mem, data, 0, sizeValue);
            Marshal.FreeHGlobal(mem);
            return data;
        }

        /// <summary>
        /// Decodes one struct from bytes starting at offset. If fewer bytes remain than the struct
        /// needs, the missing tail is read as zeros. An offset past the end of the array makes
        /// Array.Copy throw.
        /// </summary>
        public static s_type FromBytes<s_type>(byte[] bytes, int offset = 0) where s_type : struct
		{
			var size = Marshal.SizeOf(typeof(s_type));
			var srcData = new byte[size];
			// Example: the struct needs 8 bytes, the array holds 10 and offset is 6. Only 4 bytes
			// remain, so 4 are copied and the last 4 of srcData stay zero.
			if (bytes.Length - offset < size)
            {
				Array.Copy(bytes, offset, srcData, 0, bytes.Length-offset);
			}
			else
			{
				Array.Copy(bytes, offset, srcData, 0, size);
            }
            var mem = Marshal.AllocHGlobal(size);
			// The whole padded buffer is copied, so PtrToStructure always reads size initialised
			// bytes.
			Marshal.Copy(srcData, 0, mem, size);
			var result = (s_type) Marshal.PtrToStructure(mem, typeof(s_type));
			Marshal.FreeHGlobal(mem);
			return result;
		}
		
        
        /// <summary>
        /// Marshalled size of a structure type.
        /// </summary>
        /// <summary>
        /// count bytes of the struct's image from offset (012's EntityKey reads the first three bytes of a generic reference).
        /// </summary>
        public static byte[] GetBytes<s_type>(ref s_type value, int offset, int count) where s_type : struct
        {
            byte[] result = new byte[count];
            // Marshals the entire struct, then slices it. If offset plus count exceeds the
            // marshalled size, Array.Copy throws.
            Array.Copy(ToBytes(value), offset, result, 0, count);
            return result;
        }

        /// <summary>
        /// The text in the struct's character field (its first byte array), from start for length
        /// bytes (to the end when length is negative), up to the first NUL.
        /// </summary>
        public static string StringFromArr<s_type>(ref s_type value, int start = 0, int length = -1) where s_type : struct
        {
            // GetValue boxes the struct. A null array, meaning an unset field, is read as empty,
            // which yields "".
            byte[] field = (byte[])TextField(typeof(s_type)).GetValue(value) ?? new byte[0];
            // Example: a 20-byte field with start 4 and length 30 gives Min(30, 16) = 16 bytes.
            // When start is past the end, count goes negative and Take returns nothing.
            int count = length < 0 ? field.Length - start : Math.Min(length, field.Length - start);
            // Bytes are decoded with the terminal encoding, and the text stops at the first NUL.
            return ConvertFromTerminalString(field.Skip(start).Take(count).ToArray());
        }

        /// <summary>
        /// Writes the text into the struct's character field, cut to its size and padded with zeros.
        /// </summary>
        public static void StringToArr<s_type>(ref s_type value, string text) where s_type : struct
        {
            System.Reflection.FieldInfo info = TextField(typeof(s_type));
            // The field's byte count comes from its MarshalAs SizeConst, not from the array it
            // currently holds.
            MarshalAsAttribute marshal = (MarshalAsAttribute)Attribute.GetCustomAttribute(info, typeof(MarshalAsAttribute));
            byte[] field = new byte[marshal.SizeConst];
            byte[] bytes = ConvertToTerminalString(text);
            // Text longer than the field is cut to the field's size. Shorter text leaves the
            // remaining bytes zero. Text that fills the field exactly has no terminating NUL.
            Array.Copy(bytes, field, Math.Min(bytes.Length, field.Length));
            // Reflection's SetValue on an unboxed struct would only change a temporary copy.
            // Setting the field on one box and unboxing that box back into value is what makes the
            // change reach the caller's variable.
            object boxed = value;
            info.SetValue(boxed, field);
            value = (s_type)boxed;
        }

        private static System.Reflection.FieldInfo TextField(Type type)
        {
            // Finds the first public instance field of type byte[]. First throws
            // InvalidOperationException when the type has no such field.
            return type.GetFields().First(f => f.FieldType == typeof(byte[]));
        }

        /// <summary>
        /// A text for any entity reference, even one of an unknown type: the type and the raw bytes.
        /// (The name's spelling is its callers'.)
        /// </summary>
        public static string GetSafeEnittyDescription(ENTITY_T entity)
        {
            // Needs only ENTITY_T's type and marshalled bytes, not any per-type struct.
            // BitConverter writes the bytes as hyphen-separated hex pairs, for example bytes 01
            // and 2A appear as "01-2A".
            return string.Format("{0} [{1}]", entity.GetEntityType(), BitConverter.ToString(ToBytes(entity)));
        }

        public static int Marshal_SizeOf<s_type>() where s_type : struct
        {
            return Marshal.SizeOf(typeof(s_type));
        }

        /// <summary>
        /// A struct type counts as a module type when StructInfo gives it any module type other
        /// than UNKNOWN_MOD_TYPE.
        /// </summary>
        public static bool IsModuleType( STRUCT_TYPE_T type )
        {
            return StructInfo.Get(type).ModuleType != MOD_TYPES_T.UNKNOWN_MOD_TYPE;
        }

        
        /// <summary>
        /// This and the following converters each call StructInfo.Get, either with an enum value or
        /// with a CLR type, and return a single property of the result.
        /// </summary>
        public static Type EntityTypeT2EntityT( ENTITY_ENUM_T type )
        {
            return StructInfo.Get(type).EntityCLRType;
        }

        public static ENTITY_ENUM_T EntityTypeTFromEntityT( Type type )
        {
            return StructInfo.Get(type).EntityType;
        }


        public static Type StructTypeT2StructT( STRUCT_TYPE_T type )
        {
            return StructInfo.Get(type).CLRType;
        }

        public static STRUCT_TYPE_T StructTypeTFromStructT( Type type )
        {
            return StructInfo.Get(type).StructType;
        }
		

        public static STRUCT_TYPE_T EntityToStructType(ENTITY_T entity)
        {
            // For file entities, the struct type is stored in the entity itself in
            // m_fileid.m_file. Every other entity type goes through the StructInfo table.
            if ( ENTITY_ENUM_T.ET_FILE == entity.TYPE )
            {
                return entity.m_fileid.m_file;
            }
            return EntityTypeT2StructTypeT( entity.TYPE );
        }

        public static STRUCT_TYPE_T EntityTypeT2StructTypeT(ENTITY_ENUM_T type)
        {
            return StructInfo.Get(type).StructType;
        }

        public static ENTITY_ENUM_T EntityTypeTFromStructTypeT(STRUCT_TYPE_T type)
        {
            return StructInfo.Get(type).EntityType;
        }


        public static MOD_TYPES_T ModTypeFromStructType( STRUCT_TYPE_T type )
        {
            return StructInfo.Get(type).ModuleType;
        }

        public static int GenericStructSize( STRUCT_TYPE_T type )
        {
            // A struct type with no CLR type gives size 0 instead of a Marshal.SizeOf failure.
            Type type1 = StructTypeT2StructT( type );
            if ( null != type1 )
            {
                return Marshal.SizeOf( type1 );
            }
            return 0;
        }

        public static int GenericEntitySize( ENTITY_ENUM_T type )
        {
            STRUCT_TYPE_T struct_type = EntityTypeT2StructTypeT( type );
            // Entity types that map to NULL_S have no struct, so their size is 0.
            if ( STRUCT_TYPE_T.NULL_S == struct_type )
            {
                return 0;
            }
            return GenericStructSize( struct_type );
        }

        /// <summary>
        /// Returns a fixed version number for each struct type. Types listed with 0 and types not
        /// listed at all, which fall through to default, both give 0.
        /// </summary>
        public static UInt32 GenericStructVersion( STRUCT_TYPE_T type )
        {
			switch (type)
			{
				case STRUCT_TYPE_T.STR000_S:
					return 1;
				case STRUCT_TYPE_T.USER_S:
					return 6;
				case STRUCT_TYPE_T.STR002_S:
					return 0;
				case STRUCT_TYPE_T.STR003_S:
					return 0;
				case STRUCT_TYPE_T.STR004_S:
					return 0;
				case STRUCT_TYPE_T.QGRP_S:
					return 2;
				case STRUCT_TYPE_T.DTYPE_S:
					return 3;
				case STRUCT_TYPE_T.MGRP_S:
					return 5;
				case STRUCT_TYPE_T.PGRP_S:
					return 5;
				case STRUCT_TYPE_T.GPRG_S:
					return 4;
				case STRUCT_TYPE_T.DNS_S:
					return 3;
				case STRUCT_TYPE_T.FPLATE_S:
					return 4;
				case STRUCT_TYPE_T.PACTION_S:
					return 4;
				case STRUCT_TYPE_T.ILOCK_S:
					return 4;
				case STRUCT_TYPE_T.ALIST_S:
					return 2;
				case STRUCT_TYPE_T.FOREIGN_S:
					return 3;
				case STRUCT_TYPE_T.DLIST_S:
					return 2;
				case STRUCT_TYPE_T.FLIST_S:
					return 2;
				case STRUCT_TYPE_T.LLIST_S:
					return 2;
				case STRUCT_TYPE_T.XLIST_S:
					return 3;
				case STRUCT_TYPE_T.TLIST_S:
					return 3;
				case STRUCT_TYPE_T.TPERIOD_S:
					return 3;
				case STRUCT_TYPE_T.SCHEDULE_S:
					return 5;
				case STRUCT_TYPE_T.LCDMSG_S:
					return 3;
				case STRUCT_TYPE_T.AREA_S:
					return 3;
				case STRUCT_TYPE_T.DOOR_S:
					return 5;
				case STRUCT_TYPE_T.LIFT_S:
					return 7;
				case STRUCT_TYPE_T.INPUT_S:
					return 10;
				case STRUCT_TYPE_T.LGROUP_S:
					return 3;
				case STRUCT_TYPE_T.AUX_S:
					return 3;
				case STRUCT_TYPE_T.EOL_S:
					return 4;
				case STRUCT_TYPE_T.CARD_FORMAT_S:
					return 7;
				case STRUCT_TYPE_T.MACRO_S:
					return 2;
				case STRUCT_TYPE_T.AIRCON_S:
					return 2;
				case STRUCT_TYPE_T.CTASK_S:
					return 4;
				case STRUCT_TYPE_T.AUTO_S:
					return 2;
				case STRUCT_TYPE_T.TELNUM_S:
					return 2;
				case STRUCT_TYPE_T.GVAR_S:
					return 2;
				case STRUCT_TYPE_T.NIC_S:
					return 2;
				case STRUCT_TYPE_T.STR044_S:
					return 0;
				case STRUCT_TYPE_T.GTIMER_S:
					return 2;
				case STRUCT_TYPE_T.FLOOR_S:
					return 4;
				case STRUCT_TYPE_T.COMPARE_S:
					return 4;
				case STRUCT_TYPE_T.ALOGCAL_S:
					return 5;
				case STRUCT_TYPE_T.CARD_TEMPLATE_S:
					return 3;
				case STRUCT_TYPE_T.QDTYPE_S:
					return 3;
				case STRUCT_TYPE_T.LTYPE_S:
					return 3;
				case STRUCT_TYPE_T.QLTYPE_S:
					return 3;
				case STRUCT_TYPE_T.HOLIDAY_S:
					return 3;
				case STRUCT_TYPE_T.CENTITY_S:
					return 2;
				case STRUCT_TYPE_T.APARTMENT_S:
					return 2;
				case STRUCT_TYPE_T.ACTIONLIST_S:
					return 0;
				case STRUCT_TYPE_T.LOCKER_S:
					return 0;
				case STRUCT_TYPE_T.LBANK_S:
					return 0;
				case STRUCT_TYPE_T.STR062_S:
					return 0;
				case STRUCT_TYPE_T.STR063_S:
					return 0;
				case STRUCT_TYPE_T.CM_MOD_S:
					return 10;
				case STRUCT_TYPE_T.LT_MOD_S:
					return 6;
				case STRUCT_TYPE_T.STR066_S:
					return 3;
				case STRUCT_TYPE_T.STR069_S:
					return 0;
				case STRUCT_TYPE_T.STR074_S:
					return 4;
				case STRUCT_TYPE_T.PM_MOD_S:
					return 3;
				case STRUCT_TYPE_T.STR077_S:
					return 0;
				case STRUCT_TYPE_T.STR078_S:
					return 0;
				case STRUCT_TYPE_T.STR079_S:
					return 0;
				case STRUCT_TYPE_T.GT_MOD_S:
					return 8;
				case STRUCT_TYPE_T.ZE_MOD_S:
					return 7;
				case STRUCT_TYPE_T.TR_MOD_S:
					return 6;
				case STRUCT_TYPE_T.FR_MOD_S:
					return 7;
				case STRUCT_TYPE_T.RE_MOD_S:
					return 6;
				case STRUCT_TYPE_T.STR087_S:
					return 0;
				case STRUCT_TYPE_T.STR088_S:
					return 0;
				case STRUCT_TYPE_T.STR089_S:
					return 0;
				case STRUCT_TYPE_T.STR090_S:
					return 0;
				case STRUCT_TYPE_T.STR091_S:
					return 0;
				case STRUCT_TYPE_T.STR092_S:
					return 0;
				case STRUCT_TYPE_T.STR093_S:
					return 0;
				case STRUCT_TYPE_T.STR094_S:
					return 0;
				case STRUCT_TYPE_T.STR095_S:
					return 0;
				case STRUCT_TYPE_T.VM_MOD_S:
					return 0;
				case STRUCT_TYPE_T.STR097_S:
					return 0;
				case STRUCT_TYPE_T.STR098_S:
					return 0;
				case STRUCT_TYPE_T.STR099_S:
					return 0;
				case STRUCT_TYPE_T.STR100_S:
					return 0;
				case STRUCT_TYPE_T.STR101_S:
					return 0;
				case STRUCT_TYPE_T.STR102_S:
					return 0;
				case STRUCT_TYPE_T.STR103_S:
					return 0;
				case STRUCT_TYPE_T.STR104_S:
					return 0;
				case STRUCT_TYPE_T.STR105_S:
					return 0;
				case STRUCT_TYPE_T.STR106_S:
					return 0;
				case STRUCT_TYPE_T.STR107_S:
					return 0;
				case STRUCT_TYPE_T.STR108_S:
					return 0;
				case STRUCT_TYPE_T.STR109_S:
					return 0;
				case STRUCT_TYPE_T.STR110_S:
					return 0;
				case STRUCT_TYPE_T.STR111_S:
					return 0;
				case STRUCT_TYPE_T.STR112_S:
					return 0;
				case STRUCT_TYPE_T.STR113_S:
					return 0;
				case STRUCT_TYPE_T.STR114_S:
					return 0;
				case STRUCT_TYPE_T.STR115_S:
					return 0;
				case STRUCT_TYPE_T.STR116_S:
					return 0;
				case STRUCT_TYPE_T.STR117_S:
					return 0;
				case STRUCT_TYPE_T.STR118_S:
					return 0;
				case STRUCT_TYPE_T.STR119_S:
					return 0;
				case STRUCT_TYPE_T.STR120_S:
					return 0;
				case STRUCT_TYPE_T.STR121_S:
					return 0;
				case STRUCT_TYPE_T.STR122_S:
					return 0;
				case STRUCT_TYPE_T.STR123_S:
					return 0;
				case STRUCT_TYPE_T.STR124_S:
					return 0;
				case STRUCT_TYPE_T.STR125_S:
					return 0;
				case STRUCT_TYPE_T.STR126_S:
					return 0;
				case STRUCT_TYPE_T.STR127_S:
					return 0;
				case STRUCT_TYPE_T.STR128_S:
					return 0;
				case STRUCT_TYPE_T.STR129_S:
					return 0;
				case STRUCT_TYPE_T.STR130_S:
					return 0;
				case STRUCT_TYPE_T.STR131_S:
					return 0;
				case STRUCT_TYPE_T.STR132_S:
					return 0;
				case STRUCT_TYPE_T.STR133_S:
					return 0;
				case STRUCT_TYPE_T.STR134_S:
					return 0;
				case STRUCT_TYPE_T.STR135_S:
					return 0;
				case STRUCT_TYPE_T.STR136_S:
					return 0;
				case STRUCT_TYPE_T.STR137_S:
					return 0;
				case STRUCT_TYPE_T.STR138_S:
					return 0;
				case STRUCT_TYPE_T.STR139_S:
					return 0;
				case STRUCT_TYPE_T.STR140_S:
					return 0;
				case STRUCT_TYPE_T.STR141_S:
					return 0;
				case STRUCT_TYPE_T.STR142_S:
					return 0;
				case STRUCT_TYPE_T.STR143_S:
					return 0;
				case STRUCT_TYPE_T.STR144_S:
					return 0;
				case STRUCT_TYPE_T.STR145_S:
					return 0;
				case STRUCT_TYPE_T.STR146_S:
					return 0;
				case STRUCT_TYPE_T.STR147_S:
					return 0;
				case STRUCT_TYPE_T.STR148_S:
					return 0;
				case STRUCT_TYPE_T.STR149_S:
					return 0;
				case STRUCT_TYPE_T.STR150_S:
					return 0;
				case STRUCT_TYPE_T.STR151_S:
					return 0;
				case STRUCT_TYPE_T.STR152_S:
					return 0;
				case STRUCT_TYPE_T.STR153_S:
					return 0;
				case STRUCT_TYPE_T.STR154_S:
					return 0;
				case STRUCT_TYPE_T.STR155_S:
					return 0;
				case STRUCT_TYPE_T.STR156_S:
					return 0;
				case STRUCT_TYPE_T.STR157_S:
					return 0;
				case STRUCT_TYPE_T.STR158_S:
					return 0;
				case STRUCT_TYPE_T.STR159_S:
					return 0;
				case STRUCT_TYPE_T.STR160_S:
					return 0;
				case STRUCT_TYPE_T.STR161_S:
					return 0;
				case STRUCT_TYPE_T.STR162_S:
					return 0;
				case STRUCT_TYPE_T.STR163_S:
					return 0;
				case STRUCT_TYPE_T.STR164_S:
					return 0;
				case STRUCT_TYPE_T.STR165_S:
					return 0;
				case STRUCT_TYPE_T.STR166_S:
					return 0;
				case STRUCT_TYPE_T.STR167_S:
					return 0;
				case STRUCT_TYPE_T.STR168_S:
					return 0;
				case STRUCT_TYPE_T.STR169_S:
					return 0;
				case STRUCT_TYPE_T.STR170_S:
					return 0;
				case STRUCT_TYPE_T.STR171_S:
					return 0;
				case STRUCT_TYPE_T.STR172_S:
					return 0;
				case STRUCT_TYPE_T.STR173_S:
					return 0;
				case STRUCT_TYPE_T.STR174_S:
					return 0;
				case STRUCT_TYPE_T.STR175_S:
					return 0;
				case STRUCT_TYPE_T.STR176_S:
					return 0;
				case STRUCT_TYPE_T.STR177_S:
					return 0;
				case STRUCT_TYPE_T.STR178_S:
					return 0;
				case STRUCT_TYPE_T.STR179_S:
					return 0;
				case STRUCT_TYPE_T.STR180_S:
					return 0;
				case STRUCT_TYPE_T.STR181_S:
					return 0;
				case STRUCT_TYPE_T.STR182_S:
					return 0;
				case STRUCT_TYPE_T.STR183_S:
					return 0;
				case STRUCT_TYPE_T.STR184_S:
					return 0;
				case STRUCT_TYPE_T.STR185_S:
					return 0;
				case STRUCT_TYPE_T.STR186_S:
					return 0;
				case STRUCT_TYPE_T.STR187_S:
					return 0;
				case STRUCT_TYPE_T.STR188_S:
					return 0;
				case STRUCT_TYPE_T.STR189_S:
					return 0;
				case STRUCT_TYPE_T.STR190_S:
					return 0;
				case STRUCT_TYPE_T.STR191_S:
					return 0;
				case STRUCT_TYPE_T.STR192_S:
					return 0;
				case STRUCT_TYPE_T.STR193_S:
					return 0;
				case STRUCT_TYPE_T.STR194_S:
					return 0;
				case STRUCT_TYPE_T.STR195_S:
					return 0;
				case STRUCT_TYPE_T.STR196_S:
					return 0;
				case STRUCT_TYPE_T.STR197_S:
					return 0;
				case STRUCT_TYPE_T.STR198_S:
					return 0;
				case STRUCT_TYPE_T.STR199_S:
					return 0;
				case STRUCT_TYPE_T.STR200_S:
					return 0;
				case STRUCT_TYPE_T.STR201_S:
					return 0;
				case STRUCT_TYPE_T.STR202_S:
					return 0;
				case STRUCT_TYPE_T.STR203_S:
					return 0;
				case STRUCT_TYPE_T.STR204_S:
					return 0;
				case STRUCT_TYPE_T.STR205_S:
					return 0;
				case STRUCT_TYPE_T.STR206_S:
					return 0;
				case STRUCT_TYPE_T.STR207_S:
					return 0;
				case STRUCT_TYPE_T.STR208_S:
					return 0;
				case STRUCT_TYPE_T.STR209_S:
					return 0;
				case STRUCT_TYPE_T.STR210_S:
					return 0;
				case STRUCT_TYPE_T.STR211_S:
					return 0;
				case STRUCT_TYPE_T.STR212_S:
					return 0;
				case STRUCT_TYPE_T.STR213_S:
					return 0;
				case STRUCT_TYPE_T.STR214_S:
					return 0;
				case STRUCT_TYPE_T.STR215_S:
					return 0;
				case STRUCT_TYPE_T.STR216_S:
					return 0;
				case STRUCT_TYPE_T.STR217_S:
					return 0;
				case STRUCT_TYPE_T.STR218_S:
					return 0;
				case STRUCT_TYPE_T.STR219_S:
					return 0;
				case STRUCT_TYPE_T.STR220_S:
					return 0;
				case STRUCT_TYPE_T.STR221_S:
					return 0;
				case STRUCT_TYPE_T.STR222_S:
					return 0;
				case STRUCT_TYPE_T.STR223_S:
					return 0;
				case STRUCT_TYPE_T.STR224_S:
					return 0;
				case STRUCT_TYPE_T.STR225_S:
					return 0;
				case STRUCT_TYPE_T.STR226_S:
					return 0;
				case STRUCT_TYPE_T.STR227_S:
					return 0;
				case STRUCT_TYPE_T.STR228_S:
					return 0;
				case STRUCT_TYPE_T.STR229_S:
					return 0;
				case STRUCT_TYPE_T.STR230_S:
					return 0;
				case STRUCT_TYPE_T.STR231_S:
					return 0;
				case STRUCT_TYPE_T.STR232_S:
					return 0;
				case STRUCT_TYPE_T.STR233_S:
					return 0;
				case STRUCT_TYPE_T.STR234_S:
					return 0;
				case STRUCT_TYPE_T.STR235_S:
					return 0;
				case STRUCT_TYPE_T.STR236_S:
					return 0;
				case STRUCT_TYPE_T.STR237_S:
					return 0;
				case STRUCT_TYPE_T.STR238_S:
					return 0;
				case STRUCT_TYPE_T.STR239_S:
					return 0;
				case STRUCT_TYPE_T.STR240_S:
					return 0;
				case STRUCT_TYPE_T.STR241_S:
					return 0;
				case STRUCT_TYPE_T.STR242_S:
					return 0;
				case STRUCT_TYPE_T.STR243_S:
					return 0;
				case STRUCT_TYPE_T.STR244_S:
					return 0;
				case STRUCT_TYPE_T.STR245_S:
					return 0;
				case STRUCT_TYPE_T.STR246_S:
					return 0;
				case STRUCT_TYPE_T.STR247_S:
					return 0;
				case STRUCT_TYPE_T.STR248_S:
					return 0;
				case STRUCT_TYPE_T.STR249_S:
					return 0;
				case STRUCT_TYPE_T.STR250_S:
					return 0;
				case STRUCT_TYPE_T.STR251_S:
					return 0;
				case STRUCT_TYPE_T.STR252_S:
					return 0;
				case STRUCT_TYPE_T.STR253_S:
					return 0;
				case STRUCT_TYPE_T.STR254_S:
					return 0;
				case STRUCT_TYPE_T.STR255_S:
					return 0;
				default:
					return 0;
			}   
		}


		public static byte[] ConvertToTerminalString(string val)
        {
            Encoding terminalEncoding = GetCurrentTerminalEncoder();
			// A null string is treated as empty, and every '&' is removed before encoding.
			// Example: "A&B" is encoded as "AB".
			byte[] utf8StrBytes = Encoding.UTF8.GetBytes( (val ?? "").Replace("&", ""));

            // Characters that the terminal encoding cannot represent are handled by that
            // encoding's fallback, so the output can be lossy. The byte count follows the target
            // encoding, not the string length.
            return Encoding.Convert(Encoding.UTF8, terminalEncoding,
                                            utf8StrBytes);

        }

        public static string ConvertFromTerminalString(byte[] data)
        {
            // A null array makes Encoding.Convert throw ArgumentNullException.
            var utf = Encoding.Convert(GetCurrentTerminalEncoder(), Encoding.UTF8, data);
            string str = Encoding.UTF8.GetString(utf);

            // Cuts the text at the first NUL, which ends fixed-size fields. Example: bytes
            // 'O','K',0,'X' give "OK".
            int idx = str.IndexOf('\0');
            return (idx >= 0 ? str.Substring(0, idx) : str);
        }	

        public static Encoding GetCurrentTerminalEncoder()
		{
            return m_encoding;
		}
		
		/// <summary>
		/// The ISO 8859 part number set at startup, or 0.
		/// </summary>
		public static int GetCurrentTerminalISO8859CodePage()
		{
            return m_codepage;
		}	

        public static void ExtractVariableSizedList<STRUCT_TO_EXTRACT>( byte[] pBuffer, int nStartOffset, extracted_struct_delegate<STRUCT_TO_EXTRACT> process_found_struct ) where STRUCT_TO_EXTRACT : struct
		{
			// Entries are packed back to back, each taking exactly the struct's marshalled size.
			int nEntryStride = Marshal.SizeOf( typeof( STRUCT_TO_EXTRACT ) );
			// The condition means nOffset + nEntryStride <= pBuffer.Length, so only whole entries
			// are read. Example: with stride 6, a 20-byte buffer and start 2, entries are read at
			// offsets 2, 8 and 14. The loop stops at 20, and trailing partial bytes are ignored.
			for ( int nOffset = nStartOffset; nOffset < pBuffer.Length - (nEntryStride - 1); nOffset += nEntryStride )
			{
				STRUCT_TO_EXTRACT extracted_struct = CommonCodebase.FromBytes<STRUCT_TO_EXTRACT>(pBuffer, nOffset );
				// With a null callback the entries are still decoded but then discarded.
				if ( null != process_found_struct) process_found_struct( extracted_struct );
			}
		}

		
    }
}
