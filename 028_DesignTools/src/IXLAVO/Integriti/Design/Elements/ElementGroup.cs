using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using System.Drawing;
using System.Xml.Serialization;
using DesignTools;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Design.Elements
{
    /// <summary>
    /// Represents a group of elements.
    /// </summary>
   
    public class GroupElement : BoundedElement
    {    
        /// <summary>
        /// Initialized a new instance of <see cref="IXLAVO.Integriti.Design.Elements.GroupElement"/> class.
        /// </summary>
        public GroupElement() : base()
        {
            this.m_elements = new List<Element>();
            this.Description = "New Group";
        }

        private List<Element> m_elements;

        #region Properties

        /// <summary>
        /// The type of this element.
        /// </summary>
        public override ElementTypes ElementType
        {
            get { return ElementTypes.GroupElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Group";
        }

        /// <summary>
        /// The elements associated with this group.
        /// </summary>
        [Browsable(false)]
        public List<Element> Elements
        {
            get { return m_elements; }
            set { m_elements = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a list of all elements in the group, including elements in embedded groups by recursion.
        /// </summary>
        /// <param name="includeGroupElement">If true, include GroupElements in the returned list.</param>
        /// <returns>The flattened list of elements from this group, optionally including GroupElements as well.</returns>
        public List<Element> GetFlattenedElements(bool includeGroupElement = false)
        {
            var toReturn = new List<Element>();

            foreach (var e in this.Elements)
            {
                // Nested groups are flattened depth-first in list order. A group that contains
                // itself, directly or indirectly, would recurse without end.
                if (e is GroupElement)
                {
                    if (includeGroupElement)
                    {
                        toReturn.Add(e);
                    }

                    toReturn.AddRange(((GroupElement)e).GetFlattenedElements(includeGroupElement));
                }
                else
                {
                    toReturn.Add(e);
                }
            }

            return toReturn;
        }

        private void UpdateBounds()
        {
            // The group's own bounds always track the union of its children. Every change to the
            // children must be followed by this call.
            Rectangle newBounds = ElementLayout.GetBounds(m_elements);

            Location = newBounds.Location;
            Width = newBounds.Width;
            Height = newBounds.Height;
        }


        /// <summary>
        /// Adds an element to the group and updates the bounding box.
        /// </summary>
        /// <param name="e">The element to add.</param>
        public void AddElement(Element e)
        {
            m_elements.Add(e);
            UpdateBounds();
        }

        /// <summary>
        /// Removes an element from the group and updates the bounding box.
        /// </summary>
        /// <param name="e">The element to remove.</param>
        public void RemoveElement(Element e)
        {
            m_elements.Remove(e);
            UpdateBounds();
        }

        internal override void Translate(PointF delta)
        {
            // The group frame and every child move by the same delta. The group bounds therefore
            // stay consistent without calling UpdateBounds.
            base.Translate(delta);

            foreach (Element e in m_elements)
            {
                e.Translate(delta);
            }
        }

        internal override bool Scale(PointF scaleDelta, PointF offsetVector)
        {
            Rectangle oldBounds = Bounds;

            // The children are fitted against their current union bounds rather than the group's
            // stored bounds. On failure nothing is updated or invalidated, and false is returned.
            if (ElementLayout.TryFitElements(m_elements, scaleDelta, offsetVector, ElementLayout.GetBounds(m_elements)))
            {
                UpdateBounds();
                // The union of the old and new bounds is invalidated, so the area the group shrank
                // away from is repainted too.
                Invalidate(Rectangle.Union(Bounds, oldBounds));
                OnNotifyDirty();
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override void RenderImpl(
            SurfaceRenderer args,
            Rectangle roi,
            Rectangle scaledRoi)
        {
        }

        /// <summary>
        /// Rendering is fully delegated to the children with the same ROI range. The group itself
        /// draws nothing, and there is no bounds check at group level.
        /// </summary>
        protected override void RenderImpl(
            SurfaceRenderer args,
            Rectangle[] roi,
            Rectangle[] scaledRoi,
            int startIndex, 
            int length)
        {
            foreach (Element element in m_elements)
            {
                element.RenderUnchecked(args, roi, scaledRoi, startIndex, length);
            }
        }
        #endregion 
    }


    public class IconElement : BitmapElement
    {
        public IconElement()
            : base()
        {
            
        }

        [Browsable(false)]
        public override bool BitmapSerializedSpecified
        {
            // Returning false always keeps the bitmap out of the serialized XML for icons.
            get { return false; }
        }


        [XmlIgnore]
        [BrowsableAttribute(false)]
        public override Bitmap Bitmap
        {
            get { return base.Bitmap; }
            set { base.Bitmap = value; }
        }

        internal override void ElementDetailsUpdated()
        {
            base.ElementDetailsUpdated();
        }

        public override ElementTypes ElementType
        {
            get { return ElementTypes.IconElement; }
        }

        protected override string GetElementTypeDescription()
        {
            return "Icon";
        }

        /// <summary>
        /// Called by the framework before adding this element to the shape templates collection.
        /// </summary>
        /// <param name="location">The unsnapped location this shape will be placed.</param>
        public override void InitializeDefaultSettings(PointF location)
        {
            base.InitializeDefaultSettings(location);             
            // The base defaults are applied first, then icons override the resize style to Scale.
            ImageResizeStyle = Utilities.ImageResizing.Scale;
        }

    }
}
