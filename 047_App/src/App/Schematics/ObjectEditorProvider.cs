using System;

namespace App.Schematics
{
    /// <summary>
    /// Picks the editor registered for the record's type, and names it after that type.
    /// </summary>
    public class ObjectEditorProvider : EditorProviderBase
    {
        public Type ResolveType(object value)
        {
            return EntityInfo.ForType(value.GetType()).EditorType;
        }

        public string ResolveName(object value)
        {
            return EntityInfo.ForType(value.GetType()).DisplayName;
        }
    }
}
