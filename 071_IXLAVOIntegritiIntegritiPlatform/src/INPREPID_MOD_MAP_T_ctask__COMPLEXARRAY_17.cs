using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 17 INPREPID_MOD_MAP_T entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct INPREPID_MOD_MAP_T_ctask__COMPLEXARRAY_17 : IMatrixComplexArray<INPREPID_MOD_MAP_T>
    {
        private INPREPID_MOD_MAP_T field0;
        private INPREPID_MOD_MAP_T field1;
        private INPREPID_MOD_MAP_T field2;
        private INPREPID_MOD_MAP_T field3;
        private INPREPID_MOD_MAP_T field4;
        private INPREPID_MOD_MAP_T field5;
        private INPREPID_MOD_MAP_T field6;
        private INPREPID_MOD_MAP_T field7;
        private INPREPID_MOD_MAP_T field8;
        private INPREPID_MOD_MAP_T field9;
        private INPREPID_MOD_MAP_T field10;
        private INPREPID_MOD_MAP_T field11;
        private INPREPID_MOD_MAP_T field12;
        private INPREPID_MOD_MAP_T field13;
        private INPREPID_MOD_MAP_T field14;
        private INPREPID_MOD_MAP_T field15;
        private INPREPID_MOD_MAP_T field16;

        public int Count
        {
            get
            {
                return 17;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<INPREPID_MOD_MAP_T> GetEnumerator()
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
            yield return field16;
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
            yield return field16;
        }

        public INPREPID_MOD_MAP_T this[int index]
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
                    case 16:
                        return this.field16;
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
                    case 16:
                        this.field16 = value;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
