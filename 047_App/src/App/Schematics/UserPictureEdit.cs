using DevExpress.XtraEditors;

namespace App.Schematics
{
    /// <summary>The user's photo on the add-user-from-scanner form: a picture editor holding the scanned image data.</summary>
    public class UserPictureEdit : PictureEdit
    {
    }
}
