namespace Singletons
{
    using System.Collections.Generic;

    public class ChangeSet
    {
        #region Module Member Variables

        /// <summary>
        /// Starts as an empty list, so a new ChangeSet has zero changes rather than null until the
        /// setter replaces it.
        /// </summary>
        private List<Change> changes =
            new List<Change>();

        #endregion Module Member Variables

        #region Properties

        /// <summary>
        /// Gets or sets the change record equivalents of each table/record that has been changed through the tasked database changes.
        /// </summary>
        /// <value>The changes.</value>
        public List<Change> Changes
        {
            get
            {
                return changes;
            }

            // Stores the given list itself, so null can be assigned and later edits by the caller
            // show here.
            set
            {
                changes = value;
            }
        }

        #endregion Properties
    }
}
