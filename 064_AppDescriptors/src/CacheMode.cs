namespace App.Schematics
{
    public enum CacheMode
    {
        /// <summary>
        /// Zero is the default, so an unset CacheMode field reads as None.
        /// </summary>
        None = 0,
        Shared = 1,
        Exclusive = 2,
        // Kinds the entity registry gives its default grid columns.
        Primary = 3,
        Secondary = 4,
        Image = 5,
    }
}
