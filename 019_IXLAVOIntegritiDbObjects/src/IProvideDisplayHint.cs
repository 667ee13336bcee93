namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that can be queried for custom display hints when a property value changes.
    /// </summary>
    public interface IProvideDisplayHint
    {
        /// <summary>
        /// Displays the hint.
        /// </summary>
        /// <param name="property">The property that the hint should be applied to.</param>
        /// <returns>A <see cref="IXLAVO.Integriti.DbObjects.StatusDisplayHint"/> object representing the hint.</returns>
        StatusDisplayHint DisplayHint(string property);
    }
}
