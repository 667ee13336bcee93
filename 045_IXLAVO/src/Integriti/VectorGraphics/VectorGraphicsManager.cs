/*
 * Wraps an embedded Chromium browser so the rest of the program can drive a drawing page and hear
 * back from it. Outgoing calls become script text in CallJS, with each argument serialized to
 * JSON, and go to ExecuteScript. ExecuteScript runs the script in the main frame, or queues it
 * until a main-frame load has ended; the load handler set up in Init then runs the queue in order
 * and raises BrowserReady. Incoming calls mostly just raise the matching event. OnKeyEvent also
 * maps key data and reports whether a handler consumed the key, and OnCloseContextMenu moves work
 * to the UI thread. The pending queue and the loaded flag are the shared state, both guarded by
 * one lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics.Formats;
using IXLAVO.Logging;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Hosts the drawing page in an embedded browser. Calls from the client go to the page as
    /// widget_* script calls with JSON arguments; the page calls back through the bound
    /// "interactionObject" (JSInteractionObject), whose calls are raised here as events. Those
    /// events arrive on a browser thread.
    /// </summary>
    public class VectorGraphicsManager
    {
        public enum ElementDistributionTypes
        {
            Horizontal,
            Vertical
        }

        public class MouseMoveEventArgs : EventArgs
        {
            /// <summary>
            /// All three vectors are passed through exactly as OnMouseMove receives them; nothing
            /// here checks or converts them.
            /// </summary>
            public Vec2D MousePos;
            public Vec2D SelectionPos;
            public Vec2D SelectionSize;
        }

        private static readonly JsonSerializerSettings s_scriptJson = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml };

        private ChromiumWebBrowser m_browser;
        /// <summary>
        /// Only ever set to true, under the lock on m_pendingScripts, when a main-frame load ends;
        /// nothing shown sets it back to false, so later reloads leave it true.
        /// </summary>
        private bool m_pageLoaded;
        // Scripts sent before the page has loaded run, in order, once it has.
        private readonly Queue<string> m_pendingScripts = new Queue<string>();

        /// <summary>
        /// Created with the manager; OnCloseContextMenu is the only member here that acts on it.
        /// </summary>
        public ContextMenuStrip ContextMenuStrip { get; } = new ContextMenuStrip();

        public event EventHandler BrowserReady;
        public event EventHandler<ElementsSelectedFromJSArgs> ElementsSelected;
        public event EventHandler MouseUp;
        public event EventHandler MouseClick;
        public event EventHandler<MouseMoveEventArgs> MouseMove;
        public event EventHandler<ElementCreateArgs> ElementCreate;
        public event EventHandler OnHistoryAddedFromJS;
        public event EventHandler<ElementPropertiyUpdatesFromJSArgs> OnUpdateElementPropertiesFromJS;
        public event EventHandler<LayerPropertyUpdatesFromJSArgs> OnUpdateLayerPropertiesFromJS;
        public event EventHandler<MapPropertyUpdatesFromJSArgs> OnUpdateMapPropertiesFromJS;
        public event EventHandler<KeyEventArgs> KeyUp;
        public event EventHandler<KeyEventArgs> KeyDown;
        public event EventHandler<OnDoDragFromJsEventArgs> OnDoDragFromJs;
        public event EventHandler<double> ZoomUpdate;
        public event EventHandler<Guid> OnMapSelected;
        public event EventHandler<List<OverlappingMap>> OnOverlappingMapListUpdate;
        public event EventHandler<EntityDroppedEventArgs> EntityDragDrop;

        /// <summary>
        /// Puts the browser with the drawing page into the given panel.
        /// </summary>
        public void Init(Control parent)
        {
            CefManager.InitCef();
            // The page is loaded from a CefSharp folder under the application's startup directory,
            // so that folder must ship next to the executable.
            m_browser = new ChromiumWebBrowser(Path.Combine(Application.StartupPath, "CefSharp\\index.html"));
            m_browser.Dock = DockStyle.Fill;
            m_browser.KeyboardHandler = new KeyboardInput.KeyboardHandler(this);
            // Legacy binding lets the page reach the registered object without binding it first;
            // false registers interactionObject for synchronous rather than async calls.
            m_browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            m_browser.JavascriptObjectRepository.Register("interactionObject", new JSInteractionObject(this), false, BindingOptions.DefaultBinder);
            m_browser.FrameLoadEnd += (sender, args) =>
            {
                // Iframes raise FrameLoadEnd too, and only the main frame's load may release
                // queued scripts.
                if (!args.Frame.IsMain)
                    return;
                string[] pending;
                // The flag is set and the queue emptied in the same locked step, so a script from
                // ExecuteScript is either queued and drained here or sent directly, and never left
                // behind. The scripts themselves run outside the lock.
                lock (m_pendingScripts)
                {
                    m_pageLoaded = true;
                    pending = m_pendingScripts.ToArray();
                    m_pendingScripts.Clear();
                }
                foreach (string script in pending)
                    m_browser.GetMainFrame().ExecuteJavaScriptAsync(script);
                // Raised after the queued scripts have been handed to the frame, and again on
                // every later main-frame load.
                BrowserReady?.Invoke(this, EventArgs.Empty);
            };
            parent.Controls.Add(m_browser);
        }

        /// <summary>
        /// Before the page loads, the script is only queued and the browser is not touched. After
        /// that, any exception from sending is logged and swallowed; for example, once CloseBrowser
        /// has set m_browser to null, the call fails here and is only logged.
        /// </summary>
        private void ExecuteScript(string script)
        {
            lock (m_pendingScripts)
            {
                if (!m_pageLoaded)
                {
                    m_pendingScripts.Enqueue(script);
                    return;
                }
            }
            try
            {
                m_browser.GetMainFrame().ExecuteJavaScriptAsync(script);
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "Could not run script on the vector graphics page.");
            }
        }

        private void CallJS(string function, params object[] args)
        {
            // Example: CallJS("widget_removeElement", mapId, elementId) yields
            // widget_removeElement("<map guid>", "<element guid>"); because Guids serialize as
            // quoted strings. A call with no arguments gives widget_clearMap();.
            ExecuteScript(function + "(" + string.Join(", ", args.Select(a => JsonConvert.SerializeObject(a, s_scriptJson))) + ");");
        }

        #region Calls to the page
        public void Add(VGSchematicMap map) => CallJS("widget_addMap", map.MapFormat);
        public void Add(Guid mapId, VGElement element) => CallJS("widget_addElement", mapId, element.ElementFormat);
        public void Add(ElementPresenter presenter) => CallJS("widget_addElementPresenter", presenter);
        public void RemoveMap(Guid mapId) => CallJS("widget_removeMap", mapId);
        public void ClearMap() => CallJS("widget_clearMap");
        public void RemoveElement(Guid mapId, Guid elementId) => CallJS("widget_removeElement", mapId, elementId);
        public void UpdateElementProperties(Guid mapId, Guid elementId, ElementFormat format) => CallJS("widget_updateElementProperties", mapId, elementId, format);
        public void UpdateElement(Guid mapId, Guid elementId, List<int> ruleIndexes) => CallJS("widget_updateElement", mapId, elementId, ruleIndexes);
        public void GetUpdatedLocation(Guid mapId, Guid elementId) => CallJS("widget_getUpdatedLocation", mapId, elementId);
        public void GetUpdatedLocationForAllElements(Guid mapId) => CallJS("widget_getUpdatedLocationForAllElements", mapId);
        /// <summary>
        /// The enum goes to the page as its name, such as "Horizontal", whereas SetEditMode sends
        /// its mode as a number.
        /// </summary>
        public void DistributeSelectedElements(Guid mapId, ElementDistributionTypes distributionType) => CallJS("widget_distributeSelectedElements", mapId, distributionType.ToString());
        public void AddLayer(string mapId, Layer layer) => CallJS("widget_addLayer", mapId, layer);
        public void RemoveLayer(string mapId, int layerId) => CallJS("widget_removeLayer", mapId, layerId);
        public void ClearLayer(string mapId) => CallJS("widget_clearLayer", mapId);
        public void UpdateLayerProperties(string mapId, int layerId, LayerFormat format) => CallJS("widget_updateLayerProperties", mapId, layerId, format);
        public void SendMapPropertiesToJS(Guid mapId, MapFormat format) => CallJS("widget_updateMapProperties", mapId, format);
        public void SendApplicationPropertyUpdateToJS(ApplicationFormat format) => CallJS("widget_updateApplicationProperties", format);
        public void SetEditMode(VGEditMode mode) => CallJS("widget_setEditMode", (int)mode);
        public void SelectMap(string mapId, bool raiseSelected) => CallJS("widget_selectMap", mapId, raiseSelected);
        /// <summary>
        /// A single id is wrapped in a one-element array, so the page gets the same shape that
        /// SelectElements sends.
        /// </summary>
        public void SelectElement(string mapId, string elementId) => CallJS("widget_selectElements", mapId, new[] { elementId });
        public void SelectElements(string mapId, List<string> elementIds) => CallJS("widget_selectElements", mapId, elementIds);
        public void SelectFovElement(string mapId, string elementId, string fovElementId) => CallJS("widget_selectFovElement", mapId, elementId, fovElementId);
        public void ClearSelection() => CallJS("widget_clearSelection");
        public void HistoryUndo() => CallJS("widget_historyUndo");
        public void HistoryRedo() => CallJS("widget_historyRedo");
        public void ZoomIn() => CallJS("widget_zoomIn");
        public void ZoomOut() => CallJS("widget_zoomOut");
        public void SetZoom(int zoomLevel) => CallJS("widget_setZoom", zoomLevel);
        public void ResetZoom(bool showMapList) => CallJS("widget_resetZoom", showMapList);
        public void ZoomToMap(string mapId, uint percentageMapIsOfView) => CallJS("widget_zoomToMap", mapId, percentageMapIsOfView);
        public void ZoomToElement(string mapId, string elementId, uint percentageElementIsOfView) => CallJS("widget_zoomToElement", mapId, elementId, percentageElementIsOfView);
        public void ZoomToSelectedElements(string mapId, uint maximumZoomLevel) => CallJS("widget_zoomToSelectedElements", mapId, maximumZoomLevel);
        public void ZoomToLocation(VGVec2D location, int zoomLevel) => CallJS("widget_zoomToLocation", location, zoomLevel);
        public void ZoomToLocationOnMap(string mapId, VGVec2D position, uint percentage, uint maximumZoomLevel) => CallJS("widget_zoomToLocationOnMap", mapId, position, percentage, maximumZoomLevel);
        public void EnableLayerMenu(bool enable) => CallJS("widget_enableLayerMenu", enable);
        public void EnableMapTiles(bool enable) => CallJS("widget_enableMapTiles", enable);
        public void EnableClustering(bool enable) => CallJS("widget_enableClustering", enable);
        public void EnableMapGroup() => CallJS("widget_enableMapGroup");
        public void EnabledMapGroupEdit(bool enable) => CallJS("widget_enableMapGroupEdit", enable);
        public void AutoOrientMapGroup(bool enable) => CallJS("widget_autoOrientMapGroup", enable);
        public void InitNewMapInsertBound() => CallJS("widget_initNewMapInsertBound");
        public void UpdateOverlappingMaps(List<OverlappingMap> overlappingMaps) => CallJS("widget_updateOverlappingMaps", overlappingMaps);
        public void AutoGroupOverlappingMaps() => CallJS("widget_autoGroupOverlappingMaps");
        // The page answers through OnScreenshot, which saves the picture.
        public void TakeScreenshot() => CallJS("widget_takeScreenshot");
        /// <summary>
        /// These raw scripts skip JSON building but still go through ExecuteScript, so they are
        /// queued until the page has loaded.
        /// </summary>
        public void PrintDefault() => ExecuteScript("window.print();");
        public void ShowVersion() => ExecuteScript("alert(navigator.userAgent);");
        /// <summary>
        /// These calls use m_browser directly instead of the script queue, so they need Init to
        /// have run and fail once CloseBrowser has cleared the field.
        /// </summary>
        public void ShowDevTools() => m_browser.ShowDevTools();
        // Chromium's debug addresses that bring each process down.
        public void CrashMainProcess() => m_browser.Load("chrome://inducebrowsercrashforrealz");
        public void CrashGpuProcess() => m_browser.Load("chrome://gpucrash");
        public void CrashRendererProcess() => m_browser.Load("chrome://crash");

        public void CloseBrowser()
        {
            // The null-conditional call makes a second close, or a close before Init, do nothing.
            m_browser?.Dispose();
            m_browser = null;
        }
        #endregion

        #region Calls from the page (JSInteractionObject, KeyboardHandler)
        internal void OnMouseClick() => MouseClick?.Invoke(this, EventArgs.Empty);
        internal void OnMouseUp() => MouseUp?.Invoke(this, EventArgs.Empty);
        internal void OnElementsSelected(ElementsSelectedFromJSArgs args) => ElementsSelected?.Invoke(this, args);
        internal void RaiseOnDoDragFromJsEvent(OnDoDragFromJsEventArgs args) => OnDoDragFromJs?.Invoke(this, args);
        internal void OnElementCreate(ElementCreateArgs args) => ElementCreate?.Invoke(this, args);
        internal void OnEntityDropped(EntityDroppedEventArgs args) => EntityDragDrop?.Invoke(this, args);
        internal void RaiseElementPropertiesUpdateFromJSEvent(ElementPropertiyUpdatesFromJSArgs args) => OnUpdateElementPropertiesFromJS?.Invoke(this, args);
        internal void UpdateLayerPropertiesFromJS(LayerPropertyUpdatesFromJSArgs args) => OnUpdateLayerPropertiesFromJS?.Invoke(this, args);
        /// <summary>
        /// Unlike its neighbours, this method receives the two values and builds the event args
        /// itself.
        /// </summary>
        internal void UpdateMapPropertiesFromJS(Guid mapId, MapFormat mapFormat) => OnUpdateMapPropertiesFromJS?.Invoke(this, new MapPropertyUpdatesFromJSArgs(mapId, mapFormat));
        internal void OverlappingMapListUpdate(List<OverlappingMap> overlappingMaps) => OnOverlappingMapListUpdate?.Invoke(this, overlappingMaps);
        internal void MapSelected(Guid mapId) => OnMapSelected?.Invoke(this, mapId);
        internal void OnZoomUpdate(double zoom) => ZoomUpdate?.Invoke(this, zoom);

        internal void OnMouseMove(Vec2D mousePos, Vec2D selectionPos, Vec2D selectionSize)
        {
            MouseMove?.Invoke(this, new MouseMoveEventArgs { MousePos = mousePos, SelectionPos = selectionPos, SelectionSize = selectionSize });
        }

        /// <summary>
        /// Calls from the page arrive on a browser thread. BeginInvoke posts Close to the menu's UI
        /// thread without waiting, and it is called directly when already on that thread.
        /// </summary>
        internal void OnCloseContextMenu()
        {
            if (ContextMenuStrip.InvokeRequired)
                ContextMenuStrip.BeginInvoke((MethodInvoker)ContextMenuStrip.Close);
            else
                ContextMenuStrip.Close();
        }

        /// <summary>
        /// Key presses in the page go to KeyDown and key releases to KeyUp before the browser
        /// sees them; true means a handler set Handled and the key is used up.
        /// </summary>
        internal bool OnKeyEvent(CefSharp.KeyType type, int windowsKeyCode, CefEventFlags modifiers)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler<KeyEventArgs> handler;
            // Only RawKeyDown counts as a press and only KeyUp as a release. KeyDown and Char
            // events return false without raising anything.
            if (type == CefSharp.KeyType.RawKeyDown)
                handler = KeyDown;
            else if (type == CefSharp.KeyType.KeyUp)
                handler = KeyUp;
            else
                return false;
            // With no subscriber, false lets the browser handle the key as usual.
            if (handler == null)
                return false;
            // The key code is cast straight to Keys, and the modifier bits are kept unchanged, so
            // a modifiers value of 6 reads as ShiftDown | ControlDown.
            var args = new KeyEventArgs { Key = (Keys)windowsKeyCode, Modifiers = (KeyEventArgs.KeyEventFlags)(uint)modifiers };
            handler(this, args);
            // Handled starts false, so a handler that does not set it leaves the key to the
            // browser.
            return args.Handled;
        }
        #endregion
    }
}
