/*
 * Represents one auxiliary as a panel item: Name and Notes keep assigned values, Index and
 * StructIndex read zero, and Refresh, Update and ControlAux leave state unchanged.
 */
using System;
using System.Runtime.InteropServices;
using InsightInterfaceW;

namespace InsightInterfaceW
{
	[Guid("1B85892B-4F78-46C3-9D3E-13AE99C81550")]
	[ClassInterface(ClassInterfaceType.None)]
	public class InsightAuxiliaryW : IInsightAuxiliaryW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

		public InsightAuxiliaryW()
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
		/// The out parameter is always set to null, so callers get no primitive.
		/// </summary>
		public void GetAuxPrimative(out InsightCompactPrimitiveW aux)
		{
			aux = null;
		}

		public void ControlAux(bool bOn)
		{
		}

		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}
	}
}
