/*
 * Wraps an Area record as a COM area item tied to a panel. Name, Notes, Index and GetStructIndex
 * read through to _area, falling back to empty or zero while it is null. Refresh and Update act on
 * it through the connection returned by InsightW.integritiInstance().
 */
using System;
using System.Runtime.InteropServices;

using InsightInterfaceW;

using IXLAVO.Integriti.DbObjects;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("E34308E6-7DA0-474D-8728-B6135903AB2C")]
	public class InsightAreaW : IInsightAreaW, IInsightItemW, IInsightPanelItemW
	{
		protected InsightPanelW _IMPPanel;

        protected Area _area;

		public InsightAreaW()
		{
		}

		public string Name
        {
			get
			{
                return _area != null ? _area.Name : "";
			}
			set
            {
                // With no record the assigned value is dropped, so a later read still gives an
                // empty string.
                if ( _area != null )
                    _area.Name = value;
			}
		}

		public int Index
		{
			get
			{
                return _area != null ? (int)_area.ID : 0;
			}
		}

		public void Refresh()
		{
			if (_area != null)
            {
                 // A null result keeps the current record rather than blanking the item.
                 Area new_area = InsightW.integritiInstance().reloadArea(_area);
                if (new_area != null)
                {
                    _area = new_area;
                }
            }
		}

		public void Update()
		{
			if (_area != null)
            {
                InsightW.integritiInstance().Save(_area);
			}
		}

		public InsightPanelW Panel
		{
			get
			{
				return _IMPPanel;
			}
		}

		public int GetStructIndex
		{
			get
            {
                return _area != null ? _area.Number : 0;
			}
		}

		/// <summary>
		/// Always throws a COM exception built from a fixed HRESULT.
		/// </summary>
		public void ControlArea(bool bOn, bool bIncludeTamper)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public string Notes
		{
			get
            {
                return _area != null ? _area.Notes : "";
			}
			set
            {
                if (_area != null)
                    _area.Notes = value;
			}
		}

		[ComVisible(false)]
		public void setPanel(InsightPanelW panel)
		{
			_IMPPanel = panel;
		}
	}
}
