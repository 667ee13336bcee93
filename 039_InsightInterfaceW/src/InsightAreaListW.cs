/*
 * Represents one area list as a panel item: Name and Notes keep assigned values, Index and
 * StructIndex read zero, and Refresh and Update do nothing.
 */
using System;
using System.Runtime.InteropServices;

using InsightInterfaceW;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("E38AA02E-E2BF-4B7F-B3C4-C92D5E175854")]
	public class InsightAreaListW : IInsightAreaListW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

		public InsightAreaListW()
		{
		}

		public string Name { get; set; }

		public int Index
		{
			get
			{
				return 0;
			}
		}

		public int StructIndex
		{
			get
			{
				return 0;
			}
		}

		public string Notes { get; set; }

		public void Refresh()
		{
		}

		public void Update()
		{
		}

		public InsightPanelW Panel
		{
			get
			{
				return _IMPPanel;
			}
		}

		/// <summary>
		/// Hidden from COM; InsightAreaListsW calls it while loading, so Panel returns that
		/// container's parent.
		/// </summary>
		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}
	}
}
