/*
 * Shows the current schematic map in a searchable property grid and turns each edit into a command
 * pushed onto the editor's history. Setting Editor subscribes to the tool's map-changed event,
 * which binds the presenter's CurrentSchematic to the grid and listens for the presenter's format
 * changes. Grid edits are snapshotted twice, once when the cell starts changing and once when it
 * has changed, as partial MapFormat objects built from the map's current values. Those two
 * snapshots become a MapVisibilityCommand. The background image row uses a button editor to clear,
 * download or pick an image, and picking one also resizes the map.
 */
using DesignTools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid.Events;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class MapPropertiesPanel : XtraUserControl
    {
        /// <summary>
        /// Bound to the grid as SelectedObject; most handlers below read it without a null check,
        /// so they assume a map has already been bound.
        /// </summary>
        private SchematicMap schematicMap;
        private SchematicContextMenuTool m_MapInteraction;
        private LayerContainer m_MapPresenter;
        /// <summary>
        /// Before and after snapshots shared by the cell-changing and cell-changed handlers and by
        /// the image button handler; a pair is only turned into a command when both are non-null.
        /// </summary>
        private MapFormat mapFormatOld = null;
        private MapFormat mapFormatNew = null;
        /// <summary>
        /// Raised around each History.Do call so that a MapFormatChanged raised by the presenter
        /// during that call is ignored by Presenter_FormatChanged.
        /// </summary>
        private bool _ignorePropertyChanges = false;
        /// <summary>
        /// Text that the image row shows in place of a value; refreshImageSize recomputes it and
        /// m_bitmapElementEdit_CustomDisplayText returns it.
        /// </summary>
        private string ImageSizeText = TS.Translate("No Image");

        public MapPropertiesPanel()
        {
            InitializeComponent();
            // The grid events are wired after InitializeComponent because they need
            // propertyGridControl1 to exist.
            propertyGridControl1.CustomRepositoryEditor += new EventHandler<CustomRepositoryEditorEventArgs>(propertyGridControl1_CustomRepositoryEditor);
            propertyGridControl1.RowChanged += propertyGridControl1_RowChanged;
            propertyGridControl1.CellValueChanged += new EventHandler<CellValueChangedEventArgs>(propertyGridControl1_CellValueChanged);
            propertyGridControl1.CellValueChanging += new EventHandler<DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs>(propertyGridControl1_CellValueChanging);
            propertyGridControl1.RowVisible += new EventHandler<RowVisibleEventArgs>(propertyGridControl1_OnRowVisible);
        }

        public SearchablePropertyGrid PropertyGrid
        {
            get { return propertyGridControl1; }
        }

        /// <summary>
        /// Setting this moves the map-changed subscription from the old tool to the new one; the
        /// grid is only bound once that tool raises OnMapChanged.
        /// </summary>
        public SchematicContextMenuTool Editor
        {
            get { return m_MapInteraction; }
            set
            {
                UnSubscribeFromMapInteraction();
                m_MapInteraction = value;
                SubscribeToMapInteraction();
            }
        }

        private void UnSubscribeFromMapInteraction()
        {
            if (m_MapInteraction == null)
                return;
            m_MapInteraction.OnMapChanged -= MapInteraction_PresenterChanged;
        }

        private void SubscribeToMapInteraction()
        {
            if (m_MapInteraction == null)
                return;
            // Detaches the previous presenter so that its format changes no longer refresh this
            // grid; the new presenter is attached in MapInteraction_PresenterChanged.
            if (m_MapPresenter != null)
            {
                m_MapPresenter.MapFormatChanged -= Presenter_FormatChanged;
                m_MapPresenter = null;
            }

            m_MapInteraction.OnMapChanged += MapInteraction_PresenterChanged;
        }

        private void MapInteraction_PresenterChanged(object sender, EventArgs e)
        {
            // If the tool has no presenter, the previous binding and subscriptions are left as
            // they are.
            LayerContainer presenter = m_MapInteraction.SchematicMapControl;
            if (presenter == null)
                return;

            m_MapPresenter = presenter;
            m_MapPresenter.MapFormatChanged += Presenter_FormatChanged;
            schematicMap = m_MapPresenter.CurrentSchematic;
            // The image text is recomputed before the map is bound, so the image row shows the
            // right text when the grid first draws it.
            refreshImageSize();
            propertyGridControl1.SelectedObject = schematicMap;
        }

        private void Presenter_FormatChanged(object sender, IXLAVO.Integriti.VectorGraphics.MapFormat e)
        {
            if (_ignorePropertyChanges)
                return;

            // Format changes may arrive on another thread, so the handler re-runs itself on the UI
            // thread before it touches the grid.
            if (InvokeRequired) { Invoke(new MethodInvoker(() => Presenter_FormatChanged(sender, e))); return; }

            // Only a change that includes background image data can alter the image size text;
            // every other change just reloads the grid values.
            if (e.BackgroundImageFormat != null)
            {
                refreshImageSize();
            }
            propertyGridControl1.UpdateData();
        }

        private void propertyGridControl1_OnRowVisible(object sender, RowVisibleEventArgs e)
        {
            // These rows only make sense while the grid is on, so they are hidden whenever
            // EnableGrid is false; Handled tells the grid to use this visibility instead of its
            // own.
            if (e.Property.Name.Equals("MajorGridLineColor") ||
                        e.Property.Name.Equals("MinorGridLineColor") ||
                        e.Property.Name.Equals("SnapToGrid") ||
                        e.Property.Name.Equals("SelectedGridLineColor") ||
                        e.Property.Name.Equals("BlockWidth") ||
                        e.Property.Name.Equals("BlockHeight"))
            {
                e.Visible = schematicMap.EnableGrid;
                e.Handled = true;
            }
        }

        private void propertyGridControl1_RowChanged(object sender, RowChangedEventArgs e)
        {
            // Width and Height are locked while a background image is set, because choosing an
            // image derives Height from Width; the lock is decided when the row is added to the
            // grid.
            if (e.ChangeType == DevExpress.XtraVerticalGrid.RowChangeTypeEnum.Add)
            {
                string fieldName = e.Row.Properties.FieldName;
                if (fieldName == "Width" || fieldName == "Height")
                {
                    if (schematicMap.BackgroundImage == null)
                    {
                        e.Row.Properties.AllowEdit = true;
                    }
                    else
                    {
                        e.Row.Properties.AllowEdit = false;
                    }
                }
            }
        }

        private void propertyGridControl1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // CreateMapFormat reads from the map and not from the event value, so this captures
            // what the map holds when the changing event fires.
            mapFormatOld = CreateMapFormat(e);
        }

        private void propertyGridControl1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            mapFormatNew = CreateMapFormat(e);
            // Fields that CreateMapFormat does not handle give null, so edits to them are never
            // recorded as commands.
            if (mapFormatOld == null || mapFormatNew == null) return;
            _ignorePropertyChanges = true;
            Editor.History.Do(new MapVisibilityCommand(m_MapPresenter, mapFormatOld, mapFormatNew));
            _ignorePropertyChanges = false;
        }

        /// <summary>
        /// Builds a MapFormat that carries only the setting group for the edited field, with values
        /// read from the map. Colors are stored both as Color and as an RGBA string from
        /// ConvertColor.ToRGBA. Paired fields such as MinZoom and MaxZoom, or BlockWidth and
        /// BlockHeight, always send both values. Any field not listed returns null.
        /// </summary>
        private MapFormat CreateMapFormat(CellValueChangedEventArgs e)
        {
            MapFormat format = null;
            switch (e.Row.Properties.FieldName)
            {
                case "GeoReferencedCoordinates":
                    format = new MapFormat() { GeoReferencedCoordinateList = SchematicMapDocument.ToVectorGraphicsCoordinates(schematicMap.GeoReferencedCoordinates) };
                    break;
                case "BackgroundColor":
                    format = new MapFormat() { BackgroundFillColor = schematicMap.BackgroundColor, HTMLBackgroundFillColor = ConvertColor.ToRGBA(schematicMap.BackgroundColor) };
                    break;
                case "BackgroundBorderColor":
                    format = new MapFormat() { BackgroundStrokeColor = schematicMap.BackgroundBorderColor, HTMLBackgroundStrokeColor = ConvertColor.ToRGBA(schematicMap.BackgroundBorderColor) };
                    break;
                case "BackgroundBorderWidth":
                    format = new MapFormat() { BackgroundStrokeWidth = schematicMap.BackgroundBorderWidth };
                    break;
                case "MinZoom":
                case "MaxZoom":
                    format = new MapFormat() { ZoomExtent = new VGVec2D((double)schematicMap.MinZoom, (double)schematicMap.MaxZoom) };
                    break;
                case "Width":
                case "Height":
                    format = new MapFormat() { Size = new VGVec2D((double)schematicMap.Width, (double)schematicMap.Height) };
                    break;
                case "EnableGrid":
                    format = new MapFormat() { GridFormat = new GridFormat() { IsEnabled = schematicMap.EnableGrid } };
                    break;
                case "BlockWidth":
                case "BlockHeight":
                    format = new MapFormat() { GridFormat = new GridFormat() { GridSize = new VGVec2D((double)schematicMap.BlockWidth, (double)schematicMap.BlockHeight) } };
                    break;
                case "SnapToGrid":
                    format = new MapFormat() { GridFormat = new GridFormat() { IsSnappingEnabled = schematicMap.SnapToGrid } };
                    break;
                case "MajorGridLineColor":
                    format = new MapFormat() { GridFormat = new GridFormat() { MajorGridLineColor = schematicMap.MajorGridLineColor, HTMLMajorGridLineColor = ConvertColor.ToRGBA(schematicMap.MajorGridLineColor) } };
                    break;
                case "MinorGridLineColor":
                    format = new MapFormat() { GridFormat = new GridFormat() { MinorGridLineColor = schematicMap.MinorGridLineColor, HTMLMinorGridLineColor = ConvertColor.ToRGBA(schematicMap.MinorGridLineColor) } };
                    break;
                case "SelectedGridLineColor":
                    format = new MapFormat() { GridFormat = new GridFormat() { SelectedGridLineColor = schematicMap.SelectedGridLineColor, HTMLSelectedGridLineColor = ConvertColor.ToRGBA(schematicMap.SelectedGridLineColor) } };
                    break;
                case "ElementPresenter":
                    // The next three cases create a SchematicMapFormat, which the declared type
                    // shows derives from MapFormat, for settings that belong to the schematic.
                    format = new SchematicMapFormat() { ElementPresenterItemUpdate = new SchematicMapFormat.ElementPresenterUpdate() { ElementPresenter = schematicMap.ElementPresenter } };
                    break;
                case "DefaultTextFont":
                    // A new Font is built from the map's font, so the format holds its own
                    // instance and not the map's.
                    format = new SchematicMapFormat() { DefaultTextFont = new Font(schematicMap.DefaultTextFont, schematicMap.DefaultTextFont.Style) };
                    break;
                case "AlertSize":
                    format = new SchematicMapFormat() { AlertSize = schematicMap.AlertSize };
                    break;
                // Any field of the field-of-view shape rebuilds the whole ShapeFormat from all
                // five map values.
                case "FovOutlineColor":
                case "FovOpacity":
                case "FovInteriorColor":
                case "FovDrawOutline":
                case "FovOutlineThickness":
                    format = new MapFormat()
                    {
                        FovShapeFormat = new ShapeFormat()
                        {
                            IsStrokeEnabled = schematicMap.FovDrawOutline,
                            StrokeWidth = (int)schematicMap.FovOutlineThickness,
                            StrokeColor = schematicMap.FovOutlineColor,
                            HTMLStrokeColor = ConvertColor.ToRGBA(schematicMap.FovOutlineColor),
                            FillColor = schematicMap.FovInteriorColor,
                            HTMLFillColor = ConvertColor.ToRGBA(schematicMap.FovInteriorColor),
                            Opacity = schematicMap.FovOpacity / 255f
                        }
                    };
                    break;
            }
            return format;
        }

        private void propertyGridControl1_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            // Only the background image row gets the button editor; other rows return without
            // setting Handled, so the grid picks their editors as usual.
            if (e.RowProperties.FieldName == "BackgroundImage")
            {
                e.RepositoryItem = m_bitmapElementEdit;
            }
            else
            {
                return;
            }

            e.Handled = true;
        }

        private void m_bitmapElementEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Every button needs the presenter to take image format snapshots, so nothing happens
            // before a map has been bound.
            if (m_MapPresenter == null)
                return;

            // x indicates clear button.
            if (e.Button.Kind == ButtonPredefines.Delete)
            {

                // The image format is taken before and after the image is cleared, so the command
                // holds both states.
                mapFormatOld = new MapFormat() { BackgroundImageFormat = m_MapPresenter.CreateImageFormat() };
                schematicMap.BackgroundImage = null;
                mapFormatNew = new MapFormat() { BackgroundImageFormat = m_MapPresenter.CreateImageFormat() };
                refreshImageSize();
                propertyGridControl1.UpdateData();

                _ignorePropertyChanges = true;
                Editor.History.Do(new MapVisibilityCommand(m_MapPresenter, mapFormatOld, mapFormatNew));
                _ignorePropertyChanges = false;
            }

            // Download Image.
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                using (XtraSaveFileDialog saveFileDialog = new XtraSaveFileDialog())
                {
                    // SVG markup takes priority over bitmap bytes, both in choosing the default
                    // extension here and in choosing what gets written below.
                    saveFileDialog.DefaultExt = !string.IsNullOrWhiteSpace(schematicMap.MapData.BackgroundImageSVGXML) ? ".svg" : ".png";
                    saveFileDialog.AddExtension = true;
                    saveFileDialog.FileName = schematicMap.Name + "." + saveFileDialog.DefaultExt;
                    // With no background image there is nothing to save, so the dialog is never
                    // shown.
                    if (schematicMap.BackgroundImage == null)
                        return;
                    if (saveFileDialog.ShowDialog() != DialogResult.OK)
                        return;
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(schematicMap.MapData.BackgroundImageSVGXML))
                        {
                            File.WriteAllText(saveFileDialog.FileName, schematicMap.MapData.BackgroundImageSVGXML);
                        }
                        else
                        {
                            // Bitmap bytes are decoded into an Image and saved to the chosen file
                            // name.
                            using (MemoryStream ms = new MemoryStream(schematicMap.MapData.BackgroundImageData))
                            {
                                var image = Image.FromStream(ms);
                                image.Save(saveFileDialog.FileName);
                            }
                        }
                    }
                }
            }

            // Select Image.
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                return;

            // The Delete and Glyph branches fall through to the check above and return there, so
            // this part runs only for the Ellipsis button.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = TS.Translate("Select an Image");
                dlg.Filter = "Image Files|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.svg|SVG Files (*.svg)|*.svg|Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                try
                {
                    // Choosing an image can also change the map height, so the old snapshot
                    // records the size together with the image format.
                    mapFormatOld = new MapFormat() { Size = new VGVec2D((double)schematicMap.Width, (double)schematicMap.Height), BackgroundImageFormat = m_MapPresenter.CreateImageFormat() };

                    string path = dlg.FileName;
                    double width, height;
                    if (Path.GetExtension(path).Equals(".svg", StringComparison.OrdinalIgnoreCase))
                    {
                        // svg support
                        string vg = File.ReadAllText(path);
                        Vec2D vector = frmSvgLoader.GetSVGSize(vg);
                        // A missing or zero SVG size stops the load before the map is changed and
                        // before the ratio below would divide by zero.
                        if (vector == null || vector.X == 0 || vector.Y == 0)
                            return;
                        width = vector.X;
                        height = vector.Y;
                        schematicMap.BackgroundImage = vg;
                    }
                    else
                    {
                        Bitmap bmp = new Bitmap(path);
                        width = bmp.Width;
                        height = bmp.Height;
                        // Raster images are stored on the map as encoded bytes from ImageToBytes,
                        // while SVG images are stored as their markup text.
                        var webClientImage = ImageToBytes(bmp);
                        schematicMap.BackgroundImage = webClientImage;
                    }
                    double ratio = height / width;

                    // Width stays as it is and Height follows the image's aspect ratio, truncated
                    // to an integer: a map 1000 wide with an 800 by 600 image gives ratio 0.75 and
                    // Height 750.
                    schematicMap.Height = (int)(schematicMap.Width * ratio);

                    mapFormatNew = new MapFormat() { Size = new VGVec2D((double)schematicMap.Width, (double)schematicMap.Height), BackgroundImageFormat = m_MapPresenter.CreateImageFormat() };
                }
                catch (Exception ex)
                {
                    // A failure while reading or decoding the file shows the message and records
                    // no command.
                    MessageBox.Show(TS.TranslateFS("Error occurred when loading the selected image:\n\n{0}", ex.Message));
                    return;
                }

                refreshImageSize();
                propertyGridControl1.UpdateData();
                _ignorePropertyChanges = true;
                Editor.History.Do(new MapVisibilityCommand(m_MapPresenter, mapFormatOld, mapFormatNew));
                _ignorePropertyChanges = false;
            }
        }

        private void refreshImageSize()
        {
            // A decoded bitmap wins and shows its pixel size, then SVG markup, and otherwise the
            // text reads No Image.
            Bitmap image = schematicMap.BackgroundImageBitmap;
            if (image != null)
            {
                ImageSizeText = string.Format(TS.Translate("Image Size: {0}, {1}"), image.Width, image.Height);
            }
            else
            {
                if (!string.IsNullOrEmpty(schematicMap.MapData.BackgroundImageSVGXML))
                {
                    ImageSizeText = string.Format(TS.Translate("SVG Image"));
                }
                else
                {
                    ImageSizeText = TS.Translate("No Image");
                }
            }
        }

        private void m_bitmapElementEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // The editor hides its text box, and this text is what the image row shows instead of
            // the stored value.
            e.DisplayText = ImageSizeText;
        }

        public static byte[] ImageToBytes(System.Drawing.Image imageIn)
        {
            // ImageConverter turns the image into a byte array; the map stores that array as its
            // background image.
            var tc = new System.Drawing.ImageConverter();
            return (byte[])tc.ConvertTo(imageIn, typeof(byte[]));
        }
    }
}
