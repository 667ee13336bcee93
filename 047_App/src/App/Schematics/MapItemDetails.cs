using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace App.Schematics
{
    /// <summary>
    /// A row of the map lookup: a building (map group name), a map, or an element on a map. Maps sit
    /// under their building and elements under their map.
    /// </summary>
    public class MapItemDetails
    {
        public MapItemDetails(string groupName)
        {
            ID = "Building:" + groupName;
            Name = groupName;
            Type = "Building";
        }

        public MapItemDetails(Guid mapId, string mapName)
        {
            ID = mapId;
            MapId = mapId;
            Name = mapName;
            Type = "Map";
        }

        public MapItemDetails(Guid mapId, string mapName, Guid elementId, string name, string type)
        {
            ID = elementId;
            ParentId = mapId;
            MapId = mapId;
            MapName = mapName;
            ElementId = elementId;
            Name = name;
            Type = type;
        }

        public object ID { get; }
        public object ParentId { get; set; }
        public Guid MapId { get; }
        public string MapName { get; }
        public Guid ElementId { get; }
        public string Name { get; }
        public string Type { get; }

        public override string ToString() => Name;
    }

    public static partial class LocationHelper
    {
        /// <summary>True when the object has a finite position that has been set (not all zero).</summary>
        public static bool CheckForValidLocation(ILocationProvider location)
        {
            return !IsInvalidLocation(location) && !location.IsZero();
        }
    }

    public static class SchematicMapLocationExtensions
    {
        /// <summary>True when the position lies within the map's corners.</summary>
        public static bool IsLocationInMap(this SchematicMap map, ILocationProvider location) => location.IsInsideRotatedContainer(map);

        /// <summary>True when the position lies within the map's corners and its height range.</summary>
        public static bool IsLocationFullyInMap(this SchematicMap map, ILocationProvider location) => location.IsInsideContainer(map);
    }

    /// <summary>How a view fits its drawing; the zoom list's "Window" entry.</summary>
    public enum WindowMode
    {
        Normal
    }

}
