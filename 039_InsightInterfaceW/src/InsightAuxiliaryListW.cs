/*
 * Represents one auxiliary list as a panel item: Name and Notes keep assigned values, Index and
 * StructIndex read zero, and Refresh and Update do nothing.
 */
using System;
using System.Runtime.InteropServices;
using InsightInterfaceW;

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("9DCD16C6-4D50-4270-A1F5-9A46661A5AC5")]
	public class InsightAuxiliaryListW : IInsightAuxiliaryListW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

		public InsightAuxiliaryListW()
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
		/// Hidden from COM; InsightAuxiliaryListsW calls it while loading, and Panel returns the
		/// value.
		/// </summary>
		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}

		public InsightCompactPrimitiveW getPrimitive()
		{
			return null;
		}
	}
}
