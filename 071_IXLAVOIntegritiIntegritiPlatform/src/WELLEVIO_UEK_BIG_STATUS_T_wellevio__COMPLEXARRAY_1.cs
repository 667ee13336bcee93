/*
 * Holds exactly one WELLEVIO_UEK_BIG_STATUS_T in a single field and exposes it as a one-slot
 * indexed, enumerable collection. The sequential layout with Pack = 1 keeps the struct's memory
 * layout to that one field, with no padding added around it. Both enumerators walk index 0 through
 * the indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    unsafe public struct WELLEVIO_UEK_BIG_STATUS_T_wellevio__COMPLEXARRAY_1 : IMatrixComplexArray<WELLEVIO_UEK_BIG_STATUS_T>
    {
        private WELLEVIO_UEK_BIG_STATUS_T _element0;

        public int Count
        {
            get
            {
                return 1;
            }
        }

        // The run length under the name 031 reads it by.
        public int Length { get { return Count; } }

        public IEnumerator<WELLEVIO_UEK_BIG_STATUS_T> GetEnumerator()
        {
            for (int i = 0; i < 1; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < 1; i++)
            {
                yield return this[i];
            }
        }

        public WELLEVIO_UEK_BIG_STATUS_T this[int index]
        {
            get
            {
                // Only index 0 exists, so any other index, including negatives, throws.
                if (index == 0)
                {
                    return _element0;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                // For any index other than 0 the assignment does nothing and raises no exception.
                if (index == 0)
                {
                     _element0 = value;
                }
            }
        }
    }
}
