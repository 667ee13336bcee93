/*
 * Declares contracts and value sets for a Windows Forms client built on DevExpress docking, ribbon
 * and layout controls. It holds interfaces through which code reaches UI parts without naming
 * their classes, a plain struct that carries one command run, and enumerations for editor choices.
 * No member here holds logic or state, so the behaviour, and any order in which calls must come,
 * lives in the implementing classes. Many enums carry a TypeConverterAttribute, so TypeDescriptor
 * and property-grid style editors get that converter for them, and their description attributes
 * give each member a display text apart from its name.
 */
namespace App.Schematics
{
    /// <summary>
    /// Both methods take the filter object and return void, so anything SaveFilter produces can
    /// reach the caller only by changing the filter that was passed in.
    /// </summary>
    public interface FilterView
    {
        void LoadFilter(IXLAVO.Integriti.DbObjects.DBObjectFilter filter);
        void SaveFilter(IXLAVO.Integriti.DbObjects.DBObjectFilter filter);
    }

    /// <summary>
    /// The members have no explicit values, so they are numbered by position: NextAvailable is 0
    /// and PropertyDescriptorType is 4. Inserting a member shifts every later number.
    /// </summary>
    public enum ComboValueTypes
    {
        NextAvailable,
        CopyFromExistingCredential,
        PropertyDescriptor,
        PropertyName,
        PropertyDescriptorType,
    }

    /// <summary>
    /// Three of the four members return result objects rather than plain values. GetMarginOptions
    /// and GetPaddingOptions share one return type, while GetLayoutOptions uses another.
    /// </summary>
    public interface IHighlightable
    {
        void RefreshNested();
        ValidationOutcome GetLayoutOptions();
        SaveResult GetMarginOptions();
        SaveResult GetPaddingOptions();
    }

    public interface ICredentialAcquireHost
    {
        /// <summary>
        /// message and details default to empty strings, not null, so an implementation that reads
        /// them for a call that left them out gets "".
        /// </summary>
        void SaveCredentials(bool success, string message = "", string details = "");
        void SetSaveButtonVisible(bool visible);
    }

    /// <summary>
    /// Positional numbering gives Added 0, Updated 1 and Removed 2.
    /// </summary>
    public enum ContextChangeType
    {
        Added,
        Updated,
        Removed,
    }

    public interface IModuleEditor
    {
        /// <summary>
        /// All three properties have setters, so code can assign the cache, binding source and
        /// query after construction. The interface itself puts no order on these assignments.
        /// </summary>
        IXLAVO.Integriti.SharedTypes.DTO.ModuleComponentCache ModuleCache { get; set; }
        System.Windows.Forms.BindingSource CacheBindingSource { get; set; }
        IXLAVO.Integriti.SharedTypes.RPCInterfaces.IModuleDashboardQuery Query { get; set; }

    }

