/*
 * Holds a PTZ command that names a tour to act on for one camera, with the action defaulting to
 * tourRun when the caller omits it. It shares the value-style pattern of the other parameter
 * classes: equality and hashing combine the base result with tourID, printing appends "tourID: "
 * after the base members, and Clone copies through a protected constructor. tourID may be null;
 * the string comparer and StringBuilder both accept null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz
{
    public class IRVideoPtzTourParameters : IRVideoPtzParametersBase, System.IEquatable<IRVideoPtzTourParameters>
    {
        /// <summary>
        /// The tour identifier; the only state this class adds to the base, compared with the
        /// default string comparer, so the check is ordinal and case-sensitive.
        /// </summary>
        private string _tourID;

        /// <summary>
        /// Omitting action means a tour-run request, e.g. new IRVideoPtzTourParameters("cam1",
        /// "t2") carries IRVideoPtzCommandTypes.tourRun.
        /// </summary>
        public IRVideoPtzTourParameters(string cameraID, string tourID, IRVideoPtzCommandTypes action = IRVideoPtzCommandTypes.tourRun) : base(cameraID, action)
        {
            _tourID = tourID;
        }

        /// <summary>
        /// Clone's only caller; base state is copied by the base constructor before tourID.
        /// </summary>
        protected IRVideoPtzTourParameters(IRVideoPtzTourParameters original) : base(original)
        {
            _tourID = original._tourID;
        }

        protected override Type EqualityContract => typeof(IRVideoPtzTourParameters);

        public string tourID
        {
            get => _tourID;
            set => _tourID = value;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder stringBuilder2 = stringBuilder.Append("IRVideoPtzTourParameters");
            StringBuilder stringBuilder3 = stringBuilder.Append("{");
            // Always true here, so output ends with " }", e.g. "IRVideoPtzTourParameters{<base
            // members>, tourID: t2 }".
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }
            StringBuilder stringBuilder5 = stringBuilder.Append('}');
            return stringBuilder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                StringBuilder stringBuilder = builder.Append(", ");
            }
            builder.Append("tourID: ");

            // A null tourID appends nothing, leaving just "tourID: ".
            StringBuilder stringBuilder3 = builder.Append(tourID);

            return true;
        }

        public static bool operator !=(IRVideoPtzTourParameters left, IRVideoPtzTourParameters right) => !(left == right);

        /// <summary>
        /// Both null or same instance gives true; null on the left only gives false.
        /// </summary>
        public static bool operator ==(IRVideoPtzTourParameters left, IRVideoPtzTourParameters right)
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
            // A null tourID hashes as 0, so the result is then just base hash times -1521134295.
            return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_tourID);
        }

        public override bool Equals(object? obj)
        {
#pragma warning disable CS8604 // Possible null reference argument.
            return this.Equals(obj as IRVideoPtzTourParameters);
#pragma warning restore CS8604 // Possible null reference argument.
        }

        public sealed override bool Equals(IRVideoPtzParametersBase? other)
        {
            // Routed via object so a different subclass is handled by the cast above.
            return this.Equals((object?)other);
        }

        public virtual bool Equals(IRVideoPtzTourParameters? other)
        {
            if (!ReferenceEquals(this, other))
            {
                if (base.Equals((IRVideoPtzParametersBase?)other))
                {
                    // Two null tourIDs compare equal here.
                    return EqualityComparer<string>.Default.Equals(_tourID, other._tourID);
                }
                return false;
            }
            return true;
        }

        public override IRVideoPtzParametersBase Clone()
        {
            return new IRVideoPtzTourParameters(this);
        }

        /// <summary>
        /// Out order matches the public constructor's parameter order.
        /// </summary>
        public void Deconstruct(out string cameraID, out string tourID, out IRVideoPtzCommandTypes action)
        {
            cameraID = this.cameraID;
            tourID = this.tourID;
            action = this.action;
        }
    }
}
