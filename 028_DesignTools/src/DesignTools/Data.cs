/*
 * Supports editing groups of design elements. ElementClipboard keeps copied elements as one
 * serialized string and rebuilds them on paste. It records where the copied group sat by reading
 * ElementLayout.GetBounds. ElementLayout computes union bounds and moves elements, aligning them
 * to a rectangle or to their shared bounding box, or scaling them around an anchor worked out from
 * two points. ElementStyle holds style values whose setters raise a Changing event, store the
 * value, then raise a Changed event, and only when the value actually differs.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IXLAVO.Util;
using Element = IXLAVO.Integriti.Design.Elements.Element;

#endregion

namespace DesignTools
{
    #region Design

    /// <summary>
    /// Plain holder pairing a display name, description and image with the element Type it
    /// describes; it has no behaviour of its own.
    /// </summary>
    public class ElementInfo
    {

        #region Properties
        public string Name { get; set; }

        public string Description { get; set; }

        public Image Icon32 { get; set; }

        public Type ElementType { get; set; }

        #endregion
    }

    /// <summary>
    /// Stores copied elements as text rather than object references, so pasting rebuilds them from
    /// the stored string.
    /// </summary>
    public class ElementClipboard
    {
        #region Properties

        /// <summary>
        /// Set by CopyElements to the top-left of the copied group's union Bounds; it is
        /// Point.Empty at construction and is not reset by ClearClipboard.
        /// </summary>
        public Point LastClipboardActionLocation { get; set; }

        /// <summary>
        /// True only when the stored string holds non-whitespace text, so it becomes false again
        /// after ClearClipboard.
        /// </summary>
        public bool HasClipboardData { get { return !string.IsNullOrWhiteSpace(clipboardData); } }

        #endregion

        #region Constructors

        public ElementClipboard()
        {
            LastClipboardActionLocation = Point.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deserializes the stored string on every call; callers pass the known types again because
        /// the clipboard keeps none of its own, and can check HasClipboardData first since an empty
        /// string goes to the helper unchanged.
        /// </summary>
        public List<Element> PasteElements(Type[] knownTypes)
        {
            return SerializeHelper.DeserializeItem<List<Element>>(clipboardData, knownTypes);
        }

        public void CopyElement(Element element, Type[] knownTypes)
        {
            // Wraps a single element in a list so the clipboard always stores a List<Element>, the
            // type PasteElements expects back.
            var list = new List<Element> { element };
            CopyElements(list, knownTypes);
        }

        public void CopyElements(IEnumerable<Element> elements, Type[] knownTypes)
        {
            // Copies the sequence into a list once so that the bounds calculation and the
            // serializer see the same elements, and a lazy sequence is enumerated only once.
            var elementsList = new List<Element>(elements);

            // An empty sequence gives Rectangle.Empty from GetBounds, so the recorded location
            // becomes (0,0).
            LastClipboardActionLocation = ElementLayout.GetBounds(elementsList).Location;

            clipboardData = SerializeHelper.SerializeItem(elementsList, knownTypes, false);
        }

        public void ClearClipboard()
        {
            clipboardData = "";
        }

        #endregion

        #region Fields

        /// <summary>
        /// Starts empty so HasClipboardData is false until something is copied.
        /// </summary>
        private string clipboardData = "";

        #endregion
    }

    public static class ElementLayout
    {
        #region Enums

        /// <summary>
        /// Values 0 to 2 move elements along X only and values 3 to 5 along Y only, as the switches
        /// in AlignElements and AlignVgElements show.
        /// </summary>
        public enum AlignmentEdge
        {
            Left = 0,
            HorizontalCenter = 1,
            Right = 2,
            Top = 3,
            VerticalCenter = 4,
            Bottom = 5
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the Bounding box union of all the elements provided
        /// </summary>
        /// <param name="selectedElements"></param>
        /// <returns>Bounding Box</returns>
        public static Rectangle GetBounds(List<Element> selectedElements)
        {
            if (selectedElements == null || selectedElements.Count == 0)
                return Rectangle.Empty;

            // Seeds the union with the first element rather than Rectangle.Empty; a union with an
            // empty rectangle at the origin would stretch the box to include (0,0). Example:
            // (10,10,20,20) and (50,5,10,10) give (10,5,50,25).
            Rectangle totalBounds = selectedElements.First().Bounds;

            foreach (Element element in selectedElements)
            {
                totalBounds = Rectangle.Union(totalBounds, element.Bounds);
            }

            return totalBounds;
        }

        /// <summary>
        /// Gets the Bounding box union of all the elements provided
        /// </summary>
        /// <param name="selectedElements"></param>
        /// <returns>Bounding Box</returns>
        public static RectangleF GetVgBounds(List<Element> selectedElements)
        {
            if (selectedElements == null || selectedElements.Count == 0)
                return RectangleF.Empty;

            // Same seeding as GetBounds but on the floating-point VGBounds, so fractional
            // positions are kept.
            RectangleF totalBounds = selectedElements.First().VGBounds;

            foreach (Element element in selectedElements)
            {
                totalBounds = RectangleF.Union(totalBounds, element.VGBounds);
            }

            return totalBounds;
        }
        /// <summary>
        /// Scales the elements relative to the control rect; returns false without changes if any element would get smaller than 10
        /// </summary>
        /// <param name="elementsToMove"></param>
        /// <param name="mousePointStart"></param>
        /// <param name="mousePointEnd"></param>
        /// <param name="controlRect"></param>
        public static bool TryFitElements(List<Element> elementsToMove, PointF mousePointStart, PointF mousePointEnd, Rectangle controlRect)
        {
            // Each axis ratio is (size + start * end) / size. Example: width 100, start.X 20 and
            // end.X 1 give ratio.X = 120 / 100 = 1.2.
            var ratio = new PointF((controlRect.Width + mousePointStart.X * mousePointEnd.X) / controlRect.Width, (controlRect.Height + mousePointStart.Y * mousePointEnd.Y) / controlRect.Height);

            // The anchor offset runs from 0 when end is 1 to the full size when end is -1.
            // Example: end.X -1 on width 100 gives midx = (1 - 0) * 100 = 100, the right edge;
            // end.X 0 gives 50.
            var midx = (1 - ((mousePointEnd.X + 1) / 2)) * controlRect.Width;
            var midy = (1 - ((mousePointEnd.Y + 1) / 2)) * controlRect.Height;

            var movePoint = new PointF();
            movePoint.X = controlRect.X + midx;
            movePoint.Y = controlRect.Y + midy;

            // Every element is checked before any is changed, so a rejection leaves all of them
            // untouched. Both scaled width and scaled height must stay at least 10 in Bounds
            // units.
            foreach (Element el in elementsToMove)
            {
                if (el.Bounds.Width * ratio.X < 10 || el.Bounds.Height * ratio.Y < 10)
                    return false;

            }

            foreach (Element el in elementsToMove)
            {
                //Translate to "zero"
                el.Translate(new PointF(-movePoint.X, -movePoint.Y));
                // Bounds is read after the first translation, so position and size are scaled
                // relative to the anchor rather than to the world origin.
                var el1 = el.Bounds;

                // The offset moves the element so its new X equals X * ratio. Example: X 50 with
                // ratio 1.2 gives offset 10 and new X 60, and width 30 grows by 6 to 36.
                var offsetPoint = new PointF((float)((float)el1.X * ratio.X - el1.X),
                    (float)((float)el1.Y * ratio.Y - el1.Y));
                var scalePoint = new PointF((float)((float)el1.Width * ratio.X - el1.Width),
                    (float)((float)el1.Height * ratio.Y - el1.Height));

                //scale
                el.Translate(offsetPoint);
                el.Scale(scalePoint, new PointF(1, 1));

                //Translate Back to original,by adding the delta
                el.Translate(movePoint);
            }

            return true;
        }

        /// <summary>
        /// Sets the specified set of elements to absolutely middle, left, right, top, center or bottom of the rect
        /// </summary>
        /// <param name="elementsToMove">Elements to move</param>
        /// <param name="axisToTranslate">center for horizontal or vertical in middle of rect</param>
        /// <param name="rect">Rect to align a single element to; several elements align to their Bounding Box</param>
        public static void AlignElements(List<Element> elementsToMove, AlignmentEdge axisToTranslate, Rectangle rect)
        {
            if (elementsToMove.Count == 0)
                return;

            // A single element aligns to the given rect; with two or more, rect is ignored and the
            // elements align to the union of their own Bounds.
            Rectangle b = elementsToMove.Count == 1 ? rect : ElementLayout.GetBounds(elementsToMove);

            foreach (Element e in elementsToMove)
            {
                switch (axisToTranslate)
                {
                    case AlignmentEdge.Left:
                        e.Translate(new PointF(b.X - e.Bounds.X, 0));
                        break;
                    case AlignmentEdge.HorizontalCenter:
                        // Moves the element's centre onto b's centre. Example: b (10,5,50,25) has
                        // centre X 35, and an element at X 20 with width 10 has centre 25, so it
                        // moves by 10.
                        e.Translate(new PointF(b.X + 0.5f * b.Width - (e.Bounds.X + 0.5f * e.Bounds.Width), 0));
                        break;
                    case AlignmentEdge.Right:
                        // Lines up right edges. With the same b the right edge is 60, so that
                        // element moves by 60 - 30 = 30.
                        e.Translate(new PointF(b.X + b.Width - (e.Bounds.X + e.Bounds.Width), 0));
                        break;
                    case AlignmentEdge.Top:
                        e.Translate(new PointF(0, b.Y - e.Bounds.Y));
                        break;
                    case AlignmentEdge.VerticalCenter:
                        e.Translate(new PointF(0, b.Y + 0.5f * b.Height - (e.Bounds.Y + 0.5f * e.Bounds.Height)));
                        break;
                    case AlignmentEdge.Bottom:
                        e.Translate(new PointF(0, b.Y + b.Height - (e.Bounds.Y + e.Bounds.Height)));
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the specified set of elements to absolutely middle, left, right, top, center or bottom of the rect
        /// </summary>
        /// <param name="elementsToMove">Elements to move</param>
        /// <param name="axisToTranslate">center for horizontal or vertical in middle of rect</param>
        /// <param name="rect">Rect to align a single element to; several elements align to their Bounding Box</param>
        public static void AlignVgElements(List<Element> elementsToMove, AlignmentEdge axisToTranslate, Rectangle rect)
        {

            if (elementsToMove.Count == 0)
                return;

            // The integer rect converts implicitly to RectangleF. With several elements the union
            // of their VGBounds is used instead of rect.
            RectangleF b = elementsToMove.Count == 1 ? rect : ElementLayout.GetVgBounds(elementsToMove);

            foreach (Element e in elementsToMove)
            {
                // The element's bounds are read once before its position changes, so each offset
                // is computed from where the element started.
                RectangleF cBounds = e.VGBounds;
                switch (axisToTranslate)
                {
                    case AlignmentEdge.Left:
                            // Shifts the vector position by the same deltas AlignElements passes
                            // to Translate, but on VGBounds and by direct addition.
                            e.VecPosition.X += b.X - cBounds.X;
                        break;
                    case AlignmentEdge.HorizontalCenter:
                            e.VecPosition.X += b.X + 0.5f * b.Width - (cBounds.X + 0.5f * cBounds.Width);
                        break;
                    case AlignmentEdge.Right:
                            e.VecPosition.X += b.X + b.Width - (cBounds.X + cBounds.Width);
                        break;
                    case AlignmentEdge.Top:
                            e.VecPosition.Y += b.Y - cBounds.Y;
                        break;
                    case AlignmentEdge.VerticalCenter:
                            e.VecPosition.Y += b.Y + 0.5f * b.Height - (cBounds.Y + 0.5f * cBounds.Height);
                        break;
                    case AlignmentEdge.Bottom:
                            e.VecPosition.Y += b.Y + b.Height - (cBounds.Y + cBounds.Height);
                        break;
                }
            }
        }

        #endregion
    }

    public partial class ElementStyle
    {
        #region Fields

        private Font textFont;

        /// <summary>
        /// Defaults apply until a setter runs; setting a default value again raises no events.
        /// </summary>
        private Quadrant styleMode = Quadrant.Second;

        private ZoomFactor shape = ZoomFactor.One;

        private bool isEnabled = true;

        #endregion

        #region Events

        public event EventHandler StyleModeChanging;

        private void OnStyleModeChanging()
        {
            // The null-conditional call reads the delegate once, so the null check and the invoke
            // use the same snapshot of subscribers.
            StyleModeChanging?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler StyleModeChanged;

        private void OnStyleModeChanged()
        {
            StyleModeChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ShapeChanging;

        private void OnShapeChanging()
        {
            ShapeChanging?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ShapeChanged;

        private void OnShapeChanged()
        {
            ShapeChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler IsEnabledChanging;

        private void OnIsEnabledChanging()
        {
            IsEnabledChanging?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler IsEnabledChanged;

        private void OnIsEnabledChanged()
        {
            IsEnabledChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TextFontChanging;

        private void OnTextFontChanging()
        {
            TextFontChanging?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TextFontChanged;

        private void OnTextFontChanged()
        {
            TextFontChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion Events

        #region Properties

        public Quadrant StyleMode
        {
            get { return styleMode; }
            // Changing fires while the getter still returns the old value, and Changed fires after
            // the new value is stored.
            set
            {
                if (value != styleMode)
                {
                    OnStyleModeChanging();
                    styleMode = value;
                    OnStyleModeChanged();
                }
            }
        }

        public ZoomFactor Shape
        {
            get { return shape; }
            set
            {
                if (value != shape)
                {
                    OnShapeChanging();
                    shape = value;
                    OnShapeChanged();
                }
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (value != isEnabled)
                {
                    OnIsEnabledChanging();
                    isEnabled = value;
                    OnIsEnabledChanged();
                }
            }
        }

        /// <summary>
        /// Auto-property with no change check and no events, unlike the other style properties.
        /// </summary>
        public bool IsKnownGenuine { get; set; }

        public Font TextFont
        {
            get { return textFont; }
            set
            {
                // Compares references, so assigning a different Font object with the same settings
                // still raises both events, and assigning null over a font raises them too.
                if ((object)value != (object)textFont)
                {
                    OnTextFontChanging();
                    textFont = value;
                    OnTextFontChanged();
                }
            }
        }

        #endregion
    }

    #endregion
}
