/*
 * Defines serializable snapshot records for remote control options, auxiliary lists, general
 * variables, named actions and action lists, each derived from SnapshotBase. Every record type
 * except RemoteControlOptions has a parameterless constructor, which XmlSerializer needs to
 * rebuild it, and a second constructor that fills it from a domain object through helper calls.
 * The XML attributes fix the element names, and NamedActionEntry's list can hold any of the other
 * snapshot kinds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
	#region RemoteCommand
	/// <summary>
	/// Six plain integer settings with no converting constructor. Without XmlElement attributes,
	/// XmlSerializer uses the property names as element names, so renaming a property changes the
	/// XML.
	/// </summary>
	public class RemoteControlOptions : SnapshotBase
	{
        private int _onList;
		public int onList
		{
			get { return _onList; }
			set { _onList = value; }
		}
        private int _offList;
        public int offList
        {
            get { return _offList; }
            set { _offList = value; }
        }
        private int _remoteArm;
        public int remoteArm
        {
            get { return _remoteArm; }
            set { _remoteArm = value; }
        }

        private int _remoteDisarm;
        public int remoteDisarm
        {
            get { return _remoteDisarm; }
            set { _remoteDisarm = value; }
        }

        private int _remoteArm24;
        public int remoteArm24
        {
            get { return _remoteArm24; }
            set { _remoteArm24 = value; }
        }

        private int _remoteDisarm24;
        public int remoteDisarm24
        {
            get { return _remoteDisarm24; }
            set { _remoteDisarm24 = value; }
        }
    }
	#endregion
    #region AUX
    public class AuxiliaryListEntry : SnapshotBase
    {
        private string _name;
        public AuxiliaryListEntry()
        {
        }
        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _state;
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private long _number;
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Builds the entry from an auxiliary list. Its state comes from a single flag that is true
        /// only when every member auxiliary passes the check in the lambda.
        /// </summary>
        public AuxiliaryListEntry(AuxiliaryList auxiliaryList)
        {
            InstanceHolder1022.Invoke(this, InstanceHolder097.Call(auxiliaryList));
            List<Auxiliary> auxiliaries = InstanceHolder1023.Call(auxiliaryList);
            // LINQ All returns true for an empty list, so a list with no auxiliaries yields
            // allActive = true. It also stops at the first member that fails the check.
            bool allActive = auxiliaries.All(auxiliary =>
            {
                AuxState auxState = (AuxState)InstanceHolder0965.Call(auxiliary);
                // A missing state record is replaced with the value from SelfInstanceHolder077
                // before the check, so a null state neither throws nor is skipped.
                if (auxState == null)
                {
                    auxState = SelfInstanceHolder077.Invoke();
                }
                return InstanceHolder0062.Call(auxState);
            });
            // The boolean is converted by InstanceHolder33 before it is applied to this entry, so
            // the stored value is whatever that conversion returns for true or false.
            SelfInstanceHolder006.Invoke(this, InstanceHolder33.Invoke(allActive));
            Holder21.Invoke(this, EntityIdProvider.Call(auxiliaryList));
        }
    }
    #endregion
    #region GeneralVariable
    public class GeneralVariableEntry : SnapshotBase
    {
        public GeneralVariableEntry()
        {
        }
        private string _name;

        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private long _number;
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        private string _value;
        public string value
        {
            get
            {
                return _value;
            }
            set { _value = value; }
        }

        private string _min;
        [XmlElement("min")] public string Min
        {
            get { return _min; }
            set { _min = value; }
        }
        private string _max;
        [XmlElement("max")] public string Max
        {
            get { return _max; }
            set { _max = value; }
        }
        private string _units;
        public string units
        {
            get { return _units; }
            set { _units = value; }
        }

        private int _testValue;
        public int TestValue
        {
            get
            {
                return _testValue;
            }
            set { _testValue = value; }
        }
        /// <summary>
        /// Backing field for HexValue. It is separate from TestValue and is only set by the
        /// HexValue setter and the converting constructor.
        /// </summary>
        private int _hexValue;
        public string HexValue
        {
            // The getter passes _hexValue by reference into the formatting call and wraps the
            // result with a second call. The property therefore exposes a string even though the
            // field is an int.
            get { return SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(159104), SingletonHolder11212.Invoke(ref _hexValue, ResourceStrings.FromMilliseconds(159109))); }
            // The setter stores the parsed result straight into _hexValue. Nothing else on the
            // entry, such as TestValue, is updated.
            set { _hexValue = SingletonHolder11312.Invoke(value, 16); }
        }
        /// <summary>
        /// Each HasLinked method returns true when its helper gives a non-null result for this
        /// entry. The four checks are independent of each other.
        /// </summary>
        public bool HasLinkedSource()
        {
            return SelfHolder112.Invoke(this) != null;
        }
        public bool HasLinkedTarget()
        {
            return InstanceHolder0406.Invoke(this) != null;
        }
        public bool HasLinkedItem()
        {
            return SingletonHolder1319.Invoke(this) != null;
        }

        public bool HasLinkedGroup()
        {
            return InstanceHolder0584.Invoke(this) != null;
        }
        /// <summary>
        /// Fills the entry from a general variable. The type-dependent fields are optional, and the
        /// hex field falls back to zero when there is no state record.
        /// </summary>
        public GeneralVariableEntry(GeneralVariable generalVariable)
        {
            InstanceHolder0979.Invoke(this, InstanceHolder097.Call(generalVariable));
            SingletonHolder11714.Invoke(this, EntityIdProvider.Call(generalVariable));
            GeneralVariableState variableState = (GeneralVariableState)InstanceHolder0965.Call(generalVariable);
            var variableType = SelfInstanceHolder051.Call(generalVariable);
            // Min, max and units are set only when the variable has a type, and the test value
            // also needs a state record; otherwise they keep their defaults.
            if ((object)variableType != null)
            {
                InstanceHolder0452.Invoke(this, SharedHolder085.Call(variableType));
                SelfInstanceHolder103.Invoke(this, StaticHolder059.Call(variableType));
                InstanceHolder0865.Invoke(this, InstanceHolder0787.Call(variableType));
                if ((object)variableState != null)
                {
                    SingletonHolder606.Invoke(this, SelfHolder133.Call(variableState));
                }
            }
            // Inverts the helper's result into a flag. For example, 0 is stored as 1, and any
            // non-zero value such as 5 is stored as 0.
            InstanceHolder0815.Invoke(this, InstanceHolder60.Call(generalVariable) == 0 ? 1 : 0);
            // A missing state gives 0, so HexValue always has a number to format even for a
            // variable that has never reported a state.
            _hexValue = ((object)variableState == null) ? 0 : Sentinel48.Call(variableState);
        }
    }
    #endregion
    #region NamedAction
    public class NamedActionEntry : SnapshotBase
    {
        public NamedActionEntry()
        {
        }
        private string _name;
        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        long _number;
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        private int? _time;
        [XmlElement("time")]
        public int? Time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// The nullable is copied to a local because Sentinel108 takes it by ref. The helper can
        /// then only change the local copy, never the Time property.
        /// </summary>
        public bool IsTimeSet()
        {
            int? nullable = SingletonHolder07212.Invoke(this);
            return Sentinel108.Invoke(ref nullable);
        }
        private int? _state;
        public int? state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Same pattern as IsTimeSet, applied to the state value. Here too only the local copy is
        /// passed by ref.
        /// </summary>
        public bool IsStateSet()
        {
            int? nullable = Sentinel1332.Invoke(this);
            return Sentinel108.Invoke(ref nullable);
        }

        private string _style;
        public string style
        {
            get { return _style; }
            set { _style = value; }
        }
        /// <summary>
        /// Holds the snapshot of whatever the named action links to. It is left unset when there is
        /// no link or when the link is another NamedAction.
        /// </summary>
        private List<SnapshotBase> _stateEntities;
        /// <summary>
        /// XmlSerializer can only write and read these derived types inside
        /// List&lt;SnapshotBase&gt; because each one is mapped to an element name here. Putting an
        /// unlisted subtype into the list makes serialization fail.
        /// </summary>
        [XmlArrayItem("input", Type = typeof(InputModel))]
        [XmlArrayItem("aux", typeof(AuxiliaryModel))]
        [XmlArrayItem("module", typeof(ModuleSnapshot))]
        [XmlArrayItem("gvar", typeof(GeneralVariableEntry))]
        [XmlArrayItem("xlist", typeof(AuxiliaryListEntry))]
        [XmlArrayItem("actionlist", typeof(ActionListEntry))]
        [XmlArrayItem("paction", typeof(NamedActionEntry))]
        [XmlArrayItem("door", typeof(DoorSnapshot))]
        [XmlArrayItem("area", typeof(AreaSnapshot))]
        public List<SnapshotBase> stateEntities
        {
            get { return _stateEntities; }
            set { _stateEntities = value; }
        }
        public bool HasLinkedAction()
        {
            return SharedHolder018.Invoke(this) != null;
        }
        /// <summary>
        /// Copies the name, maps the interface style to a style string and the identifier, then
        /// records the linked entity, if any, as a child snapshot.
        /// </summary>
        public NamedActionEntry(NamedAction namedAction)
        {
            SingletonHolder0123.Invoke(this, InstanceHolder097.Call(namedAction));
            NamedAction.InterfaceStyles interfaceStyle = ValueHolder122.Call(namedAction);
            switch (interfaceStyle)
            {
                // Style 0 leaves the style null. Styles 1 to 6 each map to a fixed resource
                // string.
                case (NamedAction.InterfaceStyles)0:
                    SentinelHolder001.Invoke(this, null);
                    break;
                case (NamedAction.InterfaceStyles)3:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(159318));
                    break;
                case (NamedAction.InterfaceStyles)1:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(159331));
                    break;
                case (NamedAction.InterfaceStyles)2:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(159344));
                    break;
                case (NamedAction.InterfaceStyles)4:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(154372));
                    break;
                case (NamedAction.InterfaceStyles)5:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(159365));
                    break;
                case (NamedAction.InterfaceStyles)6:
                    SentinelHolder001.Invoke(this, ResourceStrings.FromMilliseconds(159380));
                    break;
                // Any enum value outside 0 to 6 falls back to the enum's own ToString text, so new
                // style values still produce a readable style rather than a null.
                default:
                    SentinelHolder001.Invoke(this, ValueHolder122.Call(namedAction).ToString());
                    break;
            }
            SingletonHolder12317.Invoke(this, EntityIdProvider.Call(namedAction));
            if (StaticHolder019.Call(namedAction) != null)
            {
                // A link to another NamedAction is skipped, so the action does not nest a snapshot
                // of another named action.
                if (!(StaticHolder019.Call(namedAction) is NamedAction))
                {
                    // A new list is assigned before the snapshot is created, so a link that
                    // SnapshotBase.Create cannot convert still leaves an empty list rather than
                    // null.
                    SingletonHolder1029.Invoke(this, new List<SnapshotBase>());
                    SnapshotBase snapshot = SnapshotBase.Create(StaticHolder019.Call(namedAction));
                    if (snapshot != null)
                    {
                        Singleton016.Call(StateEntitiesHolder.Invoke(this), snapshot);
                        ISnapshot linkedSnapshot = snapshot as ISnapshot;
                        // The helper's value is used only when the snapshot implements ISnapshot;
                        // otherwise 0 is used. Either way it is stored as a non-null int?, so
                        // IsStateSet sees a value.
                        InstanceHolder0639.Invoke(this, new int?((linkedSnapshot != null) ? HolderZeta.Call(linkedSnapshot) : 0));
                    }
                }
            }
        }
    }
    #endregion
    #region ActionList
    public class ActionListEntry : SnapshotBase
    {
        public ActionListEntry()
        {
        }
        string _name;


        [XmlElement("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        long _number;
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        int _state;
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private string _style;
        public string style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Fills name and identifier from the action list. The third call always passes 0, whatever
        /// the list's actual state.
        /// </summary>
        public ActionListEntry(ActionList actionList)
        {
            SingletonHolder376.Invoke(this, InstanceHolder097.Call(actionList));
            SharedHolder012.Invoke(this, EntityIdProvider.Call(actionList));
            SelfInstanceHolder078.Invoke(this, 0);
        }
    }
	#endregion
}
