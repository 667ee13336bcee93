/*
 * Presents an enumerator of TBase as one of TItem by casting each Current value; MoveNext, Reset
 * and Dispose pass to the wrapped enumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace Utilities
{
    /*
    This class wraps a ConstrainedList's underlying enumerator.
    */
    public class ConstrainedEnumerator<TBase, TItem> :
        System.Collections.Generic.IEnumerator<TItem>
        where TItem : TBase
    {
        private IEnumerator<TBase> _e;

        public ConstrainedEnumerator(IEnumerator<TBase> e)
        {
            _e = e;
        }

        public TItem Current
        {
            // The cast throws InvalidCastException for an element that is not a TItem.
            get { return (TItem) _e.Current; }
        }

        public void Dispose()
        {
            _e.Dispose();
        }

        System.Object System.Collections.IEnumerator.Current
        {
            get { return (TItem) _e.Current; }
        }

        public bool MoveNext()
        {
            return _e.MoveNext();
        }

        public void Reset()
        {
            _e.Reset();
        }
    }
}
