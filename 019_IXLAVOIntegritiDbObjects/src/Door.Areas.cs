namespace IXLAVO.Integriti.DbObjects
{
    public partial class Door
    {
        /// <summary>
        /// The areas and locations this door leads into and out of, read from its configuration:
        /// the inside area/location is entered and the outside one is left.
        /// </summary>
        public DoorAreas Areas => new DoorAreas(Configuration);

        public bool ShouldSerializeAreas() => false;

        public class DoorAreas
        {
            public DoorAreas(DoorConfiguration configuration)
            {
                EntryArea = configuration?.InsideArea;
                ExitArea = configuration?.OutsideArea;
                SecondEntryArea = configuration?.InsideLocation;
                SecondExitArea = configuration?.OutsideLocation;
            }

            public Entity EntryArea { get; }
            public Entity ExitArea { get; }
            public Entity SecondEntryArea { get; }
            public Entity SecondExitArea { get; }
        }
    }
}
