/*
 * Base state holding a virtual on/off flag that subclasses may override.
 */
namespace IntegritiControllerEmulator
{
    public class StateParent
    {
        public virtual bool IsOn { get; set; }
    }

}
