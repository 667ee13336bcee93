/*
 * Loads a scheduler trigger into an editor and reads a trigger back from it.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.Common.Scheduler;

    public interface ITriggerEditor
    {
        void SetTrigger(TriggerBase trigger);

        TriggerBase GetTrigger();
    }
}
