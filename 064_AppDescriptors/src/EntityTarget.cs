/*
 * Base for the action a command runs. Subclasses implement Execute and may override IsVisible and
 * IsEnabled, which default to true. SingleItemOnly is a plain stored flag.
 */
namespace App.Schematics {
	public abstract class EntityTarget
	{
		private bool singleItemOnly;
		public abstract void Execute();
		protected EntityTarget()
		{
		}
		public virtual bool IsVisible
		{
			get
			{
				return true;
			}

		}
		public virtual bool IsEnabled
		{
			get
			{
				return true;
			}

		}
		public bool SingleItemOnly
		{
			get
			{
				return this.singleItemOnly;
			}

			set
			{
				this.singleItemOnly = value;
			}

		}
	}
}
