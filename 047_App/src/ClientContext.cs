using Singletons;

/// <summary>
/// The client UI's way to the signed-in session: the <see cref="Singletons.ClientSession"/> set at login.
/// </summary>
public static class ClientContext
{
    public static ClientSession ClientSession
    {
        get { return ClientSession.Current; }
    }
}
