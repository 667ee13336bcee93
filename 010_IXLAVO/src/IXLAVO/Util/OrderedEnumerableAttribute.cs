/*
 * Marker attribute with no data or behaviour; applying it to a target is the only information it
 * carries.
 */
using System;

namespace IXLAVO.Util
{
	/// <summary>
	/// OrderedEnumerableAttributes are markers that tell us that we have multiple subclasses of the enumerables
	/// so we need to order them before we create RadioButtons or ComboBoxes for instance.
	/// </summary>
	public class OrderedEnumerableAttribute : Attribute
	{
		public OrderedEnumerableAttribute()
		{
		}
			
	}
}
