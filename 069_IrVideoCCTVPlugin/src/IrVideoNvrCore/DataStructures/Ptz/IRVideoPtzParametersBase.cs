/*
 * Carries a camera ID and a PTZ command type with value semantics built by hand: readonly fields
 * set once by the constructor or an init accessor, and a protected copy constructor that Clone
 * uses. Equality, hashing and text output all read the same two fields. EqualityContract reports
 * the runtime type, which lets subclasses such as the zoom parameters keep their instances from
 * equalling a plain base instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

public class IRVideoPtzParametersBase : IEquatable<IRVideoPtzParametersBase>
{
    private readonly string _cameraID;
    private readonly IRVideoPtzCommandTypes _action;

    public IRVideoPtzParametersBase(string cameraID, IRVideoPtzCommandTypes action)
    {
        _cameraID = cameraID;
        _action = action;
    }
    protected IRVideoPtzParametersBase(IRVideoPtzParametersBase original)
    {
        _cameraID = original._cameraID;
        _action = original._action;
    }
    /// <summary>
    /// Compared in Equals and mixed into the hash, so each subclass overrides it with its own type.
    /// </summary>
    protected virtual Type EqualityContract => typeof(IRVideoPtzParametersBase);
    public string cameraID { get => _cameraID; init => _cameraID = value; }
    public IRVideoPtzCommandTypes action { get => _action; init => _action = value; }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append("IRVideoPtzParametersBase");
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
        // Throws instead of overflowing the stack if printing recurses too deeply.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("cameraID = ");
        builder.Append((object?)cameraID);
        builder.Append(", action = ");
        builder.Append(action.ToString());
        return true;
    }
    public static bool operator !=(IRVideoPtzParametersBase? left, IRVideoPtzParametersBase? right)
    {
        return !(left == right);
    }

    public static bool operator ==(IRVideoPtzParametersBase? left, IRVideoPtzParametersBase? right)
    {
        // The reference check makes two nulls, or the same instance, equal without calling Equals.
        if (object.ReferenceEquals(left, right))
        {
            return true;
        }

        // A null left with a non-null right yields false, because the null-conditional result is
        // null, not true.
        return (left?.Equals(right) == true);
    }
    public override int GetHashCode()
    {
        // Multiplies by a fixed factor before adding each field's hash, so equal objects always
        // get equal hashes.
        return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_cameraID)) * -1521134295 + EqualityComparer<IRVideoPtzCommandTypes>.Default.GetHashCode(_action));
    }
    public override bool Equals(object? obj)
    {
        // Any object that is not an IRVideoPtzParametersBase becomes null here and so compares
        // unequal.
        return Equals(obj as IRVideoPtzParametersBase);
    }
    public virtual bool Equals(IRVideoPtzParametersBase? other)
    {
        if (!object.ReferenceEquals(this, other))
        {
            if ((object?)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(_cameraID, other._cameraID))
            {
                return EqualityComparer<IRVideoPtzCommandTypes>.Default.Equals(_action, other._action);
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Subclasses override this to call their own copy constructor, so a clone keeps its runtime
    /// type and every field.
    /// </summary>
    public virtual IRVideoPtzParametersBase Clone()
    {
        return new IRVideoPtzParametersBase(this);
    }
    public void Deconstruct(out string cameraID, out IRVideoPtzCommandTypes action)
    {
        cameraID = this.cameraID;
        action = this.action;
    }
}
