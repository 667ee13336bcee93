namespace IXLAVO.UI
{
    /// <summary>
    /// Implementers raise OnIconSelection when the user picks an icon.
    /// </summary>
    public interface IIconSelector
    {
        event OnIconSelectionEventHandler OnIconSelection;
    }

    public delegate void OnIconSelectionEventHandler(object sender, OnIconSelectionEventArgs e);

    public delegate void IconClickEventHandler(object sender, System.Windows.Forms.MouseEventArgs e);
}
