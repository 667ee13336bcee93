/*
 * Models virtual areas and virtual area lists as items tied to an InsightVPanelW. Each kind is
 * exposed through a collection with a one-based, name-or-number indexer and a change-aware
 * enumerator. A collection loads on the first Count, indexer or Refresh call. The load raises
 * ListChanged so enumerators handed out by _NewEnum are told, creates or clears the backing list,
 * then adds one new unnamed item carrying the collection's parent panel. The items keep Name,
 * Notes and their panel; their Refresh and Update do nothing, and Index is always 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace InsightInterfaceW
{
    /// <summary>
    /// This class represents a virtual area.
    /// </summary>
    [Guid("095F0C9A-0F66-44C7-B6A4-DDC78DEF82B4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAreaW : IInsightVAreaW, IInsightItemW
    {
        public string Name { get; set; }
        public string Notes { get; set; }

        public int Index { get { return 0; } }

        /// <summary>
        /// Null until setPanel is called; the collections call it for each item they build.
        /// </summary>
        protected InsightVPanelW _IMPPanel;

        public void Refresh()
        {
        }

        public void Update()
        {
        }

        /// <summary>
        /// Exposes the stored panel through its interface type; this is null if setPanel was never
        /// called.
        /// </summary>
        public IInsightVPanelW Panel { get { return _IMPPanel; } }

        [ComVisible(false)]
        public void setPanel(InsightVPanelW panel)
        {
            _IMPPanel = panel;
        }
    }

    /// <summary>
    /// Class that represents a list of associated areas that may be used to form a virtual areas list.
    /// </summary>
    [Guid("B7566299-F3EF-4176-9019-DB7BC49A7ECF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAreaListW : IInsightVAreaListW, IInsightItemW
    {
        public string Name { get; set; }

        public string Notes { get; set; }

        public int Index { get { return 0; } }

        protected InsightVPanelW _IMPPanel;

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
    class VALEnum : InsightEnumerator<InsightVAreaListsW, InsightVAreaListW>
    {
        /// <summary>
        /// Passes the collection to the shared generic enumerator base.
        /// </summary>
        public VALEnum(InsightVAreaListsW VALs) : base(VALs) { }
    }

    /// <summary>
    /// Class that treats all the virtual area lists as a list so that they may be manipulated.
    /// </summary>
    [Guid("BA137FBB-3796-4F3D-852D-BDE31E0E597B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAreaListsW : IInsightVAreaListsW, InsightContainer<InsightVAreaListW>
    {
        /// <summary>
        /// Null until the first load, after which reloads clear and refill this same instance.
        /// </summary>
        protected List<InsightVAreaListW> _IMPVAreaLists;

        protected event EventHandler<System.EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            // The local copy keeps every handler present at the start running once, even though
            // each handler removes itself during the call.
            EventHandler<EventArgs> handler = ListChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns an IEnumerator object that will allow you to enumerate through the virtual area lists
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
                VALEnum newEnum = new VALEnum(this);
                EventHandler<EventArgs> handler = null;
                // Each read subscribes a new enumerator. The handler removes itself before calling
                // parentChanged, so only the next ListChanged reaches that enumerator.
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVAreaListW this[object index]
        {

            get
            {
                if (_IMPVAreaLists == null)
                {
                    loadVAreaLists();
                }

                // Checked before the index type, so an empty list yields null for any index.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    // A load adds an item whose Name is null, so a name lookup finds it only after
                    // a caller sets Name on it. Example: after this[1].Name = "A", this["A"]
                    // returns that item until the next Refresh replaces it.
                    foreach (InsightVAreaListW vAreaList in _IMPVAreaLists)
                    {
                        if (vAreaList.Name == (index as string))
                            return vAreaList;
                    }
                    return null;
                }
                else
                {
                    // After a load the list holds one item, so only 1 succeeds. 0, 2, or a null
                    // index (converted to 0) throw ArgumentOutOfRangeException.
                    int nElementNum = Convert.ToInt32(index);
                    return _IMPVAreaLists[nElementNum - 1];
                }
            }
        }

        public int Count
        {
            get
            {
                if (_IMPVAreaLists == null)
                {
                    loadVAreaLists();
                }
                // After the load triggered above, this is 1.
                return _IMPVAreaLists.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVAreaLists();
        }

        /// <summary>
        /// Read by each load, so items already built keep the panel they were given.
        /// </summary>
        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadVAreaLists()
        {
            // Raised before the list is cleared, so enumerators are told while the old item is
            // still present.
            OnListChanged(new EventArgs());
            if (_IMPVAreaLists == null)
            {
                _IMPVAreaLists = new List<InsightVAreaListW>();
            }
            else
            {
                _IMPVAreaLists.Clear();
            }
            // Exactly one item per load, with Name and Notes starting as null.
            InsightVAreaListW IMPVAreaList = new InsightVAreaListW();
            IMPVAreaList.setPanel(parent);
            _IMPVAreaLists.Add(IMPVAreaList);
        }
    }

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class VAreasEnum : InsightEnumerator<InsightVAreasW, InsightVAreaW>
    {
        public VAreasEnum(InsightVAreasW VAreas) : base(VAreas) { }
    }

    [Guid("6C9A5966-0632-4B83-A2AE-DD5701E25504")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVAreasW : IInsightVAreasW, InsightContainer<InsightVAreaW>
    {
        /// <summary>
        /// Same lifecycle as the area-list collection: null at first, then exactly one item after
        /// each load.
        /// </summary>
        protected List<InsightVAreaW> _IMPVAreas;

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
        /// Returns an IEnumerator object that will allow you to enumerate through the list of virtual areas.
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
                VAreasEnum newEnum = new VAreasEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVAreaW this[object index]
        {

            get
            {
                if (_IMPVAreas == null)
                {
                    loadVAreas();
                }

                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightVAreaW vArea in _IMPVAreas)
                    {
                        if (vArea.Name == (index as string))
                            return vArea;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // One-based, as in the other collections; with a single item, only 1 is valid.
                    return _IMPVAreas[nElementNum - 1];
                }
            }
        }
        
        public int Count
        {
            get
            {
                if (_IMPVAreas == null)
                {
                    loadVAreas();
                }
                return _IMPVAreas.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVAreas();
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadVAreas()
        {
            // Each load discards the previous item, along with any Name set on it, and adds a
            // fresh one.
            OnListChanged(new EventArgs());
            if (_IMPVAreas == null)
            {
                _IMPVAreas = new List<InsightVAreaW>();
            }
            else
            {
                _IMPVAreas.Clear();
            }
            InsightVAreaW IMPVArea = new InsightVAreaW();
            IMPVArea.setPanel(parent);
            _IMPVAreas.Add(IMPVArea);
        }
    }
}
