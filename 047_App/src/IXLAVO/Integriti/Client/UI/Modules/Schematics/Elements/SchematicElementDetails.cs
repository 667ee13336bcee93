/*
 * Keeps the per-element settings of a schematic drawing element. These cover the database object
 * it is linked to (or several keyed objects in multi-item mode), the presenter whose display rules
 * choose icon segments and text, and the mouse actions and commands. Only identifiers
 * (AssociatedObjectTypedId, ElementPresenterId) are serialized; the object-valued properties
 * resolve them on demand through the workspace or a data-services query and cache the result.
 * RequestUpdate routes by element type to VGUpdateIconDisplay or ProcessDisplayRules, which
 * evaluate rules against a state model and push label, status, location and rule indexes to the
 * VectorGraphicsManager. The edit hooks snapshot and restore the linked-item and command state,
 * and the LinkedItemFormat methods copy that same state out and back in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util.Translation;
using CCTVCamera = IXLAVO.Integriti.DbObjects.CCTVCamera;
using Input = IXLAVO.Integriti.DbObjects.Input;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    /// <summary>
    /// Attached to one Element in one VGDocument; most display work is skipped while there is no
    /// usable SchematicMapDocument workspace.
    /// </summary>
    public class SchematicElementDetails : ElementDetails
    {
        #region Constructor

        /// <summary>
        ///  Constructor for <see cref="SchematicElementDetails"/>
        /// </summary>
        public SchematicElementDetails()
        {
            // Both lists start empty so ObjectInfos, the presenter setter and the edit snapshots
            // can enumerate them straight after construction.
            CommandList = new List<CustomAction>();
            AssociatedObjects = new List<SchematicObjectInfo>();
        }
        #endregion

        #region Fields

        /// <summary>
        ///  Stores the <see cref="CommandDefinition" /> of the command that jumps to a map.
        /// </summary>
        public static CommandDefinition JumpToMapCommandData = new CommandDefinition(new Guid("{3D87FE85-CCDE-400E-BBC7-59F94AB4F1C0}"), TS.Translate("Jump To Map"));

        /// <summary>
        ///  Stores the <see cref="CommandDefinition" /> of the command that shows video in the side panel.
        /// </summary>
        public static CommandDefinition ShowVideoInSidePanelCommandData = new CommandDefinition(new Guid("{6ED44517-52FE-49AE-9D66-E91946B8B43C}"), TS.Translate("Show Video In Side Panel"));

        [XmlIgnore]
        public SchematicSelection.AbstractShapeViewInfo FovSelection;
        /// <summary>
        /// Cache behind AssociatedObject; it is re-checked against AssociatedObjectTypedId on every
        /// read, so a changed identifier forces a new lookup.
        /// </summary>
        private DBObject m_assocObject;
        private SchematicBaseElementPresenter m_elementPresenter;

        #endregion

        #region Static_Methods

        /// <summary>
        /// Binds the new details to the element and document through UpdateElement before returning
        /// them.
        /// </summary>
        public static SchematicElementDetails Create(Element element, LayerContainer doc)
        {
            SchematicElementDetails seDetails = new SchematicElementDetails();

            seDetails.UpdateElement(element, doc);

            return seDetails;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null when VGDocument is not a SchematicMapDocument, which is why the display code calls
        /// HaveValidVGDocumentWorkspace before using it.
        /// </summary>
        [XmlIgnore]
        public SchematicMapDocument VGDocumentWorkspace => VGDocument as SchematicMapDocument;

        public bool ActionsRequireValidation { get; set; }

        public bool ActionsRequireCredentials { get; set; }

        public bool IncludeMapDataInSummary { get; set; }

        /// <summary>
        /// Boolean view over MouseActionMode; the getter is true only in SingleClick mode.
        /// </summary>
        public bool SingleClickActionsEnabled
        {
            get => MouseActionMode == MouseActionMode.SingleClick;
            set
            {
                // The setter only changes modes ordered at or below SingleClick in the enum, so a
                // mode ordered after it is left untouched; true gives SingleClick and false gives
                // None.
                if (MouseActionMode <= MouseActionMode.SingleClick)
                {
                    MouseActionMode = value ? MouseActionMode.SingleClick : MouseActionMode.None;
                }
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming convention, so this property is not written out and
        /// MouseActionMode alone carries the value.
        /// </summary>
        public bool ShouldSerializeSingleClickActionsEnabled()
        {
            return false;
        }

        public MouseActionMode MouseActionMode { get; set; }

        public Guid SingleClickActionId { get; set; }

        public string SingleClickActionName { get; set; }

        public Guid MouseUpActionId { get; set; }

        public Guid MouseDownActionId { get; set; }

        public int RepeatedActionFrequency { get; set; }

        /// <summary>
        /// Chooses the source of linked objects: the keyed AssociatedObjects list when true, the
        /// single AssociatedObjectTypedId when false.
        /// </summary>
        public bool IsMultiItem { get; set; }

        /// <summary>
        /// One slot per key in multi-item mode; slots can exist with no linked object yet, and the
        /// presenter setter can rebuild the list.
        /// </summary>
        public List<SchematicObjectInfo> AssociatedObjects { get; set; }

        [XmlIgnore]
        public IEnumerable<SchematicObjectInfo> ObjectInfos
        {
            get
            {
                // Multi-item mode yields only slots that are actually linked, so a presenter with
                // three keys but one linked object gives one entry.
                if (IsMultiItem)
                {
                    return AssociatedObjects.Where(e => e.AssociatedObjectTypedId != null);
                }

                // Single mode always yields exactly one entry, even when AssociatedObjectTypedId
                // is null, so ProcessDisplayRules' emptiness check can only stop multi-item
                // elements.
                return new List<SchematicObjectInfo>
                {
                    new SchematicObjectInfo()
                    {
                        VGDocumentWorkspace = VGDocumentWorkspace,
                        AssociatedObjectTypedId = AssociatedObjectTypedId
                    }
                };
            }
        }

        /// <summary>
        /// Not serialized itself; its identity is written through AssociatedObjectTypedId under the
        /// XML name "AssociatedObject". TypeFilter lists the types offered for linking.
        /// </summary>
        [XmlIgnore]
        [IRDisplayName("Linked Item")]
        [TypeFilter(new[]
            {
                typeof(Door),
                typeof(Input),
                typeof(Integriti.DbObjects.Auxiliary),
                typeof(Area),
                typeof(Location),
                typeof(Entity),
                typeof(SchematicMap),
                typeof(CCTVCamera),
                typeof(IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout),
                typeof(IntercomPointDevice),
                typeof(IntegratedDevice),
                typeof(NamedAction),
                typeof(IXLAVO.Integriti.DbObjects.Macro),
                typeof(LANModuleBase),
                typeof(ControlModule),
                typeof(CustomItemInstance)
            })]
        public DBObject AssociatedObject
        {
            get
            {
                if (AssociatedObjectTypedId == null)
                {
                    return null;
                }

                // Reloads when nothing is cached, when the cached object's type no longer matches,
                // or when its identity differs from the stored ID.
                if (m_assocObject == null ||
                    !AssociatedObjectTypedId.Type.IsInstanceOfType(m_assocObject) ||
                    !AssociatedObjectTypedId.ID.Equals(m_assocObject.GetIdentity()))
                {
                    // The workspace lookup is used while a live map document exists; otherwise the
                    // object is fetched by ID through the client session, giving null when the
                    // query finds nothing.
                    if (HaveValidVGDocumentWorkspace())
                    {
                        m_assocObject = VGDocumentWorkspace.GetDbObject(AssociatedObjectTypedId);
                    }
                    else
                    {
                        m_assocObject = ClientContext.ClientSession.DataServices.CreateQuery(AssociatedObjectTypedId.Type)
                            .Where(Filter.Equal("ID", AssociatedObjectTypedId.ID)).FirstResult() as DBObject;
                    }
                }

                return m_assocObject;
            }
            set
            {
                // Assigning the same instance does nothing; a different instance, or null, always
                // rewrites AssociatedObjectTypedId so the identifier stays the source of truth for
                // serialization.
                if (m_assocObject != value || value == null)
                {
                    m_assocObject = value;

                    if (m_assocObject == null)
                    {
                        AssociatedObjectTypedId = null;
                    }
                    else
                    {
                        // The identifier uses the object's runtime type, so a later get compares
                        // against that exact type.
                        AssociatedObjectTypedId =
                            new TypedIdentifier(m_assocObject.GetType(), m_assocObject.GetIdentity());

                        // Registers the object with the workspace under its new identifier when a
                        // live workspace exists.
                        if (HaveValidVGDocumentWorkspace())
                        {
                            VGDocumentWorkspace.CacheDbObject(m_assocObject, AssociatedObjectTypedId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serialized identity of the linked object; setting it directly leaves m_assocObject stale
        /// until the next get reloads it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("AssociatedObject")]
        [Browsable(false)]
        public TypedIdentifier AssociatedObjectTypedId { get; set; }

        [IRDisplayName("Element Presenter")]
        [XmlIgnore]
        public SchematicBaseElementPresenter ElementPresenter
        {
            get
            {
                if (ElementPresenterId == null)
                {
                    return null;
                }

                // Reloads when nothing is cached or the cached presenter's ID differs from
                // ElementPresenterId; the type is not rechecked here.
                if (m_elementPresenter == null || !ElementPresenterId.Equals(m_elementPresenter.ID))
                {
                    if (HaveValidVGDocumentWorkspace())
                    {
                        // The workspace lookup is tried first when a live workspace exists;
                        // otherwise the presenter comes from data services by ID.
                        m_elementPresenter =
                            VGDocumentWorkspace.GetDbObject(
                                new TypedIdentifier(typeof(SchematicBaseElementPresenter), ElementPresenterId)) as
                            SchematicBaseElementPresenter;
                    }
                    else
                    {
                        m_elementPresenter =
                            ClientContext.ClientSession.DataServices.GetObjectById<SchematicBaseElementPresenter>(ElementPresenterId);
                    }
                }

                return m_elementPresenter;
            }
            set
            {
                // Reference comparison, so assigning the same presenter again causes no re-render.
                if (m_elementPresenter != value)
                {
                    m_elementPresenter = value;

                    ElementPresenterId = m_elementPresenter?.ID;

                    // A multi-item presenter defines the keyed slots: AssociatedObjects is cleared
                    // and refilled with one unlinked slot per entity type, so earlier multi-item
                    // links are discarded.
                    if (m_elementPresenter is SchematicMapMultiItemElementPresenter multiElement)
                    {
                        AssociatedObjects.Clear();
                        foreach (var et in SerializeHelper.DeserializeItem<List<SchematicMapMultiItemEntity>>(multiElement.EntityTypes))
                        {
                            AssociatedObjects.Add(new SchematicObjectInfo
                            {
                                Keyname = et.KeyName,
                                TargetTypeName = et?.EntityType?.FullName
                            });
                        }
                    }

                    // Tells the renderer which presenter to draw with, falling back to the default
                    // presenter ID when it is cleared, and drops cached rules so DisplayRules
                    // reloads for the new ID.
                    if (HaveValidVGDocumentWorkspace())
                    {
                        VGDocumentWorkspace.VectorGraphicsManager.UpdateElementProperties(VGDocumentWorkspace.Schematic.ID,
                            Element.ID,
                            new ElementFormat
                            {
                                ElementPresenterId = ElementPresenterId?.ToString() ?? IXLAVO.Integriti.VectorGraphics.ElementPresenter.DefaultPresenterId
                            });

                        m_displayRules = null;
                    }
                    
                    // Redraws immediately with the new presenter's rules.
                    RequestUpdate();
                }
            }
        }

        /// <summary>
        /// Serialized presenter identity; typed as object and compared with Equals against the
        /// presenter's ID.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object ElementPresenterId { get; set; }

        /// <summary>
        /// Typed view for editing a single-item presenter; it reads null while a presenter of
        /// another kind is set.
        /// </summary>
        [IRDisplayName("Element Presenter")]
        [XmlIgnore]
        public SchematicMapElementPresenter SingleElementPresenter
        {
            get => ElementPresenter as SchematicMapElementPresenter;
            set => ElementPresenter = value;
        }

        /// <summary>
        /// Typed view for editing a multi-item presenter; setting it goes through ElementPresenter,
        /// including the slot rebuild.
        /// </summary>
        [XmlIgnore]
        [IRDisplayName("Multi-Item Element Presenter")]
        public SchematicMapMultiItemElementPresenter MultiElementPresenter
        {
            get => ElementPresenter as SchematicMapMultiItemElementPresenter;
            set => ElementPresenter = value;
        }
        /// <summary>
        /// Cache for DisplayRules; cleared by the presenter setter and by OnWorkspaceChanged.
        /// </summary>
        private List<PresenterRule> m_displayRules;

        [XmlIgnore]
        public List<PresenterRule> DisplayRules
        {
            get
            {
                // Loaded lazily from the workspace on first use; it stays null while no presenter
                // is set, and the display code then skips rule processing.
                if (m_displayRules == null && ElementPresenterId != null)
                {
                    m_displayRules = VGDocumentWorkspace.GetPresenterRules(ElementPresenterId);
                }
                return m_displayRules;
            }
        }

        public List<CustomAction> CommandList { get; set; }
        
        #endregion

        #region Public_Methods

        /// <summary>
        ///  Updates the <see cref="Element"/> and the <see cref="VGDocument"/> it belongs to.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="vgDoc"></param>
        public override void UpdateElement(Element element, DesignTools.SchematicDocument vgDoc)
        {
            VGDocument = vgDoc;
            Element = element;
        }

        /// <summary>
        /// Requests that the element font colour and visibility be updated.
        /// </summary>
        public override void RequestUpdate()
        {
            // Nothing is drawn without a live workspace and an element.
            if (!HaveValidVGDocumentWorkspace() || Element == null)
            {
                return;
            }

            try
            {
                // Icons go through VGUpdateIconDisplay, shapes, labels and bitmaps through
                // ProcessDisplayRules; maps and layers are skipped, and any other type is only
                // logged.
                switch (Element.ElementType)
                {
                    case ElementTypes.IconElement:
                        VGUpdateIconDisplay();
                        break;
                    case ElementTypes.LineShapeElement:
                    case ElementTypes.RectangleShapeElement:
                    case ElementTypes.EllipseShapeElement:
                    case ElementTypes.MultiSegmentLineShapeElement:
                    case ElementTypes.FreeFormShapeElement:
                    case ElementTypes.RoundedRectangle:
                    case ElementTypes.Pod:
                    case ElementTypes.LabelElement:
                    case ElementTypes.BitmapElement:
                        ProcessDisplayRules();
                        break;
                    case ElementTypes.Map:
                        // Do nothing because maps won't work that way.
                        break;
                    case ElementTypes.Layer:
                        break;
                    default:
                        Log.Write(LogLevel.Warning, "RequestUpdate for element of ElementType {0} not processed.",
                            EnumDescriptionTypeConverter.GetEnumDescription(Element.ElementType));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings with the linked identifier and not rethrown, so
                // a caller updating many elements is not interrupted by one.
                Log.WriteException(LogLevel.Warning, ex,
                    "Error updating the Schematic item display {0}",
                    AssociatedObjectTypedId != null ? AssociatedObjectTypedId.ToString() : "");
            }
        }

        /// <summary>
        /// Gets the object responsible for translating data into property information
        /// for icon display rules.
        /// </summary>
        private object VGGetStateModel()
        {
            // Single-item mode returns one shared SchematicStateModel and multi-item mode returns
            // a SchematicMultiItemStateModel keyed by each slot's Keyname.
            if (!IsMultiItem)
            {
                if (AssociatedObjectTypedId == null)
                {
                    return null;
                }

                // All Elements in the schematic will need to update the value.
                //  Rather than re-retreieving the object each time, retrieve it once and cache the value.
                return VGDocumentWorkspace.StateCache.GetOrAdd(AssociatedObjectTypedId.ID, new SchematicStateModel()
                {
                    Object = AssociatedObject,
                    ObjectType = AssociatedObjectTypedId.Type
                });
            }
            else
            {
                // Built fresh on each call; only the per-object models inside it come from the
                // shared cache.
                var multiItemStateModel = new SchematicMultiItemStateModel();
                foreach (var association in AssociatedObjects)
                {
                    // Unlinked slots are skipped, so their keys are absent from the multi-item
                    // model.
                    if (association.AssociatedObjectTypedId != null)
                    {
                        multiItemStateModel.Add(association.Keyname,
                            VGDocumentWorkspace.StateCache.GetOrAdd(association.AssociatedObjectTypedId.ID, new SchematicStateModel()
                            {
                                Object = association?.AssociatedObject,
                                ObjectType = association.AssociatedObjectTypedId.Type
                            }));
                    }
                }

                return multiItemStateModel;
            }
        }

        /// <summary>
        /// Guards every renderer call: the workspace must exist, not be disposed, and its view must
        /// be neither disposing nor disposed.
        /// </summary>
        private bool HaveValidVGDocumentWorkspace()
        {
            return VGDocumentWorkspace != null &&
                   !VGDocumentWorkspace.Disposed &&
                   !VGDocumentWorkspace.VGDocumentView.Disposing &&
                   !VGDocumentWorkspace.VGDocumentView.IsDisposed;
        }

        private void VGUpdateIconDisplay()
        {
            if (!HaveValidVGDocumentWorkspace() || Element == null)
            {
                return;
            }

            // In a SchematicElementMapper no state is evaluated; only unconditional rules are
            // shown.
            if (VGDocumentWorkspace is SchematicElementMapper)
            {
                var ruleIndexes = new List<int>();

                if (DisplayRules != null)
                {
                    // For example, rules with index 0 (conditional), 1 and 2 (both unconditional)
                    // give [1, 2].
                    foreach (var displayRule in DisplayRules.Where(e => e.RuleCondition == null))
                    {
                        ruleIndexes.Add(displayRule.RuleIndex);
                    }

                }

                // If every rule is conditional, or there are none, index 0 is shown so the element
                // still has a segment.
                if (ruleIndexes.Count == 0)
                {
                    ruleIndexes.Add(0);
                }

                VGDocumentWorkspace.VectorGraphicsManager.UpdateElement(VGDocumentWorkspace.Schematic.ID, Element.ID,
                    ruleIndexes);
            }
            else
            {
                // Detect the change for schematic state objects and determine 
                //  the appropriate icon segment to present.
                ProcessDisplayRules();
            }
        }

        private void ProcessDisplayRules()
        {
            // Rule evaluation runs only in a SchematicMapView workspace and only when the
            // presenter has rules.
            if (!HaveValidVGDocumentWorkspace() || Element == null || !(VGDocumentWorkspace is SchematicMapView) ||
                DisplayRules == null)
            {
                return;
            }

            if (!ObjectInfos.Any())
            {
                return;
            }

            // Null for an unlinked single item; then only unconditional rules match below.
            var stateData = VGGetStateModel();

            var ruleIndexes = new List<int>();

            string labelText = "";
            string statusText = "";

            // Each rule that is unconditional or matches the state adds its index, and later
            // matching rules overwrite the label and status formats when theirs are not blank. For
            // example, rule 0 (unconditional, label "A") and rule 3 (matching, label "B") give
            // indexes [0, 3] and label "B".
            foreach (var schematicPresenterRule in DisplayRules)
            {
                if (schematicPresenterRule.RuleCondition == null ||
                    (stateData != null && TruthEvaluator.IsMatch(stateData, schematicPresenterRule.RuleCondition)))
                {
                    ruleIndexes.Add(schematicPresenterRule.RuleIndex);
                    if (schematicPresenterRule.LabelFormatData != null)
                    {
                        if (!string.IsNullOrWhiteSpace(schematicPresenterRule.LabelFormatData.FormatString))
                        {
                            labelText = schematicPresenterRule.LabelFormatData.FormatString;
                        }

                        if (!string.IsNullOrWhiteSpace(schematicPresenterRule.LabelFormatData.StatusFormatString))
                        {
                            statusText = schematicPresenterRule.LabelFormatData.StatusFormatString;
                        }
                    }
                }
            }

            // Format strings are filled from the state data, then newlines become <br> for the
            // renderer's text markup.
            statusText = new FormatStringConverter(stateData, statusText).GetValue();
            statusText = statusText.Replace("\n", "<br>");

            labelText = new FormatStringConverter(stateData, labelText).GetValue();
            labelText = labelText.Replace("\n", "<br>");

            // Checked again after evaluation and formatting, so no renderer call is made if the
            // workspace went away in the meantime.
            if (!HaveValidVGDocumentWorkspace())
            {
                return;
            }

            // Text, location and then segments are pushed in turn, all for this element in the
            // current schematic.
            UpdateLabelText(labelText);

            UpdateStatusText(statusText);

            UpdateLocation(stateData);

            UpdateRule(ruleIndexes);
        }

        private void UpdateRule(List<int> ruleIndexes)
        {
            // Line shapes keep their segment; rule indexes are not sent for them.
            if (Element.ElementType == ElementTypes.LineShapeElement)
            {
                return;
            }
            VGDocumentWorkspace.VectorGraphicsManager.UpdateElement(VGDocumentWorkspace.Schematic.ID, Element.ID,
                ruleIndexes);
        }

        private void UpdateLocation(object stateData)
        {
            // Only a single-item state model carries a geolocation summary, so multi-item elements
            // never move here.
            if (stateData is SchematicStateModel schematicStateModel &&
                schematicStateModel.GeoLocationSummary != null)
            {
                // The linked object's stored position is updated too when it provides a location
                // and LocationHelper allows editing it.
                if (AssociatedObject is ILocationProvider locationProvider &&
                    LocationHelper.CanEdit(locationProvider))
                {
                    locationProvider.XPosition = schematicStateModel.GeoLocationSummary.Location.XPosition;
                    locationProvider.YPosition = schematicStateModel.GeoLocationSummary.Location.YPosition;
                }

                // The element is then moved on the drawing to the same coordinates.
                VGDocumentWorkspace.VectorGraphicsManager.UpdateElementProperties(VGDocumentWorkspace.Schematic.ID,
                    Element.ID,
                    new ElementFormat
                    {
                        Location = new VGVec2D(
                            schematicStateModel.GeoLocationSummary.Location.XPosition,
                            schematicStateModel.GeoLocationSummary.Location.YPosition)
                    });
            }
        }

        private void UpdateLabelText(string labelText)
        {
            // A label element keeps its current text when the formatted label is empty, rather
            // than being blanked.
            if (Element.ElementType == ElementTypes.LabelElement)
            {
                var innerLabelText = ((LabelElement)Element).Label;

                if (!string.IsNullOrEmpty(labelText)) // No need to empty it if it's empty already.
                {
                    innerLabelText = labelText;
                }

                VGDocumentWorkspace.VectorGraphicsManager.UpdateElementProperties(
                    VGDocumentWorkspace.Schematic.ID,
                    Element.ID,
                    new ElementFormat
                    {
                        Text = innerLabelText
                    });
            }
            else if (Element.IsTagEnabled())
            {
                // Other elements with a tag get the formatted text in their status label, even
                // when it is empty, which clears the tag.
                VGDocumentWorkspace.VectorGraphicsManager.UpdateElementProperties(VGDocumentWorkspace.Schematic.ID, Element.ID,
                    new ElementFormat
                    {
                        StatusLabelElementFormat = new ElementFormat
                        {
                            Text = labelText
                        }
                    });
            }
        }

        private void UpdateStatusText(string statusText)
        {
            // Stored even when the mouse tag is disabled, so StatusText stays readable by other
            // code.
            StatusText = statusText;
            if (Element.IsMouseTagEnabled)
            {
                VGDocumentWorkspace.VectorGraphicsManager.UpdateElementProperties(VGDocumentWorkspace.Schematic.ID,
                    Element.ID,
                    new ElementFormat
                    {
                        MouseTagText = statusText
                    });
            }
        }
        #endregion
        [XmlIgnore]
        public string StatusText;



        #region Copy Paste Functions ~~~~~~~~~~~~~~~~~~~~~~~~~~~

        /// <summary>
        /// Each slot is pointed at the new workspace so its own lookups use it, and cached rules
        /// are dropped because they were loaded from the old one.
        /// </summary>
        protected override void OnWorkspaceChanged()
        {
            foreach (var associatedObject in AssociatedObjects)
            {
                associatedObject.VGDocumentWorkspace = VGDocumentWorkspace;
            }
            m_displayRules = null;
        }

        /// <summary>
        /// Snapshot taken by OnBeginEdit and restored by OnCancelEdit.
        /// </summary>
        private DBObject m_storeAssocObj;
        private SchematicBaseElementPresenter m_storeElementPresenter;
        private bool m_storeIsMultiItem;
        private List<SchematicObjectInfo> m_storeAssocObjs = new List<SchematicObjectInfo>();
        private List<CustomAction> m_storeCommandList = new List<CustomAction>();

        protected override void OnBeginEdit()
        {
            base.OnBeginEdit();

            m_storeIsMultiItem = IsMultiItem;

            // Resolved through the getters, so this may query data services; the object and
            // presenter are kept by reference.
            m_storeAssocObj = AssociatedObject;
            m_storeElementPresenter = ElementPresenter;

            // Commands and slots are cloned so edits to the live lists do not reach the snapshot.
            m_storeCommandList.Clear();
            foreach (var cmd in CommandList)
            {
                m_storeCommandList.Add(cmd.Clone());
            }

            m_storeAssocObjs.Clear();
            foreach (var objInfo in AssociatedObjects)
            {
                m_storeAssocObjs.Add(objInfo.Clone());
            }
        }

        protected override void OnCancelEdit()
        {
            base.OnCancelEdit();

            IsMultiItem = m_storeIsMultiItem;

            // Restored through the property setters, so their side effects run: new identifiers,
            // workspace caching, re-render.
            AssociatedObject = m_storeAssocObj;
            // A multi-item presenter rebuilds AssociatedObjects here, which is why the snapshot
            // slots are copied back only afterwards.
            ElementPresenter = m_storeElementPresenter;

            // The lists are refilled with the snapshot clones themselves, so the later Clear in
            // OnEndEdit leaves them intact.
            CommandList.Clear();
            CommandList.AddRange(m_storeCommandList);

            AssociatedObjects.Clear();
            AssociatedObjects.AddRange(m_storeAssocObjs);
        }

        /// <summary>
        /// Drops the snapshot so the held objects are released.
        /// </summary>
        protected override void OnEndEdit()
        {
            base.OnEndEdit();

            m_storeAssocObj = null;
            m_storeElementPresenter = null;

            m_storeCommandList.Clear();

            m_storeAssocObjs.Clear();
        }

        /// <summary>
        /// Snapshot of the linking state for UpdateDetailsFromElementFormat; the object and
        /// presenter are shared references and the slots are clones.
        /// </summary>
        public LinkedItemFormat GetLinkedItemUpdateFormat()
        {
            var format = new LinkedItemFormat
            {
                ElementDetailsLinkedItemsUpdate = new LinkedItemFormat.ElementDetailsLinkedItemsFormat()
            };

            format.ElementDetailsLinkedItemsUpdate.IsMultiItem = IsMultiItem;
            format.ElementDetailsLinkedItemsUpdate.AssociatedObject = AssociatedObject;
            format.ElementDetailsLinkedItemsUpdate.ElementPresenter = ElementPresenter;
            foreach (var item in AssociatedObjects)
            {
                format.ElementDetailsLinkedItemsUpdate.AssociatedObjects.Add(item.Clone());
            }

            return format;
        }

        /// <summary>
        /// Snapshot of the action settings and cloned commands, restored by the second half of
        /// UpdateDetailsFromElementFormat.
        /// </summary>
        public LinkedItemFormat GetActionAndCommandUpdateFormat()
        {
            var format = new LinkedItemFormat
            {
                ElementDetailsActionAndCommandUpdate = new LinkedItemFormat.ElementActionAndCommandFormat()
            };

            format.ElementDetailsActionAndCommandUpdate.ActionsRequireCredentials = ActionsRequireCredentials;
            format.ElementDetailsActionAndCommandUpdate.ActionsRequireValidation = ActionsRequireValidation;
            format.ElementDetailsActionAndCommandUpdate.MouseActionMode = MouseActionMode;
            format.ElementDetailsActionAndCommandUpdate.SingleClickActionId = SingleClickActionId;
            format.ElementDetailsActionAndCommandUpdate.MouseDownActionId = MouseDownActionId;
            format.ElementDetailsActionAndCommandUpdate.MouseUpActionId = MouseUpActionId;
            format.ElementDetailsActionAndCommandUpdate.RepeatedActionFrequency = RepeatedActionFrequency;

            foreach (var item in CommandList)
            {
                format.ElementDetailsActionAndCommandUpdate.CommandList.Add(item.Clone());
            }

            return format;
        }

        public void UpdateDetailsFromElementFormat(LinkedItemFormat format)
        {
            // Without a live workspace the whole format is ignored.
            if (!HaveValidVGDocumentWorkspace())
            {
                return;
            }

            // Each half of the format is applied only when present, so a format may carry linked
            // items, actions, or both.
            if (format.ElementDetailsLinkedItemsUpdate != null)
            {
                IsMultiItem = format.ElementDetailsLinkedItemsUpdate.IsMultiItem;
                // The presenter is set before the slots are replaced, so the format's slots win
                // over any slots the presenter setter generated.
                ElementPresenter = format.ElementDetailsLinkedItemsUpdate.ElementPresenter;
                AssociatedObject = format.ElementDetailsLinkedItemsUpdate.AssociatedObject;

                AssociatedObjects.Clear();
                foreach (var item in format.ElementDetailsLinkedItemsUpdate.AssociatedObjects)
                {
                    AssociatedObjects.Add(item.Clone());
                }

                // An element mapper is told about the element again so it picks up the new links.
                if (VGDocumentWorkspace is SchematicElementMapper elementMapper)
                {
                    elementMapper.OnElementAdded(Element);
                }
            }

            if (format.ElementDetailsActionAndCommandUpdate != null)
            {

                ActionsRequireCredentials = format.ElementDetailsActionAndCommandUpdate.ActionsRequireCredentials;
                ActionsRequireValidation = format.ElementDetailsActionAndCommandUpdate.ActionsRequireValidation;
                MouseActionMode = format.ElementDetailsActionAndCommandUpdate.MouseActionMode;
                SingleClickActionId = format.ElementDetailsActionAndCommandUpdate.SingleClickActionId;
                MouseDownActionId = format.ElementDetailsActionAndCommandUpdate.MouseDownActionId;
                MouseUpActionId = format.ElementDetailsActionAndCommandUpdate.MouseUpActionId;
                RepeatedActionFrequency = format.ElementDetailsActionAndCommandUpdate.RepeatedActionFrequency;

                CommandList.Clear();
                foreach (var item in format.ElementDetailsActionAndCommandUpdate.CommandList)
                {
                    CommandList.Add(item.Clone());
                }
            }
        }
        #endregion

        #region Object_Overrides

        /// <summary>
        /// Uses ObjectInfos, so in multi-item mode only linked slots are counted: one gives that
        /// object's text (or its identifier if unresolved), more than one gives "(Multiple
        /// Entities)", and none falls back to the base text.
        /// </summary>
        public override string ToString()
        {
            var iterate = this.ObjectInfos;
            int count = iterate.Count();
            if (count == 1)
            {
                if (iterate.FirstOrDefault().AssociatedObject != null)
                {
                    return iterate.FirstOrDefault().AssociatedObject.ToString();
                }
                else if (iterate.FirstOrDefault().AssociatedObjectTypedId != null)
                {
                    return iterate.FirstOrDefault().AssociatedObjectTypedId.ToString();
                }
            }
            else if (count > 1)
            {
                return "(Multiple Entities)";
            }

            return base.ToString();
        }

        /// <summary>
        /// Name of the first linked object that supplies a field of view, or an empty string when
        /// none does.
        /// </summary>
        public string GetFovProviderName()
        {
            var first = ObjectInfos.FirstOrDefault(e => e.AssociatedObject is IFieldOfViewProvider);
            if (first?.AssociatedObject != null)
            {
                return first.AssociatedObject.ToString();
            }
            return "";
        }

        #endregion
    }
}
