/*
 * Holds the menu group's boolean configuration switches as part of the partial MenuGroup entity.
 * Each flag carries a Category, which System.ComponentModel tooling such as property grids uses to
 * group it under "MenuGroup Config", a Description with its prompt text, and a Default attribute
 * whose value is the string "true" or "false" rather than a bool. The flags are independent
 * auto-properties with no shared logic, state or required call order.
 */
using System.ComponentModel;
using System.Drawing;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using DrawingColor = System.Drawing.Color;
    
namespace IXLAVO.Integriti.DbObjects
{
    public partial class MenuGroup : GlobalEntity
    {
        
        #region Properties
        [Category("MenuGroup Config")]
        [Description("MenuGroup Card Template Sub Card Format?")]
        [Default("false")]
        public bool SubCardFormat { get; set; }
        [Category("MenuGroup Config")]
        [Description("MenuGroup Card Template Sub Card Template?")]
        [Default("false")]
        public bool SubCardTemplate { get; set; }
        [Category("MenuGroup Config")]
        [Description("MenuGroup Card Template Sub Spf Soak?")]
        [Default("false")]
        public bool SubSpfSoak { get; set; }
        /// <summary>
        /// One of only two flags here whose Default is "true". The auto-property has no
        /// initializer, so a newly constructed instance holds false until something applies the
        /// attribute's value.
        /// </summary>
        [Category("MenuGroup Config")]
        [Description("Area Control: Initiate a defer period to turn on?")]
        [Default("true")]
        public bool AreaControlInitiateDefer { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: Isolate on exit?")]
        [Default("false")]
        public bool AreaControlIsolateOnExit { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: Disarm 24 hour Interior?")]
        [Default("false")]
        public bool AreaControlDisarm24Hour { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: display list of defaulting areas?")]
        [Default("false")]
        public bool AreaControlDefaultList { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: isolate all interior points?")]
        [Default("false")]
        public bool AreaControlIsolateAll { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: sticky isolate all interior points?")]
        [Default("false")]
        public bool AreaControlStickyIsolate { get; set; }
        [Category("MenuGroup Config")]
        [Description("Area Control: list screen before arming?")]
        [Default("false")]
        public bool AreaControlListScreen { get; set; }
        /// <summary>
        /// The other flag with a "true" Default. The same gap applies: the attribute alone does not
        /// change the initial false value.
        /// </summary>
        [Category("MenuGroup Config")]
        [Description("Leave Door: Turn Off Area Control?")]
        [Default("true")]
        public bool LeaveDoorAreaOff { get; set; }
        /// <summary>
        /// The door flags and these user-controlled flags are stored separately, each with its own
        /// default, so setting one leaves its partner unchanged.
        /// </summary>
        [Category("MenuGroup Config")]
        [Description("Leave Door: Turn Off Area Control for User Controlled?")]
        [Default("false")]
        public bool LeaveUserAreaOff { get; set; }
        [Category("MenuGroup Config")]
        [Description("Enter Door: Turn Off Area Control?")]
        [Default("false")]
        public bool EnterDoorAreaOff { get; set; }
        [Category("MenuGroup Config")]
        [Description("Enter Door: Turn Off Area Control for User Controlled?")]
        [Default("false")]
        public bool EnterUserAreaOff { get; set; }
        [Category("MenuGroup Config")]
        [Description("General: Dual User Provider?")]
        [Default("false")]
        public bool GenDualUserProvider { get; set; }
        /// <summary>
        /// Stored independently of GenDualUserProvider. Nothing in this class ties the two values
        /// together or checks them against each other.
        /// </summary>
        [Category("MenuGroup Config")]
        [Description("General: Override Dual User Provider?")]
        [Default("false")]
        public bool GenOverrideDualUser { get; set; }
        #endregion
    }
}
