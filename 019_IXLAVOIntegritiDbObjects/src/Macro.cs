/*
 * Maps a controller-owned macro onto a database table through ORM attributes. It holds a
 * run-at-startup flag plus two owned collections: statements and aliases. Both constructors defer
 * to the base class. Preconstructor chains to the base and then gives both collections empty
 * lists. Statements are marked for eager loading, while Aliases carries no load setting.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    
    
    [EntityDisplayName("Macro", "Macros")]
    [TypeId(EntityType.Macro)]
    [Table]
    [Serializable]
    public partial class Macro : ControllerEntity
    {
        private bool _RunAtStartup;
        private List<MacroStatement> _Statements;
        private List<MacroAlias> _Aliases;

        public Macro(Controller controller, int number)
            : base(controller, number)
        { }


        public Macro()
        { }


        /// <summary>
        /// Returns the same type that the TypeId attribute declares for this class.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Macro; }
        }


        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Without these assignments both fields would stay null, so callers could not add to a
            // new macro's collections directly.
            this.Statements = new List<MacroStatement>();
            this.Aliases = new List<MacroAlias>();
        }


        [IRDescription("Select to have this Macro run whenever the controller starts up.")]
        [IRDisplayName("Run at Startup")]
        [Column]
        public bool RunAtStartup
        {
            get => _RunAtStartup;
            set
            {
                // The check only skips assigning an equal value; no other work happens on a
                // change.
                if (_RunAtStartup != value)
                {
                    _RunAtStartup = value;
                }
            }
        }

        [Composition()]
        [DelayLoad(false)]
        [OneToMany()]
        public List<MacroStatement> Statements
        {
            get => _Statements;
            set
            {
                // Comparison is by list reference, so assigning a different list replaces the
                // whole collection, even if it holds the same items.
                if (_Statements != value)
                {
                    _Statements = value;
                }
            }
        }

        [Composition()]
        [OneToMany()]
        public List<MacroAlias> Aliases
        {
            get => _Aliases;
            set
            {
                if (_Aliases != value)
                {
                    _Aliases = value;
                }
            }
        }
    }
}
