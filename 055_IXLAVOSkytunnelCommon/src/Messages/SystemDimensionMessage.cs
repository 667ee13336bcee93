/*
 * Bundles dimension, module and activity rate entries for a device into one message with a fixed
 * system-dimensions packet type; the constructor starts all three lists empty so callers can add
 * entries at once.
 */
using System.Collections.Generic;



namespace IXLAVO.Skytunnel.Common.Messages
{
    public class SystemDimensionMessage : SkyDeviceMessage
    {
        List<SystemDimensionEntry> mSystemDimensionInfo;
        List<ModuleEntry> mModuleCount;
        List<ActivityRateEntry> mActivityRate;
        
        public SystemDimensionMessage()
        {
            mSystemDimensionInfo = new List<SystemDimensionEntry>();
            mModuleCount = new List<ModuleEntry>();
            mActivityRate = new List<ActivityRateEntry>();
        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SYSTEM_DIMENSIONS;
        }

        public List<SystemDimensionEntry> SystemDimensionInfo
        {
            get { return mSystemDimensionInfo; }
            // Each setter swaps in the whole list and accepts null, which replaces the empty list
            // the constructor made.
            set { mSystemDimensionInfo = value; }
        }

        public List<ModuleEntry> ModuleCountInfo
        {
            get { return mModuleCount; }
            set { mModuleCount = value; }
        }

        public List<ActivityRateEntry> ActivityRateInfo
        {
            get { return mActivityRate; }
            set { mActivityRate = value; }
        }
    }
}
