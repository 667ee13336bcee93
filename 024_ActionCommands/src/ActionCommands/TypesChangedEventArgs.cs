/*
 * Event data passing a list of changed types to handlers; the list reference is stored as given,
 * not copied.
 */
using System;
using System.Collections.Generic;

namespace ActionCommands
{
    public class TypesChangedEventArgs : EventArgs
    {
        public TypesChangedEventArgs(List<Type> changedTypes)
        {
            ChangedTypes = changedTypes;
        }

        public List<Type> ChangedTypes { get; private set; }
    }
}
