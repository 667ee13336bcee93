/*
 * Defines named, identified arrangements of viewer slots, each a list of ViewerLayoutLocation
 * entries with an optional SVG picture, and builds a fixed catalogue of them once per application
 * domain. The static constructor creates the nine-slot compass arrangement and the list of
 * selectable arrangements, loading each picture from an embedded SVG resource of this assembly.
 * Both are then read through static getters that hand out the same shared objects. Instances
 * compare and hash by ID alone, so a copy rebuilt from XML matches a catalogue entry when the Guid
 * matches. SupportsMainViewer and GetMaxCameras summarise the slot list through the IsMainViewer
 * flag of each location.
 */
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml.Serialization;


namespace IXLAVO.Integriti.Integration.Client
{
    /// <summary>
    /// Shaped for XmlSerializer, which writes and reads back the public settable Name,
    /// Configurations and ID and needs the public parameterless constructor. Static members are not
    /// part of the XML.
    /// </summary>
    [Serializable]
    public class ViewerLayoutConfiguration
    {
        /// <summary>
        /// Built once in the static constructor with no picture and kept apart from the selectable
        /// catalogue. Readonly stops the field being reassigned, not changes to the instance or its
        /// Configurations list.
        /// </summary>
        private static readonly ViewerLayoutConfiguration surroundingCamerasViewerLayoutConfig;

        /// <summary>
        /// Shared catalogue handed out by reference through SupportedLayoutConfigurations. Anything
        /// that adds, removes or edits an entry therefore changes it for every caller in the
        /// application domain.
        /// </summary>
        private static readonly List<ViewerLayoutConfiguration> supportedLayoutConfigurations;

        /// <summary>
        /// Used by XmlSerializer and any other parameterless creation. ID stays Guid.Empty and Name
        /// stays empty until set, so two such instances compare equal until their IDs are assigned.
        /// </summary>
        public ViewerLayoutConfiguration()
        {
            Configurations = new List<ViewerLayoutLocation>();
        }

        /// <summary>
        /// The caller's list is stored as the same reference, not copied, so later changes to it
        /// show in this configuration. A null list becomes a new empty one, so this path never
        /// leaves Configurations null.
        /// </summary>
        public ViewerLayoutConfiguration(Guid id, List<ViewerLayoutLocation> configurations)
        {
            ID = id;
            Configurations = configurations ?? new List<ViewerLayoutLocation>();
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the null-list rule applies before Name
        /// and Image are set. A null name passed here replaces the empty-string default.
        /// </summary>
        public ViewerLayoutConfiguration(Guid id, string name, DevExpress.Utils.Svg.SvgImage image, List<ViewerLayoutLocation> configurations)
            : this(id, configurations)
        {
            Name = name;
            Image = image;
        }


        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The initializer runs before any constructor body. The setter still accepts null, which
        /// SupportsMainViewer guards against and GetMaxCameras does not: Enumerable.Count throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public List<ViewerLayoutLocation> Configurations { get; set; } = new List<ViewerLayoutLocation>();

        /// <summary>
        /// Sole identity used by Equals and GetHashCode, and written to XML with Name and
        /// Configurations. A deserialized copy is therefore matched to a catalogue entry by this
        /// value.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Kept out of the XML, so after deserialization Image is null until code assigns it again,
        /// for example from the catalogue entry with the same ID.
        /// </summary>
        [XmlIgnore]
        public DevExpress.Utils.Svg.SvgImage Image { get; set; }

        public bool SupportsMainViewer
        {
            get
            {
                // Reads the property once into a local, so the null check and the Any call work on
                // the same list reference.
                var config = Configurations;
                if (config == null) return false;
                // Any returns false for an empty list, so a configuration with no locations
                // reports no main viewer, just as a null list does.
                return config.Any(x => x.IsMainViewer);
            }
        }

        /// <summary>
        /// Counts the slots left for cameras by leaving out the main-viewer entries. Nine locations
        /// with one main viewer give 8, nine with none give 9, and an empty list gives 0.
        /// </summary>
        public int GetMaxCameras()
        {
            return Configurations.Count(x => !x.IsMainViewer);
        }

        public override bool Equals(object obj)
        {
            // Only ID is compared, so two instances with the same Guid but a different Name or
            // different locations are equal. Null or an object of another type fails the pattern
            // match and gives false.
            return obj is ViewerLayoutConfiguration z && ID == z.ID;
        }

        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, which keeps equal instances in
            // the same bucket of a dictionary or hash set.
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Name}_{Configurations}";
        }

