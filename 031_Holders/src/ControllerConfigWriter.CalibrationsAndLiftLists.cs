/*
 * Moves holidays, analog calibrations, lift car lists, lift floor lists and qualified lift types
 * between database entities and controller record structs. Each Build method reads a record from
 * the bytes of a controller write, finds or creates the matching entity, copies the fields across,
 * appends the entity to the target list and returns SyncResult.Success. Each Write method takes
 * the converter's current entity and queues one serialized record for every controller the
 * converter is writing to. Names are cut to 32 in both directions.
 */
namespace Holders
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;
    using IXLAVO.ORM;
    using System.Collections.Generic;

    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// The cast means this must only run while the converter's current entity is a Holiday; any
        /// other entity type throws InvalidCastException.
        /// </summary>
        private void WriteHolidaysToControllers()
        {
            var holiday = (Holiday)converter.CurrentEntity;
            foreach (var controller in converter.ControllersToWriteTo)
            {
                var request = CreateJob(controller);
                // The record is created from a null byte array, not read back from the controller,
                // so the fields assigned below are the only ones taken from the holiday.
                var data = CreateDefault<HOLIDAYP_T>((byte[])null);
                data.Name = GetTruncatedName(holiday, 32u);
                data.m_start = ToScheduleTime(holiday.StartDateTime);
                data.m_stop = ToScheduleTime(holiday.EndDateTime);
                data.m_flags.Enabled = holiday.Enabled;
                data.m_flags.Approved = holiday.Approved;
                // Every controller gets its own request, but the payload is the same for all of
                // them because nothing here depends on the controller.
                request.Data = CommonCodebase.ToBytes(data);
                converter.AddPendingItem(request);
            }
        }

        /// <summary>
        /// Mirrors WriteCalibrationsToControllers field for field in the other direction, so a
        /// field added to one mapping needs adding to the other to keep round trips consistent.
        /// </summary>
        private SyncResult BuildCalibrationEntry(ControllerWriteBase settings, List<DBObject> target)
        {
            // The record is read from offset 0 of the write's data.
            var alogcalp = CommonCodebase.FromBytes<ALOGCALP_T>(settings.Data, 0);
            var calibration = FindOrCreate<Calibration>(settings);
            SetTruncatedName(calibration, alogcalp.Name, 32u);
            calibration.Offset = alogcalp.m_offset;
            calibration.Gain = alogcalp.m_gain;
            calibration.Shift = alogcalp.m_denom_shift;
            calibration.QuadGain = alogcalp.m_gain2;
            calibration.QuadShift = alogcalp.m_denom_shift2;
            calibration.CubicGain = alogcalp.m_gain3;
            calibration.CubicShift = alogcalp.m_denom_shift3;
            calibration.OverallShift = alogcalp.m_overall_shift;
            calibration.OverallGain = alogcalp.OverallGain;
            calibration.Op = alogcalp.Op;
            calibration.Repeats = alogcalp.Repeats;
            calibration.AdaptiveThreshold = alogcalp.AdaptiveThreshold;
            target.Add(calibration);
            return SyncResult.Success;
        }

        private void WriteCalibrationsToControllers()
        {
            // As with holidays, the current entity must be a Calibration or the cast throws.
            var calibration = (Calibration)converter.CurrentEntity;
            foreach (var controller in converter.ControllersToWriteTo)
            {
                var request = CreateJob(controller);
                var data = CreateDefault<ALOGCALP_T>((byte[])null);
                data.Name = GetTruncatedName(calibration, 32u);
                data.m_offset = calibration.Offset;
                data.m_gain = calibration.Gain;
                data.m_denom_shift = calibration.Shift;
                data.m_gain2 = calibration.QuadGain;
                data.m_denom_shift2 = calibration.QuadShift;
                data.m_gain3 = calibration.CubicGain;
                data.m_denom_shift3 = calibration.CubicShift;
                data.m_overall_shift = calibration.OverallShift;
                data.OverallGain = calibration.OverallGain;
                data.Op = calibration.Op;
                data.Repeats = calibration.Repeats;
                data.AdaptiveThreshold = calibration.AdaptiveThreshold;
                request.Data = CommonCodebase.ToBytes(data);
                converter.AddPendingItem(request);
            }
        }

        private SyncResult BuildLiftCarListEntry(ControllerWriteBase settings, List<DBObject> target)
        {
            LLISTP_T llistp = CommonCodebase.FromBytes<LLISTP_T>(settings.Data, 0);
            LiftCarList liftCarList = FindOrCreate<LiftCarList>(settings);
            SetTruncatedName(liftCarList, llistp.Name, 32u);
            // m_llist is passed by ref into SyncEntityList together with the entity's LiftCars
            // collection.
            SyncEntityList<LiftCar>(liftCarList.LiftCars, ref llistp.m_llist);
            target.Add(liftCarList);
            return SyncResult.Success;
        }

        private void WriteLiftCarListsToControllers()
        {
            var liftCarList = (LiftCarList)converter.CurrentEntity;
            // Groups the list's cars by owning controller ID so each controller's mask holds only
            // its own cars. For example, with cars on controllers 1, 1 and 2 and targets 1 and 3,
            // controller 1 gets two cars, controller 3 gets an empty list, and the car on 2 is
            // left out.
            Dictionary<int, List<LiftCar>> dictionary = new Dictionary<int, List<LiftCar>>();
            foreach (var controller in converter.ControllersToWriteTo)
            {
                // Dictionary.Add throws ArgumentException if the same controller ID appears twice
                // in ControllersToWriteTo.
                dictionary.Add(controller.ID, new List<LiftCar>());
            }
            foreach (var liftCar in liftCarList.LiftCars)
            {
                // Cars whose controller is not being written to are skipped; each car's Controller
                // must be non-null or this line throws.
                if (dictionary.TryGetValue(liftCar.Controller.ID, out var value))
                {
                    value.Add(liftCar);
                }
            }
            foreach (var controller in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest request = CreateJob(controller);
                LLISTP_T data = CreateDefault<LLISTP_T>((byte[])null);
                data.Name = GetTruncatedName(liftCarList, 32u);
                // The lookup always finds an entry because the first loop added every controller
                // in this same sequence, with an empty list if it owns no cars.
                data.m_llist = BuildEntityMask(dictionary[controller.ID]);
                request.Data = CommonCodebase.ToBytes(data);
                converter.AddPendingItem(request);
            }
        }

        private SyncResult BuildLiftFloorListEntry(ControllerWriteBase settings, List<DBObject> target)
        {
            var flistp = CommonCodebase.FromBytes<FLISTP_T>(settings.Data, 0);
            var liftFloorList = FindOrCreate<LiftFloorList>(settings);
            SetTruncatedName(liftFloorList, flistp.Name, 32u);
            SyncEntityList<LiftFloor>(liftFloorList.LiftFloors, ref flistp.m_flist);
            target.Add(liftFloorList);
            return SyncResult.Success;
        }

        /// <summary>
        /// Uses the same per-controller grouping as WriteLiftCarListsToControllers, applied to
        /// floors and the floor-list record.
        /// </summary>
        private void WriteLiftFloorListsToControllers()
        {
            var liftFloorList = (LiftFloorList)converter.CurrentEntity;
            Dictionary<int, List<LiftFloor>> dictionary = new Dictionary<int, List<LiftFloor>>();
            foreach (var controller in converter.ControllersToWriteTo)
            {
                dictionary.Add(controller.ID, new List<LiftFloor>());
            }
            foreach (var liftFloor in liftFloorList.LiftFloors)
            {
                // Floors owned by controllers outside the write set are dropped from every mask.
                if (dictionary.TryGetValue(liftFloor.Controller.ID, out var value))
                {
                    value.Add(liftFloor);
                }
            }
            foreach (var controller in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest request = CreateJob(controller);
                FLISTP_T data = CreateDefault<FLISTP_T>((byte[])null);
                data.Name = GetTruncatedName(liftFloorList, 32u);
                data.m_flist = BuildEntityMask(dictionary[controller.ID]);
                request.Data = CommonCodebase.ToBytes(data);
                converter.AddPendingItem(request);
            }
        }

        private SyncResult BuildQualifiedLiftTypeEntry(ControllerWriteBase settings, List<DBObject> target)
        {
            var qltypep = CommonCodebase.FromBytes<QLTYPEP_T>(settings.Data, 0);
            var qualifiedLiftType = FindOrCreate<QualifiedLiftType>(settings);
            SetTruncatedName(qualifiedLiftType, qltypep.Name, 32u);
            // The record's qualifier pairs are combined with the existing QPairs through
            // MergeQPairs, which is given the source controller and the converter, and the
            // returned collection replaces QPairs.
            qualifiedLiftType.QPairs = QPairConverter.MergeQPairs<QualifiedLiftTypeQpair>(qualifiedLiftType.QPairs, settings.Controller, qltypep.m_qpair, converter);
            target.Add(qualifiedLiftType);
            return SyncResult.Success;
        }
    }
}
