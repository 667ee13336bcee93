namespace App.Schematics
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Navigates items of registered types by index. Closing uses CancelEventHandler, so a handler
    /// can stop closing by setting Cancel.
    /// </summary>
    public interface EntityNavigator
    {
        event CancelEventHandler Closing;

        event EventHandler Loaded;

        event EventHandler Changed;

        event EventHandler Refreshed;

        int SelectedIndex { get; set; }

        int Count { get; }

        object SelectedItem { get; }

        Type ItemType { get; }

        void RegisterType(Type type);

        void AddItem(object item);

        void InsertItem(Type type, object item);

        void SetCapacity(int capacity);

        void RemoveItem(Type type, object item);

        int IndexOf(Type type, object item);
    }
}
