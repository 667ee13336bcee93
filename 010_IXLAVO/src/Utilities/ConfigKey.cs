namespace Utilities
{
    using System;

    /// <summary>
    /// This class is for the EnumEditor to use in the dropdown
    /// list. This class deals with the value and text values of
    /// the Enum.
    /// </summary>
    public abstract class ConfigKey
    {
        /// <summary>
        /// The value of the Enum as a string.
        /// </summary>
        protected string Name;

        /// <summary>
        /// The textual representation of the Enum value.
        /// </summary>
        private string m_description;

        /// <summary>
        /// Whether the value should be treated as a Url.
        /// </summary>
        private bool m_isUrl;

        /// <summary>
        /// Protected constructor so that only derived classes can
        /// instanciate this class as an abstract type.
        /// </summary>
        protected ConfigKey()
        {
        }

        /// <summary>
        /// Constructor for value and text.
        /// </summary>
        /// <param name="value">The enumeration value.</param>
        /// <param name="description">The unique description.</param>
        /// <param name="isUrl">Should this value be treated as a url, Default: false.</param>
        protected ConfigKey(string value, string description = null, bool isUrl = false)
        {
            // ToString returns Name, and SettingsReader uses that as the lookup key in the
            // overrides and in appSettings.
            this.Name = value;
            this.Description = description;
            // m_isUrl is still false here, so this stores isUrl.
            this.IsUrl = this.IsUrl | isUrl;
        }

        /// <summary>
        /// Gets the unique description of this enum value.
        /// </summary>
        public string Description
        {
            get { return m_description; }
            // Derived classes may change the description after construction.
            protected set { m_description = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the string should be treated as a
        /// url and display UI differently when in editor mode.
        /// </summary>
        public bool IsUrl
        {
            get { return m_isUrl; }
            // A URL key can only be read as string; SettingsReader throws for any other type.
            protected set { m_isUrl = value; }
        }

        /// <summary>
        /// Returns the textual representation of the Enum.
        /// </summary>
        /// <returns>the textual representation of the Enum.</returns>
        public override string ToString()
        {
            // Returns the setting key, not the description.
            return this.Name;
        }
    }
}
