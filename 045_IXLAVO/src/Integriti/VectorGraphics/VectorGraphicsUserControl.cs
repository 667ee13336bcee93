/*
 * Declares two enums for the vector graphics control: the active editing mode, and the event that
 * caused a selection.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.VectorGraphics.Formats;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CefSharp;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using IXLAVO.Util;
using IXLAVO.Logging;
using Newtonsoft.Json;
using static IXLAVO.Integriti.VectorGraphics.VectorGraphicsManager;
using ColorConverter = System.Drawing.ColorConverter;
using Control = System.Windows.Forms.Control;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace IXLAVO.Integriti.VectorGraphics
{
    /// <summary>
    /// Sets the Session type
    /// </summary>
    public enum VGEditMode
    {
        /// <summary>
        /// The numbers are explicit and start at 2, so adding a member elsewhere in the list
        /// doesn't shift the values of existing modes.
        /// </summary>
        PanMode = 2,
        SelectionMode = 3,
        LineMode = 4,
        PathOpenMode = 5,
        PathClosedMode = 6,
        RectangleMode = 7,
        EllipseMode = 8,
        PositionMode = 9,
        MultiItemEditMode=10
    }

    /// <summary>
    /// Reason the click event was raised It's ordered by most reliable top
    /// </summary>
    public enum SelectionMethods
    {
        /// <summary>
        /// Members take implicit values, so Unknown is 0 and is the enum's default value. The
        /// others follow in declaration order from 1.
        /// </summary>
        Unknown,
        MouseDown,
        MouseUp,
        Click,
        ContextMenu
    }
}
