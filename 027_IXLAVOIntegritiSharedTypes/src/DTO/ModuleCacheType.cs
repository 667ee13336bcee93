/*
 * Names the kinds of change a module cache update carries; the last four names are aliases sharing
 * earlier members' values.
 */
namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public enum ModuleCacheType
    {
        Module,
        State,
        Controller,
        ControllerState,
        Input,
        InputState,
        Auxiliary,
        AuxiliaryState,
        UnibusModule,
        ModuleState = State,
        Aux = Auxiliary,
        AuxState = AuxiliaryState,
        UbdModule = UnibusModule
    }
}
