using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 8 EN32PIN_GROUP_T entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EN32PIN_GROUP_T_ctask__COMPLEXARRAY_8 : IMatrixComplexArray<EN32PIN_GROUP_T>
    {
        private EN32PIN_GROUP_T field0;
        private EN32PIN_GROUP_T field1;
        private EN32PIN_GROUP_T field2;
        private EN32PIN_GROUP_T field3;
        private EN32PIN_GROUP_T field4;
        private EN32PIN_GROUP_T field5;
        private EN32PIN_GROUP_T field6;
        private EN32PIN_GROUP_T field7;

        public int Count
        {
            get
            {
                return 8;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<EN32PIN_GROUP_T> GetEnumerator()
        {
            yield return field0;
            yield return field1;
            yield return field2;
            yield return field3;
            yield return field4;
            yield return field5;
            yield return field6;
            yield return field7;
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
        }

        public EN32PIN_GROUP_T this[int index]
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
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
