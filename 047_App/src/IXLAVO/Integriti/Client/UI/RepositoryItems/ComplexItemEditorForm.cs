using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Edits a complex value of an entity (an action, controller flags) in the property editor
    /// dialog, as the grid's item editor does (IRRepositoryItemComplexEntityButtonEdit's Configure
    /// button).
    /// </summary>
    public static class ComplexItemEditorForm
    {
        /// <summary>The edited value; a value that is not a T is returned unchanged without a dialog.</summary>
        public static object EditItem<T>(object value) where T : class
        {
            if (!(value is T))
                return value;
            var caption = AttributeHelper.GetFirstCustomAttribute<IXLAVO.Util.Translation.EntityDisplayNameAttribute>(value.GetType(), false)?.DisplayName
                ?? TS.Translate("Edit Item");
            return App.Schematics.PropertyEditorForm.ShowEditor(caption, null, value, false) ?? value;
        }
    }
}
