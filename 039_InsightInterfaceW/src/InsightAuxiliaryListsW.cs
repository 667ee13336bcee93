/*
 * Holds a panel's auxiliary lists for COM clients, loading them on first use by Count or the
 * indexer and again on each Refresh. Each load raises ListChanged before it creates or empties the
 * list, then adds one InsightAuxiliaryListW bound to parent. Add and Delete raise ListChanged too,
 * which reaches open enumerators through parentChanged.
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
	internal class AuxListsEnum : InsightEnumerator<InsightAuxiliaryListsW, InsightAuxiliaryListW>
	{
		public AuxListsEnum(InsightAuxiliaryListsW auxlists)
			: base(auxlists)
		{
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	[Guid("56B97842-F490-4EEC-82AE-58C4BB0FDA67")]
	public class InsightAuxiliaryListsW : IInsightAuxiliaryListsW, InsightContainer<InsightAuxiliaryListW>
	{
		protected List<InsightAuxiliaryListW> _IMPAuxLists;

		public InsightAuxiliaryListsW()
		{
		}

		protected event EventHandler<EventArgs> ListChanged;

		protected virtual void OnListChanged(EventArgs e)
		{
			// Invoking a local copy keeps the null check and the call on one delegate, even when a
			// handler removes itself during the call.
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
				// The enumerator loads the list when it is made; its subscription on ListChanged
				// removes itself when the list next changes.
				AuxListsEnum auxListsEnum = new AuxListsEnum(this);
				EventHandler<EventArgs> handler = null;
				// Each handler forwards at most one change, since it unsubscribes first.
				handler = (sender, args) => { ListChanged -= handler; auxListsEnum.parentChanged(sender, args); };
				ListChanged += handler;
				return auxListsEnum;
			}
		}

		public InsightAuxiliaryListW this[object index]
		{
			get
			{
                if (_IMPAuxLists == null)
                {
                    loadAuxlists();
                }

                // String indexes match Name with case-sensitive ==, first hit wins, and a miss
                // returns null; a fresh item's Name is null, so no string finds it until Name is
                // set.
                string s = index as string;
                if (s != null)
                {
                    foreach (InsightAuxiliaryListW auxlist in _IMPAuxLists)
                    {
                        if (auxlist.Name == s)
                        {
                            return auxlist;
                        }
                    }
                    return null;
                }

                int position = Convert.ToInt32(index);
                // Other indexes are 1-based positions: 1 gives the single loaded item, while 0, 2
                // or null throw ArgumentOutOfRangeException.
                return _IMPAuxLists[position - 1];
			}
		}

		public int Count
		{
			get
			{
                if (_IMPAuxLists == null)
                    loadAuxlists();

                return _IMPAuxLists.Count;
			}
		}

		public void Refresh()
		{
            loadAuxlists();
		}

		public IInsightAuxiliaryListW Add()
		{
			OnListChanged(new EventArgs());
			return null;
		}

		public void Delete(object ob)
		{
			OnListChanged(new EventArgs());
		}

		[ComVisible(false)]
		public void loadAuxlists()
		{
			OnListChanged(new EventArgs());
            if ( _IMPAuxLists == null )
                _IMPAuxLists = new List<InsightAuxiliaryListW>();
            else
                _IMPAuxLists.Clear();
			
            InsightAuxiliaryListW autuxlist = new InsightAuxiliaryListW();
			autuxlist.setPanel(parent);
			_IMPAuxLists.Add(autuxlist);
		}

        [ComVisible(false)]
        public InsightPanelW parent {
            get;
            set;
        }
    }
}
