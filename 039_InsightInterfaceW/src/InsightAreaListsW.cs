/*
 * Holds a panel's area lists for COM clients. The list is built on first use: Count, the indexer
 * and _NewEnum call loadArealists when the field is null. Each load raises ListChanged, then
 * creates or empties the list and adds one fresh InsightAreaListW bound to parent. ListChanged is
 * how each open enumerator is told, through parentChanged, that the contents changed; Add, Delete
 * and every load raise it.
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
	internal class ArealistEnum : InsightEnumerator<InsightAreaListsW, InsightAreaListW>
	{
		public ArealistEnum(InsightAreaListsW arealists)
			: base(arealists)
		{
		}
	}

	[Guid("17D68956-BD71-4731-86C4-EF94CBF17BDF")]
	public class InsightAreaListsW : IInsightAreaListsW, InsightContainer<InsightAreaListW>
	{
		protected List<InsightAreaListW> _IMPArealists;

		public InsightAreaListsW()
		{
		}

		protected event EventHandler<EventArgs> ListChanged;

		protected virtual void OnListChanged(EventArgs e)
		{
			// Invoking a local copy keeps the null check and the call on one delegate; a handler
			// removing itself changes the field, not the copy.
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
                // Loading before the subscription below keeps this first load's ListChanged from
                // reaching the new enumerator.
                if (_IMPArealists == null)
                {
                    loadArealists();
                }
                ArealistEnum arealistEnum = new ArealistEnum(this);
				// The subscription removes itself when the list next changes.
				EventHandler<EventArgs> handler = null;
				handler = (sender, args) => { ListChanged -= handler; arealistEnum.parentChanged(sender, args); };
				ListChanged += handler;
				return arealistEnum;
			}
		}

		public int Count
		{
			get
			{
                if (_IMPArealists == null)
                    loadArealists();

                return _IMPArealists.Count;
			}
		}

		public void Refresh()
		{
            loadArealists();
		}

        public InsightAreaListW Add()
        {
            OnListChanged(new EventArgs());
            return null;
        }

        public void Delete(object ob)
        {
            OnListChanged(new EventArgs());
        }

		public InsightAreaListW this[object index]
		{
			get
			{
                if (_IMPArealists == null)
                {
                    loadArealists();
                }

                string s = index as string;
                if (s != null)
                {
                    foreach (InsightAreaListW arealist in _IMPArealists)
                    {
                        if (arealist.Name == s)
                        {
                            return arealist;
                        }
                    }
                    return null;
                }

                int position = Convert.ToInt32(index);
                // Positions are 1-based: index 1 gives element 0, the one item a load leaves; 0, 2
                // or a null index, which Convert.ToInt32 turns into 0, throw
                // ArgumentOutOfRangeException.
                return _IMPArealists[position - 1];
			}
		}

		[ComVisible(false)]
		public void loadArealists()
		{
			OnListChanged(new EventArgs());
            if ( _IMPArealists == null )
                _IMPArealists = new List<InsightAreaListW>();
            else
                _IMPArealists.Clear();
            
			InsightAreaListW arealist = new InsightAreaListW();
			arealist.setPanel(parent);
			_IMPArealists.Add(arealist);
		}

        [ComVisible(false)]
        public InsightPanelW parent {
            get; 
            set;
        }
	}
}
