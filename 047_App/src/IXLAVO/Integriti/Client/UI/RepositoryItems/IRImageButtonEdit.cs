using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Editor settings for an image value chosen and cleared through the editor's buttons.
    /// </summary>
    public class RepositoryItemIRImageButtonEdit : RepositoryItemButtonEdit
    {
    }

    /// <summary>
    /// Editor of an image value chosen and cleared through its buttons.
    /// </summary>
    public class IRImageButtonEdit : ButtonEdit
    {
    }
}
