using IXLAVO.Integriti.Integration.Interface;
using System;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Associates a transition with an enum field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class AssociatedTransitionAttribute : System.Attribute
    {
        /// <summary>
        /// Several of these attributes may sit on one field. Each gives one transition, optionally
        /// tied to an argument that GetAssociatedTransition matches with Equals.
        /// </summary>
        public AssociatedTransitionAttribute(Transitions associatedTransition, object argument = null)
        {
            this.AssociatedTransition = associatedTransition;
            // A null argument marks the general mapping used when no argument matches.
            this.Argument = argument;
        }

        /// <summary>
        /// The transition associated with the field.
        /// </summary>
        public Transitions AssociatedTransition { get; set; }

        /// <summary>
        /// The argument that should be associated with the associated transition, this should usually only be used to AssociatedTransition a
        /// custom field transition to a certain field, or a certain object command in object related commands.
        /// </summary>
        public object Argument { get; set; }

    }
}
