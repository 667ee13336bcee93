/*
 * Represents one door list as a panel item: Name and Notes keep assigned values, Index and
 * StructIndex read zero, and Refresh and Update change nothing.
 */
using System;
using System.Runtime.InteropServices;

using InsightInterfaceW;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D5AEF967-8223-43FC-A44C-9F0C9CEC6D9E")]
	public class InsightDoorListW : IInsightDoorListW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

		public InsightDoorListW()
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
		/// Hidden from COM; stores the panel that Panel returns, and nothing else here sets it.
		/// </summary>
		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}
	}
}
