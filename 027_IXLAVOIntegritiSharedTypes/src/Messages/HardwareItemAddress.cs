namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Where a hardware item sits: its controller, the LAN module (type and number) and, for a
    /// Unibus module, its Unibus type and number.
    /// </summary>
    public class HardwareItemAddress
    {
        public int ControllerId { get; set; }
        public string ControllerName { get; set; }
        public ModuleType ModuleType { get; set; }
        public int ModuleNumber { get; set; }
        public UnibusType UnibusType { get; set; }
        public int UnibusModuleNumber { get; set; }

        /// <summary>The LAN module's natural key.</summary>
        public long GetNaturalKey() => NaturalKey.Create((ushort)ControllerId, ModuleType, (byte)ModuleNumber);

        /// <summary>The Unibus module's key.</summary>
        public long GetUnibusKey() => UnibusKey.Create(ControllerId, ModuleType, (byte)ModuleNumber, UnibusType, (byte)UnibusModuleNumber);
    }
}
