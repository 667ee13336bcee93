namespace SaltoPlugin
{
    // Whether cardholders and groups are synchronised; a new state (none stored yet) enables both.
    public partial class SaltoStateData
    {
        public bool CardHolderSyncEnabled { get; set; }
        public bool GroupSyncEnabled { get; set; }
    }
}
