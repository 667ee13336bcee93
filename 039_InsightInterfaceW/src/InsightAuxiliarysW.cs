/*
 * Holds a panel's auxiliaries for COM clients, loading them on first use by Count or the indexer
 * and on each Refresh. Each load raises ListChanged, then creates or empties the list and adds one
 * InsightAuxiliaryW bound to parent. Unlike the other containers here, an enumerator's
 * subscription is held weakly and stays in place, so a live enumerator hears every change, not
 * just the first.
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
	internal class AuxiliariesEnum : InsightEnumerator<InsightAuxiliarysW, InsightAuxiliaryW>
	{
		public AuxiliariesEnum(InsightAuxiliarysW auxs)
			: base(auxs)
		{
		}
	}

	[Guid("DFB51F78-A429-488E-A4D1-DFA16BE9C2C8")]
	public class InsightAuxiliarysW : IInsightAuxiliarysW, InsightContainer<InsightAuxiliaryW>
	{
		protected List<InsightAuxiliaryW> _IMPAuxiliaries;

		public InsightAuxiliarysW()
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
				// Each call adds a ListChanged subscription that holds the enumerator weakly and
				// removes itself once the enumerator has been collected.
				AuxiliariesEnum auxiliariesEnum = new AuxiliariesEnum(this);
				WeakReference weakEnum = new WeakReference(auxiliariesEnum);
				EventHandler<EventArgs> handler = null;
				// Keeping the handler after forwarding is what lets one enumerator receive every
				// later load, Add and Delete while it is alive.
				handler = delegate(object sender, EventArgs e)
				{
					AuxiliariesEnum target = weakEnum.Target as AuxiliariesEnum;
					if (target != null)
						target.parentChanged(sender, e);
					else
						ListChanged -= handler;
				};
				ListChanged += handler;
				return auxiliariesEnum;
			}
		}

		public InsightAuxiliaryW this[object index]
		{
			get
			{
                if (_IMPAuxiliaries == null)
                    loadAuxiliaries();

                // With an empty list any index, even 0 or null, returns null instead of throwing.
                if (Count == 0)
                    return null;

				// A string matches Name with case-sensitive ==; a fresh item's Name is null, so
				// lookup by name fails until Name is assigned.
				string s = index as string;
                if (s != null)
                {
                    foreach (InsightAuxiliaryW auxiliary in _IMPAuxiliaries)
                    {
                        if (auxiliary.Name == s)
                        {
                            return auxiliary;
                        }
                    }
                    return null;
                }

                int position = Convert.ToInt32(index);
                // Position 1 is element 0; with one loaded item, 2 throws
                // ArgumentOutOfRangeException.
                return _IMPAuxiliaries[position - 1];
			}
		}

		public int Count
		{
			get
			{
                if ( _IMPAuxiliaries == null )
                    loadAuxiliaries();

                return _IMPAuxiliaries.Count;
			}
		}

        public void Refresh()
        {
            loadAuxiliaries();
        }
        
        public IInsightAuxiliaryW Add()
		{
			OnListChanged(new EventArgs());
			return null;
		}

		public void Delete(object ob)
		{
			OnListChanged(new EventArgs());
		}

		[ComVisible(false)]
        public void loadAuxiliaries()
		{
			OnListChanged(new EventArgs());

			if (_IMPAuxiliaries == null)
                _IMPAuxiliaries = new List<InsightAuxiliaryW>();
            else
                _IMPAuxiliaries.Clear();

            InsightAuxiliaryW auxiliary = new InsightAuxiliaryW();
            auxiliary.setPanel(parent);
			_IMPAuxiliaries.Add(auxiliary);
		}
		[ComVisible(false)]
		public InsightPanelW parent { get; set; }
	}
}
