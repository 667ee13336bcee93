/*
 * Records where and how a command appears in a ribbon: the page, the group, its order within the
 * group, the client application type, an optional caption override, the button style and an extra
 * visibility check. The constructor takes the page and an optional group and hands each with this
 * to a helper. Everything else is set through the public properties.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraBars.Ribbon;
namespace App.Schematics {
	public class RibbonItemDescriptor
	{
		private IXLAVO.Integriti.DbObjects.RibbonPages ribbonPage;
		private IXLAVO.Integriti.DbObjects.RibbonGroups ribbonGroup;
		private int ribbonGroupOrder = 0;
		private IXLAVO.Integriti.DbObjects.ClientApplicationType clientType;
		private string customCaption;
		private DevExpress.XtraBars.Ribbon.RibbonItemStyles buttonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Default;
		/// <summary>
		/// Stays null unless assigned, and no code here calls it.
		/// </summary>
		private System.Func<bool> extraVisibilityFilter;
		/// <summary>
		/// The default group is the literal 0, which C# converts to any enum, so a caller that
		/// names only a page gets the zero value of RibbonGroups.
		/// </summary>
		public RibbonItemDescriptor(IXLAVO.Integriti.DbObjects.RibbonPages page, IXLAVO.Integriti.DbObjects.RibbonGroups group = 0)
		{
			SingletonHolder17.Invoke(this, page);
			MemberProxy01.Invoke(this, group);
		}
		public IXLAVO.Integriti.DbObjects.RibbonPages RibbonPage
		{
			get
			{
				return this.ribbonPage;
			}

			set
			{
				this.ribbonPage = value;
			}

		}
		public IXLAVO.Integriti.DbObjects.RibbonGroups RibbonGroup
		{
			get
			{
				return this.ribbonGroup;
			}

			set
			{
				this.ribbonGroup = value;
			}

		}
		public int RibbonGroupOrder
		{
			get
			{
				return this.ribbonGroupOrder;
			}

			set
			{
				this.ribbonGroupOrder = value;
			}

		}
		public IXLAVO.Integriti.DbObjects.ClientApplicationType ClientType
		{
			get
			{
				return this.clientType;
			}

			set
			{
				this.clientType = value;
			}

		}
		public string CustomCaption
		{
			get
			{
				return this.customCaption;
			}

			set
			{
				this.customCaption = value;
			}

		}
		public DevExpress.XtraBars.Ribbon.RibbonItemStyles ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}

			set
			{
				this.buttonStyle = value;
			}

		}
		public System.Func<bool> ExtraVisibilityFilter
		{
			get
			{
				return this.extraVisibilityFilter;
			}

			set
			{
				this.extraVisibilityFilter = value;
			}

		}
	}
}
