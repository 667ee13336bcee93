using System.Collections.Generic;
using System.Linq;
using IXLAVO.UI;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
	/// <summary>
	/// An IntegritiPropertyGrid is a property grid that hides nameless columns and the descriptor columns of custom items that have no matching field.
	/// </summary>
	public class IntegritiPropertyGrid : IRPropertyGridControl
	{
		public IntegritiPropertyGrid()
		{
			HideNamelessColumns = true;
		}

		protected override HashSet<string> IdentifyColumnsToHide(object parent, List<System.ComponentModel.PropertyDescriptor> orderedProperties)
		{
			// Start with IXLAVO.UI.IRPropertyGridControl.IdentifyColumnsToHide() and default behaviours
			HashSet<string> columnsToHide = base.IdentifyColumnsToHide(parent, orderedProperties);

			#region Custom field instance description hiding
			// For custom item instances, descriptor properties whose name matches no QueryName
			// among the custom type's fields are hidden.
			if (parent is CustomItemInstance && (parent as CustomItemInstance).CustomType != null)
			{
				List<string> strProps = orderedProperties.OfType<CustomItemFieldDescriptor>().Select(desc => desc.Name).ToList();
				List<string> strFields = (parent as CustomItemInstance).CustomType.Fields.Select(field => field.QueryName).ToList();
				// Names are stripped of qualifiers before hiding, so the hidden set holds the
				// plain column name rather than the descriptor name.
				foreach (string s in strProps.Except(strFields))
					columnsToHide.Add(StripPropertyQualifiers(s));
			}
			#endregion Custom field instance description hiding
			return columnsToHide;
		}
	}
}
