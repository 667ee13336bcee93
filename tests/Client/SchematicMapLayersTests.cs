using System;
using System.Collections.Generic;
using System.Linq;
using App.Schematics;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements.Shapes;
using IXLAVO.Integriti.Design.Utilities;
using Xunit;

namespace Security.Tests
{
    public class SchematicMapLayersTests
    {
        public class MapLayer : LayerInfo
        {
        }

        private class Host : BrowserHostedControl
        {
        }

        // A map document that stores MapLayer layers, registered the way the map documents register theirs.
        private class MapDocument : LayerContainer
        {
            public MapDocument(BrowserHostedControl host) : base(host)
            {
            }

            protected override void AddKnownTypes(List<Type> knownTypes)
            {
                base.AddKnownTypes(knownTypes);
                knownTypes.Add(typeof(MapLayer));
            }
        }

        [Fact]
        public void AMapSavedAndOpenedAgainHasItsShapesAndLayersWithEachLayerHoldingItsShapes()
        {
            using (var host = new Host())
            {
                var map = new SchematicMap();
                var editor = new MapDocument(host) { CurrentSchematic = map };
                var door = new RectangleShapeElement();
                var camera = new EllipseShapeElement();
                var removed = new RectangleShapeElement();
                ((SchematicDocument)editor).AddElement(door);
                ((SchematicDocument)editor).AddElement(camera);
                var layer = new MapLayer { ID = 1, Name = "Doors" };
                editor.AddLayer(layer);
                layer.AddElements(new List<IXLAVO.Integriti.Design.Elements.Element> { door, removed });
                editor.SerializeToMapData();

                var viewer = new MapDocument(host) { CurrentSchematic = map };

                Assert.Equal(new[] { door.ID, camera.ID }.OrderBy(id => id), viewer.DataModel.Select(e => e.ID).OrderBy(id => id));
                Assert.IsType<RectangleShapeElement>(viewer.GetElementById(door.ID));
                var loaded = Assert.IsType<MapLayer>(Assert.Single(viewer.Layers));
                Assert.Equal("Doors", loaded.Name);
                // The layer holds the loaded shape itself, and the id of a shape that is not on the map is dropped.
                Assert.Same(viewer.GetElementById(door.ID), Assert.Single(loaded.Elements));
                Assert.Equal(new[] { door.ID }, loaded.StoredElementGuids.ToArray());
            }
        }

        [Fact]
        public void ALayerEntryLoadedWithItsLinkIsUnlinkedBySettingNoLayer()
        {
            var entry = new IXLAVO.Integriti.Client.UI.Modules.Schematics.SchematicLayerInfo { AssociatedLayerTypedId = new IXLAVO.ORM.TypedIdentifier(typeof(SchematicMapLayer), 5L) };

            entry.AssociatedLayer = null;

            Assert.Null(entry.AssociatedLayerTypedId);
        }
    }
}
