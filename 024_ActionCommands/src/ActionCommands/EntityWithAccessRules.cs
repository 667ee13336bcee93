namespace ActionCommands
{
    /// <summary>An entity filed under a navigation group that decides who may see it.</summary>
    public abstract class EntityWithAccessRules
    {
        public int OwnerGroupID { get; set; }
    }
}
