/*
 * Converts menu-group and area-list entities into per-controller binary records, and reads
 * area-list and door-list records back into entities. Each write path fetches one entity from the
 * converter and walks converter.ControllersToWriteTo. For each controller it builds a fresh
 * default struct, fills it, serializes it with CommonCodebase.ToBytes, attaches the bytes to a job
 * from CreateJob and queues the job with AddPendingItem. Area lists are first split by controller,
 * so each controller receives a mask of only its own areas. Each read path deserializes a record
 * from a request's bytes, finds or creates the matching entity, syncs its name and members, and
 * adds it to the caller's entity list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders;

public sealed partial class ControllerConfigWriter {
  /// <summary>
  /// Writes the same menu group to every target controller. Each controller gets its own job and
  /// its own MGRPP_T, so no field values carry over between iterations. The setters are grouped by
  /// destination: the m_mpf, m_spf, m_apf, m_gmf, m_raf and m_akf flag sets, the exit and entry bit
  /// sets, the level bit, the classification flags and the action mask.
  /// </summary>
  private void WriteControllerConfigs() {
    var menuGroup = (MenuGroup)EntityReader.Invoke(converter);
    var enumerator = InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
    try {
      while (InstanceHolder038.Invoke(enumerator)) {
        var controller = Sentinel0523.Invoke(enumerator);
        var localObjectInfo = CreateJob(controller);
        // Starting from a default record with no source bytes means any field not set below keeps
        // its default value.
        var mgrpP = this.CreateDefault<MGRPP_T>((byte[])null);
        // The name is truncated with a limit of 32 before it is stored in the record.
        ValueHolder055.Execute(ref mgrpP,
          GetTruncatedName(menuGroup, 32U));
        // Each call below reads one value from the menu group and writes it into a field passed by
        // ref, so the record is modified in place rather than through a copy.
        Sentinel1082.Execute(ref mgrpP.m_mpf,
          StaticHolder1372.Invoke(menuGroup));
        Sentinel1342.Execute(ref mgrpP.m_mpf,
          Holder007.Invoke(menuGroup));
        InstanceHolder03610.Execute(ref mgrpP.m_mpf,
          UmberToken.Invoke(menuGroup));
        SelfHolder0092.Execute(ref mgrpP.m_mpf,
          StaticSelfHolder131.Invoke(menuGroup));
        Sentinel1.Execute(ref mgrpP.m_mpf,
          ProtectedSingleton018.Invoke(menuGroup));
        StaticHolder1312.Execute(ref mgrpP.m_mpf,
          StaticHolder038.Invoke(menuGroup));
        InstanceHolder00310.Execute(ref mgrpP.m_mpf,
          ValueHolder073.Invoke(menuGroup));
        InstanceHolder0868.Execute(ref mgrpP.m_mpf,
          InstanceHolder0043.Invoke(menuGroup));
        OnyxLedger.Execute(ref mgrpP.m_mpf,
          StaticHolder1183.Invoke(menuGroup));
        SingletonHolder91.Execute(ref mgrpP.m_mpf,
          TundraGate.Invoke(menuGroup));
        SelfHolder1113.Execute(ref mgrpP.m_mpf,
          InstanceHolder075.Invoke(menuGroup));
        InstanceHolder1156.Execute(ref mgrpP.m_mpf,
          Marker115.Invoke(menuGroup));
        Singleton128.Execute(ref mgrpP.m_mpf,
          CallbackStamp.Invoke(menuGroup));
        SingletonHolder0893.Execute(ref mgrpP.m_mpf,
          InstanceHolder0216.Invoke(menuGroup));
        SingletonHolder148.Execute(ref mgrpP.m_mpf,
          InstanceHolder04210.Invoke(menuGroup));
        InstanceHolder39.Execute(ref mgrpP.m_mpf,
          Sentinel095.Invoke(menuGroup));
        StaticHolder0352.Execute(ref mgrpP.m_mpf,
          InstanceHolder0049.Invoke(menuGroup));
        InstanceHolder1016.Execute(ref mgrpP.m_mpf,
          Holder142.Invoke(menuGroup));
        SingletonHolder027.Execute(ref mgrpP.m_spf,
          SingletonHolder1053.Invoke(menuGroup));
        StaticHolder104.Execute(ref mgrpP.m_spf,
          Sentinel0272.Invoke(menuGroup));
        Singleton071.Execute(ref mgrpP.m_spf,
          StaticHolder0623.Invoke(menuGroup));
        Sentinel1394.Execute(ref mgrpP.m_spf,
          StaticHolder0373.Invoke(menuGroup));
        SelfHolder128.Execute(ref mgrpP.m_spf,
          InstanceHolder0455.Invoke(menuGroup));
        SelfHolder0102.Execute(ref mgrpP.m_spf,
          InstanceHolder01610.Invoke(menuGroup));
        SingletonHolder0572.Execute(ref mgrpP.m_spf,
          InstanceHolder0056.Invoke(menuGroup));
        InstanceHolder0686.Execute(ref mgrpP.m_spf,
          Sentinel1122.Invoke(menuGroup));
        Sentinel0752.Execute(ref mgrpP.m_spf,
          StaticHolder0513.Invoke(menuGroup));
        SelfHolder045.Execute(ref mgrpP.m_spf,
          InstanceHolder1368.Invoke(menuGroup));
        InstanceHolder1133.Execute(ref mgrpP.m_spf,
          ProtectedSingleton042.Invoke(menuGroup));
        InstanceHolder0247.Execute(ref mgrpP.m_apf,
          InstanceHolder09410.Invoke(menuGroup));
        InstanceHolder0486.Execute(ref mgrpP.m_apf,
          SingletonHolder1454.Invoke(menuGroup));
        StaticHolder119.Execute(ref mgrpP.m_apf,
          InstanceHolder0577.Invoke(menuGroup));
        StaticSelfHolder127.Execute(ref mgrpP.m_apf,
          InstanceHolder1238.Invoke(menuGroup));
        InstanceHolder0457.Execute(ref mgrpP.m_apf,
          SelfHolder1312.Invoke(menuGroup));
        InstanceHolder0021.Execute(ref mgrpP.m_apf,
          InstanceHolder1464.Invoke(menuGroup));
        InstanceHolder0065.Execute(ref mgrpP.m_apf,
          ProtectedSingleton112.Invoke(menuGroup));
        // The same pair of setters, SelfHolder052 and InstanceHolder1413, is applied to both
        // m_exit.m_bits and m_enter.m_bits, each time with its own pair of menu-group values.
        SelfHolder052.Execute(ref mgrpP.m_exit.m_bits,
          ProtectedSingleton062.Invoke(menuGroup));
        InstanceHolder1413.Execute(ref mgrpP.m_exit.m_bits,
          Sentinel1092.Invoke(menuGroup));
        SelfHolder052.Execute(ref mgrpP.m_enter.m_bits,
          Marker008.Invoke(menuGroup));
        InstanceHolder1413.Execute(ref mgrpP.m_enter.m_bits,
          InstanceHolder093.Invoke(menuGroup));
        SingletonHolder463.Execute(ref mgrpP.m_gmf,
          SingletonHolder1203.Invoke(menuGroup));
        SingletonHolder1496.Execute(ref mgrpP.m_gmf,
          SingletonHolder1172.Invoke(menuGroup));
        StaticHolder127.Execute(ref mgrpP.m_gmf,
          Sentinel1353.Invoke(menuGroup));
        InstanceHolder0539.Execute(ref mgrpP.m_gmf,
          Sentinel0443.Invoke(menuGroup));
        Sentinel0582.Execute(ref mgrpP.m_gmf,
          CedarPylon.Invoke(menuGroup));
        SingletonHolder0662.Execute(ref mgrpP.m_gmf,
          SingletonHolder803.Invoke(menuGroup));
        Holder014.Execute(ref mgrpP.m_raf,
          InstanceHolder09610.Invoke(menuGroup));
        SingletonHolder069.Execute(ref mgrpP.m_raf,
          SingletonHolder30.Invoke(menuGroup));
        SharedSingletonHolder96.Execute(ref mgrpP.m_raf,
          InstanceHolder1069.Invoke(menuGroup));
        Marker026.Execute(ref mgrpP.m_raf,
          SingletonHolder63.Invoke(menuGroup));
        SharedSingletonHolder61.Execute(ref mgrpP.m_raf,
          InstanceHolder0869.Invoke(menuGroup));
        Sentinel030.Execute(ref mgrpP.m_raf,
          SingletonHolder1034.Invoke(menuGroup));
        InstanceHolder066.Execute(ref mgrpP.m_raf,
          SingletonHolder1002.Invoke(menuGroup));
        SelfHolder055.Execute(ref mgrpP.m_raf,
          Marker083.Invoke(menuGroup));
        StaticHolder113.Execute(ref mgrpP.m_raf,
          InstanceHolder6.Invoke(menuGroup));
        InstanceHolder0087.Execute(ref mgrpP.m_raf,
          InstanceHolder104.Invoke(menuGroup));
        InstanceHolder03010.Execute(ref mgrpP.m_raf,
          SingletonHolder1326.Invoke(menuGroup));
        SingletonHolder0511.Execute(ref mgrpP.m_raf,
          ProtectedSingleton032.Invoke(menuGroup));
        SingletonHolder044.Execute(ref mgrpP.m_raf,
          FernLedger.Invoke(menuGroup));
        InstanceHolder1239.Execute(ref mgrpP.m_raf,
          SelfHolder1162.Invoke(menuGroup));
        InstanceHolder0863.Execute(ref mgrpP.m_akf,
          SelfHolder08.Invoke(menuGroup));
        StaticSelfHolder078.Execute(ref mgrpP.m_akf,
          InstanceHolder1127.Invoke(menuGroup));
        SharedSingletonHolder28.Execute(ref mgrpP.m_akf,
          Sentinel1190.Invoke(menuGroup));
        Sentinel1196.Execute(ref mgrpP.m_akf,
          SingletonHolder1306.Invoke(menuGroup));
        Sentinel82.Execute(ref mgrpP.m_akf,
          ValeLedger.Invoke(menuGroup));
        InstanceHolder0544.Execute(ref mgrpP.m_akf,
          Sentinel1194.Invoke(menuGroup));
        InstanceHolder06310.Execute(ref mgrpP.m_akf,
          AmberAnchor.Invoke(menuGroup));
        SingletonHolder0573.Execute(ref mgrpP.m_akf,
          Sentinel1197.Invoke(menuGroup));
        // The level is stored as a single bit, so an enum value of 3 gives 1 << 3 = 8. Only values
        // 0 through 15 fit the ushort field.
        mgrpP.m_rlevel_bit = (ushort)(1 << (int)
          converter.GetEnumValue<RLEVEL_T>((Enum)SingletonHolder074
            .Invoke(menuGroup)));
        StateBitMapping.PackReviewClassificationFlags(ref mgrpP.m_rclassify,
          Marker109.Invoke(menuGroup));
        StateBitMapping.PackActionGroups(ref mgrpP.m_uaction_mask,
          Sentinel052.Invoke(menuGroup));
        // Serialization comes last, after every field is set, because bytes taken earlier would
        // not include later assignments.
        InstanceHolder1355.Invoke(localObjectInfo,
          CommonCodebase.ToBytes(mgrpP));
        converter.AddPendingItem(localObjectInfo);
      }
    }
    finally {
      // Disposal runs even when a setter throws, so a failure on one controller still releases the
      // enumerator. Nothing here removes jobs already queued for earlier controllers.
      if (enumerator != null) {
        GarnetPylon.Invoke(enumerator);
      }
    }
  }

  /// <summary>
  /// Reads an area-list record back. The request's bytes are deserialized from offset 0 and matched
  /// to an existing or new AreaList, then the entity's name and Area members are synced from the
  /// record. It returns Success whenever these steps complete without throwing.
  /// </summary>
  private ControllerConfigWriter.SyncResult BuildAreaListBlock(
    ControllerWriteBase request, List<DBObject> entities) {
    var alistP = CommonCodebase.FromBytes<ALISTP_T>(Sentinel0362.Invoke(request),
      0);
    var areaList = this.FindOrCreate<AreaList>(request);
    // The name read from the record is applied with the same limit of 32 that the write paths use.
    SetTruncatedName(areaList, SharedSingletonHolder95.Execute(ref alistP), 32U);
    // The entity's Area collection is reconciled against m_alist, which is passed by ref.
    this.SyncEntityList<Area>(SingletonHolder482.Invoke(areaList), ref alistP.m_alist);
    // Adds the area list to entities, the list supplied by the caller.
    SingletonHolder993.Invoke(entities, areaList);
    return ControllerConfigWriter.SyncResult.Success;
  }

  /// <summary>
  /// Works in three passes. It first registers an empty list for each target controller, then
  /// distributes the area list's areas into those lists by each area's controller key, and finally
  /// writes one record per controller. The distribution must finish before any record is built,
  /// because each mask is taken from a complete list.
  /// </summary>
  private void WriteAreaLists() {
    var areaList = (AreaList)EntityReader.Invoke(converter);
    var dictionary = ValueHolder051.Execute();
    // Build reverse index: controllerId -> list of areas
    var enumerator = InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
    try {
      while (InstanceHolder038.Invoke(enumerator)) {
        var controller = Sentinel0523.Invoke(enumerator);
        // Each controller's key gets a fresh empty list, so a controller that owns no areas still
        // receives a record, with an empty mask.
        ValueHolder130.Invoke(dictionary, SelfHolder65.Invoke(controller),
          InstanceHolder01210.Execute());
      }
    }
    finally {
      if (enumerator != null) {
        GarnetPylon.Invoke(enumerator);
      }
    }
    var enumerator2 = WorkerProbe.Invoke(SingletonHolder482.Invoke(areaList));
    try {
      // The enumerator is advanced and read through ref, so its position is kept in enumerator2
      // itself.
      while (Sentinel1403.Execute(ref enumerator2)) {
        var current = HarborAnchor.Execute(ref enumerator2);
        List<Area> list;
        // An area whose controller key matches no target controller fails this lookup and is left
        // out of every record. For example, with targets A and B, an area belonging to C is
        // dropped.
        if (InstanceHolder1225.Invoke(dictionary,
              Sentinel027.Execute(InstanceHolder0727.Invoke(current)),
              out list)) {
          InstanceHolder0051.Invoke(list, current);
        }
      }
    }
    finally {
      enumerator2.Dispose();
    }
    // The controller sequence is enumerated a second time with a new enumerator, because the first
    // one was disposed.
    enumerator = InstanceHolder0672.Invoke(converter.ControllersToWriteTo);
    try {
      while (InstanceHolder038.Invoke(enumerator)) {
        var controller2 = Sentinel0523.Invoke(enumerator);
        var localObjectInfo = CreateJob(controller2);
        var alistP = this.CreateDefault<ALISTP_T>((byte[])null);
        ValueHolder013.Execute(ref alistP,
          GetTruncatedName(areaList, 32U));
        // The mask is built from the list collected under this controller's key in the
        // distribution pass.
        alistP.m_alist =
          this.BuildEntityMask(SingletonHolder1334.Invoke(dictionary, SelfHolder65.Invoke(controller2)));
        InstanceHolder1355.Invoke(localObjectInfo,
          CommonCodebase.ToBytes(alistP));
        converter.AddPendingItem(localObjectInfo);
      }
    }
    finally {
      if (enumerator != null) {
        GarnetPylon.Invoke(enumerator);
      }
    }
  }

  /// <summary>
  /// Follows the same steps as BuildAreaListBlock, applied to door-list records: DLISTP_T bytes, a
  /// DoorList entity, and its Door members synced from m_dlist.
  /// </summary>
  private ControllerConfigWriter.SyncResult BuildDoorListBlock(
    ControllerWriteBase request, List<DBObject> entities) {
    var dlistP = CommonCodebase.FromBytes<DLISTP_T>(Sentinel0362.Invoke(request),
      0);
    var doorList = this.FindOrCreate<DoorList>(request);
    SetTruncatedName(doorList, InstanceHolder11010.Execute(ref dlistP), 32U);
    this.SyncEntityList<Door>(Sentinel054.Invoke(doorList), ref dlistP.m_dlist);
    SingletonHolder993.Invoke(entities, doorList);
    return ControllerConfigWriter.SyncResult.Success;
  }
}