    /// <summary>
    /// In spite of its name this is an interface, so it carries no shared code and an implementing
    /// class supplies every member. Every method that opens or creates a panel returns
    /// ManagedDockPanel, except AddDockPanel, which returns the base DevExpress DockPanel;
    /// EnsurePanelOnScreen also takes that base type.
    /// </summary>
    public interface ClientControlHandlerBase
    {
        /// <summary>
        /// Only the property is read-only. Callers can still add or remove entries in the
        /// dictionary it returns.
        /// </summary>
        System.Collections.Generic.Dictionary<string, FilteredEntityList> MapFilteredEntityLists { get; }
        DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView ViewPort { get; }
        DevExpress.XtraBars.Docking.DockManager Manager { get; }
        System.Windows.Forms.Form MainForm { get; }
        DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; }
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateNavigationPanel(bool show);
        /// <summary>
        /// category is a nullable value, so callers may pass null, and timeFilter defaults to null.
        /// As with every optional parameter in this interface, the default is compiled into each
        /// call site, so changing it reaches only callers that are rebuilt.
        /// </summary>
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateReviewPanel(bool show, System.Nullable <IXLAVO.Integriti.DbObjects.ReviewBase.Categories> category, IXLAVO.Integriti.DbObjects.ReviewTimeFilter timeFilter = null);
        void UpdateSchematicFindMode(System.Collections.Generic.IEnumerable<IXLAVO.ORM.DBObject> items, FindOptions findOptions);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateSchematicsMapPanel(IXLAVO.Integriti.DbObjects.Schematics.Schematic schematic, FindOptions findOptions);
        void ResetSchematicMapZoom(IXLAVO.Integriti.DbObjects.Messages.ClientControlSchematicMapZoomMode zoomMode);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateIntegratedDevicePanel(IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation device, FindOptions findOptions);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowCctvViewers(System.Collections.Generic.List<IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation> devices, FindOptions findOptions, IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout layout = null);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowSurroundingCameras(IXLAVO.Integriti.DbObjects.IntegratedDevice device);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenActionPanel(bool show);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenEntityListPanel(System.Type type, bool show, bool openNew = false);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenFilteredEntityListPanel(string key, bool show);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenFilterById(long filterId);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateFilteredPanel(IXLAVO.Integriti.DbObjects.DBObjectFilter filter);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenAlertViewPanel(IXLAVO.Integriti.DbObjects.Alert.AlertView alertView, bool firstOption = false, bool secondOption = false);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenChallengeResponsePanel(IXLAVO.Integriti.DbObjects.ChallengeDefinition challenge);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenWebBrowserPanel(bool show, string url);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateModuleDashboardPanel();
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateLiftViewPanel(IXLAVO.Integriti.DbObjects.LiftView liftView);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateMusterViewPanel(IXLAVO.Integriti.DbObjects.MusterView musterView, FindOptions findOptions);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateIntercomPanel(IXLAVO.Integriti.DbObjects.IntegratedDevice intercom);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel ShowGuardTour(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourDefinition definition = null);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenAuditInvestigationPanel(bool show);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel OpenPerformanceHistoryPanel(bool show);
        IXLAVO.Integriti.Client.UI.Docking.ManagedDockPanel CreateVisitorManagementPanel(IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration configuration);
        void EnsurePanelOnScreen(DevExpress.XtraBars.Docking.DockPanel panel);
        void ResetLayout();
        DevExpress.XtraBars.Docking.DockPanel AddDockPanel();
        /// <summary>
        /// The result is typed object, so a caller must cast it to the entity type it asked for.
        /// option is 0 when it is left out.
        /// </summary>
        object CreateEntity(System.Type type, int option = 0);
        System.Windows.Forms.Form OpenEntityEditor(object entity, bool show = true);
        void FocusEntity(System.Type type, object id);
        System.Windows.Forms.Form EditEntityItem(System.Type type, object id, bool show = true);
        System.Windows.Forms.Form OpenEntityList(System.Type type, bool show = true);
        void ShowObject(object item);
        /// <summary>
        /// Entities of the type were added, changed or removed outside the open lists (e.g. made by a
        /// wizard), so the lists of that type load their rows anew.
        /// </summary>
        void NotifyTypeChanged(System.Type type, bool added, bool removed);
        void HandlePuppetMasterMessage(IXLAVO.Integriti.DbObjects.Messages.PuppetMasterMessage message);
        /// <summary>
        /// There is no setter, so code that holds only this interface changes layouts through the
        /// ApplyLayout, SetLayoutById and save methods below.
        /// </summary>
        System.Guid LayoutId
        {
            get;
        }
        IXLAVO.Integriti.DbObjects.Layout GetLayout();
        void ApplyLayout(IXLAVO.Integriti.DbObjects.Layout layout, bool notify);
        void SetLayoutById(System.Guid layoutId, bool notify);
        void SaveTrackedLayout();
        void SaveLayout(IXLAVO.Integriti.DbObjects.Layout layout);
        void SaveLayoutById(System.Guid layoutId);
        void SavePersonalLayoutOnExit(bool exiting);
        void ToggleFullScreen();
        void EnterFullScreen();
        /// <summary>
        /// force defaults to false, so ExitFullScreen() and ExitFullScreen(false) are the same
        /// call.
        /// </summary>
        void ExitFullScreen(bool force = false);

