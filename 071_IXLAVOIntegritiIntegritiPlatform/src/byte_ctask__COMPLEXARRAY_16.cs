using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 16 byte entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct byte_ctask__COMPLEXARRAY_16 : IMatrixComplexArray<byte>
    {
        private byte field0;
        private byte field1;
        private byte field2;
        private byte field3;
        private byte field4;
        private byte field5;
        private byte field6;
        private byte field7;
        private byte field8;
        private byte field9;
        private byte field10;
        private byte field11;
        private byte field12;
        private byte field13;
        private byte field14;
        private byte field15;

        public int Count
        {
            get
            {
                return 16;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<byte> GetEnumerator()
        {
            yield return field0;
            yield return field1;
            yield return field2;
            yield return field3;
            yield return field4;
            yield return field5;
            yield return field6;
            yield return field7;
            yield return field8;
            yield return field9;
            yield return field10;
            yield return field11;
            yield return field12;
            yield return field13;
            yield return field14;
            yield return field15;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return field0;
            yield return field1;
            yield return field2;
            yield return field3;
            yield return field4;
            yield return field5;
            yield return field6;
            yield return field7;
            yield return field8;
            yield return field9;
            yield return field10;
            yield return field11;
            yield return field12;
            yield return field13;
            yield return field14;
            yield return field15;
        }

        public byte this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this.field0;
                    case 1:
                        return this.field1;
                    case 2:
                        return this.field2;
                    case 3:
                        return this.field3;
                    case 4:
                        return this.field4;
                    case 5:
                        return this.field5;
                    case 6:
                        return this.field6;
                    case 7:
                        return this.field7;
                    case 8:
                        return this.field8;
                    case 9:
                        return this.field9;
                    case 10:
                        return this.field10;
                    case 11:
                        return this.field11;
                    case 12:
                        return this.field12;
                    case 13:
                        return this.field13;
                    case 14:
                        return this.field14;
                    case 15:
                        return this.field15;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        this.field0 = value;
                        break;
                    case 1:
                        this.field1 = value;
                        break;
                    case 2:
                        this.field2 = value;
                        break;
                    case 3:
                        this.field3 = value;
                        break;
                    case 4:
                        this.field4 = value;
                        break;
                    case 5:
                        this.field5 = value;
                        break;
                    case 6:
                        this.field6 = value;
                        break;
                    case 7:
                        this.field7 = value;
                        break;
                    case 8:
                        this.field8 = value;
                        break;
                    case 9:
                        this.field9 = value;
                        break;
                    case 10:
                        this.field10 = value;
                        break;
                    case 11:
                        this.field11 = value;
                        break;
                    case 12:
                        this.field12 = value;
                        break;
                    case 13:
                        this.field13 = value;
                        break;
                    case 14:
                        this.field14 = value;
                        break;
                    case 15:
                        this.field15 = value;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
