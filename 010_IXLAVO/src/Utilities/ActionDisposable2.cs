/*
 * Runs the action passed to the constructor whenever Dispose is called, so a using block triggers
 * it on exit.
 */
namespace Utilities;

public class ActionDisposable2 : System.IDisposable
{
    private readonly System.Action _action;
    public ActionDisposable2(System.Action action)
    {
        _action = action;
    }
    public void Dispose()
    {
        _action();
    }
}
