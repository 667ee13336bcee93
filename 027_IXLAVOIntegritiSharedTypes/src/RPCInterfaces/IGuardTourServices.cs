using System;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// Each tour run is its own instance id, separate from the tour definition id used to start it.
    /// </summary>
    public interface IGuardTourServices : IRPCInterface
    {
        event EventHandler<GuardTourInstancesChangedEventArgs> GuardTourInstancesChanged;

        //Create a new instance of the provided tour definition
        void StartNewTour(Guid tourDefID, long tourGuardID);

        //Skip to specified step
        void SkipToSpecificStep(Guid tourInstanceID, string stepToSkipTo);

        // Skip to next step
        void SkipToNextStep(Guid tourInstanceID);

        // Skip to the first step
        void SkipToFirstStep(Guid tourInstanceID);

        //Skip to last step
        void SkipToLastStep(Guid tourInstanceID);

        //Provide a tour instance id and the tour will be canceled/deleted
        void StopTour(Guid tourInstanceId, bool force = false);

        //Add a note to specific tour step
        void AddNoteToStep(Guid tourInstanceID, string stepNote, string stepName);

        //Mark specific step as completed
        void MarkStepCompleted(Guid tourInstanceID, string stepToComplete, bool forced = false);
    }
}
