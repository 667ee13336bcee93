/*
 * Converts one controller menu-group record into a MenuGroup database object. BuildMenuGroup
 * decodes the write entry's raw bytes into an MGRPP_T struct and finds or creates the matching
 * MenuGroup. It then copies the struct's fields onto that object through paired calls: each one
 * reads a value from a struct sub-field and passes it, together with the group, to a second call.
 * Finally it derives a review level from the highest set bit of a bitmask, unpacks two flag masks
 * into collections held by the group, and passes the group and the caller's list to a last call.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;
namespace Holders
{
    public sealed partial class ControllerConfigWriter
	{
		/// <summary>
		/// e supplies both the raw bytes and the key for FindOrCreate, and f receives the finished
		/// group in the final call. The method has a single return path, so any failure surfaces as
		/// an exception rather than as another SyncResult.
		/// </summary>
		private ControllerConfigWriter.SyncResult BuildMenuGroup(ControllerWriteBase e, System.Collections.Generic.List<IXLAVO.ORM.DBObject> f)
    {
        // Decoding starts at offset 0, so the byte buffer must begin with the MGRPP_T layout.
        IXLAVO.Integriti.IntegritiPlatformDefinitions.MGRPP_T g = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.MGRPP_T>(Sentinel0362.Invoke(e), 0);
        IXLAVO.Integriti.DbObjects.MenuGroup h = this.FindOrCreate<IXLAVO.Integriti.DbObjects.MenuGroup>(e);
        // The name goes through SetTruncatedName with a limit of 32u rather than being assigned
        // directly.
        SetTruncatedName(h, Sentinel0353.Call(ref g), 32u);
        // Each following line reads one value from a sub-field of g by ref and passes it with h to
        // a matching call. The lines are grouped by sub-field: m_mpf first, then m_spf, m_apf,
        // m_exit, m_enter, m_gmf, m_raf and m_akf.
        GarnetMeadow.Invoke(h, SharedSingletonHolder04.Call(ref g.m_mpf));
        BasaltOrchard.Invoke(h, Holder005.Call(ref g.m_mpf));
        Holder025.Invoke(h, Singleton008.Call(ref g.m_mpf));
        InstanceHolder115.Invoke(h, StaticHolder0902.Call(ref g.m_mpf));
        PropertyProxy01.Invoke(h, Sentinel1112.Call(ref g.m_mpf));
        PropertyProxy02.Invoke(h, InstanceHolder1242.Call(ref g.m_mpf));
        InstanceHolder1465.Invoke(h, Singleton116.Call(ref g.m_mpf));
        ValueHolder039.Invoke(h, Sentinel50.Call(ref g.m_mpf));
        StaticHolder048.Invoke(h, SingletonHolder55.Call(ref g.m_mpf));
        SingletonHolder0382.Invoke(h, VolumeTicket.Call(ref g.m_mpf));
        Sentinel0733.Invoke(h, SingletonHolder050.Call(ref g.m_mpf));
        SingletonHolder972.Invoke(h, StaticHolder0283.Call(ref g.m_mpf));
        SelfHolder105.Invoke(h, Holder056.Call(ref g.m_mpf));
        Marker073.Invoke(h, InstanceHolder0957.Call(ref g.m_mpf));
        PropertyProxy03.Invoke(h, BirchAnchor.Call(ref g.m_mpf));
        SingletonHolder07.Invoke(h, SelfHolder0352.Call(ref g.m_mpf));
        Sentinel1262.Invoke(h, StaticHolder1263.Call(ref g.m_mpf));
        PropertyProxy04.Invoke(h, InstanceHolder0614.Call(ref g.m_mpf));
        InstanceHolder0223.Invoke(h, Sentinel135.Call(ref g.m_spf));
        LumenRelay.Invoke(h, InstanceHolder0785.Call(ref g.m_spf));
        InstanceHolder0397.Invoke(h, FieldProxy01.Call(ref g.m_spf));
        ProtectedSingleton111.Invoke(h, BrarozoRelay.Call(ref g.m_spf));
        InstanceHolder0077.Invoke(h, SingletonHolder113.Call(ref g.m_spf));
        PropertyProxy05.Invoke(h, Sentinel0732.Call(ref g.m_spf));
        Sentinel0623.Invoke(h, Marker047.Call(ref g.m_spf));
        Sentinel1304.Invoke(h, InstanceHolder0318.Call(ref g.m_spf));
        InstanceHolder0795.Invoke(h, StaticHolder1393.Call(ref g.m_spf));
        SingletonHolder85.Invoke(h, Holder122.Call(ref g.m_spf));
        InstanceHolder1112.Invoke(h, InstanceHolder147.Call(ref g.m_spf));
        InstanceHolder0409.Invoke(h, FieldProxy02.Call(ref g.m_apf));
        InstanceHolder0245.Invoke(h, SingletonHolder693.Call(ref g.m_apf));
        SingletonHolder048.Invoke(h, InstanceHolder0057.Call(ref g.m_apf));
        SelfHolder083.Invoke(h, Sentinel132.Call(ref g.m_apf));
        InstanceHolder1114.Invoke(h, InstanceHolder0177.Call(ref g.m_apf));
        ProtectedSingleton016.Invoke(h, FieldProxy03.Call(ref g.m_apf));
        InstanceHolder89.Invoke(h, InstanceHolder0845.Call(ref g.m_apf));
        // The same two readers, SingletonHolder1024 and SingletonHolder099, serve m_exit.m_bits
        // here and m_enter.m_bits below, and each result goes to a different call.
        SingletonHolder132.Invoke(h, SingletonHolder1024.Call(ref g.m_exit.m_bits));
        InstanceHolder1288.Invoke(h, SingletonHolder099.Call(ref g.m_exit.m_bits));
        StaticHolder108.Invoke(h, SingletonHolder1024.Call(ref g.m_enter.m_bits));
        CedarRidge.Invoke(h, SingletonHolder099.Call(ref g.m_enter.m_bits));
        SelfHolder60.Invoke(h, Sentinel0182.Call(ref g.m_gmf));
        SelfHolder005.Invoke(h, DuneQuarry.Call(ref g.m_gmf));
        SelfHolder48.Invoke(h, DuneNexus.Call(ref g.m_gmf));
        Sentinel40.Invoke(h, SingletonHolder071.Call(ref g.m_gmf));
        Sentinel1202.Invoke(h, Sentinel0423.Call(ref g.m_gmf));
        InstanceHolder0443.Invoke(h, FieldProxy04.Call(ref g.m_gmf));
        StaticHolder0202.Invoke(h, StaticHolder0832.Call(ref g.m_raf));
        InstanceHolder1405.Invoke(h, StaticSelfHolder055.Call(ref g.m_raf));
        Holder097.Invoke(h, StaticHolder0973.Call(ref g.m_raf));
        SingletonHolder0693.Invoke(h, InstanceHolder0344.Call(ref g.m_raf));
        InstanceHolder1348.Invoke(h, StaticHolder041.Call(ref g.m_raf));
        InstanceHolder0877.Invoke(h, Sentinel1183.Call(ref g.m_raf));
        ValueHolder022.Invoke(h, SingletonHolder0813.Call(ref g.m_raf));
        Sentinel0633.Invoke(h, InstanceHolder101.Call(ref g.m_raf));
        SingletonHolder01.Invoke(h, InstanceHolder0276.Call(ref g.m_raf));
        SingletonHolder0652.Invoke(h, SingletonHolder1282.Call(ref g.m_raf));
        InstanceHolder1034.Invoke(h, SingletonHolder09.Call(ref g.m_raf));
        ValeGate.Invoke(h, InstanceHolder1392.Call(ref g.m_raf));
        Sentinel0133.Invoke(h, InstanceHolder0156.Call(ref g.m_raf));
        InstanceHolder1417.Invoke(h, InstanceHolder0675.Call(ref g.m_raf));
        InstanceHolder1104.Invoke(h, SingletonHolder1376.Call(ref g.m_akf));
        SelfHolder0072.Invoke(h, InstanceHolder0038.Call(ref g.m_akf));
        SingletonHolder127.Invoke(h, DuneFlint.Call(ref g.m_akf));
        MenuAnchor.Invoke(h, SelfHolder062.Call(ref g.m_akf));
        PropertyProxy06.Invoke(h, Sentinel1003.Call(ref g.m_akf));
        SingletonHolder1.Invoke(h, StaticHolder0592.Call(ref g.m_akf));
        InstanceHolder1406.Invoke(h, SelfHolder066.Call(ref g.m_akf));
        Holder074.Invoke(h, InstanceHolder0312.Call(ref g.m_akf));
        // i ends as the index of the highest set bit among bits 0 to 15 of m_rlevel_bit, because
        // later matches overwrite earlier ones. For example, a mask of 0x0024 has bits 2 and 5
        // set, which gives i = 5. A mask with none of these bits set leaves i at 0, and bits above
        // 15 are never tested.
        uint i = 0u;
        for (uint j = 0u; j < 16u; j++)
        {
            if ((g.m_rlevel_bit & 1 << (int)j) != 0)
            {
                i = j;
            }
        }
        // Before use, Sentinel0592 combines the bit index with a value derived from the RLEVEL_T
        // type handle minus one.
        i = Sentinel0592.Call((uint)(InstanceHolder11810.Invoke(SingletonHolder1086.Call(Sentinel1404.Call(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.RLEVEL_T).TypeHandle))) - 1), i);
        // The result is narrowed to byte, cast to RLEVEL_T and boxed as Enum, so the converter can
        // map it to ReviewBase.Levels.
        SingletonHolder1204.Invoke(h, this.converter.GetEnumValue<IXLAVO.Integriti.DbObjects.ReviewBase.Levels>((System.Enum)(IXLAVO.Integriti.IntegritiPlatformDefinitions.RLEVEL_T)(byte)i));
        // Both flag masks are unpacked into objects obtained from h rather than assigned as whole
        // values.
        StateBitMapping.UnpackReviewClassificationFlags(Marker109.Invoke(h), g.m_rclassify);
        StateBitMapping.UnpackActionGroups(Sentinel052.Invoke(h), g.m_uaction_mask);
        SingletonHolder993.Invoke(f, h);
        return ControllerConfigWriter.SyncResult.Success;
    }
	}
}
