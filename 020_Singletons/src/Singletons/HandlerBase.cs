namespace Singletons
{
    /// <summary>Base of the server's request-scoped handlers (AclFilterBuilder); the callers use no member of it.</summary>
    public abstract class HandlerBase
    {
    }
}
