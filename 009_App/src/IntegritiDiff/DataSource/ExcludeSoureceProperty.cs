/*
 * Wraps one DiffManager.PropertyInclusionExceptions so that a property's inclusion can be edited
 * through Include and Level, mapping the exception's InclusionType to a three-way LevelType. Each
 * edit builds copies of the object before and after the change and raises OnChangeProperty with
 * them. GetInclusionException decides whether the setting differs from the default enough to be
 * reported. Equality, hashing and ordering use the property name only.
 */
using App.Differencing;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IntegritiDiff.DataSource
{
    public class ExcludeSoureceProperty : IComparable
    {
        public enum LevelType
        {
            [IRDescription("Not Selected")]
            eNotSelected,
            [IRDescription("Selected")]
            ePropertyBased,
            [IRDescription("All Instances")]
            eAll
        }
        private bool _bDefault;
        private LevelType _LevelMode;

        /// <summary>
        /// Holds the exception given to the first constructor as is, so Include and Level edits
        /// change that same object; the copy constructor makes a separate one.
        /// </summary>
        private DiffManager.PropertyInclusionExceptions _propertyException;

        public event EventHandler<PropertyChangeArgs> OnChangeProperty;
        public ExcludeSoureceProperty(DiffManager.PropertyInclusionExceptions propertyException)
        {
            _propertyException = propertyException;
            // Class-based and descendant types show as not selected, and any type not listed
            // leaves the level at eNotSelected, the enum's default.
            switch (_propertyException.InclusionType)
            {
                default:
                    break;
                case  DiffManager.InclusionType.eDescendant:
                case DiffManager.InclusionType.eClassBased:
                case DiffManager.InclusionType.eNotSelected:
                    _LevelMode = LevelType.eNotSelected;
                    break;
                case DiffManager.InclusionType.ePropertyBased:
                    _LevelMode = LevelType.ePropertyBased;
                    break;
                case DiffManager.InclusionType.eAll:
                    _LevelMode = LevelType.eAll;
                    break;

            }
        }
        public ExcludeSoureceProperty(ExcludeSoureceProperty propertySrc)
        {
            // Builds a new exception with the same values, so this snapshot does not follow later
            // edits to the source; event handlers are not copied.
            _propertyException= new DiffManager.PropertyInclusionExceptions( propertySrc._propertyException.ClassName, propertySrc._propertyException.PropertyName, propertySrc._propertyException.Included, propertySrc._propertyException.InclusionType);
            this.DefaultInclusion = propertySrc.DefaultInclusion;
            // The level is rebuilt from InclusionType rather than copied from the source's level
            // field.
            switch (_propertyException.InclusionType)
            {
                default:
                    break;
                case DiffManager.InclusionType.eDescendant:
                case DiffManager.InclusionType.eClassBased:   
                case DiffManager.InclusionType.eNotSelected:
                    _LevelMode = LevelType.eNotSelected;
                    break;
                case DiffManager.InclusionType.ePropertyBased:
                    _LevelMode = LevelType.ePropertyBased;
                    break;
                case DiffManager.InclusionType.eAll:
                    _LevelMode = LevelType.eAll;
                    break;

            }

        }
        public string Name { get { return _propertyException.PropertyName; }}

        public bool Include 
        {
            get { return _propertyException.Included; } 
            set 
            {
                ExcludeSoureceProperty old = new ExcludeSoureceProperty(this);
                _propertyException.Included = value;
                RaiseChangeProperty(new PropertyChangeArgs(old, new ExcludeSoureceProperty(this)));
            }
        }
        public LevelType Level
        {
            get { return _LevelMode; }
            set
            {
                _LevelMode = value;
                // This snapshot still shows the old level, because the copy derives its level from
                // InclusionType, which is only updated below.
                ExcludeSoureceProperty old = new ExcludeSoureceProperty(this);
                switch (_LevelMode)
                {
                    case LevelType.eNotSelected:
                        _propertyException.InclusionType = DiffManager.InclusionType.eNotSelected;
                        break;
                    case LevelType.ePropertyBased:
                        _propertyException.InclusionType = DiffManager.InclusionType.ePropertyBased;
                        break;
                    case  LevelType.eAll:
                        _propertyException.InclusionType = DiffManager.InclusionType.eAll;
                        break;
                }
                RaiseChangeProperty(new PropertyChangeArgs(old, new ExcludeSoureceProperty(this)));
            }
        }
        [Browsable(false)]
        public bool DefaultInclusion
        {
            get {  return _bDefault;  }
            set { _bDefault = value; }
        }
        public DiffManager.PropertyInclusionExceptions GetInclusionException()
        {
            // Returns the exception for any selected level, except a property-based one that is
            // both included and included by default, which matches the default and yields null.
            // For example, eAll returns it regardless of Include, and ePropertyBased with Include
            // false returns it.
            if (Level != LevelType.eNotSelected && (_propertyException.InclusionType != DiffManager.InclusionType.ePropertyBased ||(!DefaultInclusion || !Include)))
            {
                return _propertyException;
            }
            return null;
        }
        public override string ToString()
        {
            if (Level == LevelType.eNotSelected)
            {
                return Name + " : Not Selected ";
            }
            // Selected levels show the level's enum name followed by Include or Excluded.
            return Name + " :" + Level.ToString() + ((Include)?" Include: ":" Excluded");
        }
        public override bool Equals(object obj)
        {
            ExcludeSoureceProperty p = obj as ExcludeSoureceProperty;
            return p != null && Name.Equals(p.Name);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
        /// <summary>
        /// Orders by name; an argument that is not a property gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ExcludeSoureceProperty p)
            {
                return Name.CompareTo(p.Name);
            }
            return -1;
        }

        /// <summary>
        /// Reads the handler into a local before the null check, so a concurrent unsubscribe cannot
        /// null it between the check and the call.
        /// </summary>
        public void RaiseChangeProperty( PropertyChangeArgs e)
        {
            EventHandler<PropertyChangeArgs> handler = OnChangeProperty;
            if (handler != null)
            {
               handler(this, e);
            }
        }
    }
}
