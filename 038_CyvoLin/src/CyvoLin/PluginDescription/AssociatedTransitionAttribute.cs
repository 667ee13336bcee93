/*
 * Attribute that tags a field with a Transitions value and an optional argument. AllowMultiple
 * lets one field carry several transitions, each as its own attribute instance.
 */
using IXLAVO.Integriti.Integration.Interface;
using System;

namespace CyvoLin.PluginDescription
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class AssociatedTransitionAttribute : Attribute
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AssociatedTransitionAttribute(Transitions associatedTransition, object argument = null)
        {
            AssociatedTransition = associatedTransition;
            // Argument stays null when the caller leaves it out.
            Argument = argument;
        }
        #endregion
        #region Public Properties

        public Transitions AssociatedTransition { get; set; }
        public object Argument { get; set; }

        #endregion

    }
}
