namespace App.Schematics
{
    /// <summary>
    /// The wait form shown while entities are loaded, saved or transferred.
    /// </summary>
    public class EntityDialogOwner : IXLAVO.UI.frmWaitForm
    {
    }
}
