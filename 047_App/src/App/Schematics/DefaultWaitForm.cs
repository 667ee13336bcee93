namespace App.Schematics
{
    /// <summary>
    /// The client's wait form: the UI library's default wait form under the name the client uses.
    /// </summary>
    public class DefaultWaitForm : IXLAVO.UI.frmWaitForm
    {
    }
}
