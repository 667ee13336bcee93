/*
 * Defines a virtual auxiliary item bound to an InsightVPanelW and a collection that serves it by
 * one-based number or by name. The collection loads on the first Count, indexer or Refresh call.
 * loadVAuxs raises ListChanged for enumerators from _NewEnum, creates or empties the list, and
 * adds one unnamed item carrying the parent panel, so Count is 1 after any load.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    /// <summary>
    /// This class represents a virtual auxiliary.
    /// </summary>
    [Guid("4133D1F4-883C-4394-AF02-3B73B841CAED")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAuxiliaryW : IInsightVAuxiliaryW, IInsightItemW
    {
        public string Name { get; set; }

        public string Notes { get; set; }
        public int Index { get { return 0; } }

        protected InsightVPanelW _IMPPanel;

        /// <summary>
        /// Refresh and Update do nothing, so the item changes only through its setters and
        /// setPanel.
        /// </summary>
        public void Refresh()
        {
        }

        public void Update()
        {
        }

        public IInsightVPanelW Panel { get { return _IMPPanel; } }

        [ComVisible(false)]
        public void setPanel(InsightVPanelW panel)
        {
            _IMPPanel = panel;
        }
    }

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class VAuxEnum : InsightEnumerator<InsightVAuxiliarysW, InsightVAuxiliaryW>
    {
        /// <summary>
        /// Hands the collection to the shared generic enumerator base.
        /// </summary>
        public VAuxEnum(InsightVAuxiliarysW VAuxs) : base(VAuxs) { }
    }

    /// <summary>
    /// This class represents a list of Virtual auxiliarys.
    /// </summary>
    [Guid("C05E0D14-3B36-4644-AAE6-8E916A6CB03A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAuxiliarysW : IInsightVAuxiliarysW, InsightContainer<InsightVAuxiliaryW>
    {
        protected List<InsightVAuxiliaryW> _IMPVAuxs;

        protected event EventHandler<System.EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = ListChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns an IEnumerator object that will allow you to enumerate through the list of virtual auxiliary objects
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _NewEnum;
        }
        public System.Collections.IEnumerator _NewEnum
        {
            get
            {
                VAuxEnum newEnum = new VAuxEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                // Self-removing subscription: the new enumerator hears only the first ListChanged
                // raised after it was created.
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVAuxiliaryW this[object index]
        {

            get
            {
                if (_IMPVAuxs == null)
                {
                    loadVAuxs();
                }

                // Tested before the index type, so an empty list gives null for both names and
                // numbers.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightVAuxiliaryW vAux in _IMPVAuxs)
                    {
                        // A match needs a Name set by a caller, because each load adds an item
                        // whose Name is null.
                        if (vAux.Name == (index as string))
                            return vAux;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // Index 1 returns the one loaded item. Any other number, or a null index
                    // converted to 0, throws ArgumentOutOfRangeException.
                    return _IMPVAuxs[nElementNum - 1];
                }
            }
        }
        
        public int Count
        {
            get
            {
                if (_IMPVAuxs == null)
                {
                    loadVAuxs();
                }
                return _IMPVAuxs.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVAuxs();
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadVAuxs()
        {
            // Notifies enumerators before the list changes. A reload replaces the item, so an item
            // a caller already holds is no longer in the collection.
            OnListChanged(new EventArgs());
            if (_IMPVAuxs == null)
            {
                _IMPVAuxs = new List<InsightVAuxiliaryW>();
            }
            else
            {
                _IMPVAuxs.Clear();
            }
            InsightVAuxiliaryW IMPVAux = new InsightVAuxiliaryW();
            IMPVAux.setPanel(parent);
            _IMPVAuxs.Add(IMPVAux);
        }
    }
}
