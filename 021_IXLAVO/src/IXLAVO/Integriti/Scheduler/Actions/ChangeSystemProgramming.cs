/*
 * Applies one configured value to a named property on a set of stored objects and saves each of
 * them, as a scheduled task action. Execute resolves NewValue as a format string against the run
 * context, then asks GetItemsToEdit for the objects that Mode selects. It finds the property on
 * the first object's runtime type, converts the text once to that property's type, and sets and
 * saves every object in the same session. TargetType is persisted only through TargetTypeName.
 * IsPropertyVisible hides the selectors that the current Mode does not use.
 */
namespace IXLAVO.Integriti.Scheduler.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.ORM;
    using IXLAVO.ORM.XML;
    using IXLAVO.Util;
    using IXLAVO.Util.FormatString;
    using IXLAVO.Util.Translation;

    using System.Xml.Serialization;

    /// <summary>
    /// Task Action which sets a specific property on the selected entities.
    /// </summary>
    public class ChangeSystemProgramming : TaskAction, IDynamicPropertyVisibility
    {
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ChangeSystemProgramming()
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the resolved type for this instance only and is excluded from serialization. After
        /// loading, only TargetTypeName is present, and the TargetType getter rebuilds this field
        /// from it.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private Type m_targetType;

        #endregion

        #region Public Properties

        /// <inheritdoc />
        public override TaskActionType ActionType
        {
            get
            {
                return TaskActionType.ChangeSystemProgramming;
            }
        }

        /// <summary>
        /// Gets or sets Mode.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Mode")]
        public ItemToChangeMode Mode { get; set; }

        /// <summary>
        /// Gets or sets MatchingKeyword.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Matching Keyword")]
        public LabelKeyword MatchingKeyword { get; set; }

        /// <summary>
        /// Gets or sets MatchingSite.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Matching Site")]
        public SiteKeyword MatchingSite { get; set; }
        
        /// <summary>
        /// Gets or sets TargetTypeName.
        /// </summary>
        public string TargetTypeName { get; set; }

        /// <summary>
        /// Gets or sets TargetType.
        /// </summary>
        [IRDisplayName("Target Type")]
        [EntityType(
            AllowAbstractTypes = false,
            ModifyFlagsToExclude = ModifyItemEnum.Add | ModifyItemEnum.Delete,
            TypeExcludes =
                new[]
                {
                     typeof(DbObjects.Alert.Alert),
                     typeof(DbObjects.Alert.AlertDetail), 
                     typeof(DbObjects.Alert.AlertResponse), 
                     typeof(AuditEntry), 
                     typeof(CardAssignmentHistory),
                     typeof(ChallengeResponse), 
                     typeof(EmailCommunicationMessage), 
                     typeof(EntitySyncProgress), 
                     typeof(DbObjects.GuardTour.GuardTourInstance), 
                     typeof(HardwareWarning), 
                     typeof(IntegrationWarning), 
                     typeof(LabelKeyword), 
                     typeof(Operator), 
                     typeof(PagerCommunicationMessage), 
                     typeof(Partition), 
                     typeof(ReviewJoinEntities), 
                     typeof(Review), 
                     typeof(ServerPerformanceMonitoringSnapshot), 
                     typeof(DiscoveredSiferReader), 
                     typeof(SiteKeyword), 
                     typeof(SMSCommunicationMessage), 
                     typeof(SystemHealthWarning), 
                     typeof(SystemSecurityWarning), 
                     typeof(UnibusModule), 
                     typeof(VisitorManagerVisit)
                }), IRCategory("Configuration")]
        [XmlIgnore]
        public Type TargetType
        {
            get
            {
                // The type is resolved lazily on first read. If Type.GetType cannot find the named
                // type it returns null, so the field stays null and the lookup is tried again on
                // the next read.
                if (this.m_targetType == null)
                {
                    if (!string.IsNullOrEmpty(this.TargetTypeName))
                    {
                        this.m_targetType = Type.GetType(this.TargetTypeName);
                    }
                }

                // This can be null when no type was chosen or the stored name no longer resolves.
                return this.m_targetType;
            }

            set
            {
                this.m_targetType = value;
                // The assembly-qualified name lets Type.GetType load the type from any assembly
                // later. Assigning null clears both the cache and the stored name.
                this.TargetTypeName = value == null ? null : value.AssemblyQualifiedName;
            }
        }

        /// <summary>
        /// Gets or sets AbstractIntegritiObject.
        /// </summary>
        [IRDisplayName("Entity To Modify")]
        [IRCategory("Configuration")]
        public SerializedIntegritiObjectRef<AbstractIntegritiObject> EntityToModify { get; set; }

        /// <summary>
        /// Gets or sets PropertyName.
        /// </summary>
        [IRDisplayName("Property Name")]
        [IRDescription("The name of the property to set")]
        [IRCategory("Configuration")]
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets NewValue.
        /// </summary>
        [IRCategory("Configuration")]
        [FormatString()]
        [IRDisplayName("New Value")]
        [IRDescription("The new value to set the selected field of the specified Custom Item's to when the Action is triggered")]
        public string NewValue { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override bool Execute(ContextBase context)
        {
            // Loading and saving all happen in this one session. GetItemsToEdit returns objects
            // bound to it, so every Save must run before the using block disposes it.
            using(var s = ApplicationDbConnection.Instance.CreateSessionNoCache())
            {
                // setup value conversion if required
                this.NewValue = new FormatStringConverter(context, this.NewValue).GetValue();
                var itemsToChange = GetItemsToEdit(s, context);

                // An empty selection still counts as success, for example a deleted specific
                // entity or no matches in the site. Nothing is converted or saved in that case.
                if (itemsToChange.Any() == false)
                {
                    return true;
                }

                // The match on PropertyName is exact and case-sensitive. Only the first item's
                // runtime type is examined, and that one descriptor is then applied to every item
                // in the list.
                var propertyInfo = TypeDescriptor.GetProperties(itemsToChange.First().GetType())
                    .Cast<PropertyDescriptor>()
                    .FirstOrDefault(p => p.Name == this.PropertyName);

                // The text is converted once, so every item receives the same converted value
                // object. For example, "5" for an int property becomes the integer 5 before the
                // loop.
                var typedNewValue = DBObjectXMLSerializer.ConvertFromString(this.NewValue, propertyInfo.PropertyType);
                foreach (var o in itemsToChange)
                {
                    propertyInfo.SetValue(o, typedNewValue);
                    // Each object is saved on its own, right after its property is set.
                    s.Save(o);
                }
            }    

            // This method has no path that returns false. An empty selection returns true above,
            // and a completed run returns true here.
            return true;
        }

        /// <summary>
        /// Gets the items to edit from the server.
        /// Note that returned items are bound to the passed in session
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private IEnumerable<DBObject> GetItemsToEdit(ISession s, ContextBase context)
        {
            // Every mode adds to this one list. Any case that finds nothing leaves it empty, and
            // Execute treats that as nothing to do.
            var itemsToModify = new List<DBObject>();
            switch (this.Mode)
            {
                case ItemToChangeMode.SpecificEntity:
                    // The referenced object is reloaded into this session by its runtime type and
                    // ID, so the edit and the save act on a session-bound copy. A null reference
                    // yields an empty list.
                    if (this.EntityToModify.Value != null)
                    {
                        // The as cast turns both a missing row and a result of another type into
                        // null, and those are skipped.
                        var relevantItem = s.GetObject(this.EntityToModify.Value.GetType(), this.EntityToModify.ID) as AbstractIntegritiObject;
                        if (relevantItem != null)
                        {
                            itemsToModify.Add(relevantItem);
                        }
                    }
                    break;
                case ItemToChangeMode.EntitiesOfTypeInSite:
                    // This selects every object of TargetType whose Site equals MatchingSite.
                    // OfType then drops any result that is not an AbstractIntegritiObject.
                    itemsToModify.AddRange(s.CreateQuery(this.TargetType).Where(Filter.Equal("Site", this.MatchingSite)).List().OfType<AbstractIntegritiObject>());
                    break;
                case ItemToChangeMode.EntitiesOfTypeWithKeyword:
                    // This selects objects of TargetType whose Keywords collection contains
                    // MatchingKeyword. Only Entity instances are kept, so other results are
                    // dropped without an error.
                    itemsToModify.AddRange(s.CreateQuery(this.TargetType).Where(Filter.CollectionContains("Keywords", new[] { this.MatchingKeyword })).List().OfType<Entity>());
                    break;
                case ItemToChangeMode.UserFromContext:
                    if (context.User != null)
                    {
                        // The context user is reloaded by ID so that the copy being edited belongs
                        // to this session. A context without a user, or an ID with no stored user,
                        // gives an empty list.
                        var user = s.GetObject<User>(context.User.ID);
                        if (user != null)
                        {
                            itemsToModify.Add(user);
                        }
                    }
                    break;
                // An unrecognised Mode selects nothing, so Execute returns true without changing
                // anything.
                default:
                    break;
            }

            return itemsToModify;
        }

        /// <inheritdoc />
        public bool IsPropertyVisible(string propertyName)
        {
            // Each mode-specific selector is visible only in its own mode. Every other property is
            // always shown, including TargetType and PropertyName. For example, with Mode set to
            // UserFromContext, all three selectors are hidden.
            switch (propertyName)
            {
                case "MatchingKeyword":
                    return this.Mode == ItemToChangeMode.EntitiesOfTypeWithKeyword;
                case "EntityToModify":
                    return this.Mode == ItemToChangeMode.SpecificEntity;
                case "MatchingSite":
                    return this.Mode == ItemToChangeMode.EntitiesOfTypeInSite;
                default:
                    return true;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            string newValue = string.Empty;
            if (!string.IsNullOrWhiteSpace(this.NewValue))
            {
                // The value is resolved with no run context and is used only for display text. A
                // blank or whitespace NewValue is shown as empty quotes.
                newValue = new FormatStringConverter(null, this.NewValue).GetValue();
            }

            // The template passes through Translate before formatting. For example, PropertyName
            // "Name" with NewValue "Door" gives Set Name To "Door" from the untranslated template.
            return string.Format("Set {0} To \"{1}\"".Translate(), this.PropertyName, newValue);
        }

        #endregion

        /// <summary>
        /// Mode to Change things
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ItemToChangeMode
        {
            /// <summary>
            /// SpecificEntity
            /// </summary>
            [IRDescription("Specific Entity")]
            SpecificEntity,

            /// <summary>
            /// All entities in a specific site of a specific class
            /// </summary>
            [IRDescription("Entities Of Type In Site")]
            EntitiesOfTypeInSite,

            /// <summary>
            /// All entities of a specific class with a keyword
            /// </summary>
            [IRDescription("Entities Of Type With Keyword")]
            EntitiesOfTypeWithKeyword,

            /// <summary>
            /// The user from the context
            /// </summary>
            [IRDescription("User From Context")]
            UserFromContext,
        }
    }
}
