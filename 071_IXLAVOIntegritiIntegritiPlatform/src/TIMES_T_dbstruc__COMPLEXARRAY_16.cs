/*
 * Holds sixteen TIMES_T values inline as a fixed-length array inside one byte-packed struct. The
 * data lives in the sixteen private fields. The indexer maps a zero-based position to one field,
 * the two enumerators walk the same fields in declaration order, and Count fixes the length at 16.
 * As a value type, every copy carries its own sixteen elements.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions {
#region AUTO-GENERATED FILE - DO NOT MODIFY
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields in declaration order with no padding
    /// between them, so reordering or inserting a field would shift where every later element sits
    /// in memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TIMES_T_dbstruc__COMPLEXARRAY_16: IMatrixComplexArray<TIMES_T> {

        /// <summary>
        /// Element 0 of the array. The number in each field name is one more than the index that
        /// reaches it, so TIME_HD_1 is index 0 and TIME_HD_16 is index 15.
        /// </summary>
        private TIMES_T TIME_HD_1;

        private TIMES_T TIME_HD_2;

        private TIMES_T TIME_HD_3;

        private TIMES_T TIME_HD_4;

        private TIMES_T TIME_HD_5;

        private TIMES_T TIME_HD_6;

        private TIMES_T TIME_HD_7;

        private TIMES_T TIME_HD_8;

        private TIMES_T TIME_HD_9;

        private TIMES_T TIME_HD_10;

        private TIMES_T TIME_HD_11;

        private TIMES_T TIME_HD_12;

        private TIMES_T TIME_HD_13;

        private TIMES_T TIME_HD_14;

        private TIMES_T TIME_HD_15;

        /// <summary>
        /// Last element, index 15. A seventeenth field would also need Count, both enumerators and
        /// both indexer switches extended to match.
        /// </summary>
        private TIMES_T TIME_HD_16;

        /// <summary>
        /// Fixed at 16, the number of fields and of indexer cases. It does not track how many
        /// elements hold meaningful data.
        /// </summary>
        public int Count {
            get {
                return 16;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        /// <summary>
        /// Yields the fields in index order 0 to 15. An iterator declared in a struct works on a
        /// copy of the instance taken when it is called, so values set through the indexer after
        /// that call are not seen by the enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerator<TIMES_T> GetEnumerator() {
            yield return this.TIME_HD_1;
            yield return this.TIME_HD_2;
            yield return this.TIME_HD_3;
            yield return this.TIME_HD_4;
            yield return this.TIME_HD_5;
            yield return this.TIME_HD_6;
            yield return this.TIME_HD_7;
            yield return this.TIME_HD_8;
            yield return this.TIME_HD_9;
            yield return this.TIME_HD_10;
            yield return this.TIME_HD_11;
            yield return this.TIME_HD_12;
            yield return this.TIME_HD_13;
            yield return this.TIME_HD_14;
            yield return this.TIME_HD_15;
            yield return this.TIME_HD_16;
        }

        /// <summary>
        /// Non-generic form yielding the same sixteen fields in the same order, each value boxed as
        /// object.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            yield return this.TIME_HD_1;
            yield return this.TIME_HD_2;
            yield return this.TIME_HD_3;
            yield return this.TIME_HD_4;
            yield return this.TIME_HD_5;
            yield return this.TIME_HD_6;
            yield return this.TIME_HD_7;
            yield return this.TIME_HD_8;
            yield return this.TIME_HD_9;
            yield return this.TIME_HD_10;
            yield return this.TIME_HD_11;
            yield return this.TIME_HD_12;
            yield return this.TIME_HD_13;
            yield return this.TIME_HD_14;
            yield return this.TIME_HD_15;
            yield return this.TIME_HD_16;
        }

        /// <summary>
        /// Maps a zero-based index to one field by a switch. For example, index 5 reads or writes
        /// TIME_HD_6 and index 15 reaches TIME_HD_16.
        /// </summary>
        public TIMES_T this[int index] {
            get {
                switch (index) {
                    case 0:
                        return this.TIME_HD_1;
                    case 1:
                        return this.TIME_HD_2;
                    case 2:
                        return this.TIME_HD_3;
                    case 3:
                        return this.TIME_HD_4;
                    case 4:
                        return this.TIME_HD_5;
                    case 5:
                        return this.TIME_HD_6;
                    case 6:
                        return this.TIME_HD_7;
                    case 7:
                        return this.TIME_HD_8;
                    case 8:
                        return this.TIME_HD_9;
                    case 9:
                        return this.TIME_HD_10;
                    case 10:
                        return this.TIME_HD_11;
                    case 11:
                        return this.TIME_HD_12;
                    case 12:
                        return this.TIME_HD_13;
                    case 13:
                        return this.TIME_HD_14;
                    case 14:
                        return this.TIME_HD_15;
                    case 15:
                        return this.TIME_HD_16;
                    // Any index below 0 or above 15 throws, so a reader that loops from 0 up to
                    // Count or Length stays in range.
                    default: throw new System.ArgumentOutOfRangeException();
                }
            }
            // Assigns into this instance only. If the struct has been copied into another
            // variable, the write changes that copy and the original keeps its old value.
            set {
                switch (index) {
                    case 0:
                        this.TIME_HD_1 = value;
                        break;
                    case 1:
                        this.TIME_HD_2 = value;
                        break;
                    case 2:
                        this.TIME_HD_3 = value;
                        break;
                    case 3:
                        this.TIME_HD_4 = value;
                        break;
                    case 4:
                        this.TIME_HD_5 = value;
                        break;
                    case 5:
                        this.TIME_HD_6 = value;
                        break;
                    case 6:
                        this.TIME_HD_7 = value;
                        break;
                    case 7:
                        this.TIME_HD_8 = value;
                        break;
                    case 8:
                        this.TIME_HD_9 = value;
                        break;
                    case 9:
                        this.TIME_HD_10 = value;
                        break;
                    case 10:
                        this.TIME_HD_11 = value;
                        break;
                    case 11:
                        this.TIME_HD_12 = value;
                        break;
                    case 12:
                        this.TIME_HD_13 = value;
                        break;
                    case 13:
                        this.TIME_HD_14 = value;
                        break;
                    case 14:
                        this.TIME_HD_15 = value;
                        break;
                    case 15:
                        this.TIME_HD_16 = value;
                        break;
                }
            }
        }
    }
#endregion
}
