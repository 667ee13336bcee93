/*
 * Models virtual doors and virtual door lists as items bound to an InsightVPanelW. Each kind is
 * exposed through a collection that loads lazily, indexes by one-based number or exact name, and
 * hands out enumerators that are told of the next ListChanged. Every load raises ListChanged
 * first, then creates or clears the backing list and adds one unnamed item with the parent panel,
 * so each collection holds a single item after loading. InsightVDoorsW differs in that reading
 * _NewEnum also performs the first load, before the new enumerator subscribes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace InsightInterfaceW
{
    /// <summary>
    /// This class represents a virtual door.
    /// </summary>
    [Guid("309D7F0F-195A-4518-AE12-9D0CB9625104")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVDoorW : IInsightVDoorW, IInsightItemW
    {
        public string Name { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Always 0, whatever the item's position in a collection.
        /// </summary>
        public int Index { get { return 0; } }

        /// <summary>
        /// Null until setPanel is called; loads set it from the collection's parent.
        /// </summary>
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

    /// <summary>
    /// Class that represents a list of associated doors that may be used to form a virtual door list.
    /// </summary>
    [Guid("48A9CBCE-0E4C-41B7-9B69-BAF04BAE081A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVDoorListW : IInsightVDoorListW, IInsightItemW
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
    class VDoorlistEnum : InsightEnumerator<InsightVDoorListsW, InsightVDoorListW>
    {
        /// <summary>
        /// Passes the door-list collection to the shared generic enumerator base.
        /// </summary>
        public VDoorlistEnum(InsightVDoorListsW VDoorlists) : base(VDoorlists) { }
    }

    /// <summary>
    /// Class that treats all the door lists as a collection so that they may be manipulated.
    /// </summary>
    [Guid("A79F0618-9E9B-40E1-A083-E04D1780882C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVDoorListsW : IInsightVDoorListsW, InsightContainer<InsightVDoorListW>
    {
        /// <summary>
        /// Null until the first load, then cleared and refilled in place on each reload.
        /// </summary>
        protected List<InsightVDoorListW> _IMPVDoorlists;

        protected event EventHandler<System.EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            // The copy keeps every handler present at the start running, even as each one
            // unsubscribes itself.
            EventHandler<EventArgs> handler = ListChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns an IEnumerator object that will allow you to enumerate through the list of door lists.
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
                VDoorlistEnum newEnum = new VDoorlistEnum(this);
                EventHandler<EventArgs> handler = null;
                // The lambda captures handler so it can remove exactly itself before forwarding
                // the change to the enumerator.
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVDoorListW this[object index]
        {

            get
            {
                if (_IMPVDoorlists == null)
                {
                    loadVDoorlists();
                }

                // Tested before the index type, so an empty list returns null instead of throwing
                // for a number.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightVDoorListW vDoorlist in _IMPVDoorlists)
                    {
                        // The loaded item starts with a null Name, so this matches only after a
                        // caller names it. Example: set this[1].Name = "Main", and this["Main"]
                        // finds it until a reload.
                        if (vDoorlist.Name == (index as string))
                            return vDoorlist;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // One-based: with one item loaded, only 1 is valid, and 0 or 2 throw
                    // ArgumentOutOfRangeException.
                    return _IMPVDoorlists[nElementNum - 1];
                }
            }
        }
        
        public int Count
        {
            get
            {
                // The first Count read triggers the load, so Count is 1 from then on.
                if (_IMPVDoorlists == null)
                {
                    loadVDoorlists();
                }
                return _IMPVDoorlists.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVDoorlists();
        }

        /// <summary>
        /// Read at load time, so changing it affects only items built by later loads.
        /// </summary>
        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadVDoorlists()
        {
            // Raised before clearing, so enumerators hear of the reload while the old item is
            // still present.
            OnListChanged(new EventArgs());
            if (_IMPVDoorlists == null)
            {
                _IMPVDoorlists = new List<InsightVDoorListW>();
            }
            else
            {
                _IMPVDoorlists.Clear();
            }
            // One new unnamed item per load; Name and Notes set on the previous item are lost.
            InsightVDoorListW IMPVDoorList = new InsightVDoorListW();
            IMPVDoorList.setPanel(parent);
            _IMPVDoorlists.Add(IMPVDoorList);
        }
    }

    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class VDoorsEnum : InsightEnumerator<InsightVDoorsW, InsightVDoorW>
    {
        public VDoorsEnum(InsightVDoorsW doors) : base(doors) { }
    }

    /// <summary>
    /// Class that represents a list of InsightVDoorW.
    /// </summary>
    [Guid("4C61B32B-17EC-4159-929E-F8E12A8F73D2")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVDoorsW : IInsightVDoorsW, InsightContainer<InsightVDoorW>
    {
        /// <summary>
        /// Null until the first load; this collection can also be loaded by reading _NewEnum.
        /// </summary>
        protected List<InsightVDoorW> _IMPVDoors;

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
        /// Returns an IEnumerator object that will allow you to enumerate through the list of doors.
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
                // Loading here, before the subscription below, keeps the first load's ListChanged
                // from reaching the enumerator being created. The other collections subscribe
                // without loading first.
                if (_IMPVDoors == null)
                {
                    loadVDoors();
                }
                VDoorsEnum newEnum = new VDoorsEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVDoorW this[object index]
        {

            get
            {
                if (_IMPVDoors == null)
                {
                    loadVDoors();
                }

                // Null is returned only if the list is empty; after a load it holds one item.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightVDoorW vDoor in _IMPVDoors)
                    {
                        // Matches only a Name a caller has set, since loads create the item with a
                        // null Name.
                        if (vDoor.Name == (index as string))
                            return vDoor;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // Index 1 maps to _IMPVDoors[0]; any other number throws.
                    return _IMPVDoors[nElementNum - 1];
                }
            }
        }

        public int Count
        {
            get
            {
                if (_IMPVDoors == null)
                {
                    loadVDoors();
                }
                return _IMPVDoors.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVDoors();
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }

        [ComVisible(false)]
        public void loadVDoors()
        {
            // Each load notifies enumerators subscribed earlier, then replaces the list's
            // contents.
            OnListChanged(new EventArgs());
            if (_IMPVDoors == null)
            {
                _IMPVDoors = new List<InsightVDoorW>();
            }
            else
            {
                _IMPVDoors.Clear();
            }
            // The new item takes the current parent, so a panel set before the first load reaches
            // it.
            InsightVDoorW IMPVDoor = new InsightVDoorW();
            IMPVDoor.setPanel(parent);
            _IMPVDoors.Add(IMPVDoor);
        }
    }
}
