/*
 * Collects command definitions in four lists and exposes them as settable properties. The
 * constructor creates a fresh empty list for each and passes it to a helper. The AddCommand
 * overloads chain toward the seven-argument form, filling in a null condition, beginsGroup false
 * and CommandFlags.ClientLocal. That form builds a CommandDefinition and passes it on, and every
 * add method returns this so calls can be chained.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
namespace App.Schematics {
	public class CommandRegistry
	{
		private System.Collections.Generic.List<CommandDefinition> staticCommands;
		private System.Collections.Generic.List<CommandDefinition> commands;
		private System.Collections.Generic.List<CommandDefinition> commandFactories;
		private System.Collections.Generic.List<CommandDefinition> customEnhancementCommands;
		public CommandRegistry()
		{
			MemberProxy06.Invoke(this, new System.Collections.Generic.List<CommandDefinition>());
			SingletonHolder95.Invoke(this, new System.Collections.Generic.List<CommandDefinition>());
			SingletonHolder27.Invoke(this, new System.Collections.Generic.List<CommandDefinition>());
			MemberProxy07.Invoke(this, new System.Collections.Generic.List<CommandDefinition>());
		}
		public System.Collections.Generic.List<CommandDefinition> StaticCommands
		{
			get
			{
				return this.staticCommands;
			}

			set
			{
				this.staticCommands = value;
			}

		}
		public System.Collections.Generic.List<CommandDefinition> Commands
		{
			get
			{
				return this.commands;
			}

			set
			{
				this.commands = value;
			}

		}
		public System.Collections.Generic.List<CommandDefinition> CommandFactories
		{
			get
			{
				return this.commandFactories;
			}

			set
			{
				this.commandFactories = value;
			}

		}
		public System.Collections.Generic.List<CommandDefinition> CustomEnhancementCommands
		{
			get
			{
				return this.customEnhancementCommands;
			}

			set
			{
				this.customEnhancementCommands = value;
			}

		}
		public CommandRegistry AddCommand(System.Guid id, string caption, object icon, EntityTarget command)
		{
			return this.AddCommand(id, caption, icon, command, null);
		}
		public CommandRegistry AddCommand(System.Guid id, string caption, object icon, EntityTarget command, System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate)
		{
			return this.AddCommand(id, caption, icon, command, canExecutePredicate, false);
		}
		public CommandRegistry AddCommand(System.Guid id, string caption, object icon, EntityTarget command, System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate, bool beginsGroup)
		{
			// The inner call's result is discarded, but it is this anyway, so the chain continues
			// on the same registry.
			this.AddCommand(id, caption, icon, command, canExecutePredicate, beginsGroup, CommandFlags.ClientLocal);
			return this;
		}
		public CommandRegistry AddCommand(System.Guid id, string caption, object icon, EntityTarget command, System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate, bool beginsGroup, CommandFlags commandType)
		{
			var system = MemberProxy03.Invoke(this);
			// The descriptor is built before its command type is handed to a helper. It then goes
			// to SingletonHolder102 together with the value MemberProxy03 gives for this registry.
			var descriptor = new CommandDefinition(id, caption, icon, command, canExecutePredicate, beginsGroup);
			SingletonHolder84.Call(descriptor, commandType);
			SingletonHolder102.Call(system, descriptor);
			return this;
		}
		/// <summary>
		/// Takes a descriptor built by the caller, which may be a subclass, and routes it to the
		/// same target as the other AddCommand overloads without touching its command type.
		/// </summary>
		public CommandRegistry AddCommand(CommandDefinition descriptor)
		{
			var system = MemberProxy03.Invoke(this);
			SingletonHolder102.Call(system, descriptor);
			return this;
		}
		public CommandRegistry AddTypedCommand<TObject>(System.Guid id, string caption, System.Func<TObject, string> getCaptionFunc, DevExpress.Utils.Svg.SvgImage iconSvg, System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate, System.Func<TObject, EntityTarget> commandFactory, bool beginsGroup)
			where TObject : IXLAVO.ORM.DBObject
		{
			// The SVG icon fills the icon argument, and a factory taking the typed record stands
			// in for a fixed EntityTarget. The descriptor goes to the target MemberProxy05 yields,
			// not the one AddCommand uses.
			var typedCommand = new DBObjectCommand<TObject>(id, caption, iconSvg, commandFactory, canExecutePredicate, beginsGroup);
			typedCommand.getCaptionFunc = getCaptionFunc;
			SingletonHolder102.Call(MemberProxy05.Invoke(this), typedCommand);
			return this;
		}
		public CommandRegistry AddCommandFactories(System.Collections.Generic.List<CommandDefinition> factories)
		{
			// Passes the caller's list object to the same helper the constructor used for its
			// fourth new list.
			MemberProxy07.Invoke(this, factories);
			return this;
		}
		/// <summary>
		/// Replaces the add-on enhancement commands with the given list.
		/// </summary>
		public CommandRegistry SetCustomCommands(System.Collections.Generic.List<CommandDefinition> commands)
		{
			// The property stores the caller's list itself, so later changes the caller makes to
			// that list show up here.
			this.CustomEnhancementCommands = commands;
			return this;
		}
		public CommandRegistry AddCustomEnhancement(CommandDefinition descriptor)
		{
			SingletonHolder102.Call(SingletonHolder119.Invoke(this), descriptor);
			return this;
		}
		internal void PrependStaticCommands(CommandRegistry other)
		{
			// A null registry is ignored, and nothing changes.
			if ( other == null )
			{
				return;
			}
		
			// Passes index 0 and the value MemberProxy03 gives for other, together with the value
			// it gives for this registry.
			MemberProxy08.Call(MemberProxy03.Invoke(this), 0, MemberProxy03.Call(other));
		}
	}
}
