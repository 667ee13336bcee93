using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 32 LIFT_RECORD_T entries back to back (Pack = 1), as the DAY_FLAGS_T_dbstruc__COMPLEXARRAY_16 scheme.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LIFT_RECORD_T_ctask__COMPLEXARRAY_32 : IMatrixComplexArray<LIFT_RECORD_T>
    {
        private LIFT_RECORD_T field0;
        private LIFT_RECORD_T field1;
        private LIFT_RECORD_T field2;
        private LIFT_RECORD_T field3;
        private LIFT_RECORD_T field4;
        private LIFT_RECORD_T field5;
        private LIFT_RECORD_T field6;
        private LIFT_RECORD_T field7;
        private LIFT_RECORD_T field8;
        private LIFT_RECORD_T field9;
        private LIFT_RECORD_T field10;
        private LIFT_RECORD_T field11;
        private LIFT_RECORD_T field12;
        private LIFT_RECORD_T field13;
        private LIFT_RECORD_T field14;
        private LIFT_RECORD_T field15;
        private LIFT_RECORD_T field16;
        private LIFT_RECORD_T field17;
        private LIFT_RECORD_T field18;
        private LIFT_RECORD_T field19;
        private LIFT_RECORD_T field20;
        private LIFT_RECORD_T field21;
        private LIFT_RECORD_T field22;
        private LIFT_RECORD_T field23;
        private LIFT_RECORD_T field24;
        private LIFT_RECORD_T field25;
        private LIFT_RECORD_T field26;
        private LIFT_RECORD_T field27;
        private LIFT_RECORD_T field28;
        private LIFT_RECORD_T field29;
        private LIFT_RECORD_T field30;
        private LIFT_RECORD_T field31;

        public int Count
        {
            get
            {
                return 32;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<LIFT_RECORD_T> GetEnumerator()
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
            yield return field17;
            yield return field18;
            yield return field19;
            yield return field20;
            yield return field21;
            yield return field22;
            yield return field23;
            yield return field24;
            yield return field25;
            yield return field26;
            yield return field27;
            yield return field28;
            yield return field29;
            yield return field30;
            yield return field31;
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
            yield return field17;
            yield return field18;
            yield return field19;
            yield return field20;
            yield return field21;
            yield return field22;
            yield return field23;
            yield return field24;
            yield return field25;
            yield return field26;
            yield return field27;
            yield return field28;
            yield return field29;
            yield return field30;
            yield return field31;
        }

        public LIFT_RECORD_T this[int index]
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
                    case 17:
                        return this.field17;
                    case 18:
                        return this.field18;
                    case 19:
                        return this.field19;
                    case 20:
                        return this.field20;
                    case 21:
                        return this.field21;
                    case 22:
                        return this.field22;
                    case 23:
                        return this.field23;
                    case 24:
                        return this.field24;
                    case 25:
                        return this.field25;
                    case 26:
                        return this.field26;
                    case 27:
                        return this.field27;
                    case 28:
                        return this.field28;
                    case 29:
                        return this.field29;
                    case 30:
                        return this.field30;
                    case 31:
                        return this.field31;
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
                    case 17:
                        this.field17 = value;
                        break;
                    case 18:
                        this.field18 = value;
                        break;
                    case 19:
                        this.field19 = value;
                        break;
                    case 20:
                        this.field20 = value;
                        break;
                    case 21:
                        this.field21 = value;
                        break;
                    case 22:
                        this.field22 = value;
                        break;
                    case 23:
                        this.field23 = value;
                        break;
                    case 24:
                        this.field24 = value;
                        break;
                    case 25:
                        this.field25 = value;
                        break;
                    case 26:
                        this.field26 = value;
                        break;
                    case 27:
                        this.field27 = value;
                        break;
                    case 28:
                        this.field28 = value;
                        break;
                    case 29:
                        this.field29 = value;
                        break;
                    case 30:
                        this.field30 = value;
                        break;
                    case 31:
                        this.field31 = value;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }
}
