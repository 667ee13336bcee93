/*
 * Declares field-of-view kinds numbered 1 to 3, and an interface holding a parent element, a
 * preset identifier and a kind.
 */
using IXLAVO.Integriti.Design.Elements;

namespace IXLAVO.Integriti.Design.Elements
{    
    public enum FovTypes
    {
        Fixed = 1,
        Ptz = 2,
        Hemispherical = 3
    }
    public interface IFovElement
    {
        Element ParentElement { get; set; }

        string PresetId { get; set; }

        FovTypes FovType { get; set; }
    }
}
