/*
 * Holds sixteen MOD_RECORD_T values inline as a fixed-size value type that can be read by index or
 * enumerated like a collection. The indexer maps each index from 0 to 15 onto one named field
 * through a switch, and both enumerators walk the same fields in that same order. Because the
 * whole array lives inside the struct, copying the struct copies all sixteen records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
	/// <summary>
	/// Sequential layout with Pack=1 keeps the fields in declaration order with no padding between
	/// them when marshalled, so element0 to element15 sit back to back in the native view.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack=1)]
	public struct MOD_RECORD_T_ctask__COMPLEXARRAY_16 : IMatrixComplexArray<MOD_RECORD_T>
	{
		/// <summary>
		/// Fixed at 16 to match the sixteen element fields, so valid indices run from 0 to 15.
		/// </summary>
		public int Count{ get { return 16;}}

		// The run length under the name 031 reads it by.
		public int Length { get { return Count; } }
		/// <summary>
		/// Yields element0 first and element15 last. An iterator in a struct works on a copy of the
		/// struct taken when this method is called, so later writes to the original are not seen.
		/// </summary>
		public IEnumerator<MOD_RECORD_T> GetEnumerator()
		{
			yield return this.element0; 
			yield return this.element1; 
			yield return this.element2; 
			yield return this.element3; 
			yield return this.element4; 
			yield return this.element5; 
			yield return this.element6; 
			yield return this.element7; 
			yield return this.element8; 
			yield return this.element9; 
			yield return this.element10; 
			yield return this.element11; 
			yield return this.element12; 
			yield return this.element13; 
			yield return this.element14; 
			yield return this.element15; 
		}
		/// <summary>
		/// Walks the fields in the same order as the generic enumerator, so non-generic callers see
		/// the same sequence.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			yield return this.element0; 
			yield return this.element1; 
			yield return this.element2; 
			yield return this.element3; 
			yield return this.element4; 
			yield return this.element5; 
			yield return this.element6; 
			yield return this.element7; 
			yield return this.element8; 
			yield return this.element9; 
			yield return this.element10; 
			yield return this.element11; 
			yield return this.element12; 
			yield return this.element13; 
			yield return this.element14; 
			yield return this.element15; 
		}
		public MOD_RECORD_T this[int index]
		{
			get
			{
				// Any index outside 0 to 15, negative ones included, reaches the default case and
				// throws.
				switch (index)
					{
					case 0:
						{
							return this.element0;
						}
						case 1:
						{
							return this.element1;
						}
						case 2:
						{
							return this.element2;
						}
						case 3:
						{
							return this.element3;
						}
						case 4:
						{
							return this.element4;
						}
						case 5:
						{
							return this.element5;
						}
						case 6:
						{
							return this.element6;
						}
						case 7:
						{
							return this.element7;
						}
						case 8:
						{
							return this.element8;
						}
						case 9:
						{
							return this.element9;
						}
						case 10:
						{
							return this.element10;
						}
						case 11:
						{
							return this.element11;
						}
						case 12:
						{
							return this.element12;
						}
						case 13:
						{
							return this.element13;
						}
						case 14:
						{
							return this.element14;
						}
						case 15:
						{
							return this.element15;
						}
						default:
						{
							throw new ArgumentOutOfRangeException();
						}
				}
			}
			// An index outside 0 to 15 leaves every field unchanged and throws nothing. On a
			// struct, setting through a copy changes only that copy.
			set
			{
				switch (index)
				{
					case 0:
					{
						this.element0 = value;
						break;
					}
					case 1:
					{
						this.element1 = value;
						break;
					}
					case 2:
					{
						this.element2 = value;
						break;
					}
					case 3:
					{
						this.element3 = value;
						break;
					}
					case 4:
					{
						this.element4 = value;
						break;
					}
					case 5:
					{
						this.element5 = value;
						break;
					}
					case 6:
					{
						this.element6 = value;
						break;
					}
					case 7:
					{
						this.element7 = value;
						break;
					}
					case 8:
					{
						this.element8 = value;
						break;
					}
					case 9:
					{
						this.element9 = value;
						break;
					}
					case 10:
					{
						this.element10 = value;
						break;
					}
					case 11:
					{
						this.element11 = value;
						break;
					}
					case 12:
					{
						this.element12 = value;
						break;
					}
					case 13:
					{
						this.element13 = value;
						break;
					}
					case 14:
					{
						this.element14 = value;
						break;
					}
					case 15:
					{
						this.element15 = value;
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}
		/// <summary>
		/// Field order fixes both the marshalled layout and the order the enumerators return, so
		/// reordering these fields changes both.
		/// </summary>
		MOD_RECORD_T element0;
		MOD_RECORD_T element1;
		MOD_RECORD_T element2;
		MOD_RECORD_T element3;
		MOD_RECORD_T element4;
		MOD_RECORD_T element5;
		MOD_RECORD_T element6;
		MOD_RECORD_T element7;
		MOD_RECORD_T element8;
		MOD_RECORD_T element9;
		MOD_RECORD_T element10;
		MOD_RECORD_T element11;
		MOD_RECORD_T element12;
		MOD_RECORD_T element13;
		MOD_RECORD_T element14;
		MOD_RECORD_T element15;

	}
}
