using System;
using System.Collections;
using System.ComponentModel;
using IXLAVO.ORM;

namespace App.Schematics
{
    /// <summary>
    /// Edits a property holding a collection of entities: the entities picked are added to a copy of it.
    /// </summary>
    public static class DbObjectCollectionEditor
    {
        /// <summary>
        /// Returns false when nothing was picked; otherwise a new collection of the property's type
        /// holding the current entities followed by those picked that it did not hold.
        /// </summary>
        public static bool TryEditCollection(PropertyDescriptor pDesc, out object entity, DBObject owner, object currentValue)
        {
            entity = currentValue;
            if (pDesc == null || !FindEntityForm.SelectObjects(pDesc, out object[] selected, owner))
                return false;

            var result = (IList)Activator.CreateInstance(pDesc.PropertyType);
            if (currentValue is IEnumerable current)
                foreach (var item in current)
                    result.Add(item);
            foreach (var item in selected)
                if (!result.Contains(item))
                    result.Add(item);
            entity = result;
            return true;
        }
    }
}
