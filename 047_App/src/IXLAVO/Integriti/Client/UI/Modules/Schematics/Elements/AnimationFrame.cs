using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

#nullable disable

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;

#region Object Aniamtion Frame(s)

public abstract class AnimationFrame
{
    protected AnimationFrame()
    {
    }

    /// <summary>
    /// Amount of time before the next frame is transitioned to.
    /// </summary>
    public uint Duration { get; set; } = 500;
}

public class ImageAnimationFrame : AnimationFrame
{
    #region Constructor(s)

    public ImageAnimationFrame()
    {
    }

    #endregion


    #region Properties

    /// <summary>
    /// Shape size as a percentage of the object image. 100% to use full size.
    /// </summary>
    public uint BackgroundShapeSize { get; set; } = 100;

    /// <summary>
    /// Opacity of the Background Shape.
    /// </summary>
    public byte? BackgroundShapeOpacity { get; set; }

    /// <summary>
    /// Colors are stored through the string property below. It holds a signed ARGB integer, for
    /// example opaque red is "-65536".
    /// </summary>
    [XmlIgnore]
    /// <summary>
    /// The fill color/opacity of the Background Shape.
    /// </summary>
    public Color? BackgroundShapeFillColor { get; set; }

    /// <summary>
    /// The fill color of the Background Shape.
    /// </summary>
    /// <remarks>
    /// Serialisation Only! Use BackgroundShapeFillColor.
    /// </remarks>
    public string BackgroundShapeFillColorXml
    {
        // Null and Color.Empty are both written as null, so an empty color reads back as null.
        get => BackgroundShapeFillColor is { } col && col != Color.Empty ? col.ToArgb().ToString() : null;
        set
        {
            // Any text that does not parse as an integer, including null, clears the color.
            if (int.TryParse(value, out var col))
            {
                BackgroundShapeFillColor = Color.FromArgb(col);
            }
            else
            {
                BackgroundShapeFillColor = null;
            }
        }
    }

    #endregion
}


/// <summary>
/// Object animation that changes the props of an shape.
/// </summary>
public class ShapeAnimationFrame : AnimationFrame
{
    public ShapeAnimationFrame()
    {
    }

    #region Properties(s)

    /// <summary>
    /// Fill Opacity of the shape (Regardless of if it has a color).
    /// </summary>
    public byte? Opacity { get; set; }

    /// <summary>
    /// The fill color of the shape/object. Objects with shape will show the fill as a background shape.
    /// </summary>
    [XmlIgnore]
    public Color? FillColor { get; set; }

    /// <summary>
    /// Color for the object border/ shape stroke.
    /// </summary>
    [XmlIgnore]
    public Color? StrokeColor { get; set; }

    /// <summary>
    /// Stroke width <see cref="StrokeColor"/> in pixels.
    /// </summary>
    public int? StrokeWidth { get; set; }

    /// <summary>
    /// The fill color of the shape/object. Objects with shape will show the fill as a background shape.
    /// </summary>
    /// <remarks>
    /// Serialisation Only! Use FillColor.
    /// </remarks>
    public string FillColorXml
    {
        // Null and Color.Empty are written as null; otherwise the signed ARGB value is written as
        // decimal text.
        get => FillColor is { } col && col != Color.Empty ? col.ToArgb().ToString() : null;
        set
        {
            // Text that does not parse as an integer, including null, sets FillColor to null.
            if (int.TryParse(value, out var col))
            {
                FillColor = Color.FromArgb(col);
            }
            else
            {
                FillColor = null;
            }
        }
    }

    /// <summary>
    /// Color for the object border/ shape stroke.
    /// </summary>
    /// <remarks>
    /// Serialisation Only! Use StrokeColor.
    /// </remarks>
    public string StrokeColorXml
    {
        // Follows the same rules as FillColorXml: an empty color is written as null.
        get => StrokeColor is { } col && col != Color.Empty ? col.ToArgb().ToString() : null;
        set
        {
            // Text that does not parse as an integer, including null, sets StrokeColor to null.
            if (int.TryParse(value, out var col))
            {
                StrokeColor = Color.FromArgb(col);
            }
            else
            {
                StrokeColor = null;
            }
        }
    }

    #endregion
}

/// <summary>
/// Animation frame for the label of an object.
/// </summary>
/// <remark>
/// Label color has no effect if the label has a background shape.
/// </remark>
public class LabelAnimationFrame : AnimationFrame
{
    #region Properties

    /// <summary>
    /// Font size of this label.
    /// </summary>
    public uint Size { get; set; } = 100;

    /// <summary>
    /// Excluded from XML; the color is written through TextColorXml.
    /// </summary>
    [XmlIgnore]
    public Color? TextColor { get; set; }

    public string TextColorXml
    {
        // Null and Color.Empty are written as null; otherwise the signed ARGB value is written as
        // decimal text.
        get => TextColor is { } col && col != Color.Empty ? col.ToArgb().ToString() : null;
        set
        {
            // Text that does not parse as an integer, including null, sets TextColor to null.
            if (int.TryParse(value, out var col))
            {
                TextColor = Color.FromArgb(col);
            }
            else
            {
                TextColor = null;
            }
        }
    }

    public byte? TextOpacity { get; set; }

    #endregion
}


