/*
 * Gives process-wide access to one ElementClipboard: the holder is created on the first read of
 * Instance, and Settings returns the clipboard created with it.
 */
namespace DesignTools
{
    public class CacheHost
    {
        static CacheHost _CacheHost;

        /// <summary>
        /// Created once with the holder, so every caller of Settings gets the same object.
        /// </summary>
        ElementClipboard _settings = new ElementClipboard();

        CacheHost()
        {
        }

        /// <summary>
        ///     Instance of the CacheHost
        /// </summary>
        public static CacheHost Instance
        {
            get
            {
                if (_CacheHost == null)
                {
                    _CacheHost = new CacheHost();
                }

                return _CacheHost;
            }
        }

        /// <summary>
        ///     The shared clipboard for elements
        /// </summary>
        public ElementClipboard Settings
        {
            get
            {
                return _settings;
            }
        }
    }
}
