/*
 * Argument holders that tie a map id to the map format, a layer, or a list of elements.
 * JSInteractionObject builds the layer and element holders only after it has validated the id and
 * parsed the JSON.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class MapPropertyUpdatesFromJSArgs
    {
        public Guid MapId;
        public MapFormat MapFormat;

        public MapPropertyUpdatesFromJSArgs(Guid mapId, MapFormat mapFormat)
        {
            MapId = mapId;
            MapFormat = mapFormat;
        }
    }

    public class LayerPropertyUpdatesFromJSArgs
    {
        public Guid MapId;
        public Layer Layer;

        public LayerPropertyUpdatesFromJSArgs(Guid mapId, Layer layer)
        {
            MapId = mapId;
            Layer = layer;
        }
    }

    public class ElementPropertiyUpdatesFromJSArgs
    {
        public Guid MapId;
        public bool AddToHistory;
        public List<VGElement> ElementsToUpdate;

        /// <summary>
        /// The list and flag are stored as passed, so a JSON "null" arrives here as a null list.
        /// </summary>
        public ElementPropertiyUpdatesFromJSArgs(Guid mapId, List<VGElement> elementsToUpdate, bool addToHistory)
        {
            MapId = mapId;
            AddToHistory = addToHistory;
            ElementsToUpdate = elementsToUpdate;
        }
    }
}
