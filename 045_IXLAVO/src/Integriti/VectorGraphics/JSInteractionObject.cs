/*
 * Receives calls from the browser page's JavaScript and forwards them to one
 * VectorGraphicsManager, often after turning JSON strings or id strings into typed arguments.
 * Several handlers wrap id validation and parsing in a try block that logs and returns without
 * forwarding, so bad input is dropped. onElementsSelected, onElementCreate and onEntityDragDrop
 * have no such guard, so their parse errors reach the caller. No state is kept except the manager
 * reference.
 */
using CefSharp;
using CefSharp.WinForms;
using IXLAVO.Integriti.DbObjects;
using Schematics = IXLAVO.Integriti.DbObjects.Schematics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.Common;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Class has been made internal because it is dependent but also is a browser.
    /// Exposing it to the client could allow them to overwrite the browser's registered adapters
    /// or do other bad things.
    /// </summary>
    internal class JSInteractionObject
    {
        /// <summary>
        /// Set once in the constructor and the target of every forwarded call.
        /// </summary>
        VectorGraphicsManager m_vectorGraphicsManager;

        public JSInteractionObject(VectorGraphicsManager manager)
        {
            m_vectorGraphicsManager = manager;
        }

        public void onBrowserHasFocus()
        {
        }

        public void onMouseClick()
        {
            m_vectorGraphicsManager.OnMouseClick();
        }

        public void onMouseUp()
        {
            m_vectorGraphicsManager.OnMouseUp();
        }

        public void onElementsSelected(string jsonSelection)
        {
            // A JSON literal "null" deserializes to null, and that null is passed to the manager
            // unchanged.
            ElementsSelectedFromJSArgs eventArgs = JsonConvert.DeserializeObject<ElementsSelectedFromJSArgs>(jsonSelection);
            m_vectorGraphicsManager.OnElementsSelected(eventArgs);
        }

        public void onDoDrag(string jsonOnDoDragFromJsEventArgs)
        {
            // Raising the event sits inside the try as well, so exceptions from event handlers are
            // logged here too, not only parse errors.
            try
            {
                OnDoDragFromJsEventArgs onDoDragArgs = JsonConvert.DeserializeObject<OnDoDragFromJsEventArgs>(jsonOnDoDragFromJsEventArgs);
                m_vectorGraphicsManager.RaiseOnDoDragFromJsEvent(onDoDragArgs);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, $"Exception while attempting toODrag.");
            }
        }

        /// <summary>
        /// Malformed JSON is logged and turned into an empty list, so callers get no exception.
        /// </summary>
        List<Guid> GetListOfGuid(string jsonIds)
        {
            try
            {
                return JsonConvert.DeserializeObject<List<Guid>>(jsonIds);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, $"Failed to convert string into Guid List.");
                return new List<Guid>();
            }
        }

        /// <summary>
        /// Turns a failed TryParse into an exception, so callers can share one catch for a bad id
        /// and bad JSON. For example, "abc" throws, while any format Guid.TryParse accepts, with or
        /// without braces or hyphens, passes.
        /// </summary>
        Guid GetGuidOrThrow(string id)
        {
            if (Guid.TryParse(id, out Guid guidId) == false)
            {
                throw new Exception("Invalid Guid string passed");
            }
            else
            {
                return guidId;
            }
        }

        public void onElementCreate(string jsonPoints)
        {
            // Expects an array of arrays, for example [[10,20],[30,5]], which becomes two points.
            // Each inner array needs at least two numbers, and extra numbers are ignored.
            List<List<float>> points = JsonConvert.DeserializeObject<List<List<float>>>(jsonPoints);

            var list = new List<PointF>();
            foreach (List<float> p in points)
            {
                list.Add(new PointF(p[0], p[1]));
            }

            ElementCreateArgs elementCreateArgs = new ElementCreateArgs() { Points = list };
            m_vectorGraphicsManager.OnElementCreate(elementCreateArgs);
        }

        public void onKeyUp(bool ctrlKey, bool shiftKey, bool altKey, int keyCode)
        {
        }

        public void onMouseMove(double mousePosX, double mousePosY, double selectionPosX, double selectionPosY, double selectionWidth, double selectionHeight)
        {
            // Six numbers become three vectors: mouse position, selection origin and selection
            // size.
            m_vectorGraphicsManager.OnMouseMove(new Schematics.Vec2D(mousePosX, mousePosY), new Schematics.Vec2D(selectionPosX, selectionPosY), new Schematics.Vec2D(selectionWidth, selectionHeight));
        }

        public void onEntityDragDrop(string entityDragDrop)
        {
            EntityDroppedEventArgs droppedEventArgs = JsonConvert.DeserializeObject<EntityDroppedEventArgs>(entityDragDrop);
            m_vectorGraphicsManager.OnEntityDropped(droppedEventArgs);
        }

        public void onTest(string jsonVecList)
        {
            List<VGVec2D> list = new List<VGVec2D>();
            list = JsonConvert.DeserializeObject<List<VGVec2D>>(jsonVecList);
            // Reads list[0], so the JSON must hold at least one vector.
            Log.Write(IXLAVO.Logging.LogLevel.Information, "jsonVecList", list[0].X, list[0].Y);
        }

        public void updateElementProperties(string mapId, string jsonElementsToUpdate, bool addToHistory)
        {
            List<VGElement> rectangles;
            Guid guid;
            // The id check and the JSON parse share one try, so the event is raised only when both
            // succeed.
            try
            {
                guid = GetGuidOrThrow(mapId);
                rectangles = JsonConvert.DeserializeObject<List<VGElement>>(jsonElementsToUpdate);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, $"Error while attempting to update element properties.");
                return;
            }

            var args = new ElementPropertiyUpdatesFromJSArgs(guid, rectangles, addToHistory);
            m_vectorGraphicsManager.RaiseElementPropertiesUpdateFromJSEvent(args);
        }

        public void updateLayerProperties(string mapId, string jsonLayerToUpdate)
        {
            Layer layer;
            Guid guid;
            try
            {
                guid = GetGuidOrThrow(mapId);
                layer = JsonConvert.DeserializeObject<Layer>(jsonLayerToUpdate);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, $"Error while attempting to update layer properties.");
                return;
            }
            var args = new LayerPropertyUpdatesFromJSArgs(guid, layer);
            m_vectorGraphicsManager.UpdateLayerPropertiesFromJS(args);
        }

        public void updateMapProperties(string mapId, string jsonMapProperties)
        {
            Guid guid;
            MapFormat mapFormat;
            try
            {
                guid = GetGuidOrThrow(mapId);
                mapFormat = JsonConvert.DeserializeObject<MapFormat>(jsonMapProperties);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, $"Error while attempting to update map properties.");
                return;
            }
            m_vectorGraphicsManager.UpdateMapPropertiesFromJS(guid, mapFormat);
        }

        public void onOverlappingMapListUpdate(string jsonOverlappingMapList)
        {
            List<OverlappingMap> overlappingmaps = new List<OverlappingMap>();
            try {
                // On failure the error is logged and the user sees a translated message box, and
                // the manager's list is left as it was.
                overlappingmaps = JsonConvert.DeserializeObject<List<OverlappingMap>>(jsonOverlappingMapList);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, TS.Translate("Exception while attemting to update overlapping map list."));
                MessageBox.Show(TS.Translate("An exception occured while trying to update the map drawing overlaps, please check logs."),  TS.Translate("Error Updating Overlapping Map List."));
                return;
            }

            m_vectorGraphicsManager.OverlappingMapListUpdate(overlappingmaps);
        }

        public void onMapSelected(string mapId)
        {
            // A null or empty id is forwarded as Guid.Empty. A non-empty but invalid id is only
            // logged, so the manager's current selection is kept.
            if (string.IsNullOrEmpty(mapId))
            {
                m_vectorGraphicsManager.MapSelected(Guid.Empty);
                return;
            }

            Guid guid;
            try
            {
                guid = GetGuidOrThrow(mapId);
            }
            catch (Exception e)
            {
                Log.WriteException(IXLAVO.Logging.LogLevel.Error, e, TS.Translate("Exception while attemting to select map drawing."));
                return;
            }

            m_vectorGraphicsManager.MapSelected(guid);
        }

        public void CloseContextMenu()
        {
            m_vectorGraphicsManager.OnCloseContextMenu();
        }

        public void OnZoomUpdate(double zoomValue)
        {
            m_vectorGraphicsManager.OnZoomUpdate(zoomValue);
        }

        public void OnScreenshot(string base64)
        {
            // Invalid base64 throws here, before the try block. The @ prefix only marks the
            // identifier and does not change the name.
            var data = Convert.FromBase64String(@base64);
            var ms = new MemoryStream(data, 0, data.Length);

            try
            {
                var bmp = new Bitmap(ms);
                // Relative path, so the file lands in the process's current working directory.
                bmp.Save(@"Screenshot.png");
            }
            finally
            {
                // The stream is disposed only after Save, because a GDI+ bitmap built from a
                // stream needs that stream open while it is used.
                ms?.Dispose();
            }
        }
    }
}
