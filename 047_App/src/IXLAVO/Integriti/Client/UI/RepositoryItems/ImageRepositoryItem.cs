using DevExpress.XtraEditors.Repository;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Editor settings for an image value.
    /// </summary>
    public class ImageRepositoryItem : RepositoryItemPictureEdit
    {
    }
}
