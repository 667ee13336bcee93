namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// The trailing comments give each dimension's field width. Values are implicit positions, so
    /// keep this order.
    /// </summary>
    public enum SystemDimensionTypes
    {
        Doors,	//4 bytes
        HardwareInputs,//4 bytes
        HardwareOutputs,//4 bytes
        Areas,//2 bytes
        Users,//4 bytes
        Readers,//4 bytes
        AutomationActions,//2 bytes
        LiftCar,//2 bytes
        LiftFloor,//4 bytes
        PermissionGroups,	//2 bytes
        CustomInputs,	//2 bytes
        CustomOutputs,	//2 bytes
        StorageUnits,	//? bytes
        StorageBlocks,		//? bytes
    }
}
