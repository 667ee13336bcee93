/*
 * Holds a PTZ command for one camera that carries an integer focus value alongside the camera ID
 * and action kept by IRVideoPtzParametersBase. The class follows value semantics: every Equals
 * path funnels into the typed Equals, which first defers to the base comparison and then compares
 * focus. GetHashCode mixes the same two parts. Clone goes through the protected copy constructor,
 * so the copy carries both base state and focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz
{
    public class IRVideoBrarozoParameters : IRVideoPtzParametersBase, System.IEquatable<IRVideoBrarozoParameters>
    {
        /// <summary>
        /// Backing value for focus; it is the only state this class adds, and it feeds equality,
        /// hashing, printing and Deconstruct.
        /// </summary>
        private int _focus;
        public IRVideoBrarozoParameters(string cameraID, int focus, IRVideoPtzCommandTypes action) : base(cameraID, action)
        {
            _focus = focus;
        }
        /// <summary>
        /// Used only by Clone; the base copy constructor runs first, then focus is copied.
        /// </summary>
        protected IRVideoBrarozoParameters(IRVideoBrarozoParameters original) : base((IRVideoPtzParametersBase)original)
        {
            _focus = original._focus;
        }
        /// <summary>
        /// Reports this class as the type identity used in equality; each class here overrides it
        /// with its own type.
        /// </summary>
        protected override Type EqualityContract => typeof(IRVideoBrarozoParameters);
        public int focus
        {
            get
            {
                return _focus;
            }
            set
            {
                _focus = value;
            }
        }
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            StringBuilder stringBuilder2 = stringBuilder.Append("IRVideoBrarozoParameters");
            StringBuilder stringBuilder3 = stringBuilder.Append("{");

            // PrintMembers here always returns true, so the space is always added, giving
            // "IRVideoBrarozoParameters{<base members>, focus: 5 }".
            if (PrintMembers(stringBuilder))
            {
                StringBuilder stringBuilder4 = stringBuilder.Append(' ');
            }
            StringBuilder stringBuilder5 = stringBuilder.Append('}');

            return stringBuilder.ToString();
        }
        protected override bool PrintMembers(StringBuilder builder)
        {
            // The comma goes in only when the base printed something, so no leading ", " appears.
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }

            StringBuilder stringBuilder2 = builder.Append("focus: ");

            StringBuilder stringBuilder3 = builder.Append(focus.ToString());

            return true;
        }
        public static bool operator !=(IRVideoBrarozoParameters left, IRVideoBrarozoParameters right) => !(left == right);
        /// <summary>
        /// Same reference (including both null) is equal; a null left with a non-null right is
        /// unequal; otherwise the typed Equals decides.
        /// </summary>
        public static bool operator ==(IRVideoBrarozoParameters left, IRVideoBrarozoParameters right)
        {
            if (!ReferenceEquals(left, right))
            {
                if (!(left is null))
                {
                    return left.Equals(right);
                }
                return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            // The base hash is scaled and focus's hash added; with base hash 1 and focus 5 this
            // gives 1 * -1521134295 + 5 = -1521134290.
            return base.GetHashCode() * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_focus);
        }
        public override bool Equals(object? obj)
        {
            return this.Equals(obj as IRVideoBrarozoParameters);
        }
        /// <summary>
        /// Sealed so a base-typed comparison always reroutes through the object overload, where an
        /// object of another type casts to null.
        /// </summary>
        public sealed override bool Equals(IRVideoPtzParametersBase? other)
        {
            return this.Equals((object?)other);
        }
        public virtual bool Equals(IRVideoBrarozoParameters? other)
        {
            if (!ReferenceEquals(this, other))
            {
                if (base.Equals((IRVideoPtzParametersBase?)other))
                {
                    // Reached only after the base comparison accepted other, so other is not
                    // dereferenced when it is null.
                    return EqualityComparer<int>.Default.Equals(_focus, other._focus);
                }
                return false;
            }
            return true;
        }
        public override IRVideoPtzParametersBase Clone()
        {
            return new IRVideoBrarozoParameters(this);
        }
        public void Deconstruct(out string cameraID, out int focus, out IRVideoPtzCommandTypes action)
        {
            cameraID = this.cameraID;
            focus = this.focus;
            action = this.action;
        }
    }
}
