/*
 * Names the kinds of entity whose state can be reported, numbered from 0, with None as default.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public enum EntityStateType
    {
        None,
        Area,
        Aux,
        Door,
        Input,
        User,
        Floor,
        TimePeriod,
        Schedule,
        Analog,
        Module,
        CommsTask,
        Holiday,
        Macro,
        GeneralVariable,
        Locker,
        Location,
    }
}