        /// <summary>
        /// These two methods form a pair, but an interface cannot make callers call them in order
        /// or the same number of times.
        /// </summary>
        void OnLoadStarted();
        void OnLoadCompleted();
    }

    /// <summary>
    /// The explicit values 0 and 1 stay fixed if the members are reordered.
    /// TypeDescriptor.GetConverter for this enum returns the named converter type.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum AlertDataType
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Response History")]
        ResponseHistory = 0,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Alert Details")]
        AlertDetails = 1,
    }

    public interface IRefreshable
    {
        void ApplyChanges();
    }

    public interface IFilterEditor
    {
        /// <summary>
        /// Both properties are settable and the interface puts no constraint on them, so either may
        /// be null when read.
        /// </summary>
        IXLAVO.ORM.Criteria.FilterExpression DataSource { get; set; }
        System.Collections.Generic.List<long> DBFilterIDs { get; set; }
        void SetTargetType(System.Type type);
        void SetReadOnly(bool readOnly);
        bool HasTree();
    }

    public interface IDataSourceEditor
    {
        /// <summary>
        /// DataSource is typed object, so an implementation must check or cast whatever it is
        /// given.
        /// </summary>
        object DataSource { get; set; }

    }

    public interface ILayoutEditor
    {
        /// <summary>
        /// SaveLayout hands back layout text and LoadLayout takes text. The interface does not
        /// define the format of that text.
        /// </summary>
        void RestoreDefaultLayout2();
        void ToggleCustomizationForm();
        void SetCustomizationAllowed(bool allowed);
        string SaveLayout();
        void LoadLayout(string layout);
        DevExpress.XtraLayout.LayoutControl LayoutControl { get; }
        /// <summary>
        /// The plain EventHandler signature gives handlers only the sender and EventArgs, with no
        /// details of what was shown.
        /// </summary>
        event System.EventHandler CustomizationShown;
    }

    /// <summary>
    /// As a struct it is copied on assignment and when passed by value. The Objects list is a
    /// reference, though, so every copy shares the same list, and adding an object through one copy
    /// shows in all of them.
    /// </summary>
    public struct CommandContext
    {
        public CommandDefinition Command;
        /// <summary>
        /// default(CommandContext) leaves Objects null and both flags false, so code that reads the
        /// list must allow for null.
        /// </summary>
        public System.Collections.Generic.List<IXLAVO.ORM.DBObject> Objects;
        public bool StartTimer;
        public bool GotoLocalView;
    }

}

namespace IXLAVO.Integriti.Client.UI.Forms
{
    /// <summary>
    /// The values are explicit, from 0 to 3, so reordering the members does not change the numbers
    /// behind them.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ReplacementCredentialAddMode
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Auto-Revert - Both auto-Restore and auto-Deactivate")]
        AutoRevert = 0,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Auto-Restore - Re-activate Replaced Card at end of day")]
        AutoRestore = 1,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Auto-Deactivate - De-activate Replacement Card at end of day")]
        AutoDeactivate = 2,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Replace Indefinitely")]
        ReplaceIndefinitely = 3,
    }

}

namespace IXLAVO.Integriti.Client.UI.ImportExport
{
    /// <summary>
    /// Unlike the other enums that use the converter attribute, this one marks its members with
    /// System.ComponentModel.DescriptionAttribute rather than the translation description
    /// attribute.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum NavigationImageLocation
    {
        [System.ComponentModel.DescriptionAttribute("Top Left")]
        TopLeft = 0,		

        [System.ComponentModel.DescriptionAttribute("Top Right")]
        TopRight = 1,
        [System.ComponentModel.DescriptionAttribute("Bottom Left")]
        BottomLeft = 2,
        [System.ComponentModel.DescriptionAttribute("Bottom Right")]
        BottomRight = 3,
        [System.ComponentModel.DescriptionAttribute("Custom")]
        Custom = 4
    }

}
namespace IXLAVO.Integriti.Client.UI.Modules.ModuleDashboard
{
    /// <summary>
    /// Each category is one bit, so categories combine with bitwise OR. For example, Category1 |
    /// Category3 is 0x5, and all eight together make 0xFF, which fits in one byte.
    /// </summary>
    [System.Flags]
    public enum MessageCategories
    {
        /// <summary>
        /// None is 0, so it holds no bits. Enum.HasFlag(MessageCategories.None) is true for every
        /// value, and a test for "no categories" has to compare the value with None instead.
        /// </summary>
        [IXLAVO.Util.Translation.IRDescriptionAttribute("None")]
        None = 0x0,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 1")]
        Category1 = 0x1,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 2")]
        Category2 = 0x2,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 3")]
        Category3 = 0x4,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 4")]
        Category4 = 0x8,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 5")]
        Category5 = 0x10,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 6")]
        Category6 = 0x20,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 7")]
        Category7 = 0x40,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Category 8")]
        Category8 = 0x80
    }


