/*
 * Defines an icon-selection event contract, with its delegate and an EventArgs subclass that
 * carries no data, plus a separate delegate that takes mouse event data.
 */
namespace IXLAVO.UI
{
    public interface IIconSelector
    {
        event OnIconSelectionEventHandler OnIconSelection;
    }

    public delegate void OnIconSelectionEventHandler(object sender, OnIconSelectionEventArgs e);

    /// <summary>
    /// Event data of an icon selection.
    /// </summary>
    public class OnIconSelectionEventArgs : System.EventArgs
    {
    }

    public delegate void IconClickEventHandler(object sender, System.Windows.Forms.MouseEventArgs e);
}
