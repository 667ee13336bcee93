using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 4 records of WELLEVIO_REVIEW2_ITEM_T back to back (Pack = 1, as the controller lays them out).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WELLEVIO_REVIEW2_ITEM_T_wellevio__COMPLEXARRAY_4 : IMatrixComplexArray<WELLEVIO_REVIEW2_ITEM_T>
    {
        private WELLEVIO_REVIEW2_ITEM_T _element0;
        private WELLEVIO_REVIEW2_ITEM_T _element1;
        private WELLEVIO_REVIEW2_ITEM_T _element2;
        private WELLEVIO_REVIEW2_ITEM_T _element3;

        public int Count
        {
            get { return 4; }
        }

        public int Length
        {
            get { return 4; }
        }

        public IEnumerator<WELLEVIO_REVIEW2_ITEM_T> GetEnumerator()
        {
            for (int i = 0; i < 4; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public WELLEVIO_REVIEW2_ITEM_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return _element0;
                    case 1: return _element1;
                    case 2: return _element2;
                    case 3: return _element3;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: _element0 = value; break;
                    case 1: _element1 = value; break;
                    case 2: _element2 = value; break;
                    case 3: _element3 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
