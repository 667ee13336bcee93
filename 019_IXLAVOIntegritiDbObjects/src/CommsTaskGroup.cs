/*
 * Maps one database row of sixteen yes/no group flags plus a key, with every flag shown under one
 * shared display category. The ORM reads and writes the marked columns. ToString finds the flags
 * by reflection over the type's properties rather than naming each one, and lists the numbers of
 * those that are set.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// The converter lets property editors show this object as an expandable node rather than as a
	/// single value.
	/// </summary>
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	[Table]public class CommsTaskGroup : DBObject
	{
		#region Constructors

		public CommsTaskGroup()
		{ }

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The database numbers this key on insert, so code here does not assign it.
		/// </summary>
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public Int32 ID { get; set; }

		/// <summary>
		/// Every flag keeps the name Group followed by its number, which ToString depends on to
		/// build its output.
		/// </summary>
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 1")]
		[Column]public Boolean Group1 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 2")]
		[Column]public Boolean Group2 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 3")]
		[Column]public Boolean Group3 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 4")]
		[Column]public Boolean Group4 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 5")]
		[Column]public Boolean Group5 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 6")]
		[Column]public Boolean Group6 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 7")]
		[Column]public Boolean Group7 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 8")]
		[Column]public Boolean Group8 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 9")]
		[Column]public Boolean Group9 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 10")]
		[Column]public Boolean Group10 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 11")]
		[Column]public Boolean Group11 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 12")]
		[Column]public Boolean Group12 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 13")]
		[Column]public Boolean Group13 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 14")]
		[Column]public Boolean Group14 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 15")]
		[Column]public Boolean Group15 { get; set; }
		[IXLAVO.Util.Translation.IRCategory("Comms Task Groups")]
		[IXLAVO.Util.Translation.IRDisplayName("Group 16")]
		[Column]public Boolean Group16 { get; set; }

		#endregion Properties
		
		public override string ToString() {
	        var sb = new System.Text.StringBuilder();
	        // Any property whose name starts with Group is cast to bool, so such a property must
	        // be Boolean or the cast throws.
	        foreach(var p in GetType().GetProperties())
	            if(p.Name.StartsWith("Group") && (bool)p.GetValue(this, null))
	            {
	                // The separator goes only between entries, never before the first.
	                if (sb.Length>0) sb.Append(", ");
	                // Dropping the five-letter prefix leaves the number: with Group1 and Group12
	                // set, the result holds 1 and 12 joined by a comma, ordered as GetProperties
	                // returns them.
	                sb.Append(p.Name.Substring(5));
	            };
	
	        // Gives an empty string when no flag is set.
	        return sb.ToString();
	    }
		
	}
}
