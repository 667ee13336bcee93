using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// 4 records of EOL_RECORD_T back to back (Pack = 1, as the controller lays them out).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EOL_RECORD_T_modprog__COMPLEXARRAY_4 : IMatrixComplexArray<EOL_RECORD_T>
    {
        private EOL_RECORD_T _element0;
        private EOL_RECORD_T _element1;
        private EOL_RECORD_T _element2;
        private EOL_RECORD_T _element3;

        public int Count
        {
            get { return 4; }
        }

        public int Length
        {
            get { return 4; }
        }

        public IEnumerator<EOL_RECORD_T> GetEnumerator()
        {
            for (int i = 0; i < 4; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public EOL_RECORD_T this[int index]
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
