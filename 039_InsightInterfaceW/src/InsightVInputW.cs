/*
 * Defines a virtual input item bound to an InsightVPanelW and a collection that serves it by
 * one-based number or by exact name. The collection loads on the first Count, indexer or Refresh
 * call. loadVInputs raises ListChanged for enumerators handed out by _NewEnum, creates or clears
 * the list, and adds one unnamed item carrying the parent panel, so Count is 1 after any load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace InsightInterfaceW
{
    /// <summary>
    /// This class represents a virtual input.
    /// </summary>
    [Guid("2A90FCF1-A06A-4C28-94D5-4C04C0ADF3FD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVInputW : IInsightVInputW, IInsightItemW
    {
        public string Name { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Always 0, whatever the item's position.
        /// </summary>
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
    class VInputEnum : InsightEnumerator<InsightVInputsW, InsightVInputW>
    {
        /// <summary>
        /// Passes the collection to the shared generic enumerator base.
        /// </summary>
        public VInputEnum(InsightVInputsW VInputs) : base(VInputs) { }
    }

    /// <summary>
    /// This class represents a list of Virtual inputs.
    /// </summary>
    [Guid("53E0F11D-6701-4DE8-BEE9-2563B14469F5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InsightVInputsW : IInsightVInputsW, InsightContainer<InsightVInputW>
    {
        protected List<InsightVInputW> _IMPVInputs;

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
        /// Returns an IEnumerator object that will allow you to enumerate through the list of virtual input objects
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
                VInputEnum newEnum = new VInputEnum(this);
                EventHandler<EventArgs> handler = null;
                // The enumerator's handler removes itself before forwarding, so only the first
                // ListChanged after creation reaches it.
                handler = (sender, args) => { ListChanged -= handler; newEnum.parentChanged(sender, args); };
                ListChanged += handler;
                return newEnum;
            }
        }

        public InsightVInputW this[object index]
        {

            get
            {
                if (_IMPVInputs == null)
                {
                    loadVInputs();
                }

                // Checked before the index type, so an empty list gives null for any index.
                if (Count == 0)
                    return null;

                if (index is string)
                {
                    foreach (InsightVInputW vInput in _IMPVInputs)
                    {
                        // Each load creates the item with a null Name, so a name lookup succeeds
                        // only after a caller sets Name.
                        if (vInput.Name == (index as string))
                            return vInput;
                    }
                    return null;
                }
                else
                {
                    int nElementNum = Convert.ToInt32(index);
                    // One-based: 1 is the placeholder; other numbers throw.
                    return _IMPVInputs[nElementNum - 1];
                }
            }
        }

        public int Count
        {
            get
            {
                if (_IMPVInputs == null)
                {
                    // The first Count read loads the list, so Count reports 1 afterwards.
                    loadVInputs();
                }
                return _IMPVInputs.Count;
            }
        }

        [ComVisible(false)]
        public void Refresh()
        {
            loadVInputs();
        }

        [ComVisible(false)]
        public InsightVPanelW parent { get; set; }
        
        [ComVisible(false)]
        public void loadVInputs()
        {
            // Notifies enumerators before the list is cleared and refilled.
            OnListChanged(new EventArgs());
            if (_IMPVInputs == null)
            {
                _IMPVInputs = new List<InsightVInputW>();
            }
            else
            {
                _IMPVInputs.Clear();
            }
            // Each load adds one fresh item with the current parent, dropping the previous item
            // and any Name set on it.
            InsightVInputW IMPVInput = new InsightVInputW();
            IMPVInput.setPanel(parent);
            _IMPVInputs.Add(IMPVInput);
        }
    }
}
