// Call proxies pinned by their call sites (see each line).
namespace Holders
{
    // ControllerConfigWriter.IntercomAndSectel: the one-based slot number of a lift/door mapping; the same number
    // ExceedsDoorCount compares with the door count (Mapping.CallLocation).
    internal static class Sentinel023 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping o) => o.CallLocation; }
    // ControllerConfigWriter.ControlModuleExport/.ReaderAndPowerSupplyModules/.IntelligentReadersAndVirtualModules: bound of the loop that pairs Doors[i] with DoorHoles[i]
    // (IDoorAccessModule.NumLocks: "the number of doors attached on this door module").
    internal static class StaticHolder125 { internal static int Invoke(global::IXLAVO.Integriti.DbObjects.IDoorAccessModule o) => o.NumLocks; }
}
