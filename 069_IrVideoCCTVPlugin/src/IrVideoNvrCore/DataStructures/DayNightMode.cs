/*
 * Three day/night settings, where Automatic is zero and so the default value.
 */
namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures
{
    public enum DayNightMode
    {
        Automatic = 0,
        Day = 1,
        Night = 2
    }
}
