using System;
using IXLAVO.Util;
using System.Collections.Concurrent;

namespace IXLAVO.ORM
{
	// Indicates whether this type should be audited or not.
	
	[AttributeUsage(AttributeTargets.Class|AttributeTargets.Property)]
	public class AuditAttribute : Attribute
	{
		/// <summary>
		/// A bare [Audit] turns auditing on, and Enabled = false marks the type or property as
		/// excluded.
		/// </summary>
		public AuditAttribute()
		{
			Enabled = true;
		}

		/// <summary>
		/// Caches per type, including null for types with no attribute, so reflection runs at most
		/// once per type.
		/// </summary>
		private static ConcurrentDictionary<Type,AuditAttribute> s_mapIsAudited = new ConcurrentDictionary<Type,AuditAttribute>();

		// Returns true if the type can be audited.
		public static bool IsAudited(Type type)
		{
			AuditAttribute auditAttribute = s_mapIsAudited.GetOrAdd(type, t => AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(t, true));
			
			// A type with no attribute counts as not audited.
			return auditAttribute != null && auditAttribute.Enabled;
		}

		// Returns true if the type carries an audit attribute.
		public static bool HasAuditAttribute(Type type)
		{
			AuditAttribute auditAttribute = s_mapIsAudited.GetOrAdd(type, t => AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(t, true));
			
			return auditAttribute != null;
		}



		public bool Enabled { get; set; }
	}
}