        public static ViewerLayoutConfiguration SurroundingCamerasViewerLayoutConfig
        {
            // Returns the shared instance created in the static constructor. The runtime runs that
            // constructor before the first use of any static or instance member, so this is never
            // read before it is assigned.
            get { return surroundingCamerasViewerLayoutConfig; }
        }

        public static List<ViewerLayoutConfiguration> SupportedLayoutConfigurations
        {
            // Returns the same list on every call, not a copy; see the backing field for what
            // shared access means.
            get { return supportedLayoutConfigurations; }
        }

        /// <summary>
        /// Runs once per application domain, before the type is first used, and creates every
        /// catalogue instance. If a resource lookup throws, or returns an empty collection so that
        /// indexing [0] throws, the error surfaces as TypeInitializationException. The type then
        /// stays unusable for the rest of the application domain.
        /// </summary>
        static ViewerLayoutConfiguration()
        {
            // A literal Guid, so this arrangement keeps the same identity, and stays equal to
            // saved copies, across runs and XML round trips.
            var guid = new Guid("{34E6A880-C9A5-4c6a-9322-FCD1CCAD0001}");
            var name = "Surrounding 9";
            // Nine locations: Centre plus the eight compass points of SurroundingCamerasPosition.
            // Each gets its four constructor integers and then its Position through an object
            // initializer.
            List<ViewerLayoutLocation> viewerLayoutLocations = new List<ViewerLayoutLocation>()
            {
                new ViewerLayoutLocation(3, 4, 5, 6)
                {
                    // Position is set by the initializer after the four-argument constructor
                    // returns, so the constructor itself never receives it.
                    Position = SurroundingCamerasPosition.Centre
                },
                new ViewerLayoutLocation(3, 0, 5, 4)
                {
                    Position = SurroundingCamerasPosition.North
                },
                new ViewerLayoutLocation(8, 0, 3, 4)
                {
                    Position = SurroundingCamerasPosition.NorthEast
                },
                new ViewerLayoutLocation(8, 4, 3, 6)
                {
                    Position = SurroundingCamerasPosition.East
                },
                new ViewerLayoutLocation(8, 10, 3, 4)
                {
                    Position = SurroundingCamerasPosition.SouthEast
                },
                new ViewerLayoutLocation(3, 10, 5, 4)
                {
                    Position = SurroundingCamerasPosition.South
                },
                new ViewerLayoutLocation(0, 10, 3, 4)
                {
                    Position = SurroundingCamerasPosition.SouthWest
                },
                new ViewerLayoutLocation(0, 4, 3, 6)
                {
                    Position = SurroundingCamerasPosition.West
                },
                new ViewerLayoutLocation(0, 0, 3, 4)
                {
                    Position = SurroundingCamerasPosition.NorthWest
                }
            };
            // Gets a null image, so this instance has no picture. It is not added to
            // SupportedLayoutConfigurations, so code that only reads the catalogue never sees it.
            surroundingCamerasViewerLayoutConfig = new ViewerLayoutConfiguration(
                guid,
                name,
                null,
                viewerLayoutLocations);

            // Entries appear in the order of this initializer. Each one loads its picture with
            // SvgImageCollection.FromResources by manifest resource name from this type's assembly
            // and takes the first image in the result. Every entry builds its own new location
            // list, so no two entries share a list. Some entries pass a fifth true argument to
            // ViewerLayoutLocation. All IDs are literal Guids, so saved IDs keep matching these
            // entries across runs.
            supportedLayoutConfigurations = new List<ViewerLayoutConfiguration>()
            {
                new ViewerLayoutConfiguration(new Guid("{D2343E1C-CA44-477F-8D9F-30A3457C4B1C}"), "Single", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.1x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(0, 0, 1, 1) }),
                new ViewerLayoutConfiguration(new Guid("{DF41AFBA-6350-46E6-B41A-710E08FE18B1}"), "Two", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.2x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(1, 0, 1, 1) }),
                new ViewerLayoutConfiguration(new Guid("{09CCDFE2-4DB5-4933-B4A2-F4A8E799F681}"), "Two Vert", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.12x_vertical_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(0, 0, 1, 1),  new ViewerLayoutLocation(0, 1, 1, 1) }),
                new ViewerLayoutConfiguration(new Guid("{919EFC88-BD9F-4FD4-B6F8-AD8F8C122441}"), "Three Left", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_left_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(0, 0, 2, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(1, 1, 1, 1) }),
                new ViewerLayoutConfiguration(new Guid("{2D4F7A2B-A7E1-43FD-AF42-1AC61FCAD5A2}"), "Three Bottom", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_bottom_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(0, 1, 2, 1) }),
                new ViewerLayoutConfiguration(new Guid("{F48ECD08-5C93-45FE-A522-568090FD25C2}"), "Three Right", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_right_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(0, 0, 1, 2), new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(1, 1, 1, 1) }),
                new ViewerLayoutConfiguration(new Guid("{98453E9E-F6DC-4DBF-8C24-7F580C698DE8}"), "Three Top", DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_top_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(1, 0, 1, 2) }),
                new ViewerLayoutConfiguration(new Guid("{76F5EABF-C73C-4429-9732-C692A6E70ADF}"), "Six Top",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.6x_top_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 2, 2, true),
                            new ViewerLayoutLocation(0, 2, 2, 1),  new ViewerLayoutLocation(2, 2, 1, 1), new ViewerLayoutLocation(2, 0, 1, 2)}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000009}"), "Three Horizontal",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(2, 0, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000010}"), "Three Vertical",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.3x_vertical_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000011}"), "Four",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.4x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1),
                            new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(1, 1, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{27F2ECF7-CE79-4BC3-87D6-CA45EF19A537}"), "Six",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.6x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1),  new ViewerLayoutLocation(1, 0, 1, 1),
                            new ViewerLayoutLocation(2, 0, 1, 1),  new ViewerLayoutLocation(3, 0, 1, 1), }),
                new ViewerLayoutConfiguration(new Guid("{E23E3200-B16C-4EAB-97A9-8FFFAC2E26EB}"), "Five Bottom",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.5x_bottom_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1), new ViewerLayoutLocation(0, 3, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000014}"), "Six Corner",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.6x_corner_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 2, 2, true),
                            new ViewerLayoutLocation(0, 2, 1, 1), new ViewerLayoutLocation(1, 2, 1, 1), new ViewerLayoutLocation(2, 2, 1, 1),
                            new ViewerLayoutLocation(2, 1, 1, 1), new ViewerLayoutLocation(2, 0, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{B59FEE4A-7EFB-4898-A9F2-C5F599E5BCE6}"), "Six Left",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.6x_left_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(1, 0, 2, 2, true),
                             new ViewerLayoutLocation(0, 0, 1, 2), new ViewerLayoutLocation(0, 2, 1, 1), new ViewerLayoutLocation(1, 2, 2, 1),
                             new ViewerLayoutLocation(3, 2, 1, 1), new ViewerLayoutLocation(3, 0, 1, 2),}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000016}"), "Eight",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.8x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 3, 3, true),
                            new ViewerLayoutLocation(0, 3, 1, 1), new ViewerLayoutLocation(1, 3, 1, 1), new ViewerLayoutLocation(2, 3, 1, 1), new ViewerLayoutLocation(3, 3, 1, 1),
                            new ViewerLayoutLocation(3, 2, 1, 1), new ViewerLayoutLocation(3, 1, 1, 1), new ViewerLayoutLocation(3, 0, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{C7706F54-9296-49C3-87BA-D21C0FA54B06}"), "Six Right",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.6x_right_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){ new ViewerLayoutLocation(1, 0, 2, 2, true),
                            new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1),
                             new ViewerLayoutLocation(1, 2, 1, 1),
                            new ViewerLayoutLocation(2, 2, 1, 1), new ViewerLayoutLocation(3, 2, 1, 1), new ViewerLayoutLocation(3, 1, 1, 1), new ViewerLayoutLocation(3, 0, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{06B95CC5-68ED-4346-942C-7F5D63D81BB8}"), "Five Right",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.5x_right_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 4, 4, true),
                            new ViewerLayoutLocation(0, 4, 1, 1), new ViewerLayoutLocation(1, 4, 1, 1), new ViewerLayoutLocation(2, 4, 1, 1), new ViewerLayoutLocation(3, 4, 1, 1), new ViewerLayoutLocation(4, 4, 1, 1),
                            new ViewerLayoutLocation(4, 3, 1, 1), new ViewerLayoutLocation(4, 2, 1, 1), new ViewerLayoutLocation(4, 1, 1, 1),new ViewerLayoutLocation(4, 0, 1, 1),}),
                new ViewerLayoutConfiguration(new Guid("{A3842FDD-1121-4032-BF22-D797916707E0}"), "Nine",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.9x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1),
                            new ViewerLayoutLocation(1, 0, 1, 1),  new ViewerLayoutLocation(1, 1, 1, 1),  new ViewerLayoutLocation(1, 2, 1, 1),
                            new ViewerLayoutLocation(2, 0, 1, 1),  new ViewerLayoutLocation(2, 1, 1, 1),  new ViewerLayoutLocation(2, 2, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{B5289FBA-6903-4EEE-9899-F4B8B82CA0D4}"), "Sixteen",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.16x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1), new ViewerLayoutLocation(0, 3, 1, 1),
                            new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(1, 1, 1, 1), new ViewerLayoutLocation(1, 2, 1, 1), new ViewerLayoutLocation(1, 3, 1, 1),
                            new ViewerLayoutLocation(2, 0, 1, 1), new ViewerLayoutLocation(2, 1, 1, 1), new ViewerLayoutLocation(2, 2, 1, 1), new ViewerLayoutLocation(2, 3, 1, 1),
                            new ViewerLayoutLocation(3, 0, 1, 1), new ViewerLayoutLocation(3, 1, 1, 1), new ViewerLayoutLocation(3, 2, 1, 1), new ViewerLayoutLocation(3, 3, 1, 1)}),
                new ViewerLayoutConfiguration(new Guid("{00000000-0000-0000-0000-000000000021}"), "Twenty Five",  DevExpress.Utils.Svg.SvgImageCollection.FromResources("Integriti.Integration.Client.Resources.Viewers.25x_popout.svg",typeof(ViewerLayoutConfiguration).Assembly)[0],
                    new List<ViewerLayoutLocation>(){new ViewerLayoutLocation(0, 0, 1, 1), new ViewerLayoutLocation(0, 1, 1, 1), new ViewerLayoutLocation(0, 2, 1, 1), new ViewerLayoutLocation(0, 3, 1, 1), new ViewerLayoutLocation(0, 4, 1, 1),
                            new ViewerLayoutLocation(1, 0, 1, 1), new ViewerLayoutLocation(1, 1, 1, 1), new ViewerLayoutLocation(1, 2, 1, 1), new ViewerLayoutLocation(1, 3, 1, 1), new ViewerLayoutLocation(1, 4, 1, 1),
                            new ViewerLayoutLocation(2, 0, 1, 1), new ViewerLayoutLocation(2, 1, 1, 1), new ViewerLayoutLocation(2, 2, 1, 1), new ViewerLayoutLocation(2, 3, 1, 1), new ViewerLayoutLocation(2, 4, 1, 1),
                            new ViewerLayoutLocation(3, 0, 1, 1), new ViewerLayoutLocation(3, 1, 1, 1), new ViewerLayoutLocation(3, 2, 1, 1), new ViewerLayoutLocation(3, 3, 1, 1), new ViewerLayoutLocation(3, 4, 1, 1),
                            new ViewerLayoutLocation(4, 0, 1, 1), new ViewerLayoutLocation(4, 1, 1, 1), new ViewerLayoutLocation(4, 2, 1, 1), new ViewerLayoutLocation(4, 3, 1, 1), new ViewerLayoutLocation(4, 4, 1, 1)}),
            };
        }
    }
}
