using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 2 records of GSM_CT_CONTACTID_EVENT_T back to back (Pack = 1, as the controller lays them out).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GSM_CT_CONTACTID_EVENT_T_gsm_iface__COMPLEXARRAY_2 : IMatrixComplexArray<GSM_CT_CONTACTID_EVENT_T>
    {
        private GSM_CT_CONTACTID_EVENT_T _element0;
        private GSM_CT_CONTACTID_EVENT_T _element1;

        public int Count
        {
            get { return 2; }
        }

        public int Length
        {
            get { return 2; }
        }

        public IEnumerator<GSM_CT_CONTACTID_EVENT_T> GetEnumerator()
        {
            for (int i = 0; i < 2; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public GSM_CT_CONTACTID_EVENT_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return _element0;
                    case 1: return _element1;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: _element0 = value; break;
                    case 1: _element1 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
