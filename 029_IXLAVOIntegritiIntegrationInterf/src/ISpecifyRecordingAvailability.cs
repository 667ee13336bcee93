/*
 * Declares one query that turns a GetAvailableRecordingsRequest into a list of AvailableRecording
 * entries.
 */
using System.Collections.Generic;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface ISpecifyRecordingAvailability
    {
        List<AvailableRecording> GetAvailableRecordings(GetAvailableRecordingsRequest request);
    }
}
