/*
 * Event data pairing snapshots of an ExcludeSoureceProperty taken before and after an edit and
 * raised through its OnChangeProperty event; NewValue is fixed once constructed, while OldValue
 * can still be replaced.
 */
using IntegritiDiff.DataSource;

namespace App.Differencing
{
    public sealed class PropertyChangeArgs
    {
        private ExcludeSoureceProperty _newValue;
        private ExcludeSoureceProperty _oldValue;

        public PropertyChangeArgs( ExcludeSoureceProperty oldValue, ExcludeSoureceProperty newValue )
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public ExcludeSoureceProperty NewValue
        {
            get { return _newValue; }
            private set { _newValue = value; }
        }

        public ExcludeSoureceProperty OldValue
        {
            get { return _oldValue; }
            set { _oldValue = value; }
        }
    }
}
