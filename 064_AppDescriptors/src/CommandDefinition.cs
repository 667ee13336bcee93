/*
 * Describes one command offered for database records: its identifier, caption, icon, the
 * EntityTarget to run, an optional condition over an IXLAVO.ORM.DBObject, whether it starts a
 * group, whether it shows in the editor and its CommandFlags. Both constructors funnel into the
 * six-argument one, which hands each value with this to a helper. Most setters are internal, so
 * code outside the assembly can read those values but can change only ID, ShowInEditor and
 * CommandType.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using DevExpress.Utils.Svg;
using System.Drawing;
namespace App.Schematics {
	public class CommandDefinition
	{
		private System.Guid id;
		private EntityTarget command;
		private System.Drawing.Image icon;
		private DevExpress.Utils.Svg.SvgImage iconSvg;
		private string caption;
		private System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate;
		private bool beginsGroup = false;
		private bool showInEditor;
		private CommandFlags commandType;
		/// <summary>
		/// Delegates with no icon, command or condition and beginsGroup set to false.
		/// </summary>
		public CommandDefinition(System.Guid id, string caption)
			: this(id, caption, null, null, null, false)
		{
		}
		public CommandDefinition(System.Guid id, string caption, object icon, EntityTarget command, System.Predicate<IXLAVO.ORM.DBObject> canExecutePredicate, bool beginsGroup)
		{
			SingletonHolder114.Invoke(this, id);
			SingletonHolder49.Invoke(this, caption);
			SingletonHolder76.Invoke(this, command);
			// The icon parameter is untyped, and an as cast gives null on a type mismatch. An
			// Image therefore reaches only the raster helper and an SvgImage only the vector one,
			// while any other object, or null, gives null to both.
			MemberProxy02.Invoke(this, icon as System.Drawing.Image);
			MemberProxy04.Invoke(this, icon as DevExpress.Utils.Svg.SvgImage);
			SingletonHolder82.Invoke(this, canExecutePredicate);
			SingletonHolder77.Invoke(this, beginsGroup);
		}
		public System.Guid ID
		{
			get
			{
				return this.id;
			}

			set
			{
				this.id = value;
			}

		}
		public EntityTarget Command
		{
			get
			{
				return this.command;
			}

			internal set
			{
				this.command = value;
			}

		}
		public System.Drawing.Image Icon
		{
			get
			{
				return this.icon;
			}

			internal set
			{
				this.icon = value;
			}

		}
		public DevExpress.Utils.Svg.SvgImage IconSvg
		{
			get
			{
				return this.iconSvg;
			}

			internal set
			{
				this.iconSvg = value;
			}

		}
		public string Caption
		{
			get
			{
				return this.caption;
			}

			internal set
			{
				this.caption = value;
			}

		}
		public System.Predicate<IXLAVO.ORM.DBObject> CanExecutePredicate
		{
			get
			{
				return this.canExecutePredicate;
			}

			internal set
			{
				this.canExecutePredicate = value;
			}

		}
		public bool BeginsGroup
		{
			get
			{
				return this.beginsGroup;
			}

			internal set
			{
				this.beginsGroup = value;
			}

		}
		public virtual CommandDefinition Bind(IXLAVO.ORM.DBObject dbObject)
		{
			throw NotImplementedFactory.Invoke();
		}
		/// <summary>
		/// Whether the command is offered for the record: always, when no condition is stored.
		/// </summary>
		public bool IsVisibleCallback(IXLAVO.ORM.DBObject dbObject)
		{
			return this.canExecutePredicate == null || this.canExecutePredicate(dbObject);
		}
		public bool ShowInEditor
		{
			get
			{
				return this.showInEditor;
			}

			set
			{
				this.showInEditor = value;
			}

		}
		public CommandFlags CommandType
		{
			get
			{
				return this.commandType;
			}

			set
			{
				this.commandType = value;
			}

		}
	}
}
