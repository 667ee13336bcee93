/*
 * Converts auxiliary and input records between the controller's binary layouts (AUXP_T, INPUTP_T)
 * and their database entities. The read methods decode request.Data from offset 0 into a
 * found-or-created entity, attach it to the LAN module named by its ID, and add it to returnObjs.
 * WriteAuxiliary goes the other way: it takes converter.CurrentEntity, fills a default record and
 * queues it as a pending job. ReadInput also reconciles the input's area and process-group links
 * against the stored ones and returns every area it touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions.Extensions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Both the parent type and the module number come from the entity's ID, so the parent
        /// module is found without reading any field of the record.
        /// </summary>
        SyncResult ReadAuxiliary(ControllerWriteBase request, List<DBObject> returnObjs)
        {
            var auxOutput = FindOrCreate<Auxiliary>(request);
            var auxp = CommonCodebase.FromBytes<AUXP_T>(request.Data, 0);

            SetTruncatedName(auxOutput, auxp.Name, 32u);
            var entry = EntityManager.GetEntityInfo(NaturalKey.GetEntityType(auxOutput.ID));
            // A parent that is not a LANModuleBase throws at this cast.
            auxOutput.LANModule = (LANModuleBase)FindParent(entry.ParentType, request.Controller, NaturalKey.GetModuleNumber(auxOutput.ID));

            auxOutput.OutputRelays = auxp.m_axp.Relays;
            auxOutput.Outputs     = auxp.m_axp.Outputs;
            // The record holds only a calibration number, and it is turned into a global
            // Calibration entity here.
            auxOutput.Calibration = converter.CreateGlobalEntity<Calibration>(auxp.m_calibration);

            returnObjs.Add(auxOutput);
            return SyncResult.Success;
        }

        /// <summary>
        /// Mirrors ReadAuxiliary field for field. converter.CurrentEntity must already be an
        /// Auxiliary, or the cast throws.
        /// </summary>
        void WriteAuxiliary()
        {
            var auxOutput = (Auxiliary)converter.CurrentEntity;
            var batch = CreateDefaultJob();
            var newAux = CreateDefault<AUXP_T>(auxOutput);

            newAux.Name = GetTruncatedName(auxOutput, 32u);
            newAux.m_axp.Relays = auxOutput.OutputRelays;
            newAux.m_axp.Outputs = auxOutput.Outputs;
            newAux.m_calibration = converter.GetGlobalEntityNumber(auxOutput.Calibration);

            // The bytes are not sent here. They are queued on the converter as a pending item.
            batch.Data = CommonCodebase.ToBytes(newAux);
            converter.AddPendingItem(batch);
        }

        SyncResult ReadInput(ControllerWriteBase request, List<DBObject> returnObjs, List<DBObject> relatedObjs)
        {
            var inputBoard = FindOrCreate<Input>(request);

            var inputp = CommonCodebase.FromBytes<INPUTP_T>(request.Data, 0);

            SetTruncatedName(inputBoard, inputp.Name, 32u);
            var entry = EntityManager.GetEntityInfo(NaturalKey.GetEntityType(inputBoard.ID));
            inputBoard.LANModule = (LANModuleBase)FindParent(entry.ParentType, request.Controller, NaturalKey.GetModuleNumber(inputBoard.ID));

            inputBoard.InputType                = converter.GetEnumValue<InputType>(inputp.m_zone_type);
            // The ten ifg slots map by position, so m_ifg[0] becomes Ifg1 and m_ifg[9] becomes
            // Ifg10.
            inputBoard.Ifg1                     = inputp.m_ifg[0];
            inputBoard.Ifg2                     = inputp.m_ifg[1];
            inputBoard.Ifg3                     = inputp.m_ifg[2];
            inputBoard.Ifg4                     = inputp.m_ifg[3];
            inputBoard.Ifg5                     = inputp.m_ifg[4];
            inputBoard.Ifg6                     = inputp.m_ifg[5];
            inputBoard.Ifg7                     = inputp.m_ifg[6];
            inputBoard.Ifg8                     = inputp.m_ifg[7];
            inputBoard.Ifg9                     = inputp.m_ifg[8];
            inputBoard.Ifg10                    = inputp.m_ifg[9];
            inputBoard.AnalogCalibration        = converter.CreateGlobalEntity<Calibration>(inputp.m_alog_calibration);
            inputBoard.CountCalibration         = converter.CreateGlobalEntity<Calibration>(inputp.m_count_calibration);
            // The log time is stored in seconds, so a value of 90 gives a LogInterval of 1 minute
            // 30 seconds.
            inputBoard.LogInterval              = TimeSpan.FromSeconds(inputp.m_log_time1s.Value);
            inputBoard.AnalogHysteresis         = inputp.m_alog_hysteresis;
            // The input's current ActionToTake is passed to ToAction together with a translated
            // resource string.
            inputBoard.ActionToTake             = ToAction(inputp.m_iaction, request.Controller, Localization.Translate(ResourceStrings.GetString(11042)), inputBoard.ActionToTake);
            inputBoard.ContactIDMsg             = inputp.m_cidmsg;
            inputBoard.SiaType                  = converter.GetEnumValue<SIAReportType>(inputp.m_sia_type);

            returnObjs.Add(inputBoard);

            // Loads this input's existing area links. Links matched below are removed from this
            // list, so whatever is left afterwards is stale.
            var refInputAreaList = session.CreateQuery<RefInputArea>().Where(Restrictions.Eq(ResourceStrings.GetString(11067), inputBoard.ID)).ToList();

            var allAreas = new List<Area>();
            for (var i = 0; i < 8; i++)
            {
                // A slot counts only when both its area and its process group are nonzero. For
                // example, area 3 with group 0 is ignored.
                if (inputp.m_area[i] != 0 && inputp.m_pgrp[i] != 0)
                {
                    var areaobj = converter.CreateControllerEntity<Area>(request.Controller, inputp.m_area[i]);
                    var procGroup = converter.CreateGlobalEntity<ProcessGroup>(inputp.m_pgrp[i]);

                    // An existing link is reused only when both its area and its process group
                    // match. A link for the same area with a different group is treated as new.
                    var refInputArea = refInputAreaList.Find(ria => ria.Area == areaobj && ria.ProcessGroup == procGroup);
                    if (refInputArea != null)
                    {
                        refInputAreaList.Remove(refInputArea);
                    }
                    else
                    {
                        areaobj.Inputs.Add(new RefInputArea(areaobj, inputBoard, procGroup));
                        if (!allAreas.Contains(areaobj))
                            allAreas.Add(areaobj);
                    }
                }
            }

            // These leftover links are no longer in the record, so they are detached from their
            // areas.
            foreach (var refInputArea in refInputAreaList)
            {
                refInputArea.Area.RefInputAreas.Remove(refInputArea);

                if (!allAreas.Contains(refInputArea.Area))
                    allAreas.Add(refInputArea.Area);
            }

            // Every area that gained or lost a link is returned, once each, so that its changed
            // collection is persisted.
            foreach (var areaobj in allAreas)
                returnObjs.Add(areaobj);

            return SyncResult.Success;
        }
    }
}
