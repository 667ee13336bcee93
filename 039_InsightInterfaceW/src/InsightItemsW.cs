/*
 * Several wrapper collections build their item lists on demand and hand out enumerators that stop
 * working once the list changes; the item classes they hold are plain value holders. In each
 * collection, the first read of Count or of the indexer calls a load method. That method raises
 * ListChanged, then clears the List (or creates it) and adds one new item, passing the
 * collection's parent down where the collection has one. _NewEnum builds a typed
 * InsightEnumerator, whose constructor reads Count so the first load happens before anything
 * subscribes. It then subscribes a handler that removes itself and sets parentAltered on the next
 * ListChanged, after which MoveNext and Reset throw. Indexers take a 1-based number or, in most
 * collections, an item Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsightInterfaceW
{
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means COM clients reach this class only through the interfaces it
    /// implements, such as IInsightDoorListsW. The Guid fixes the class identifier used when the
    /// type is registered for COM.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("E57909C3-2718-4294-8686-CAEAB687486A")]
    public class InsightDoorListsW : IInsightDoorListsW, InsightContainer<InsightDoorListW>
    {
        /// <summary>
        /// Null until the first Count read, indexer read or Refresh calls loadDoorlists. After that
        /// it is never set back to null, so the lazy checks below run the load only once.
        /// </summary>
        protected List<InsightDoorListW> _IMPDoorLists;
        
        /////////////// constructors ///////////////
        public InsightDoorListsW()
        {
   
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;
        /// <summary>
        /// Each handler that _NewEnum added runs here and marks its own enumerator as altered. With
        /// no enumerator outstanding, the event is null and nothing happens.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            // The local copy is one immutable delegate snapshot. Each handler removes itself from
            // ListChanged while it runs, but that removal does not change the invocation list
            // being walked, so every enumerator still gets marked.
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /////////////// enumerator ///////////////
        public IEnumerator GetEnumerator()
        {
            // Each call hands out a fresh enumerator, subscribed to ListChanged until the list
            // next changes.
            return this._NewEnum;
        }
        /// <summary>
        /// Every read creates a new enumerator with its own subscription, so two enumerators over
        /// the same collection track position independently but are invalidated by the same change.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                DoorListsEnum enumerator = new DoorListsEnum(this);
                // The variable starts as null so the lambda can capture it and later remove
                // exactly this delegate from ListChanged. Each enumerator therefore reacts to one
                // change at most and then leaves the event.
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                // Until the next change, the event holds a reference to the enumerator, which
                // keeps it reachable even if the caller has dropped it.
                ListChanged += handler;
                return enumerator;
            }
        }

        /////////////// properties ///////////////
        public InsightDoorListW this[object index]
        {
            get
            {
                // Only the first read loads. Later reads use the existing items, so a Name or
                // Notes set on them is kept until Refresh replaces them.
                if (_IMPDoorLists == null)
                {
                    this.loadDoorlists();
                }

                // The list is already set at this point, so reading Count cannot start a second
                // load. An empty list gives null for any index, string or numeric, before any
                // conversion is tried.
                if (Count == 0)
                {
                    return null;
                }

                // String indexes are compared to Name with ordinal, case-sensitive equality. The
                // first match wins, so a duplicate name hides later items, and no match gives null
                // rather than an exception. The item created by loadDoorlists has no Name set, so
                // it is found by name only after something assigns one.
                if (index is string)
                {
                    foreach (InsightDoorListW auxL in _IMPDoorLists)
                    {
                        if (auxL.Name == (string)index)
                        {
                            return auxL;
                        }
                    }
                    return null;
                }
                else
                {
                    // Numeric indexes are 1-based: 1 maps to element 0. Index 0 or anything above
                    // Count throws ArgumentOutOfRangeException; a numeric index of any type is
                    // converted to int.
                    return (InsightDoorListW)_IMPDoorLists[Convert.ToInt32(index) - 1];
                }
            }
        }

        /// <summary>
        /// Reading Count is what triggers the first load, which is why the enumerator constructor
        /// reads it before the enumerator subscribes to ListChanged.
        /// </summary>
        public int Count
        {
            get
            {
                if (_IMPDoorLists == null)
                {
                    this.loadDoorlists();
                }

                return _IMPDoorLists.Count;
            }
        }

        /////////////// methods ///////////////

        public void Refresh()
        {
            // Refresh reloads unconditionally. It ends every outstanding enumeration and replaces
            // the items with a fresh one, dropping any Name or Notes set on the old one.
            this.loadDoorlists();
        }

        /// <summary>
        /// Raises ListChanged, so enumerators in use will throw on their next MoveNext. The list is
        /// left as it was, and the return value is null because InsightDoorListW is a reference
        /// type (the indexer returns null for it).
        /// </summary>
        public InsightDoorListW Add()
        {
            this.OnListChanged(new EventArgs());
            return default(InsightDoorListW);
        }
        /// <summary>
        /// ob is not read. The only effect is the ListChanged notification that ends current
        /// enumerations.
        /// </summary>
        public void Delete(object ob)
        {
            this.OnListChanged(new EventArgs());
        }
        /// <summary>
        /// ComVisible(false) keeps this method out of what COM clients see; from COM, a reload goes
        /// through Refresh.
        /// </summary>
        [ComVisible(false)]
        public void loadDoorlists()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            // The first load creates the List. Later loads clear and reuse the same instance, so
            // the field never changes identity after it is first set.
            if (_IMPDoorLists == null)
            {
                _IMPDoorLists = new List<InsightDoorListW>();
            }
            else
            {
                _IMPDoorLists.Clear();
            }

            // The new item gets whatever panel parent holds at load time. If parent is assigned
            // later, items already loaded keep the earlier value, possibly null, until the next
            // Refresh.
            InsightDoorListW Dll = new InsightDoorListW();
            Dll.setPanel(this.parent);
            _IMPDoorLists.Add(Dll);
        }

        /// <summary>
        /// Read only by loadDoorlists, so it has to be set before the first Count, indexer or
        /// Refresh call for loaded items to see a panel.
        /// </summary>
        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    }

    /// <summary>
    /// Ties the generic enumerator to InsightDoorsW and its InsightDoorW items. All movement and
    /// invalidation logic comes from the base class.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class DoorEnum : InsightEnumerator<InsightDoorsW,InsightDoorW>
    {
        public DoorEnum(InsightDoorsW doors)
            : base(doors)
        {
        }
    }
    /// <summary>
    /// Follows the same load-on-demand and enumerator invalidation as the door list collection. It
    /// offers Refresh but no Add or Delete.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("F6535C9D-36E4-46E3-9B16-89C5A454F97E")]
    public class InsightDoorsW : IInsightDoorsW, InsightContainer<InsightDoorW>
    {
        /// <summary>
        /// Null until the first Count, indexer or Refresh call runs loadDoors. After that it holds
        /// exactly what the latest load put in.
        /// </summary>
        protected List<InsightDoorW> _IMPDoors;
    
        public InsightDoorsW()
        {
            
        }   
        #region events
        protected event EventHandler<EventArgs> ListChanged;
        /// <summary>
        /// Marks every enumerator handed out since the last change. Each one's handler also removes
        /// itself during this call.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }
        /// <summary>
        /// The enumerator constructor reads Count before the subscription below is made, so the
        /// first load does not mark the new enumerator.
        /// </summary>
        public IEnumerator _NewEnum
        {
            get
            {
                DoorEnum enumerator = new DoorEnum(this);
                EventHandler<EventArgs> handler = null;
                // The self-referencing handler lets the lambda unsubscribe itself. An enumerator
                // is notified at most once.
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                ListChanged += handler;
                return enumerator;
            }
        }
        public InsightDoorW this[object index]
        {
            get
            {
                // No empty-list check here. After a load the list has one item, so a missed name
                // returns null and an out-of-range number throws.
                if (_IMPDoors == null)
                {
                    this.loadDoors();
                }
                // A name lookup compares Name with ordinal equality and returns the first match.
                // The loaded door has a null Name until something sets it.
                if (index is string)
                {
                    foreach (InsightDoorW Door in _IMPDoors)
                    {
                        if (Door.Name == (string)index)
                        {
                            return Door;
                        }
                    }
                    return null;
                }
                else
                {
                    // Worked cases: index 1 reads element 0; index 2 with one door throws
                    // ArgumentOutOfRangeException; a null index becomes 0 through Convert.ToInt32
                    // and also throws.
                    return (InsightDoorW)_IMPDoors[Convert.ToInt32(index) - 1];
                }
            }
        }
        public int Count
        {
            get
            {
                if (_IMPDoors == null)
                {
                    this.loadDoors();
                }
                return _IMPDoors.Count;
            }
        }
        /////////////// methods ///////////////
        public void Refresh()
        {
            // Reloads even if the list is already loaded, which ends current enumerations.
            this.loadDoors();
        }
        [ComVisible(false)]
        public void loadDoors()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());
            // After the first load, the same List is cleared and refilled rather than replaced.
            if (_IMPDoors == null)
            {
                _IMPDoors = new List<InsightDoorW>();
            }
            else
            {
                _IMPDoors.Clear();
            }
            InsightDoorW door = new InsightDoorW();
            // Copies the collection's parent into the door, so parent must be set before loading
            // for Panel to be non-null.
            door.setPanel(this.parent);
            _IMPDoors.Add(door);
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    }

    /// <summary>
    /// A generic enumerator over a 1-based container. T is the container and C its item type; the
    /// constraint is what lets Count and the indexer be called on _Panels.
    /// </summary>
    [ComVisible(false)]
    class InsightEnumerator<T,C> : IEnumerator where T : InsightContainer<C>
    {
        /// <summary>
        /// The container being walked. If it is null, MoveNext returns false and Current throws.
        /// </summary>
        protected T _Panels;
        /// <summary>
        /// 0-based position. -1 means before the first item and Count means past the end; MoveNext
        /// never moves it beyond Count.
        /// </summary>
        protected int nCurPos = -1;

        public InsightEnumerator(T panels)
        {
            this._Panels = panels;
            // Reading Count loads the collection now, before this enumerator is subscribed to
            // ListChanged, so the first load does not invalidate it.
            if (panels != null)
            {
                int loaded = panels.Count;
            }
            // A new enumerator starts usable. Only parentChanged, or an outside write to the
            // public setter, makes it true.
            parentAltered = false;
        }

        public object Current
        {
            get
            {
                // Valid only while 0 <= nCurPos < Count. Before the first MoveNext (-1), or after
                // the end (== Count), the getter throws InvalidOperationException. Current does
                // not check parentAltered, so after a change it reads from the reloaded list.
                if (this._Panels != null && _Panels.Count > nCurPos && -1 < nCurPos)
                {
                    // The containers index from 1, so position 0 is item 1; for example, nCurPos 2
                    // reads _Panels[3].
                    return this._Panels[nCurPos + 1];
                }
                throw new InvalidOperationException();
            }
        }

        public void Reset()
        {
            // Once the container has changed, Reset is refused as well, and a fresh enumerator has
            // to be requested from the collection.
            if(parentAltered)
            {
                throw new InvalidOperationException();
            }
            nCurPos = -1;
        }

        public bool MoveNext()
        {
            if (parentAltered)
            {
                throw new InvalidOperationException();
            }

            if (this._Panels != null)
            {
                // Trace with Count 1: the first call moves -1 to 0 and returns true; the second
                // moves to 1 and returns false; later calls leave it at 1 and keep returning
                // false.
                if (nCurPos < _Panels.Count)
                {
                    nCurPos++;
                }
                // Count is read again on every call, so the result follows the container's current
                // size rather than its size when enumeration began.
                return (nCurPos < _Panels.Count);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Set to true by parentChanged; once true, MoveNext and Reset throw. The setter is public,
        /// so other code can also change it.
        /// </summary>
        public bool parentAltered { get; set; }

        /// <summary>
        /// Subscribed to the collection's ListChanged when the enumerator is handed out; the
        /// subscription removes itself at the first change, which ends the enumerator anyway.
        /// </summary>
        public void parentChanged(object sender, EventArgs e)
        {
            parentAltered = true;
        }
    }
    /// <summary>
    /// A floor item. Name and Notes are stored as given, Index and StructIndex read as 0, and the
    /// panel comes from the collection that created it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("17529DEC-D1D8-4508-90A4-AD2311DA8558")]
    public class InsightFloorW : IInsightFloorW, IInsightItemW, IInsightPanelItemW
    {
        /// <summary>
        /// Set only through setPanel. Panel returns it as is, so it is null when the owning
        /// collection's parent was null at load time.
        /// </summary>
        protected InsightPanelW _IMPPanel;

        public InsightFloorW()
        {

        }

        public string Name
        {
            get;
            set;
        }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }
        public string Notes
        {
            get;
            set;
        }

        /////////////// methods ///////////////
        public void Refresh()
        {
        }

        public void Update()
        {
        }

        /// <summary>
        /// Read-only for callers; the only way to change the panel is setPanel.
        /// </summary>
        public InsightPanelW Panel
        {
            get { return this._IMPPanel; }
        }
        /// <summary>
        /// Hidden from COM, so COM clients can read Panel but cannot assign it.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            this._IMPPanel = panel;
        }
    }

    /// <summary>
    /// Ties the generic enumerator to InsightFloorListsW and its InsightFlrListW items, with no
    /// behaviour of its own.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class FlrListsEnum : InsightEnumerator<InsightFloorListsW, InsightFlrListW>
    {
        public FlrListsEnum(InsightFloorListsW flrlists)
            : base(flrlists)
        {
        }
    }

    /// <summary>
    /// A floor-list collection with the same lazy load, name-or-number indexer and enumerator
    /// invalidation as the door lists.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("BFB12F9D-7BE6-4970-8DC7-2510E6405953")]
    public class InsightFloorListsW : IInsightFloorListsW, InsightContainer<InsightFlrListW>
    {
        /// <summary>
        /// Null until the first Count, indexer or Refresh call runs loadFlrlists.
        /// </summary>
        protected List<InsightFlrListW> _IMPFlrLists;

        /////////////// constructors ///////////////
        public InsightFloorListsW()
        {
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;

        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /////////////// enumerator ///////////////
        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }

        public IEnumerator _NewEnum
        {
            get
            {
                FlrListsEnum enumerator = new FlrListsEnum(this);
                EventHandler<EventArgs> handler = null;
                // Unsubscribes on the first change and marks the enumerator, so MoveNext throws
                // afterwards.
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                ListChanged += handler;
                return enumerator;
            }
        }

        /////////////// properties ///////////////
        public InsightFlrListW this[object index]
        {
            get
            {
                
                if (_IMPFlrLists == null)
                {
                    this.loadFlrlists();
                }

                // No empty-list check before the lookup. A name match is ordinal, the first match
                // wins, and no match returns null.
                if (index is string)
                {
                    foreach (InsightFlrListW Flrlist in _IMPFlrLists)
                    {
                        if (Flrlist.Name == (string)index)
                        {
                            return Flrlist;
                        }
                    }

                    return null;
                }
                else
                {
                    // The list already holds InsightFlrListW, so no cast is needed. Index 1 gives
                    // element 0, while 0, null or anything above Count throws
                    // ArgumentOutOfRangeException.
                    return _IMPFlrLists[Convert.ToInt32(index) - 1];
                }
            }
        }

        public int Count
        {
            get
            {
                if (_IMPFlrLists == null)
                {
                    this.loadFlrlists();
                }

                return _IMPFlrLists.Count;
            }
        }

        /////////////// methods ///////////////

        public void Refresh()
        {
            this.loadFlrlists();
        }

        /// <summary>
        /// Raises ListChanged to end current enumerations and returns null without changing the
        /// list.
        /// </summary>
        public InsightFlrListW Add()
        {
            this.OnListChanged(new EventArgs());
            return default(InsightFlrListW);
        }

        public void Delete(object ob)
        {
            // ob is ignored; only the change notification happens.
            this.OnListChanged(new EventArgs());
        }

        [ComVisible(false)]
        public void loadFlrlists()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            if (_IMPFlrLists == null)
            {
                _IMPFlrLists = new List<InsightFlrListW>();
            }
            else
            {
                _IMPFlrLists.Clear();
            }

            // The single item loaded takes the collection's parent as its panel.
            InsightFlrListW flrlist = new InsightFlrListW();
            flrlist.setPanel(this.parent);
            _IMPFlrLists.Add(flrlist);
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    }
    /// <summary>
    /// Ties the generic enumerator to InsightFloorsW and its InsightFloorW items.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class FloorEnum : InsightEnumerator<InsightFloorsW, InsightFloorW>
    {
        public FloorEnum(InsightFloorsW floors)
            : base(floors)
        {
            
        }
    }

    /// <summary>
    /// A floor collection with the same load-on-demand indexer and Count, and the same enumerator
    /// invalidation, as the other collections.
    /// </summary>
    [Guid("9012F73E-50F1-4BF8-974F-93759D66F72E"), ClassInterface(ClassInterfaceType.None)]
    public class InsightFloorsW : IInsightFloorsW, InsightContainer<InsightFloorW>
    {
        protected List<InsightFloorW> _IMPFloors;

        public InsightFloorsW()
        {
        }

        #region events
        protected event EventHandler<EventArgs> ListChanged;
       
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }

        public IEnumerator _NewEnum
        {
            get
            {
                FloorEnum enumerator = new FloorEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                // The handler removes itself on the first ListChanged, so each enumerator is
                // marked at most once.
                ListChanged += handler;
                return enumerator;
            }
        }
        public InsightFloorW this[object index]
        {
            get
            {
                // The first read loads one InsightFloorW; later reads reuse it.
                if (_IMPFloors == null)
                {
                    this.loadFloors();
                }
                if (index is string)
                {
                    foreach (InsightFloorW floor in _IMPFloors)
                    {
                        if (floor.Name == (string)index)
                        {
                            return floor;
                        }
                    }
                    return null;
                }
                else
                {
                    // Numeric indexes are converted to int, and 1 maps to element 0. A double
                    // index such as 1.5 is rounded to even by Convert.ToInt32, giving 2.
                    return (InsightFloorW)_IMPFloors[Convert.ToInt32(index) - 1];
                }
            }
        }
        public int Count
        {
            get
            {
                if (_IMPFloors == null)
                {
                    this.loadFloors();
                }
                return _IMPFloors.Count;
            }
        }

        /////////////// methods ///////////////
        public void Refresh()
        {
            this.loadFloors();
        }
        public InsightFloorW Add()
        {
            this.OnListChanged(new EventArgs());
            return default(InsightFloorW);
        }
        public void Delete(object ob)
        {
            this.OnListChanged(new EventArgs());
        }

        [ComVisible(false)]
        public void loadFloors()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());
            // The first load creates the List; later loads clear it, dropping the previous floor
            // and any Name set on it.
            if (_IMPFloors == null)
            {
                _IMPFloors = new List<InsightFloorW>();
            }
            else
            {
                _IMPFloors.Clear();
            }
            InsightFloorW floor = new InsightFloorW();
            // The floor's panel is the collection's parent at the moment of loading.
            floor.setPanel(this.parent);
            _IMPFloors.Add(floor);
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    }

    /// <summary>
    /// A floor-list item. Name and Notes are stored, Index and StructIndex read as 0, and the panel
    /// is set by its collection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("7FC6BD6C-4F21-48DE-BE1B-F53C8E0EADD5")]
    public class InsightFlrListW : IInsightFlrListW, IInsightItemW, IInsightPanelItemW
    {
        protected InsightPanelW _IMPPanel;

        public InsightFlrListW()
        {

        }

        public string Name
        {
            get;
            set;
        }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }
        public string Notes
        {
            get;
            set;
        }

        /////////////// methods ///////////////
        public void Refresh()
        {
        }
        public void Update()
        {
        }

        /// <summary>
        /// Returns false for every nFlr, including out-of-range or negative values; it does not
        /// throw.
        /// </summary>
        public bool get_FloorSet(int nFlr)
        {
            return false;
        }

        public InsightPanelW Panel
        {
            get { return this._IMPPanel; }
        }
        /// <summary>
        /// Hidden from COM; only code that creates the item, such as loadFlrlists, sets the panel.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            this._IMPPanel = panel;
        }
    }

    /// <summary>
    /// A foreign-key item holding ID, Name and Notes. Its link back is an InsightW parent rather
    /// than a panel.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("4240C8BD-43A4-4A4F-B945-24D825607095")]
    public class InsightForeignKeyW : IInsightForeignKeyW
    {
        public InsightForeignKeyW()
        {

        }
        public int ID
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string Notes
        {
            get;
            set;
        }
        public void Save()
        {
        }
        public void Delete()
        {
        }

        /// <summary>
        /// Set by InsightForeignKeysW.loadForiegnKeys from the collection's own parent, and hidden
        /// from COM.
        /// </summary>
        [ComVisible(false)]
        public InsightW parent { get; set; }
    }

    /// <summary>
    /// Ties the generic enumerator to InsightForeignKeysW and its InsightForeignKeyW items.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class fKeysEnum : InsightEnumerator<InsightForeignKeysW, InsightForeignKeyW>
    {
        public fKeysEnum(InsightForeignKeysW fKeys)
            : base(fKeys)
        {

        }
    }

    /// <summary>
    /// A foreign-key collection with the same lazy load and indexer as the others. Its items
    /// receive an InsightW parent through a property rather than a panel through setPanel.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("402745C3-B054-4E67-B828-21217460A949")]
    public class InsightForeignKeysW : IInsightForeignKeysW, InsightContainer<InsightForeignKeyW>
    {
        /// <summary>
        /// Null until the first Count, indexer or Refresh call runs loadForiegnKeys.
        /// </summary>
        protected List<InsightForeignKeyW> _IMPForiegnKeys;

        /////////////// constructors ///////////////
        public InsightForeignKeysW()
        {
   
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /////////////// properties ///////////////
        public InsightForeignKeyW this[object index]
        {
            get
            {
                if (_IMPForiegnKeys == null)
                {
                    this.loadForiegnKeys();
                }

                // This read of Count cannot reload, because the list is set. An empty list returns
                // null before the index is examined.
                if (Count == 0)
                {
                    return null;
                }

                if (index is string)
                {
                    foreach (InsightForeignKeyW userField in _IMPForiegnKeys)
                    {
                        if (userField.Name == (string)index)
                        {
                            return userField;
                        }
                    }
                    return null;
                }
                else
                {
                    // A numeric index of 1 reads element 0. A null index converts to 0 and throws
                    // ArgumentOutOfRangeException.
                    return (InsightForeignKeyW)_IMPForiegnKeys[Convert.ToInt32(index) - 1];
                } //nIndex is assumed to be +ve from 1... this is 0 based.
            }
        }

        public int Count
        {
            get
            {
                if (_IMPForiegnKeys == null)
                {
                   this.loadForiegnKeys();
                }

                return _IMPForiegnKeys.Count;
            }
        }

        /////////////// methods ///////////////

        public void Refresh()
        {
           this.loadForiegnKeys();
        }

        public InsightForeignKeyW Add()
        {
            // Raises ListChanged and returns null, leaving the list unchanged.
            this.OnListChanged(new EventArgs());
            return default(InsightForeignKeyW);
        }
        public void Delete(object ob)
        {
            this.OnListChanged(new EventArgs());
        }
        [ComVisible(false)]
        public void loadForiegnKeys()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            // The first call creates the List and later calls clear it, so the key created below
            // is the only entry.
            if (_IMPForiegnKeys == null)
            {
                _IMPForiegnKeys = new List<InsightForeignKeyW>();
            }
            else
            {
                _IMPForiegnKeys.Clear();
            }

            InsightForeignKeyW ufield = new InsightForeignKeyW();
            // The key receives the collection's parent directly through its property, so it sees
            // null if parent was unset at load time.
            ufield.parent = this.parent;
            _IMPForiegnKeys.Add(ufield);
        }

        [ComVisible(false)]
        public InsightW parent { get; set; }
    }

    /// <summary>
    /// General settings. UseStartBit is stored as given; the custom site code properties are
    /// read-only and report false or 0.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("8A5D1DE0-CCC8-4F75-A1E1-07BABE9AA372")]
    public class InsightGeneralW : IInsightGeneralW
    {
        public InsightGeneralW()
        {
        }
        public bool UseStartBit
        {
            get;
            set;
        }
        public bool CustomSiteCode
        {
            get { return false; }
        }
        public int CustomSiteTotalBits
        {
            get { return 0; }
        }
        public int CustomSiteCodeBitSize
        {
            get { return 0; }
        }
        public int CustomSiteCodeBitOffset
        {
            get { return 0; }
        }
        public int CustomSiteCodeUserBitSize
        {
            get { return 0; }
        }
        public int CustomSiteCodeUserBitOffset
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// An image item with a stored Name and DefaultImage flag. ImageCategory reads as null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("0B4EDEFE-EE24-4796-87B3-EC5EF6DF5106")]
    public class InsightImageW : IInsightImageW
    {
        public InsightImageW()
        {
        }
        public string Name
        {
            get;
            set;
        }
        public IInsightImageCategoryW ImageCategory
        {
            get { return null; }
        }
        public bool DefaultImage
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null for every nState, so callers get no array to index into.
        /// </summary>
        public System.Array GetStateImageData(int nState)
        {
            return null;
        }

        /// <summary>
        /// nState and data are not read or kept.
        /// </summary>
        public void SetStateImageData(int nState, System.Array data)
        {
        }
    }
    /// <summary>
    /// An image category whose Name is an empty string, Index and StateCount are 0, and Images is
    /// null. Only DefaultImage keeps what is assigned to it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("378C7689-4DAC-4CA4-A1CC-E67D2716EF58")]
    public class InsightImageCategoryW : IInsightImageCategoryW
    {
        public InsightImageCategoryW()
        {
        }

        public string Name
        {
            get { return ""; }
        }
        public int Index
        {
            get { return 0; }
        }
        public IInsightImagesW Images
        {
            get { return null; }
        }
        public IInsightImageW DefaultImage
        {
            get;
            set;
        }
        public int StateCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns an empty string for every nIndex.
        /// </summary>
        public string get_StateName(int nIndex)
        {
            return "";
        }
    }
    /// <summary>
    /// Ties the generic enumerator to InsightImageLibraryW and its InsightImageCategoryW items.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class ImageLEnum : InsightEnumerator<InsightImageLibraryW,InsightImageCategoryW>
    {
        public ImageLEnum(InsightImageLibraryW imageL)
            : base(imageL)
        {
           
        }
    }

    /// <summary>
    /// An image library holding categories with the same lazy load and enumerator invalidation as
    /// the other collections. Reloading goes through loadImages, and its items carry no panel or
    /// parent.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("73AF3D76-513B-433B-BC6A-C1402CDDBF4B")]
    public class InsightImageLibraryW : IInsightImageLibraryW, InsightContainer<InsightImageCategoryW>
    {
        /// <summary>
        /// Null until the first Count or indexer read calls loadImages.
        /// </summary>
        protected List<InsightImageCategoryW> _IMPImageL;

        /////////////// constructors ///////////////
        public InsightImageLibraryW()
        {
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /////////////// enumerator ///////////////
        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }
        public IEnumerator _NewEnum
        {
            get
            {
                // The constructor's read of Count loads the categories before the handler below
                // subscribes.
                ImageLEnum enumerator = new ImageLEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                ListChanged += handler;
                return enumerator;
            }
        }

        /////////////// properties ///////////////
        public InsightImageCategoryW this[object index]
        {
            get
            {
                if (_IMPImageL == null)
                {
                    this.loadImages();
                }

                // The empty check comes before conversion, so an empty list gives null even for an
                // index that cannot be converted. Otherwise a numeric string such as "2" is parsed
                // by Convert.ToInt32 and used as position 2, while a non-numeric string throws
                // FormatException.
                if (Count == 0)
                {
                    return null;
                }

                // Numeric index only, converted to int; a string index is not searched by name.
                return (InsightImageCategoryW)_IMPImageL[Convert.ToInt32(index) - 1];
            }
        }

        public int Count
        {
            get
            {
                if (_IMPImageL == null)
                {
                    this.loadImages();
                }

                return _IMPImageL.Count;
            }
        }

        /////////////// methods ///////////////
        public bool IsModified
        {
            get { return false; }
        }

        public void Update()
        {
        }

        [ComVisible(false)]
        public void loadImages()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            // The first load creates the List and later loads clear it, leaving one fresh
            // category.
            if (_IMPImageL == null)
            {
                _IMPImageL = new List<InsightImageCategoryW>();
            }
            else
            {
                _IMPImageL.Clear();
            }
            InsightImageCategoryW icat = new InsightImageCategoryW();
            _IMPImageL.Add(icat);
        }
    }
    /// <summary>
    /// Ties the generic enumerator to InsightImagesW and its InsightImageW items.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(false)]
    class ImagesEnum : InsightEnumerator<InsightImagesW, InsightImageW>
    {
        public ImagesEnum(InsightImagesW images)
            : base(images)
        {
        }
    }
    /// <summary>
    /// An images collection with the same lazy load, name-or-number indexer and invalidation of
    /// enumerators on every change.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("F1B12112-2E97-4306-BF13-4F1D3F1414C8")]
    public class InsightImagesW : IInsightImagesW, InsightContainer<InsightImageW>
    {
        /// <summary>
        /// Holds the InsightImageW items. It is null until the first Count, indexer or Refresh call
        /// runs loadImages.
        /// </summary>
        protected List<InsightImageW> _IMPAuxLists;
        /////////////// constructors ///////////////
        public InsightImagesW()
        {
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }

        }

        /////////////// enumerator ///////////////
        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }
        public IEnumerator _NewEnum
        {
            get
            {
                ImagesEnum enumerator = new ImagesEnum(this);
                EventHandler<EventArgs> handler = null;
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                ListChanged += handler;
                return enumerator;
            }
        }

        /////////////// properties ///////////////
        public InsightImageW this[object index]
        {
            get
            {
                if (_IMPAuxLists == null)
                {
                    this.loadImages();
                }
                // Count does not reload here. An empty list returns null for any index.
                if (Count == 0)
                {
                    return null;
                }
                if (index is string)
                {
                    foreach (InsightImageW image in _IMPAuxLists)
                    {
                        if (image.Name == (string)index)
                        {
                            return image;
                        }
                    }
                    return null;
                }
                else
                {
                    // Index 1 maps to element 0. A null index converts to 0 and throws
                    // ArgumentOutOfRangeException.
                    return (InsightImageW)_IMPAuxLists[Convert.ToInt32(index) - 1];
                } //nIndex is assumed to be +ve from 1... this is 0 based.
            }
        }

        public int Count
        {
            get
            {
                if (_IMPAuxLists == null)
                {
                    this.loadImages();
                }

                return _IMPAuxLists.Count;
            }
        }

        /////////////// methods ///////////////

        public void Refresh()
        {
            this.loadImages();
        }

        /// <summary>
        /// Ends current enumerations and returns null, the default for the interface type, without
        /// adding an image.
        /// </summary>
        public IInsightImageW Add()
        {
            this.OnListChanged(new EventArgs());
            return default(IInsightImageW);
        }
        public void Delete(object ob)
        {
            this.OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Returns 0 for every argument, including null.
        /// </summary>
        public int IndexOf(IInsightImageW Image)
        {
            return 0;
        }

        public void LoadAllStateImages()
        {
        }

        [ComVisible(false)]
        public void loadImages()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            if (_IMPAuxLists == null)
            {
                _IMPAuxLists = new List<InsightImageW>();
            }
            else
            {
                _IMPAuxLists.Clear();
            }

            // The image is created without a panel or parent. Its Name is null, so a lookup by
            // name misses it until one is set.
            InsightImageW image = new InsightImageW();
            _IMPAuxLists.Add(image);
        }
    }
    /// <summary>
    /// An input item. Name and Notes are stored; InputType, ModuleNumber and InputNumber read as 0,
    /// and the panel comes from the owning collection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("70C3BC9F-0D1C-4EF7-88D0-7124A86FE298")]
    public class InsightInputW : IInsightInputW, IInsightItemW, IInsightPanelItemW
    {
        protected InsightPanelW _IMPPanel;

        public InsightInputW()
        {

        }

        public string Name
        {
            get;
            set;
        }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }
        /////////////// methods ///////////////
        public void Refresh()
        {
        }
        public void Update()
        {
        }
        public string Notes
        {
            get;
            set;
        }
        public byte InputType
        {
            get { return 0; }
        }
        public byte ModuleNumber
        {
            get { return 0; }
        }
        public byte InputNumber
        {
            get { return 0; }
        }

        public InsightPanelW Panel
        {
            get { return this._IMPPanel; }
        }
        /// <summary>
        /// Hidden from COM; loadInputs is the caller that sets it.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            this._IMPPanel = panel;
        }
    }
    /// <summary>
    /// Ties the generic enumerator to InsightInputsW and its InsightInputW items.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class InputEnum : InsightEnumerator<InsightInputsW, InsightInputW>
    {
        public InputEnum(InsightInputsW inputs)
            : base(inputs)
        {

        }
    }
    /// <summary>
    /// An inputs collection with the same lazy load, name-or-number indexer and enumerator
    /// invalidation as the door lists.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("72CF8273-64A9-4A26-AA4A-EB8AE654AA9D")]
    public class InsightInputsW : IInsightInputsW, InsightContainer<InsightInputW>
    {
        protected List<InsightInputW> _IMPInputs;
        /////////////// constructors ///////////////
        public InsightInputsW()
        {
        }

        /////////////// events ///////////////
        protected event EventHandler<EventArgs> ListChanged;
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /////////////// enumerator ///////////////
        public IEnumerator GetEnumerator()
        {
            return this._NewEnum;
        }
        public IEnumerator _NewEnum
        {
            get
            {
                InputEnum enumerator = new InputEnum(this);
                EventHandler<EventArgs> handler = null;
                // The first ListChanged marks this enumerator and detaches the handler.
                handler = (sender, args) => { ListChanged -= handler; enumerator.parentChanged(sender, args); };
                ListChanged += handler;
                return enumerator;
            }
        }

        /////////////// properties ///////////////
        public InsightInputW this[object index]
        {
            get
            {

                if (_IMPInputs == null)
                {
                    this.loadInputs();
                }

                // Cannot trigger a load at this point. An empty list returns null before the index
                // type is checked.
                if (Count == 0)
                {
                    return null;
                }

                if (index is string)
                {
                    foreach (InsightInputW Input in _IMPInputs)
                    {
                        if (Input.Name == (string)index)
                        {
                            return Input;
                        }
                    }
                    return null;
                }
                else
                {
                    // Worked case: index 1 reads element 0, and index 2 with the single loaded
                    // input throws ArgumentOutOfRangeException.
                    return (InsightInputW)_IMPInputs[Convert.ToInt32(index) - 1];
                } 
            }
        }

        public int Count
        {
            get
            {
                if (_IMPInputs == null)
                {
                    this.loadInputs();
                }

                return _IMPInputs.Count;
            }
        }

        /////////////// methods ///////////////

        public void Refresh()
        {
            this.loadInputs();
        }

        public IInsightInputW Add()
        {
            // Raises ListChanged, so enumerators in use throw on their next MoveNext. The list is
            // unchanged and the return value is null.
            this.OnListChanged(new EventArgs());
            return default(IInsightInputW);
        }

        public void Delete(object ob)
        {
            this.OnListChanged(new EventArgs());
        }

        [ComVisible(false)]
        public void loadInputs()
        {
            //trigger the event such that any existing enums are immediately invalidated.
            this.OnListChanged(new EventArgs());

            if (_IMPInputs == null)
            {
                _IMPInputs = new List<InsightInputW>();
            }
            else
            {
                _IMPInputs.Clear();
            }

            // The one input created per load takes the collection's parent as its panel.
            InsightInputW user = new InsightInputW();
            user.setPanel(this.parent);
            _IMPInputs.Add(user);
        }

        [ComVisible(false)]
        public InsightPanelW parent { get; set; }
    }
    /// <summary>
    /// A lift car item. Name and Notes are stored; floor queries report false, 0 or null; the panel
    /// comes from setPanel.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("D38E7FEC-4543-4D4D-A3DF-03AB7833B53E")]
    public class InsightLiftcarW : IInsightLiftcarW, IInsightItemW, IInsightPanelItemW
    {
        protected InsightPanelW _IMPPanel;

        public InsightLiftcarW()
        {

        }

        public string Name
        {
            get;
            set;
        }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }

        /////////////// methods ///////////////
        public void Refresh()
        {
        }
        public void Update()
        {
        }
        public string Notes
        {
            get;
            set;
        }
        /// <summary>
        /// Returns false for every nFlr without range checks.
        /// </summary>
        public bool get_HasFloor(int nFlr)
        {
            return false;
        }
        public IInsightAuxiliaryW IstFlrAux
        {
            get { return null; }
        }
        public int NumberFloors
        {
            get { return 0; }
        }
        public int NumberUnusedFloors
        {
            get { return 0; }
        }

        public InsightPanelW Panel
        {
            get { return this._IMPPanel; }
        }
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            this._IMPPanel = panel;
        }
    }


    /// <summary>
    /// A lift car list item storing Name and Notes, with Index and StructIndex at 0 and a panel set
    /// through setPanel.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("A6F4C9B4-5559-42F4-8CAC-586885B5E94D")]
    public class InsightLiftCarListW : IInsightLiftCarListW, IInsightItemW, IInsightPanelItemW
    {
        protected InsightPanelW _IMPPanel;

        public InsightLiftCarListW()
        {

        }

        public string Name
        {
            get;
            set;
        }
        public int Index
        {
            get { return 0; }
        }
        public int StructIndex
        {
            get { return 0; }
        }
        public string Notes
        {
            get;
            set;
        }
        /////////////// methods ///////////////
        public void Refresh()
        {
        }
        public void Update()
        {
        }

        public InsightPanelW Panel
        {
            get { return this._IMPPanel; }
        }
        [ComVisible(false)]
        public void setPanel(InsightPanelW panel)
        {
            this._IMPPanel = panel;
        }
    }

    /// <summary>
    /// Ties the generic enumerator to InsightLiftCarListsW and its InsightLiftCarListW items. The
    /// base constraint requires that container to implement
    /// InsightContainer&lt;InsightLiftCarListW&gt;.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.None)]
    class LiftListsEnum : InsightEnumerator<InsightLiftCarListsW, InsightLiftCarListW>
    {
        public LiftListsEnum(InsightLiftCarListsW liftlists)
            : base(liftlists)
        {
        }
    }
}
