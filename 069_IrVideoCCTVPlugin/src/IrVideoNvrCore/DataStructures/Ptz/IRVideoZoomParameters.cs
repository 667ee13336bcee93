/*
 * Adds an integer zoom to the base PTZ parameters and extends equality, hashing, text output,
 * cloning and deconstruction so the zoom takes part in each. Every extension calls the base member
 * first for camera ID and action, then folds in the zoom, so base and derived parts stay
 * consistent.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

public class IRVideoZoomParameters : IRVideoPtzParametersBase, IEquatable<IRVideoZoomParameters>
{
    private readonly int _zoom;

    public IRVideoZoomParameters(string cameraID, int zoom, IRVideoPtzCommandTypes action)
        : base(cameraID, action)
    {
        _zoom = zoom;
    }
    protected IRVideoZoomParameters(IRVideoZoomParameters original)
        : base(original)
    {
        _zoom = original._zoom;
    }
    protected override Type EqualityContract => typeof(IRVideoZoomParameters);
    public int zoom { get => _zoom; init => _zoom = value; }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("IRVideoZoomParameters");
        stringBuilder.Append(" { ");
        if (PrintMembers(stringBuilder))
        {
            stringBuilder.Append(' ');
        }
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Base members go first, then ", " and the zoom, giving e.g. IRVideoZoomParameters { cameraID
    /// = cam1, action = ..., zoom = 3 }.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }
        builder.Append("zoom = ");
        builder.Append(zoom.ToString());
        return true;
    }
    public static bool operator !=(IRVideoZoomParameters? left, IRVideoZoomParameters? right)
    {
        return !(left == right);
    }

    public static bool operator ==(IRVideoZoomParameters? left, IRVideoZoomParameters? right)
    {
        if (object.ReferenceEquals(left, right))
        {
            return true;
        }

        return (left?.Equals(right) == true);
    }
    public override int GetHashCode()
    {
        // Extends the base hash, which already includes this type's EqualityContract, with one
        // more multiply-and-add step for zoom.
        return base.GetHashCode() * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_zoom);
    }
    public override bool Equals(object? obj)
    {
        return Equals(obj as IRVideoZoomParameters);
    }
    public sealed override bool Equals(IRVideoPtzParametersBase? other)
    {
        // Routes through Equals(object), whose cast yields null for a plain base instance, so a
        // zoom object never equals a base-only object.
        return Equals((object?)other);
    }
    public virtual bool Equals(IRVideoZoomParameters? other)
    {
        if (!object.ReferenceEquals(this, other))
        {
            // The base check covers null, type contract, camera ID and action; only when it passes
            // is other known to be non-null for the zoom comparison.
            if (base.Equals((IRVideoPtzParametersBase?)other))
            {
                return EqualityComparer<int>.Default.Equals(_zoom, other._zoom);
            }
            return false;
        }
        return true;
    }
    public override IRVideoPtzParametersBase Clone()
    {
        // The copy comes back typed as the base class, so callers must cast it to reach zoom.
        return new IRVideoZoomParameters(this);
    }
    public void Deconstruct(out string cameraID, out int zoom, out IRVideoPtzCommandTypes action)
    {
        cameraID = this.cameraID;
        zoom = this.zoom;
        action = this.action;
    }
}
