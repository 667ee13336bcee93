/*
 * Builds the COM collection of panels from a list of Controller objects supplied through panels.
 * Count and the indexer load on first use: loadPanels raises ListChanged, clears or creates the
 * backing list, and wraps each Controller in an InsightPanelW in list order. Enumerators from
 * _NewEnum are released on the next ListChanged, and Refresh rebuilds every wrapper, so panel
 * objects obtained earlier are no longer the ones held in the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.DbObjects;


namespace InsightInterfaceW
{
    [Guid("F8552E6C-AA95-4B7C-8CFD-4480AB20BF4C"), ClassInterface(ClassInterfaceType.None)]
    public class InsightPanelsW : IInsightPanelsW, InsightContainer<InsightPanelW>
    {
        protected List<InsightPanelW> _IMPPanels;
        /// <summary>
        /// Source controllers; they must be assigned before the first load, because a null list
        /// leaves the collection empty and a later assignment is not seen until Refresh.
        /// </summary>
        protected List<Controller> _integritiPanels;

        [ComVisible(false)]
        public InsightW parent { get; set; }

        [ComVisible(false)]
        public List<Controller> panels
        {
            get { return this._integritiPanels; }
            set { _integritiPanels = value; }
        }
        public InsightPanelsW()
        {
        }

        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;
            if (handler != null)
                handler(this, e);
        }

        public IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }

        /// <summary>
        /// Each read subscribes a new enumerator to ListChanged until the list next changes.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                var pEnum = new PanelEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; pEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return pEnum;
            }
        }

        public InsightPanelW this[object index]
        {
            get
            {
                if (_IMPPanels == null) loadPanels();
                if (Count == 0) return null;
                // Names come from InsightPanelW.Name, which is "" for a controller whose Name is
                // null, so indexing by "" can return such a panel; with duplicate names the first
                // in list order wins.
                if (index is string)
                {
                    string sIndex = index as string;
                    foreach (InsightPanelW panel in this._IMPPanels)
                        if (panel.Name == sIndex)
                            return panel;

                    return null;
                }
                int nIndex = Convert.ToInt32(index);
                return this._IMPPanels[nIndex - 1];
            }
        }
        public int Count
        {
            get
            {
                if (_IMPPanels == null) loadPanels();
                return _IMPPanels.Count;
            }
        }

        public void Refresh()
        {
            loadPanels();
        }

        #region _IMPvirtual methods
        [ComVisible(false)]
        public void loadPanels()
        {
            OnListChanged(new EventArgs());
			if (_IMPPanels == null) _IMPPanels = new List<InsightPanelW>();
			else _IMPPanels.Clear();
            // A null source list still leaves an empty, non-null backing list, so Count reads 0
            // and the indexer returns null.
            if (panels == null)
                return;
			foreach (Controller nPanel in panels)
			{
                // Wrappers get this collection's own parent, the top-level object, not the
                // collection itself.
                InsightPanelW panel = new InsightPanelW
                {
                    parent = this.parent,
                    panel = nPanel
				};
                _IMPPanels.Add(panel);
			}
        }
        #endregion

    }
}
