namespace App.Schematics
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// Navigates items of registered types by index. SelectionChanging uses CancelEventHandler, so a
    /// handler can stop the move by setting Cancel.
    /// </summary>
    public interface EntityNavigator
    {
        event CancelEventHandler SelectionChanging;

        event EventHandler CurrentItemChanged;

        event EventHandler StateChanged;

        event EventHandler DataRefreshed;

        int CurrentIndex { get; set; }

        int RowCount { get; }

        object CurrentItem { get; }

        Type NavigatedType { get; }

        void AddNewEntity(Type type);

        void SetCurrentItem(object item);

        void SetCurrentItemByIdentity(Type type, object item);

        void NavigateToRow(int capacity);

        void SelectItem(Type type, object item);

        int IndexOfItem(Type type, object item);
    }
}
