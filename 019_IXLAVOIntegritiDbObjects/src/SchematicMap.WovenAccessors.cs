/*
 * Private get and set methods that each read or overwrite exactly one field of SchematicMap, with
 * no checks, conversion or change notification. Each getter and its matching setter share that
 * field, so a value stored through the setter comes back unchanged from the getter. Many pairs
 * touch fields whose names differ from the method names, so the field, not the method name, tells
 * which stored value a call changes.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects{
		public partial class SchematicMap:Schematic , ILocationContainer
		{

		/// <summary>
		/// Overwrites caption with the given value, null or empty included; no getter for it
		/// appears here.
		/// </summary>
		private void SetLegacyTag(string value)
		{
		    caption = value;
		}

		private bool IsArchived()
		{
		    return isArchived;
		}

		private void SetArchived(bool value)
		{
		    isArchived = value;
		}

		/// <summary>
		/// Left, top and right are stored in fovOutlineThicknessValue, fovSectorXValue and
		/// fovSectorYValue; only bottom has a field of its own, bottomCoordinate.
		/// </summary>
		private double GetLeftCoordinate()
		{
		    return fovOutlineThicknessValue;
		}

		private void SetLeftCoordinate(double value)
		{
		    fovOutlineThicknessValue = value;
		}

		private double GetTopCoordinate()
		{
		    return fovSectorXValue;
		}

		private void SetTopCoordinate(double value)
		{
		    fovSectorXValue = value;
		}

		private double GetRightCoordinate()
		{
		    return fovSectorYValue;
		}

		private void SetRightCoordinate(double value)
		{
		    fovSectorYValue = value;
		}

		private double GetBottomCoordinate()
		{
		    return bottomCoordinate;
		}

		private void SetBottomCoordinate(double value)
		{
		    bottomCoordinate = value;
		}

		/// <summary>
		/// GetZoomLevel2 and SetZoomLevel share fovAngleValue, and the pan offsets that follow use
		/// fovStartAngleValue for X and fovEndAngleValue for Y.
		/// </summary>
		private double GetZoomLevel2()
		{
		    return fovAngleValue;
		}

		private void SetZoomLevel(double value)
		{
		    fovAngleValue = value;
		}

		private double GetPanOffsetX()
		{
		    return fovStartAngleValue;
		}

		private void SetPanOffsetX(double value)
		{
		    fovStartAngleValue = value;
		}

		private double GetPanOffsetY()
		{
		    return fovEndAngleValue;
		}

		private void SetPanOffsetY(double value)
		{
		    fovEndAngleValue = value;
		}

		/// <summary>
		/// The scale pairs hold fovDirectionValue and fovLengthValue, and rotation holds
		/// fovScaleValue.
		/// </summary>
		private double GetScaleX()
		{
		    return fovDirectionValue;
		}

		private void SetScaleX(double value)
		{
		    fovDirectionValue = value;
		}

		private double GetScaleY()
		{
		    return fovLengthValue;
		}

		private void SetScaleY(double value)
		{
		    fovLengthValue = value;
		}

		private double GetRotationAngle()
		{
		    return fovScaleValue;
		}

		private void SetRotationAngle(double value)
		{
		    fovScaleValue = value;
		}

		/// <summary>
		/// Opacity lives in the double gridSpacingValue, which is a separate field from the int
		/// gridSpacing read by GetGridSpacing.
		/// </summary>
		private double GetOpacity()
		{
		    return gridSpacingValue;
		}

		private void SetOpacity(double value)
		{
		    gridSpacingValue = value;
		}

		private bool GetIsVisible()
		{
		    return isGridVisible;
		}

		private void SetIsVisible(bool value)
		{
		    isGridVisible = value;
		}

		/// <summary>
		/// Any byte from 0 to 255 is accepted and stored as given.
		/// </summary>
		private byte GetDisplayMode()
		{
		    return displayMode;
		}

		private void SetDisplayMode(byte value)
		{
		    displayMode = value;
		}

		private int GetGridSpacing()
		{
		    return gridSpacing;
		}

		private void SetGridSpacing(int value)
		{
		    gridSpacing = value;
		}

		private int GetGridOffset()
		{
		    return gridOffset;
		}

		private void SetGridOffset(int value)
		{
		    gridOffset = value;
		}

		private bool GetSnapToGrid2()
		{
		    return isGridSnapEnabled;
		}

		private void SetSnapToGrid(bool value)
		{
		    isGridSnapEnabled = value;
		}

		/// <summary>
		/// The label flag reads and writes isBackgroundImageVisible.
		/// </summary>
		private bool GetShowLabels()
		{
		    return isBackgroundImageVisible;
		}

		private void SetShowLabels(bool value)
		{
		    isBackgroundImageVisible = value;
		}

		/// <summary>
		/// SortOrder2 and MinimumZoom hold blockWidthValue and blockHeightValue, while MaximumZoom
		/// has its own field, and nothing here relates the minimum to the maximum.
		/// </summary>
		private int GetSortOrder2()
		{
		    return blockWidthValue;
		}

		private void SetSortOrder2(int value)
		{
		    blockWidthValue = value;
		}

		private int GetMinimumZoom()
		{
		    return blockHeightValue;
		}

		private void SetMinimumZoom(int value)
		{
		    blockHeightValue = value;
		}

		private int GetMaximumZoom()
		{
		    return maximumZoom;
		}

		private void SetMaximumZoom(int value)
		{
		    maximumZoom = value;
		}

		private int GetLayerIndex()
		{
		    return layerIndex;
		}

		private void SetLayerIndex(int value)
		{
		    layerIndex = value;
		}

		private int GetElementCount()
		{
		    return elementCount;
		}

		private void SetElementCount(int value)
		{
		    elementCount = value;
		}

		private string GetNotes()
		{
		    return fontFamilyName;
		}

		private void SetNotes(string value)
		{
		    fontFamilyName = value;
		}

		private SchematicMapElementPresenter GetElementPresenter()
		{
		    return elementPresenter;
		}

		/// <summary>
		/// Stores the given presenter as is, replacing any earlier one, and accepts null.
		/// </summary>
		private void SetElementPresenter(SchematicMapElementPresenter value)
		{
		    elementPresenter = value;
		}

		/// <summary>
		/// Revision is kept in alertSizeValue.
		/// </summary>
		private int GetRevision()
		{
		    return alertSizeValue;
		}

		private void SetRevision(int value)
		{
		    alertSizeValue = value;
		}
	}
}
