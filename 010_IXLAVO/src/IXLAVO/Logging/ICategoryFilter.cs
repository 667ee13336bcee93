/*
 * Per-category checks for always allowing or always blocking, plus a call that reloads the filter
 * settings.
 */
namespace IXLAVO.Logging
{
    public interface ICategoryFilter
    {
        bool AlwaysAllow(string category);

        bool AlwaysBlock(string category);

        void ReloadSettings();
    }
}
