/*
 * Keeps a map from URL to page entry, adding an entry only after its Load succeeds and dropping
 * one after its Flush. EvictPage blocks on the async add and removes any cached entry for the URL
 * when loading fails. ReloadPage flushes and removes an entry. All instances share the one static
 * dictionary.
 */
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using IXLAVO.Logging;
    public sealed class PageCache
    {
        public static Dictionary<string, PageEntry> pages = new Dictionary<string, PageEntry>();

        public bool ContainsPage(string url)
        {
            return pages.ContainsKey(url);
        }

        public void EvictPage(PageEntry entry)
        {
            // Blocks until the load attempt ends; false means Load threw.
            if (!TryAddPageAsync(entry).Result)
            {
                if (!pages.ContainsKey(entry.Url))
                {
                    return;
                }

                pages.Remove(entry.Url);
            }
        }

        private static async Task<bool> TryAddPageAsync(PageEntry entry)
        {
            bool added = false;
            // The URL needs at least one '/' or parts[1] throws here, outside the try; for
            // "x/host/app" address is "host" and the last part is "app".
            var parts = entry.Url.Split('/');
            var address = parts[1];
            try
            {
                await entry.Load();
                // Success is reported even if the URL was already cached, in which case this entry
                // is not stored.
                added = true;
                if (!pages.ContainsKey(entry.Url))
                {
                    Log.Write(LogLevel.Information, "Socket Manager : Add App - [ " + parts.Last() + " ] - [ " + address + " ]");
                    pages.Add(entry.Url, entry);
                }
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "Socket Manager : Add App Failed - [ " + parts.Last() + " ] - [ " + address + " ]");
            }

            return added;
        }

        public void ReloadPage(string url)
        {
            var parts = url.Split('/');
            var address = parts[1];
            PageEntry item;
            try
            {
                if (pages.TryGetValue(url, out item))
                {
                    item.Flush().GetAwaiter().GetResult();
                    pages.Remove(url);
                }

                // This is logged whether or not the URL was cached.
                Log.Write(LogLevel.Information, "Socket Manager : Remove App - [ " + parts.Last() + " ] - [ " + address + " ]");
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "Socket Manager : Remove App - [ " + parts.Last() + " ] - [ " + address + " ]");
            }
        }
    }
}
