/*
 * Holds the camera ID, action string and command type for a PTZ capabilities request, with value
 * equality, a text form and positional deconstruction; action defaults to "get" and type to
 * ptzCap.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

public record IRVideoPtzCapabilitiesParameters(string cameraID, string action = "get", IRVideoPtzCommandTypes type = IRVideoPtzCommandTypes.ptzCap)
{
    public override string ToString()
    {
        // Builds e.g. IRVideoPtzCapabilitiesParameters { cameraID = cam1, action = get, type =
        // ptzCap }, adding the space before the brace only when PrintMembers reports it wrote
        // members.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("IRVideoPtzCapabilitiesParameters");
        stringBuilder.Append(" { ");
        if (PrintMembers(stringBuilder))
        {
            stringBuilder.Append(' ');
        }
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException rather than overflowing the stack if printing
        // members recurses too deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("cameraID = ");
        builder.Append((object?)cameraID);
        builder.Append(", action = ");
        builder.Append((object?)action);
        builder.Append(", type = ");
        builder.Append(type.ToString());
        return true;
    }
    public override int GetHashCode()
    {
        // Each step multiplies the running hash by a fixed factor before adding the next field's
        // hash, so field order affects the result.
        return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(cameraID)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(action)) * -1521134295 + EqualityComparer<IRVideoPtzCommandTypes>.Default.GetHashCode(type);
    }
    public virtual bool Equals(IRVideoPtzCapabilitiesParameters? other)
    {
        if (!object.ReferenceEquals(this, other))
        {
            // EqualityContract must match first, so instances of different runtime types are
            // unequal even with the same fields.
            if ((object?)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(cameraID, other.cameraID) && EqualityComparer<string>.Default.Equals(action, other.action))
            {
                return EqualityComparer<IRVideoPtzCommandTypes>.Default.Equals(type, other.type);
            }
            return false;
        }
        return true;
    }
    public void Deconstruct(out string cameraID, out string action, out IRVideoPtzCommandTypes type)
    {
        cameraID = this.cameraID;
        action = this.action;
        type = this.type;
    }
}
