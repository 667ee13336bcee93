namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>Set once a read handler has saved a change of its own (a controller moved under its partition/site).</summary>
        internal bool Changed { get; private set; }

        private void SetChanged(bool value)
        {
            Changed = value;
        }
    }
}
