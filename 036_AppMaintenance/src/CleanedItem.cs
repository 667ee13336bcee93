using System.Linq;
using System.Text;

namespace App.Maintenance
{
    /// <summary>
    /// Class CleanedItem.
    /// </summary>
    internal sealed class CleanedItem
    {
        private string name;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return this.name;
            }

            private set
            {
                this.name = value;
            }
        }

        private string test;

        /// <summary>
        /// Gets or sets the test.
        /// </summary>
        /// <value>The test.</value>
        public string Test
        {
            get
            {
                return this.test;
            }

            private set
            {
                this.test = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CleanedItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="test">The test.</param>
        public CleanedItem(string name, string test)
        {
            // Every name is prefixed with "Event". Characters in the set below are dropped, while
            // letters, digits and any characters outside the set are kept, so "Door Open" gives
            // "EventDoorOpen".
            StringBuilder sB = new StringBuilder("Event");
            string s = " `¬!\"£$%^&()_-+={}[]@~#;:,./<>?\\'";
            // A null name throws here; an empty name gives just "Event".
            foreach (char c1 in name)
            {
                if (!s.Contains(c1)) sB.Append(c1);
            }
            this.Name = sB.ToString();
            this.Test = test;
        }
    }
}
