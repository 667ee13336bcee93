/*
 * Pairs an entity type with an identity value so the two can be compared, hashed, printed and
 * written to XML together. Type is excluded from XML, and TypeSerialized carries the
 * assembly-qualified name and resolves it again on load. Equals compares the whole Type, while the
 * nested Comparer compares only the short Name, so two types with the same Name in different
 * namespaces match under the Comparer but not under Equals.
 */
namespace IXLAVO.ORM
{
	using System;
	using System.Xml;
	using IXLAVO.ORM.Engine;
	using IXLAVO.ORM.Entity;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using IXLAVO.Util;
	using App.Persistence;

	[Serializable]
	public class TypedIdentifier
	{
		public TypedIdentifier()
		{
			
		}

		public TypedIdentifier(Type type, object id)
		{
			this.Type = type;
			this.ID = id;
		}

		public TypedIdentifier(string typeName, object id)
			: this(ORMTypeInfo.Get(typeName).Type, id)
		{

		}

		/// <summary>
		/// value must implement IEntity; its runtime type and its current identity are taken at
		/// construction.
		/// </summary>
		public TypedIdentifier(object value)
			: this(value.GetType(), ((IEntity)value).GetIdentity())
		{

		}

		[XmlIgnore]
		public Type Type
		{ get; set; }

		public object ID
		{ get; set; }

		public string TypeName
		{
			get { return Type.Name; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("Type")]
		[Browsable(false)]
		public string TypeSerialized
		{
			get
			{
				if (Type == null) return null; 
				return Type.AssemblyQualifiedName;
			}
			set
			{
				if (value == null)
				{
					Type = null;
					return;
				}

				// Type.GetType returns null for a name it cannot resolve, which leaves Type null.
				Type = Type.GetType(value);
			}
		}

		public override int GetHashCode()
		{
			// Both Type and ID must be non-null here.
			return Type.FullName.GetHashCode() ^ ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var tid = obj as TypedIdentifier;
			if (tid == null) return false;
			return Misc.NullSafeEquals(Type, tid.Type) && Misc.NullSafeEquals(ID, tid.ID);
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", TypeName ?? "", ID == null ? "" : ID.ToString());
		}

		public class Comparer : System.Collections.Generic.IComparer<TypedIdentifier>, System.Collections.Generic.IEqualityComparer<TypedIdentifier>
		{
			#region IComparer<TypedIdentifier> Members

			/// <summary>
			/// Orders first by type Name, then by the full name of the ID's runtime type, and then
			/// by IComparable where the ID supports it. For example, int IDs 5 and 7 give a
			/// negative result.
			/// </summary>
			public int Compare(TypedIdentifier x, TypedIdentifier y)
			{
				if (x.Type.Name.Equals(y.Type.Name))
				{
					int byType = string.CompareOrdinal(x.ID.GetType().FullName, y.ID.GetType().FullName);
					if (byType != 0) return byType;
					var comparable = x.ID as IComparable;
					if (comparable != null) return comparable.CompareTo(y.ID);
					// If the hashes tie but the IDs differ, the ToString comparison below breaks
					// the tie. A zero is returned only for equal IDs.
					int byHash = x.ID.GetHashCode().CompareTo(y.ID.GetHashCode());
					if (byHash != 0 || Misc.NullSafeEquals(x.ID, y.ID)) return byHash;
					return string.CompareOrdinal(x.ID.ToString(), y.ID.ToString());
				}

				return string.CompareOrdinal(x.Type.Name, y.Type.Name);
			}

			#endregion

			#region IEqualityComparer<TypedIdentifier> Members

			public bool Equals(TypedIdentifier x, TypedIdentifier y)
			{
				return x.Type.Name.Equals(y.Type.Name) && Misc.NullSafeEquals(x.ID, y.ID);
			}

			public int GetHashCode(TypedIdentifier obj)
			{
				// Uses Name, not FullName, so it stays consistent with this comparer's Equals.
				return obj.Type.Name.GetHashCode() ^ obj.ID.GetHashCode();
			}

			#endregion
		}
	}
}
