/*
 * Names a centre cell (value zero) and the eight compass directions, clockwise from North, for
 * surrounding cameras.
 */
namespace IXLAVO.Integriti.Integration.Client
{
    public enum SurroundingCamerasPosition
    {
        Centre,
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest,
    }
}
