using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 4 byte entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct byte_ctask__COMPLEXARRAY_4 : IMatrixComplexArray<byte>
    {
        private byte field0;
        private byte field1;
        private byte field2;
        private byte field3;

        public int Count
        {
            get
            {
                return 4;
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
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return field0;
            yield return field1;
            yield return field2;
            yield return field3;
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
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