/// <summary>
/// Class to contain all the schematic presenter associated data members
/// </summary>
public class SchematicObjectInfo
{
    private DBObject m_assocObject;

    public SchematicObjectInfo()
    {
    }

    /// <summary>
    /// The <see cref="SchematicMapDocument"/> that object is on.
    /// </summary>
    [XmlIgnore]
    public SchematicMapDocument VGDocumentWorkspace { get; set; }

    /// <summary>
    /// The actual configured object for this schematic object.
    /// </summary>
    [XmlIgnore]
    public DBObject AssociatedObject
    {
        get
        {
            // With no identifier there is no linked record; this also ignores any object cached
            // before the identifier was cleared.
            if (AssociatedObjectTypedId == null)
            {
                return null;
            }

            // The cached object is reloaded when its type or identity no longer matches the
            // identifier, so setting the identifier directly invalidates the cache.
            if (m_assocObject == null || !AssociatedObjectTypedId.Type.IsInstanceOfType(m_assocObject) || !AssociatedObjectTypedId.ID.Equals(m_assocObject.GetIdentity()))
            {
                // The document's object cache is preferred; the session is queried only when the
                // info is not on a document.
                if (VGDocumentWorkspace is { } workSpace)
                {
                    m_assocObject = workSpace.GetDbObject(AssociatedObjectTypedId);
                }
                else
                {
                    // FirstResult can return nothing, and the getter then returns null.
                    m_assocObject = ClientContext.ClientSession
                        .DataServices.CreateQuery(AssociatedObjectTypedId.Type).Where(Filter.Equal("ID", AssociatedObjectTypedId.ID)).FirstResult() as DBObject;
                }
            }

            return m_assocObject;
        }
        set
        {
            // Assigning the same instance again does nothing, so the object is not re-cached; null
            // always clears the stored link, even when nothing was cached yet.
            if (m_assocObject != value || value == null)
            {
                m_assocObject = value;

                if (m_assocObject == null)
                {
                    AssociatedObjectTypedId = null;
                }
                else
                {
                    // The identifier uses the runtime type of the object, which is the type that
                    // the getter's match check compares against.
                    AssociatedObjectTypedId = new TypedIdentifier(m_assocObject.GetType(), m_assocObject.GetIdentity());

                    // The object is cached only when a document is already set, so the order in
                    // which the properties are set matters.
                    if (VGDocumentWorkspace != null)
                    {
                        VGDocumentWorkspace.CacheDbObject(m_assocObject, AssociatedObjectTypedId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The identifier of the associated DBObject. Serialised property.
    /// </summary>
    [XmlElement("AssociatedObject")]
    public TypedIdentifier AssociatedObjectTypedId { get; set; }

    /// <summary>
    /// The Keyname for object entity types with sub entity types. StarDot Sensor, StarDot Sensor Channel, Reader Input, Door Input etc...
    /// Null for singular instance entity types, such as Areas/Sites/Users etc..
    /// </summary>
    public string Keyname { get; set; }

    /// <summary>
    /// The fully qualified type name of the object, necessary when the object is a serialised/full entity.
    /// </summary>
    public string TargetTypeName { get; set; }

    /// <summary>
    /// Get the type of the assocated object
    /// </summary>
    [XmlIgnore]
    public Type TargetType
    {
        // A blank or unresolvable name falls back to Entity. Type lookup happens only in the
        // assembly that defines Entity.
        get
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(TargetTypeName))
                {
                    // GetType returns null for a name it does not find in this assembly, so an
                    // unknown name gives null rather than Entity.
                    return typeof(Entity).Assembly.GetType(TargetTypeName);
                }
            }
            catch (Exception)
            {
            }

            return typeof(Entity);
        }
    }

    /// <summary>
    /// Should object be exposed to be accessed within commands?
    /// </summary>
    public bool ExposeCommands(SchematicBaseElementPresenter presenter)
    {
        // Without a linked record there is nothing to run commands against.
        if (AssociatedObjectTypedId == null)
        {
            return false;
        }

        if (presenter is SchematicMapElementPresenter)
        {
            return ((SchematicMapElementPresenter)presenter).HideEntityCommands == false;
        }

        if (presenter is SchematicMapMultiItemElementPresenter)
        {
            // A multi-item element exposes commands only for a keyname listed among its entity
            // types.
            if (string.IsNullOrEmpty(this.Keyname))
            {
                return false;
            }

            List<SchematicMapMultiItemEntity> items = SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(((SchematicMapMultiItemElementPresenter)presenter).EntityTypes);
            // A keyname that is not among the listed entity types falls through and exposes
            // commands.
            if (items.Exists(e => e.KeyName.Equals(this.Keyname)))
            {
                return items.First(e => e.KeyName.Equals(this.Keyname)).ExposeCommands;
            }
        }

        return true;
    }

    /// <summary>
    /// The clone copies the associated object through its setter, so it gets the same identifier
    /// and is cached on the same document.
    /// </summary>
    internal SchematicObjectInfo Clone()
    {
        return new SchematicObjectInfo
        {
            AssociatedObject = AssociatedObject,
            Keyname = Keyname,
            VGDocumentWorkspace = VGDocumentWorkspace,
            TargetTypeName = TargetTypeName
        };
    }
}

#endregion
