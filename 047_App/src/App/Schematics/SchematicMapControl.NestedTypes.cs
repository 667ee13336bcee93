/*
 * Nested helper types for the schematic map control. MapItemDetails is one entry in the map
 * lookup, and it describes a map, a building or an element placed on a map. DelegateCache pairs
 * static delegate fields with one shared instance whose methods test element details for FOV
 * selection, mouse-action modes and validation or credential flags. The remaining small classes
 * each carry one or two values in public fields, such as an owner control, an id, a target object
 * or a location provider. Those fields must be set before the class's methods are used as
 * predicates over layer containers, object infos and layers, or as callbacks into the owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public partial class SchematicMapControl : XtraUserControl
    {
        /// <summary>
        /// Pairs a details object with an element guid; both fields start as null and Guid.Empty
        /// until a caller assigns them.
        /// </summary>
        private class ElementSelection
        {
            public SchematicElementDetails Details;
            public Guid ElementGuid;

            public ElementSelection()
            {
            }
        }

        /// <summary>
        /// ID is declared as object because each constructor stores a different kind of value in
        /// it: a string for elements and buildings, a Guid for maps.
        /// </summary>
        public class MapItemDetails
        {
            /// <summary>
            /// Element entry: ID joins both guids with a colon, so map guid A and element guid B
            /// give "A:B" in Guid's default format, and the same element on two maps gets two
            /// distinct IDs. ParentId holds the map Guid boxed as object, which ParentMapMatch
            /// later unboxes.
            /// </summary>
            public MapItemDetails(Guid mapId, string mapName, Guid elementId, string name, string elementType)
            {
                Type = elementType;
                ParentId = mapId;
                ParentName = mapName;
                ID = $"{mapId}:{elementId}";
                ElementId = elementId;
                Name = name;
            }

            /// <summary>
            /// Map entry: ID is the Guid itself rather than a string, ParentId and ParentName stay
            /// null, and ElementId stays Guid.Empty.
            /// </summary>
            public MapItemDetails(Guid mapId, string name)
            {
                Type = "Map";
                ID = mapId;
                Name = name;
            }

            /// <summary>
            /// Building entry: the name is prefixed, so building "North" gets ID "Building:North";
            /// no parent or element id is set.
            /// </summary>
            public MapItemDetails(string buildingName)
            {
                Type = "Building";
                ID = "Building:" + buildingName;
                Name = buildingName;
            }

            /// <summary>
            /// The parent id
            /// </summary>
            [Display(AutoGenerateField = false)]
            public object ParentId { get; set; }

            /// <summary>
            /// Gets or sets the Parent Name
            /// </summary>
            [Display(AutoGenerateField = false)]
            public string ParentName { get; set; }

            #region Properties

            /// <summary>
            /// Gets or sets the ID for this item
            /// </summary>

            [Display(AutoGenerateField = false)]
            public object ID { get; set; }

            /// <summary>
            /// Gets or sets the Guid if the element
            /// </summary>
            [Display(AutoGenerateField = false)]
            public Guid ElementId { get; set; }

            /// <summary>
            /// Gets or sets the Name for this item
            /// </summary>
            [IRDisplayName("Name")]
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the type of this item
            /// </summary>
            [IRDisplayName("Type")]
            public string Type { get; set; }

            #endregion Properties

            /// <summary>
            /// Maps and buildings show just their name, while elements add the parent map name, so
            /// "Door 1" on map "Level 2" shows as "Door 1 (Level 2)". The type check is an exact,
            /// case-sensitive string comparison.
            /// </summary>
            public override string ToString()
            {
                if (Type == "Map" || Type == "Building")
                {
                    return Name;
                }

                return Name + " (" + ParentName + ")";
            }
        }

        /// <summary>
        /// The static fields have no initializers here, so each is null until assigned; the
        /// instance methods below match their signatures.
        /// </summary>
        [Serializable]
        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            public static Func<DockPanel, bool> DockPanelFilter;
            public static Func<Element, ElementDetails> ElementDetailsSelector;
            public static Func<SchematicElementDetails, bool> FovSelectionFilter;
            public static Func<SchematicElementDetails, bool> FovSelectedFilter;
            public static Func<SchematicElementDetails, bool> MouseDownActionFilter;
            public static Func<SchematicElementDetails, bool> MouseUpActionFilter;
            public static Func<SchematicElementDetails, bool> SingleClickActionFilter;
            public static Func<SchematicElementDetails, bool> RequireValidationFilter;
            public static Func<SchematicElementDetails, bool> RequireCredentialsFilter;
            public static Func<SchematicObjectInfo, DBObject> AssociatedObjectSelector;
            public static Func<RunExternalProgramTaskAction, bool> ExecuteLocallyFilter;
            public static Func<SchematicElementDetails, System.Collections.Generic.IEnumerable<SchematicObjectInfo>> ObjectInfoSelector;
            public static Func<MenuItemBase, bool> SchematicItemFilter;
            public static Func<Element, bool> SelectableElementFilter;

            internal bool IsEmptyUnnamedPanel(DockPanel panel)
            {
                // True only for a panel whose Count is zero and whose Name is null or empty.
                return panel.Count == 0 && string.IsNullOrEmpty(panel.Name);
            }

            internal ElementDetails GetElementDetails(Element element)
            {
                return element.ElementDetails;
            }

            internal bool IsFovUnselected(SchematicElementDetails details)
            {
                // A null FovSelection counts as unselected, so this is not the inverse of
                // HasFovSelection: an element with no selection object passes both this test and
                // fails HasFovSelection.
                return details.FovSelection == null || !details.FovSelection.IsSelected;
            }

            internal bool HasFovSelection(SchematicElementDetails details)
            {
                return details.FovSelection != null;
            }

            internal bool HasMouseDownAction(SchematicElementDetails details)
            {
                // Needs a non-empty mouse-down action id and a mode of MouseUpMouseDown or
                // RepeatedClick; an id stored while the mode is SingleClick is ignored.
                return details.MouseDownActionId != Guid.Empty
                    && (details.MouseActionMode == MouseActionMode.MouseUpMouseDown || details.MouseActionMode == MouseActionMode.RepeatedClick);
            }

            internal bool HasMouseUpAction(SchematicElementDetails details)
            {
                // Same mode rule as the mouse-down test, applied to the mouse-up action id.
                return details.MouseUpActionId != Guid.Empty
                    && (details.MouseActionMode == MouseActionMode.MouseUpMouseDown || details.MouseActionMode == MouseActionMode.RepeatedClick);
            }

            internal bool HasSingleClickAction(SchematicElementDetails details)
            {
                // Only the SingleClick mode enables this, so for any one mode single-click actions
                // and down/up actions never both apply.
                return details.SingleClickActionId != Guid.Empty
                    && details.MouseActionMode == MouseActionMode.SingleClick;
            }

            internal bool RequiresValidation(SchematicElementDetails details)
            {
                return details.ActionsRequireValidation;
            }

            internal bool RequiresCredentials(SchematicElementDetails details)
            {
                return details.ActionsRequireCredentials;
            }

            internal DBObject GetAssociatedObject(SchematicObjectInfo info)
            {
                return info.AssociatedObject;
            }

            internal bool ExecutesLocally(RunExternalProgramTaskAction action)
            {
                return action.ExecuteLocally;
            }

            internal IEnumerable<SchematicObjectInfo> GetCommandObjectInfos(SchematicElementDetails details)
            {
                // Where is lazy, so ExposeCommands runs with the element's presenter each time the
                // result is enumerated, not once here.
                return details.ObjectInfos.Where(info => info.ExposeCommands(details.ElementPresenter));
            }

            internal bool IsSchematicType(MenuItemBase item)
            {
                // True for any GroupMenuItem instance, including derived types; other menu items
                // return false.
                return item is GroupMenuItem;
            }

            internal bool IsSelectable(Element element)
            {
                return element.IsSelectable;
            }
        }

        /// <summary>
        /// Owner must be set before Invoke3 runs, since Invoke3 dereferences it; IsActive is passed
        /// straight through to SetProgressVisible.
        /// </summary>
        private sealed class RefreshState
        {
            public SchematicMapControl Owner;
            public bool IsActive;

            public RefreshState()
            {
            }

            internal void Invoke3()
            {
                Owner.SetProgressVisible(IsActive);
            }
        }

        private sealed class SchematicIdMatch
        {
            public Guid SchematicId;

            public SchematicIdMatch()
            {
            }

            internal bool MatchesSchematic(LayerContainer container)
            {
                // Source is cast to Schematic, so a container holding another source type throws
                // InvalidCastException instead of returning false.
                return ((Schematic)container.Source).ID == SchematicId;
            }
        }

        /// <summary>
        /// Both match methods compare an ID with ActionId; ActionFilter is a slot for holding a
        /// predicate delegate and is not read here.
        /// </summary>
        private sealed class ActionClosure
        {
            public Guid ActionId;
            public Func<CommandDefinition, bool> ActionFilter;

            public ActionClosure()
            {
            }

            internal bool MatchesCustomAction(CustomAction action)
            {
                return action.ID == ActionId;
            }

            internal bool MatchesAction(CommandDefinition action)
            {
                return action.ID == ActionId;
            }
        }

        private sealed class FovClosure
        {
            public DBObject TargetObject;
            public Func<SchematicObjectInfo, bool> ObjectInfoFilter;

            public FovClosure()
            {
            }

            internal bool HasAssociatedObject(SchematicElementDetails details)
            {
                // On the first call ObjectInfoFilter is filled with MatchesObjectIdentity and
                // reused afterwards. The result is true when any object info's associated object
                // has the same identity as TargetObject.
                return details.ObjectInfos.FirstOrDefault(ObjectInfoFilter ?? (ObjectInfoFilter = MatchesObjectIdentity)) != null;
            }

            internal bool MatchesObjectIdentity(SchematicObjectInfo info)
            {
                // Identities are compared with object.Equals, so the identity type's own equality
                // decides the match; a null AssociatedObject or TargetObject throws.
                return ((object)info.AssociatedObject.GetIdentity()).Equals((object)TargetObject.GetIdentity());
            }
        }

        private sealed class CommandExposure
        {
            public SchematicElementDetails Details;

            public CommandExposure()
            {
            }

            internal bool ExposesCommands(SchematicObjectInfo info)
            {
                // Applies the same test as DelegateCache.GetCommandObjectInfos, but takes the
                // element presenter from the Details field instead of a parameter.
                return info.ExposeCommands(Details.ElementPresenter);
            }
        }

        private sealed class EventForwarder
        {
            public SchematicMapControl Owner;
            public object Sender;
            public EventArgs Args;

            public EventForwarder()
            {
            }

            /// <summary>
            /// Replays the saved sender and args to OnStatusChanged, so all three fields must be
            /// set beforehand.
            /// </summary>
            internal void Forward()
            {
                Owner.OnStatusChanged(Sender, Args);
            }
        }

        private sealed class LocationFilter
        {
            public TypedIdentifier TypedId;
            public ILocationProvider LocationProvider;
            public Func<SchematicObjectInfo, bool> ItemFilter;

            public LocationFilter()
            {
            }

            internal bool MatchesTypedId(SchematicObjectInfo info)
            {
                // The null check comes first so Equals is never called on a missing typed id; when
                // TypedId is null, any non-null typed id returns false.
                return info.AssociatedObjectTypedId != null && ((object)info.AssociatedObjectTypedId).Equals((object)TypedId);
            }

            internal bool IsWithinLocation(LayerContainer container)
            {
                // Source must implement ILocationContainer or the cast throws; the result depends
                // on LocationHelper.IsWithin.
                return LocationHelper.IsWithin(LocationProvider, (ILocationContainer)container.Source);
            }

            internal bool IsNotWithinLocation(LayerContainer container)
            {
                // Calls LocationHelper.IsOutside rather than negating IsWithin, so the two filters
                // need not be exact complements.
                return LocationHelper.IsOutside(LocationProvider, (ILocationContainer)container.Source);
            }
        }

        private sealed class ElementContext
        {
            public SchematicMapControl Owner;
            public TypedIdentifier Identifier;

            public ElementContext()
            {
            }

            internal void Invoke2()
            {
                // Loads the schematic identified by Identifier on the owner control; both fields
                // must be set first.
                Owner.LoadSchematic(Identifier);
            }
        }

        private sealed class MapItemBinding
        {
            public SchematicMapControl Owner;
            public System.Collections.Generic.Dictionary<object, MapItemDetails> Items;

            public MapItemBinding()
            {
            }

            internal void Bind()
            {
                // ToList copies the values into a new list, so later changes to Items reach the
                // lookup editor only when Bind runs again; the order follows the dictionary's
                // enumeration order.
                Owner.mapLookupEditor.DataSource = Items.Values.ToList();
            }
        }

        private sealed class ParentMapMatch
        {
            public MapItemDetails MapItem;

            public ParentMapMatch()
            {
            }

            internal bool MatchesParentSchematic(LayerContainer container)
            {
                // ParentId is unboxed to Guid, and only the element constructor sets it, so map
                // and building entries (null ParentId) throw instead of matching.
                return ((Schematic)container.Source).ID == (Guid)MapItem.ParentId;
            }
        }

        private sealed class HiddenLayerMatch
        {
            public Guid ElementGuid;
            public Func<LayerInfo, bool> LayerFilter;

            public HiddenLayerMatch()
            {
            }

            internal bool IsHiddenLayerContaining(LayerInfo layer)
            {
                // A layer matches only when it is hidden and stores the element's guid; visible
                // layers holding the element never match.
                return !layer.Visible && layer.StoredElementGuids.Contains(ElementGuid);
            }
        }
    }
}
