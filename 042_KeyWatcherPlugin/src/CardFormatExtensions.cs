using IXLAVO.Integriti.DbObjects;

namespace KeyWatcherPlugin
{
    public static class CardFormatExtensions
    {
        /// <summary>
        /// The settings hold no database session: the card format stands for the stored one by its
        /// ID (its name is the stored name, which the settings set next).
        /// </summary>
        public static void RetrieveFromDBbyID(this CardFormat format, long id)
        {
            format.ID = id;
        }
    }
}
