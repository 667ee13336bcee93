/*
 * Drag arguments that onDoDrag fills from JSON through these public setters before the manager
 * raises them. The map, element and parent ids are Guids, while FovPresetId stays a string.
 */
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class OnDoDragFromJsEventArgs : EventArgs
    {
        Guid m_mapId;
        Guid m_elementId;
        Guid m_parentElementId;
        string m_fovPresetId;

        public Guid MapId { get { return m_mapId; } set { m_mapId = value; } }
        public Guid ElementId { get { return m_elementId; } set { m_elementId = value; } }
        public Guid ParentElementId { get { return m_parentElementId; } set { m_parentElementId = value; } }
        public string FovPresetId { get { return m_fovPresetId; } set { m_fovPresetId = value; } }
    }
}
