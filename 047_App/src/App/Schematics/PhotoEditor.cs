using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace App.Schematics
{
    /// <summary>
    /// The photo box of the card and visitor editors: a picture editor whose settings the forms
    /// reach as PictureProperties.
    /// </summary>
    public class PhotoEditor : PictureEdit
    {
        public RepositoryItemPictureEdit PictureProperties => Properties;
    }
}
