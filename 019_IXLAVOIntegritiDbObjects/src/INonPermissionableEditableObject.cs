namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A record that can be edited without entity permissions (the editors offer it to every operator).
    /// </summary>
    public interface INonPermissionableEditableObject
    {
    }
}
