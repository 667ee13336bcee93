using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Door programs, door device maps (4 each) and reader settings (8) of a controller or reader module record,
    // as the emulator (006) fills them.

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DOOR_PROG_T_modprog__COMPLEXARRAY_4 : IMatrixComplexArray<DOOR_PROG_T>
    {
        private DOOR_PROG_T element0;
        private DOOR_PROG_T element1;
        private DOOR_PROG_T element2;
        private DOOR_PROG_T element3;

        public int Count => 4;

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<DOOR_PROG_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public DOOR_PROG_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DOOR_DEVICE_MAP_T_modprog__COMPLEXARRAY_4 : IMatrixComplexArray<DOOR_DEVICE_MAP_T>
    {
        private DOOR_DEVICE_MAP_T element0;
        private DOOR_DEVICE_MAP_T element1;
        private DOOR_DEVICE_MAP_T element2;
        private DOOR_DEVICE_MAP_T element3;

        public int Count => 4;

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<DOOR_DEVICE_MAP_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public DOOR_DEVICE_MAP_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RDR_T_modprog__COMPLEXARRAY_8 : IMatrixComplexArray<RDR_T>
    {
        private RDR_T element0;
        private RDR_T element1;
        private RDR_T element2;
        private RDR_T element3;
        private RDR_T element4;
        private RDR_T element5;
        private RDR_T element6;
        private RDR_T element7;

        public int Count => 8;

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<RDR_T> GetEnumerator()
        {
            yield return element0;
            yield return element1;
            yield return element2;
            yield return element3;
            yield return element4;
            yield return element5;
            yield return element6;
            yield return element7;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public RDR_T this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return element0;
                    case 1: return element1;
                    case 2: return element2;
                    case 3: return element3;
                    case 4: return element4;
                    case 5: return element5;
                    case 6: return element6;
                    case 7: return element7;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: element0 = value; break;
                    case 1: element1 = value; break;
                    case 2: element2 = value; break;
                    case 3: element3 = value; break;
                    case 4: element4 = value; break;
                    case 5: element5 = value; break;
                    case 6: element6 = value; break;
                    case 7: element7 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
