/*
 * Holds the drop position and creation size read from drag-drop JSON.
 */
using System;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class EntityDroppedEventArgs : EventArgs
    {
        public VGVec2D DropPosition;
        public VGVec2D ElementCreationSize;
    }
}
