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
	public abstract class CommsTaskProgramming : DBObject
	{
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
