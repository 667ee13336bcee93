/*
 * Holds a panel's areas for COM clients, loading them on first use by Count or the indexer and on
 * each Refresh. Each load raises ListChanged before creating or emptying the list, then adds one
 * InsightAreaW bound to parent. That item has no record, so its Name reads as an empty string.
 * _NewEnum itself does not call loadAreas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using InsightInterfaceW;

namespace InsightInterfaceW
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(false)]
	internal class AreaEnum : InsightEnumerator<InsightAreasW, InsightAreaW>
	{
		public AreaEnum(InsightAreasW areas)
			: base(areas)
		{
		}
	}

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BDC5B253-961E-4398-9647-EC7D8FF0158B")]
	public class InsightAreasW : IInsightAreasW, InsightContainer<InsightAreaW>
	{
		protected List<InsightAreaW> _IMPAreas;

		public InsightAreasW()
		{
		}

		protected event EventHandler<EventArgs> ListChanged;

		protected virtual void OnListChanged(EventArgs e)
		{
			// Invoking a local copy keeps the null check and the call on one delegate.
			EventHandler<EventArgs> listChanged = ListChanged;
			if (listChanged != null)
			{
				listChanged(this, e);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _NewEnum;
		}

		public IEnumerator _NewEnum
		{
			get
			{
				// The enumerator loads the list when it is made, before it is subscribed here.
				AreaEnum areaEnum = new AreaEnum(this);
				// Each call adds a subscription that removes itself when the list next changes.
				EventHandler<EventArgs> handler = null;
				// Removing itself before forwarding means each enumerator is told of one change at
				// most.
				handler = (sender, args) =>
				{
					ListChanged -= handler;
					areaEnum.parentChanged(sender, args);
				};
				ListChanged += handler;
				return areaEnum;
			}
		}

		public InsightAreaW this[object index]
		{
			get
			{
                if (_IMPAreas == null)
                {
                    loadAreas();
                }

                // A string is matched with case-sensitive == against Name; since a freshly loaded
                // area's Name is empty, the empty string returns it and any other string returns
                // null.
                string s = index as string;
                if (s != null)
                {
                    foreach (InsightAreaW area in _IMPAreas)
                    {
                        if (area.Name == s)
                        {
                            return area;
                        }
                    }
                    return null;
                }

                int position = Convert.ToInt32(index);
                // Position 1 is element 0; a null index converts to 0 and throws
                // ArgumentOutOfRangeException.
                return _IMPAreas[position - 1];
			}
		}

		public int Count
        {
			get
            {
                if (_IMPAreas == null)
                    loadAreas();

				return _IMPAreas.Count;
			}
		}

        public void Refresh()
        {
            loadAreas();
        }

		[ComVisible(false)]
		public void loadAreas()
        {
            OnListChanged(new EventArgs());
            if (_IMPAreas == null)
                _IMPAreas = new List<InsightAreaW>();
            else
                _IMPAreas.Clear();

            InsightAreaW area = new InsightAreaW();
            area.setPanel(parent);
            _IMPAreas.Add(area);		}

        [ComVisible(false)]
        public InsightPanelW parent {
            get; set;
        }
    }
}