    /// <summary>
    /// There is no converter attribute here. Positional numbering makes None 0, which is also the
    /// value of an unset field of this type.
    /// </summary>
    public enum ReaderLocation
    {
        None,
        Inside,
        Outside
    }

}

namespace IXLAVO.Integriti.Client.UI.Modules.ReviewList
{
    /// <summary>
    /// Positional numbering goes from Minutes 0 to Weeks 3, smallest unit first, so comparing the
    /// numbers also compares the size of the units.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum RecentReviewUnits
    {

        [IXLAVO.Util.Translation.IRDescriptionAttribute("Minutes")]
        Minutes,		
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Hours")]
        Hours,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Days")]
        Days,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Weeks")]
        Weeks
    }


    /// <summary>
    /// Positional numbering gives Live 0, RecentHistory 1, DateRange 2 and InvestigateEvent 3.
    /// Inserting a member renumbers the ones after it.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum ReviewTimePeriod
    {

        [IXLAVO.Util.Translation.IRDescriptionAttribute("From Now (Live)")]
        Live,		
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Recent History (Live)")]
        RecentHistory,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Date Range")]
        DateRange,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Investigate Event")]
        InvestigateEvent
    }

}

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum AnimationModes
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Disabled")]
        Disabled = 0,
        /// <summary>
        /// The member is named Loop but its description reads "Enabled". Enum.Parse and ToString
        /// work with "Loop", and only description-aware code shows "Enabled".
        /// </summary>
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Enabled")]
        Loop = 1,
    }

    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum AnimationTransitionModes
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Gradual")]
        Gradual = 0,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Stepped")]
        Stepped = 1
    }

    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum BackgroundAnimationShapes
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Ellipse")]
        Ellipse = 0,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Rectangle")]
        Rectangle = 1,
        /// <summary>
        /// Star7Point has the shorter description "Star", so the display text and the member name
        /// differ.
        /// </summary>
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Star")]
        Star7Point = 2
    }

    /// <summary>
    /// Positional numbering runs from None 0 to MouseUpMouseDown 3.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum MouseActionMode
    {

        [IXLAVO.Util.Translation.IRDescriptionAttribute("None")]
        None,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Single Click Action")]
        SingleClick,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Repeated Click Action")]
        RepeatedClick,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Mouse Up/Down Action")]
        MouseUpMouseDown
    }

}

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    /// <summary>
    /// There is no converter attribute here, and the explicit values 0 to 2 keep Vertical as the
    /// default of an unset field.
    /// </summary>
    public enum ViewMode
    {

        Vertical = 0,
        Horizontal = 1,
        Carousel = 2
    }


    /// <summary>
    /// The values are explicit, from 0 to 3.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum OperatorResponseSubmitMode
    {

        [IXLAVO.Util.Translation.IRDescriptionAttribute("Submit Only")]
        SubmitOnly = 0,		
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Submit and Finalise")]
        SubmitAndFinalise = 1,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Show All Options")]
        ShowAllOptions = 2,

        // Shows the Submit button with the response options disabled (operator response control).
        DisableAllOptions = 3
    }


    /// <summary>
    /// The values are explicit: Text is 0 and Custom is 1.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum OperatorResponseType
    {

        [IXLAVO.Util.Translation.IRDescriptionAttribute("Text")]
        Text = 0,		
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Custom")]
        Custom = 1
    }

}
namespace IXLAVO.Integriti.Client.UI.Modules.CredentialAcquire.ExternalCredentialAcquire
{
    /// <summary>
    /// The first five members have the same names in the same order as ComboValueTypes, so
    /// positional numbering gives both enums the values 0 to 4 for these names, and a cast between
    /// them keeps the names matched.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum CardNumberSelection
    {
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Next Available")]
        NextAvailable,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Copy From Existing Credential")]
        CopyFromExistingCredential,
        PropertyDescriptor,
        PropertyName,
        PropertyDescriptorType,
        [IXLAVO.Util.Translation.IRDescriptionAttribute("Manually Entered Number")]
        ManuallyEntered
    }

}
