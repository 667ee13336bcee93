using IXLAVO.Integriti.DbObjects;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// One list per component kind, with states in lists separate from their entities.
    /// </summary>
    public class ModuleComponentCache
    {
        public List<Controller_v2> Controllers { get; set; }
        public List<ControllerState_v2> ControllersStates { get; set; }
        public List<UnibusModule_MessageBus> UnibusModules { get; set; }

        public List<Input_v2> Inputs { get; set; }
        public List<InputState_v2> InputsStates { get; set; }

        public List<Auxiliary_v2> Auxiliaries { get; set; }
        public List<AuxiliaryState_v2> AuxiliariesStates { get; set; }
    }
}
