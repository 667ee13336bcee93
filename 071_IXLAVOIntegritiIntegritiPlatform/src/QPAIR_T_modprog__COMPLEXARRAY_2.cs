using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 2 QPAIR_T entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QPAIR_T_modprog__COMPLEXARRAY_2 : IMatrixComplexArray<QPAIR_T>
    {
        private QPAIR_T field0;
        private QPAIR_T field1;

        public int Count
        {
            get
            {
                return 2;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<QPAIR_T> GetEnumerator()
        {
            yield return field0;
            yield return field1;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            yield return field0;
            yield return field1;
        }

        public QPAIR_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this.field0;
                    case 1:
                        return this.field1;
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
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
