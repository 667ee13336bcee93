using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel;
using c = IXLAVO.Integriti.DbObjects.CommsTask;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	[Table]
	public abstract partial class CommsTaskProgramming : DBObject
	{
		// Values of the properties whose accessors keep them through GetValue/SetValue, by property
		// (or given) name.
		private System.Collections.Generic.Dictionary<string, object> storedValues;

		protected object GetValue([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			object value;
			return storedValues != null && storedValues.TryGetValue(name, out value) ? value : null;
		}

		protected T GetValue<T>([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			object value = GetValue(name);
			return value is T ? (T)value : default(T);
		}

		protected void SetValue(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			if (storedValues == null)
				storedValues = new System.Collections.Generic.Dictionary<string, object>();
			storedValues[name] = value;
		}

		protected void SetProperty<T>(ref T field, T value)
		{
			field = value;
		}

		/// <summary>
		/// Each subclass states which communication task kind it configures.
		/// </summary>
		public abstract c.CommsTaskType Type { get; }

		/// <summary>
		/// Names the members a task type queries its entries by; none unless a task type says so.
		/// </summary>
		public virtual string EntryQuery => null;

		/// <summary>
		/// A new Guid is assigned on construction; loading a stored record must overwrite it via
		/// the ID setter.
		/// </summary>
		public CommsTaskProgramming() { this.ID = Guid.NewGuid(); }

		/// <summary>
		/// The specific key of this object
		/// </summary>
		[PrimaryKey]
		public Guid ID { get; set; }
	}
}
