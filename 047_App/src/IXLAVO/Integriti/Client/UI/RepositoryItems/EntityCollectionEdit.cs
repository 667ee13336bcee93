using System.Collections;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Settings of an editor for a collection of entities: shown as its entity names, edited from its buttons.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemEntityCollectionEdit : RepositoryItemButtonEdit
    {
        static RepositoryItemEntityCollectionEdit()
        {
            Register();
        }

        public RepositoryItemEntityCollectionEdit()
        {
            TextEditStyle = TextEditStyles.HideTextEditor;
            Buttons.Clear();
            Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
        }

        public override string EditorTypeName => "EntityCollectionEdit";

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("EntityCollectionEdit",
                typeof(EntityCollectionEdit), typeof(RepositoryItemEntityCollectionEdit),
                typeof(TextEditViewInfo), new ButtonEditPainter(), true));
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // The entities of the collection, by name, separated by commas.
            if (editValue is IEnumerable items && !(editValue is string))
            {
                var names = new System.Collections.Generic.List<string>();
                foreach (var item in items)
                    names.Add(item?.ToString());
                return string.Join(", ", names);
            }
            return base.GetDisplayText(format, editValue);
        }
    }

    /// <summary>
    /// An editor for a collection of entities.
    /// </summary>
    public class EntityCollectionEdit : ButtonEdit
    {
        static EntityCollectionEdit()
        {
            RepositoryItemEntityCollectionEdit.Register();
        }

        public override string EditorTypeName => "EntityCollectionEdit";

        public new RepositoryItemEntityCollectionEdit Properties => (RepositoryItemEntityCollectionEdit)base.Properties;
    }
}
