/*
 * Exposes qualification and qualification-reference objects to COM clients, plus a one-based
 * collection of references. IRQualificationW keeps a settable name, description, validity flag,
 * duration, warning days and type, while its dataID and panel index always read 0. IRQualiflyRefsW
 * fills its list lazily on the first Count or indexer access through loadQualifyRefs. That method
 * raises ListChanged before it clears and refills the list, so any enumerator handed out by
 * _NewEnum hears of the change first. After each load the list holds a single new
 * IRQualificationRefW.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

using IXLAVO.Integriti.SharedTypes;

namespace InsightInterfaceW
{
    using _Qualifications = System.Collections.Generic.List<IRQualificationW>;
    using _QualificationRefs = System.Collections.Generic.List<IRQualificationRefW>;

    /// <summary>
    /// The fixed Guid is the COM class id, and ClassInterfaceType.None means COM clients see only
    /// the members of IIRQualificationW, not a generated class interface.
    /// </summary>
    [Guid("1C421EA8-D639-4E54-84A2-314FF8BFDD14")]
    [ClassInterface(ClassInterfaceType.None)]
    public class IRQualificationW : IIRQualificationW
    {
        public IRQualificationW()
        {
        }
        public string Name { get; set; }
        
        public string description { get; set; }

        public bool valid { get; set; }

        public int dataID
        {
            get { return 0; }
        }

        public int validDuration { get; set; }

        public int warnDays { get; set; }

        public byte panelIndex(bool bVirtual) { return 0; }

        public void setPanelIndex(bool bVirtual, byte nIndex) { }

        public QualifyTypesW qualificationType { get; set; }

    }

    [Guid("DBFAD571-13DF-44D2-82EF-C7DC6616C1B4")]
    [ClassInterface(ClassInterfaceType.None)]
    public class IRQualificationRefW : IIRQualificationRefW
    {
        public IRQualificationRefW()
        {
        }

        public int dataID
        {
            get { return 0; }
        }

        public int qualifyID
        {
            get { return 0; }
        }

        public bool virtualPanel { get { return false; } }

        public DateTime dateQualified { get; set; }

        public int accessesLeft { get; set; }

        public IInsightDoorW get_accessDoor(int nIndex, out byte nDirection) { nDirection = 0; return null; }

        public void get_accessDoor(int nIndex, byte nDirection, IInsightDoorW door) { }

        public int doorCount { get { return 0; } }

        public IInsightUserW user { get { return null; } }

        public IIRQualificationW qualification { get { return null; } }

        public IInsightVUserW virtualUser { get { return null; } }

        public bool removed { get { return false; } }
    }

    /// <summary>
    /// ComVisible(false) keeps this enumerator type out of the COM type library; clients get it
    /// only as the IEnumerator returned by _NewEnum.
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    class QualifyRefsEnumerator : InsightEnumerator<IRQualiflyRefsW, IRQualificationRefW>
    {
        public QualifyRefsEnumerator(IRQualiflyRefsW QALs) : base(QALs) { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EC6422A5-B93A-4F86-8203-825A2064E328")]
    public class IRQualiflyRefsW : IIRQualiflyRefsW, InsightContainer<IRQualificationRefW>
    {
        /// <summary>
        /// Stays null until the first Count, indexer or Refresh call runs loadQualifyRefs; after
        /// that the same list object is cleared and refilled rather than replaced.
        /// </summary>
        protected _QualificationRefs _IMPQualifyRefs;

        public IRQualiflyRefsW()
        {
        }

        protected event System.EventHandler<EventArgs> ListChanged;

        /// <summary>
        /// Copying the delegate to temp makes the null test and the call use the same value. The
        /// enumerator handlers unsubscribe themselves while running, but the call goes through this
        /// snapshot, so every handler subscribed when the event fired still runs once.
        /// </summary>
        protected virtual void OnListChanged(EventArgs e)
        {
            EventHandler<EventArgs> temp = ListChanged;
            if (temp != null)
            {
                temp(this, e);
            }
        }

        /// <summary>
        /// Delegates to _NewEnum, so a .NET foreach and a VB6 For Each both get an enumerator that
        /// is subscribed to ListChanged.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // This is the preferred method
            return _NewEnum;
        }

        // This form is used by VB6
        public IEnumerator _NewEnum
        {
            get
            {
                // Each enumerator subscribes to ListChanged so it hears of a reload; the
                // subscription removes itself at that first change.
                QualifyRefsEnumerator QARS = new QualifyRefsEnumerator(this);
                EventHandler<EventArgs> handler = null;
                // handler is declared as null before the lambda is assigned so the lambda can
                // refer to its own delegate when it removes the subscription.
                handler = (sender, args) => { ListChanged -= handler; QARS.parentChanged(sender, args); };
                ListChanged += handler;
                return QARS;
            }
        }

        public IRQualificationRefW this[object index]
        {
            get
            {
                if (_IMPQualifyRefs == null)
                    loadQualifyRefs();
                if (Count == 0)
                    return null;
                // The index is one-based: Convert.ToInt32 turns 1, 1.0 or the string "1" into 1,
                // which reads slot 0, while 0 or a value above Count makes the list throw
                // ArgumentOutOfRangeException.
                return _IMPQualifyRefs[Convert.ToInt32(index) - 1];
            }
        }


        public int Count
        {
            get
            {
                if (_IMPQualifyRefs == null)
                    loadQualifyRefs();
                return _IMPQualifyRefs.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadQualifyRefs();
        }

        [ComVisible(false)]
        public void loadQualifyRefs()
        {
            // Notify the enumerators that we are changing
            OnListChanged(new EventArgs());

            // Clearing an existing list instead of allocating a new one keeps the field pointing
            // at the same object across reloads.
            if (_IMPQualifyRefs == null)
                _IMPQualifyRefs = new _QualificationRefs();
            else
                _IMPQualifyRefs.Clear();
            IRQualificationRefW QARF = new IRQualificationRefW();
            _IMPQualifyRefs.Add(QARF);
        }
    }
}
