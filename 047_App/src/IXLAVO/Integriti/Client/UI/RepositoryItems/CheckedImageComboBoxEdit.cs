using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Settings of a checked combo box whose items are a value and its text.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemCheckedImageComboBoxEdit : RepositoryItemCheckedComboBoxEdit
    {
        static RepositoryItemCheckedImageComboBoxEdit()
        {
            Register();
        }

        public override string EditorTypeName => "CheckedImageComboBoxEdit";

        /// <summary>The property of an item's value that holds the item's image.</summary>
        public string ImageMember { get; set; }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("CheckedImageComboBoxEdit",
                typeof(CheckedImageComboBoxEdit), typeof(RepositoryItemCheckedImageComboBoxEdit),
                typeof(PopupBaseEditViewInfo), new PopupBaseEditPainter(), true));
        }
    }

    /// <summary>
    /// A checked combo box whose items are a value and its text.
    /// </summary>
    public class CheckedImageComboBoxEdit : CheckedComboBoxEdit
    {
        static CheckedImageComboBoxEdit()
        {
            RepositoryItemCheckedImageComboBoxEdit.Register();
        }

        public override string EditorTypeName => "CheckedImageComboBoxEdit";

        public new RepositoryItemCheckedImageComboBoxEdit Properties => (RepositoryItemCheckedImageComboBoxEdit)base.Properties;
    }
}
