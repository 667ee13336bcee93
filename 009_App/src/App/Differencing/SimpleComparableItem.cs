namespace App.Differencing
{
    /// <summary>
    /// The container of one controller's entities.
    /// </summary>
    public sealed class SimpleComparableItem : ComparableItem
    {
        public SimpleComparableItem(int id, string name) : base(id, name)
        {
        }
    }
}
