using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// The editor layouts of the client: the layout set in use and its store.
    /// </summary>
    public static class LayoutContext
    {
        public static EditorLayoutSetStore LayoutSetStore { get; } = new EditorLayoutSetStore();
    }

    /// <summary>
    /// Editor layouts kept per entity type in editor layout sets; the current set (an ID below zero
    /// for none) gives the layouts that editors open with.
    /// </summary>
    public class EditorLayoutSetStore
    {
        private int m_currentLayoutSetID = -1;
        private EditorLayoutSet m_currentLayoutSet;

        public int CurrentLayoutSetID
        {
            get { return m_currentLayoutSetID; }
            set
            {
                m_currentLayoutSetID = value;
                m_currentLayoutSet = null;
            }
        }

        public void ReloadCurrentLayoutSet()
        {
            m_currentLayoutSet = null;
        }

        public List<EditorLayoutSet> GetLayoutSets()
        {
            return ClientContext.ClientSession.DataServices.Query<EditorLayoutSet>().ToList();
        }

        /// <summary>The layout saved in the current set for the item's type, or null.</summary>
        public string GetLayoutFor(object item)
        {
            return FindLayout(GetLayoutSet(CurrentLayoutSetID), item)?.LayoutData;
        }

        public void SaveLayout(object item, string layout)
        {
            SaveLayout(item, layout, CurrentLayoutSetID);
        }

        public void SaveLayout(object item, string layout, int layoutSetID)
        {
            var layoutSet = GetLayoutSet(layoutSetID);
            if (layoutSet == null || item == null)
                return;
            var entityLayout = FindLayout(layoutSet, item);
            if (entityLayout == null)
            {
                entityLayout = new EntityEditorLayout(item.GetType());
                layoutSet.Layouts.Add(entityLayout);
            }
            entityLayout.LayoutData = layout;
            ClientContext.ClientSession.DataServices.SaveEntity(layoutSet);
        }

        public void ClearLayout(object item)
        {
            ClearLayout(item, CurrentLayoutSetID);
        }

        public void ClearLayout(object item, int layoutSetID)
        {
            var layoutSet = GetLayoutSet(layoutSetID);
            var entityLayout = FindLayout(layoutSet, item);
            if (entityLayout == null)
                return;
            layoutSet.Layouts.Remove(entityLayout);
            ClientContext.ClientSession.DataServices.SaveEntity(layoutSet);
        }

        private EditorLayoutSet GetLayoutSet(int layoutSetID)
        {
            if (layoutSetID < 0)
                return null;
            if (layoutSetID != m_currentLayoutSetID)
                return ClientContext.ClientSession.DataServices.GetObjectById<EditorLayoutSet>(layoutSetID);
            return m_currentLayoutSet ?? (m_currentLayoutSet = ClientContext.ClientSession.DataServices.GetObjectById<EditorLayoutSet>(layoutSetID));
        }

        private static EntityEditorLayout FindLayout(EditorLayoutSet layoutSet, object item)
        {
            if (layoutSet?.Layouts == null || item == null)
                return null;
            var typeName = item.GetType().FullName;
            return layoutSet.Layouts.FirstOrDefault(l => l.TypeName == typeName);
        }
    }
}
