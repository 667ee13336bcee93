using System;
using System.Collections.Generic;
using DesignTools;

namespace App.Schematics
{
    /// <summary>The units a designer measures its document in, or the kind of document it designs.</summary>
    public enum DocumentUnits
    {
        Millimetres,
        Inches,
        PhotoIdCard
    }

    /// <summary>
    /// The designer that the photo-ID card designers build on: 028's <see cref="DesignCanvas"/> under the
    /// names its callers use. The element types it knows (for saving and loading documents) are
    /// the canvas's registered element types.
    /// </summary>
    public abstract partial class DesignerBase : DesignCanvas
    {
        /// <summary>Adds the element types documents of this designer may hold.</summary>
        protected virtual void AddKnownTypes(List<Type> list) => base.RegisterElementTypes(list);

        protected override void RegisterElementTypes(List<Type> types) => AddKnownTypes(types);

        /// <summary>The kind of document this designer designs.</summary>
        public abstract DocumentUnits GetElementKind();
    }
}
