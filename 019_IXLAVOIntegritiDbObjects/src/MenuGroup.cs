/*
 * MenuGroup is a persisted, serializable entity that records which main menu items a group grants,
 * one bool per menu. Each public Main* property reads and writes a single private backing field,
 * with no checks or side effects. Attributes on each property give the ORM column mapping, and
 * also the display name, description and category used when the flag is shown to users. Callers
 * can build an empty group or one whose Number is preset.
 */
namespace IXLAVO.Integriti.DbObjects {
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using System;
    using System.Xml.Serialization;
    
    
    [TypeId(EntityType.MenuGroup)]
    [Table]
    [Serializable()]
    [EntityDisplayName("Menu Group", "Menu Groups")]
    public partial class MenuGroup : GlobalEntity {
        
        /// <summary>
        /// optionFlag01 to optionFlag09 back the Main* properties in order, so optionFlag04 backs
        /// MainIsolate. Bool fields start false, so a newly built group grants none of these menus
        /// until a setter runs.
        /// </summary>
        private bool optionFlag01;

        private bool optionFlag02;

        private bool optionFlag03;

        private bool optionFlag04;
        
        private bool optionFlag05;

        private bool optionFlag06;

        private bool optionFlag07;

        private bool optionFlag08;
        
        private bool optionFlag09;

        private bool optionFlag10;

        private bool optionFlag11;

        private bool optionFlag12;
        
        private bool optionFlag13;

        private bool optionFlag14;

        private bool optionFlag15;

        private bool optionFlag16;
        
        private bool optionFlag17;

        private bool optionFlag18;

        private bool optionFlag19;

        private bool optionFlag20;
        
        private bool optionFlag21;

        private bool optionFlag22;

        private bool optionFlag23;

        private bool optionFlag24;
        
        private bool optionFlag25;

        private bool optionFlag26;

        private bool optionFlag27;

        private bool optionFlag28;
        
        private bool optionFlag29;

        private bool optionFlag30;

        private bool optionFlag31;

        private bool optionFlag32;
        
        private bool optionFlag33;

        private bool optionFlag34;

        private bool optionFlag35;

        /// <summary>
        /// These flag fields also start false when an instance is created; no property in this
        /// class reads or writes them.
        /// </summary>
        private bool flag01;
        
        private bool flag02;

        private bool flag03;

        private bool flag04;

        private bool flag05;
        
        private bool flag06;

        private bool flag07;

        private bool flag08;

        private bool flag09;
        
        private bool flag10;

        private bool flag11;

        /// <summary>
        /// actionGroups, level and classificationFlags take their types' default values on
        /// construction, because neither constructor assigns them.
        /// </summary>
        private ActionGroups actionGroups;

        private bool flag13;

        private bool flag14;

        private bool flag15;

        private bool flag16;

        private bool flag17;

        private bool flag18;
        
        private bool flag19;
        
        private bool flag20;
        
        private bool flag21;

        private bool flag22;
        
        private bool flag23;
        
        private bool flag24;
        
        private bool flag25;
        
        private bool flag26;
        
        private IXLAVO.Integriti.DbObjects.ReviewBase.Levels level;
        
        private IXLAVO.Integriti.DbObjects.ReviewClassificationFlags classificationFlags;
        
        private bool flag29;
        
        private bool flag30;
        
        private bool flag31;
        
        private bool flag32;
        
        private bool flag33;
        
        private bool flag34;
        
        private bool flag35;
        
        private bool flag36;
        
        private bool flag37;
        
        /// <summary>
        /// Leaves every field at its default, so all menu permissions are false and Number keeps
        /// whatever GlobalEntity gives it.
        /// </summary>
        public MenuGroup() {
        }
        
        /// <summary>
        /// Number is a member of GlobalEntity. For example, new MenuGroup(3) gives a group with
        /// Number 3 and every menu flag false.
        /// </summary>
        public MenuGroup(int number) {
            this.Number = number;
        }
        
        /// <summary>
        /// Returns the same EntityType.MenuGroup value named in the TypeId attribute on the class,
        /// so the overridden property and the attribute report the same type.
        /// </summary>
        protected override EntityType EntityType {
            get {
                return EntityType.MenuGroup;
            }
        }
        
        /// <summary>
        /// ColumnAttribute marks this property for the ORM mapping. The IR attributes give it the
        /// label "Area", a description and the "Main Menu Items" category, which it shares with the
        /// other eight menu flags.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the area menu.")]
        [IRDisplayNameAttribute("Area")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainArea {
            get {
                return this.optionFlag01;
            }
            set {
                // Stores the value directly; there is no validation and no change notification, so
                // any bool is accepted.
                this.optionFlag01 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag02; setting it true grants the info menu.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the info menu.")]
        [IRDisplayNameAttribute("Info")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainInfo {
            get {
                return this.optionFlag02;
            }
            set {
                this.optionFlag02 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag03; its display name "Access" is shown under the same category as the
        /// other menu flags.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the access menu.")]
        [IRDisplayNameAttribute("Access")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainAccess {
            get {
                return this.optionFlag03;
            }
            set {
                this.optionFlag03 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag04, which controls the isolate menu.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the isolate menu.")]
        [IRDisplayNameAttribute("Isolate")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainIsolate {
            get {
                return this.optionFlag04;
            }
            set {
                this.optionFlag04 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag05, which controls the testing menu.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the testing menu.")]
        [IRDisplayNameAttribute("Testing")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainTesting {
            get {
                return this.optionFlag05;
            }
            set {
                this.optionFlag05 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag06, which controls the time menu.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the time menu.")]
        [IRDisplayNameAttribute("Time")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainTime {
            get {
                return this.optionFlag06;
            }
            set {
                this.optionFlag06 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag07; its display name is shortened to "Misc".
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the miscellaneous menu.")]
        [IRDisplayNameAttribute("Misc")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainMisc {
            get {
                return this.optionFlag07;
            }
            set {
                this.optionFlag07 = value;
            }
        }
        
        /// <summary>
        /// Maps to optionFlag08, which controls the installer menu.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the installer menu.")]
        [IRDisplayNameAttribute("Installer")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainInstaller {
            get {
                return this.optionFlag08;
            }
            set {
                this.optionFlag08 = value;
            }
        }
        
        /// <summary>
        /// MainService maps to optionFlag09, the last option flag that a property here exposes. No
        /// property in this class reaches optionFlag10 to optionFlag35.
        /// </summary>
        [ColumnAttribute()]
        [IRDescriptionAttribute("The user has access to the service menu.")]
        [IRDisplayNameAttribute("Service")]
        [IRCategoryAttribute("Main Menu Items")]
        public bool MainService {
            get {
                return this.optionFlag09;
            }
            set {
                this.optionFlag09 = value;
            }
        }
    }
}
