/*
 * Small nested classes that hold a few fields and expose methods shaped as panel predicates, panel
 * factories or panel actions, for finding, creating or updating dock panels. The Matches methods
 * compare panel ids or entity ids against the stored target, the Apply methods write the stored
 * target into a chosen panel, and the Create methods build a new panel from it. Each instance's
 * fields must be set before its methods are called, since the methods read them without null
 * checks except where noted.
 */
using WindowOpenTarget = App.Schematics.ActionType2;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;
using Schematic = IXLAVO.Integriti.DbObjects.Schematics.Schematic;
using CCTVLayout = IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout;

namespace App.Schematics
{
    public partial class DockPanelFactory : ClientControlHandlerBase
    {
        private sealed partial class ReviewClosure
        {
            /// <summary>
            /// Matches only when the category filter is off, the categories are equal and the
            /// panel's runtime type is exactly ReviewDockPanel.
            /// </summary>
            internal bool MatchesCategory(ReviewDockPanel panel)
            {
                if (!CategoryFilterEnabled && panel.Category == Category)
                {
                    // GetType().Equals rejects subclasses of ReviewDockPanel even when their
                    // Category matches.
                    return panel.GetType().Equals(typeof(ReviewDockPanel));
                }
                return false;
            }

            internal ReviewDockPanel CreatePanel()
            {
                return new ReviewDockPanel { Category = Category };
            }
        }

        private sealed class SchematicClosure
        {
            public Schematic TargetSchematic;
            public SchematicsMapDockPanel MapPanel;
            public FindOptions Context;

            internal bool MatchesSchematic(SchematicsMapDockPanel panel)
            {
                // Wraps TargetSchematic in a TypedIdentifier and compares it with the identifier
                // the panel reports.
                return new TypedIdentifier(TargetSchematic).Equals(panel.SchematicID);
            }

            internal bool MatchesPanelId(SchematicsMapDockPanel panel)
            {
                // With no specific panel and AnyExisting mode, every schematic map panel is
                // accepted. Otherwise only the panel whose PanelId equals MapPanel's matches. If
                // MapPanel is null in any other mode, the panel's PanelId is compared with null.
                if (MapPanel == null && Context.FindMode == WindowOpenTarget.AnyExisting)
                    return true;

                return MapPanel?.PanelId == panel.PanelId;
            }

            internal void ApplySchematic(SchematicsMapDockPanel panel)
            {
                panel.Schematic = TargetSchematic;
            }
        }

        private sealed class CctvPanelFilter
        {
            public List<IntegratedDeviceWithAssociation> Devices;
            public CCTVDockPanel Panel;
            public FindOptions Context;
            public CCTVLayout Layout;
            public Func<IntegratedDeviceWithAssociation, bool> DeviceMatcher;

            internal bool AllDevicesMatch(CCTVDockPanel panel)
            {
                // The first call stores ContainsDevice in DeviceMatcher, and later calls reuse it.
                // Every device on the panel must be in Devices, matched by ID, and the counts must
                // be equal. For example, panel {A,B} with Devices {A,B} gives true, while Devices
                // {A,B,C} passes All but fails on 2 versus 3.
                return panel.GetDevices().All(DeviceMatcher ?? (DeviceMatcher = ContainsDevice)) && panel.GetDevices().Count == Devices.Count;
            }

            internal bool ContainsDevice(IntegratedDeviceWithAssociation device)
            {
                // Devices are compared by their Device.ID through DeviceIdMatcher, not by
                // reference.
                var matcher = new DeviceIdMatcher { Device = device };
                return Devices.Any(matcher.HasSameDeviceId);
            }

            internal bool MatchesPanelId(CCTVDockPanel panel)
            {
                if (Panel == null && Context.FindMode == WindowOpenTarget.AnyExisting)
                    return true;

                return Panel?.PanelId == panel.PanelId;
            }

            internal void ApplyLayoutAndDevices(CCTVDockPanel panel)
            {
                panel.CCTVLayout = Layout;
                // The view is cleared only when Context is a ClearViewFindOptions whose
                // ClearCurrentView is true. Any other context gives false. The layout is assigned
                // before the devices are added.
                panel.AddDevicesToViewer(Devices, (Context as ClearViewFindOptions)?.ClearCurrentView ?? false);
            }
        }

        private sealed class DeviceIdMatcher
        {
            public IntegratedDeviceWithAssociation Device;

            internal bool HasSameDeviceId(IntegratedDeviceWithAssociation other)
            {
                return Device.Device.ID == other.Device.ID;
            }
        }

        private sealed class SurroundingCamerasFilter
        {
            public SurroundingCamerasDockPanel Panel;
            public IntegratedDeviceEndpoint Endpoint;

            internal bool MatchesPanel(SurroundingCamerasDockPanel panel)
            {
                // A null Panel matches any surrounding cameras panel.
                return Panel == null || Panel.PanelId == panel.PanelId;
            }

            internal void ApplyEndpoint(SurroundingCamerasDockPanel panel)
            {
                panel.Device = Endpoint;
            }
        }

        private sealed class GuardTourPanelFilter
        {
            public GuardTourDefinition TourDefinition;

            internal bool MatchesTourDefinition(GuardTourDockPanel panel)
            {
                // Because of the null-conditional operators, a null TourDefinition matches panels
                // whose AssociatedTourDefinition is null.
                return panel.AssociatedTourDefinition?.ID == TourDefinition?.ID;
            }

            internal GuardTourDockPanel CreatePanel()
            {
                return new GuardTourDockPanel { AssociatedTourDefinition = TourDefinition };
            }
        }

        private sealed class PuppetMasterMessageSender
        {
            public DockPanelFactory Owner;
            public PuppetMasterMessage Message;

            internal void Send()
            {
                // Has the shape of a parameterless action, so the stored message can be forwarded
                // later through Owner.
                Owner.HandlePuppetMasterMessage(Message);
            }
        }

        private sealed class SchematicMapFilter
        {
            public IGrouping<Type, TypedIdentifier> Group;

            internal bool PassesSchematicMapFilter(TypedIdentifier identifier)
            {
                // For groups keyed by any type other than SchematicMap, every identifier passes.
                // In the SchematicMap group, only identifiers whose ID is a boxed Guid pass. For
                // example, an ID of type long is rejected.
                return !typeof(SchematicMap).Equals(Group.Key) || identifier.ID is Guid;
            }
        }

        private sealed class IdListHolder
        {
            public IEnumerable<long> Ids;
        }
    }
}
