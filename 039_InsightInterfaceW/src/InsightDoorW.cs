/*
 * Represents one door as a panel item: Name and Notes keep assigned values, Index and
 * GetStructIndex read zero, and InsideArea and OutsideArea return null. Open, Refresh and Update
 * leave all state unchanged. setPanel, hidden from COM, records the panel that Panel returns.
 */
using System.Runtime.InteropServices;
using InsightInterfaceW;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("88856C7C-9F54-41D9-8D0F-D98E7E546C55")]
	public class InsightDoorW : IInsightDoorW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

		public InsightDoorW()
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

		public InsightAreaW InsideArea
		{
			get
			{
				return null;
			}
		}

		public InsightAreaW OutsideArea
		{
			get
			{
				return null;
			}
		}

		public int GetStructIndex
		{
			get
			{
				return 0;
			}
		}

		public string Notes { get; set; }

		public void Open(bool bOpen, int length, bool bInSeconds)
		{
		}

		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}
	}
}
