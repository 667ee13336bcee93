/*
 * Pairs an element with an element format so event handlers receive both together.
 */
namespace DesignTools
{
    using System;
    using IXLAVO.Integriti.Design.Elements;
    using IXLAVO.Integriti.VectorGraphics;

    public class ElementFormatEventArgs : EventArgs
    {
        public ElementFormatEventArgs(Element element, ElementFormat elementFormat)
        {
            this.Element = element;
            this.ElementFormat = elementFormat;
        }

        /// <summary>
        /// Setters are private, so values come only from the constructor, which stores them
        /// unchecked, nulls included.
        /// </summary>
        public Element Element { get; private set; }

        public ElementFormat ElementFormat { get; private set; }
    }
}
