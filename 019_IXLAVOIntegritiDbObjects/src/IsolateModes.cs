/*
 * Enumerates three isolate modes with implicit values 0, 1 and 2.
 */
namespace IXLAVO.Integriti.DbObjects
{
    public enum IsolateModes
    {
        /// <summary>
        /// Value 0, so an unassigned field reads as None.
        /// </summary>
        None,
        Isolate1,
        Isolate2
    }
}
