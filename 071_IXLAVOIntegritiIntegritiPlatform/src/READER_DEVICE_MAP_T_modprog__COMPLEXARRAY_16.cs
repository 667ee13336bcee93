/*
 * Holds exactly sixteen READER_DEVICE_MAP_T values inline as separate fields, giving the block a
 * fixed, array-like memory layout, and exposes them through IMatrixComplexArray as a sized,
 * indexable, enumerable sequence. The indexer maps positions 0 to 15 onto the fields one to one.
 * Both enumerators walk the same fields in the same order, so the i-th value from enumeration
 * matches this[i].
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IXLAVO.Util;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Sequential layout with Pack = 1 places the sixteen fields back to back with no padding
    /// between them, so the struct occupies 16 times the size of one READER_DEVICE_MAP_T, matching
    /// a packed sixteen-entry array when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct READER_DEVICE_MAP_T_modprog__COMPLEXARRAY_16 : IMatrixComplexArray<READER_DEVICE_MAP_T>
    {
        /// <summary>
        /// Field order fixes both memory offset and index: elementN sits at offset N times the
        /// element size and answers this[N].
        /// </summary>
        private READER_DEVICE_MAP_T element0;
        private READER_DEVICE_MAP_T element1;
        private READER_DEVICE_MAP_T element2;
        private READER_DEVICE_MAP_T element3;
        private READER_DEVICE_MAP_T element4;
        private READER_DEVICE_MAP_T element5;
        private READER_DEVICE_MAP_T element6;
        private READER_DEVICE_MAP_T element7;
        private READER_DEVICE_MAP_T element8;
        private READER_DEVICE_MAP_T element9;
        private READER_DEVICE_MAP_T element10;
        private READER_DEVICE_MAP_T element11;
        private READER_DEVICE_MAP_T element12;
        private READER_DEVICE_MAP_T element13;
        private READER_DEVICE_MAP_T element14;
        private READER_DEVICE_MAP_T element15;

        /// <summary>
        /// Fixed at 16 because the field count is fixed; adding or removing a field means changing
        /// this value, the switch cases and both enumerators together.
        /// </summary>
        public int Count => 16;

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }
        /// <summary>
        /// Because this is a struct, the iterator works on a copy of the struct taken when
        /// GetEnumerator is called, so writes through the indexer after that point are not seen by
        /// an enumeration already under way.
        /// </summary>
        public IEnumerator<READER_DEVICE_MAP_T> GetEnumerator()
        {
            yield return element0; //0
            yield return element1; //1
            yield return element2; //2
            yield return element3; //3
            yield return element4; //4
            yield return element5; //5
            yield return element6; //6
            yield return element7; //7
            yield return element8; //8
            yield return element9; //9
            yield return element10; //10
            yield return element11; //11
            yield return element12; //12
            yield return element13; //13
            yield return element14; //14
            yield return element15; //15
            yield break;
        }

        /// <summary>
        /// The non-generic form yields the same sixteen values in the same order as the generic
        /// enumerator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            yield return element0; //0
            yield return element1; //1
            yield return element2; //2
            yield return element3; //3
            yield return element4; //4
            yield return element5; //5
            yield return element6; //6
            yield return element7; //7
            yield return element8; //8
            yield return element9; //9
            yield return element10; //10
            yield return element11; //11
            yield return element12; //12
            yield return element13; //13
            yield return element14; //14
            yield return element15; //15
            yield break;
        }

        /// <summary>
        /// Works on this struct value itself; when called on a copy, such as one returned from a
        /// property, a set changes only that copy.
        /// </summary>
        public READER_DEVICE_MAP_T this[int index]
        {
            get
            {
                // Indices outside 0 to 15, for example 16 or -1, fall to the default case and
                // throw ArgumentOutOfRangeException.
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    case 8: return element8;
                    case 9: return element9;
                    case 10: return element10;
                    case 11: return element11;
                    case 12: return element12;
                    case 13: return element13;
                    case 14: return element14;
                    case 15: return element15;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: { element0 = value; break; }
                    case 1: { element1 = value; break; }
                    case 2: { element2 = value; break; }
                    case 3: { element3 = value; break; }
                    case 4: { element4 = value; break; }
                    case 5: { element5 = value; break; }
                    case 6: { element6 = value; break; }
                    case 7: { element7 = value; break; }
                    case 8: { element8 = value; break; }
                    case 9: { element9 = value; break; }
                    case 10: { element10 = value; break; }
                    case 11: { element11 = value; break; }
                    case 12: { element12 = value; break; }
                    case 13: { element13 = value; break; }
                    case 14: { element14 = value; break; }
                    case 15: { element15 = value; break; }
                }
            }
        }
    }
}
