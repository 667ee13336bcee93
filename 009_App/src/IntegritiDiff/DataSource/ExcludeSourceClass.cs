/*
 * Holds one named class's exclusion settings: either the whole class is excluded, or each of its
 * ExcludeSoureceProperty entries carries its own level. GetInclusionException turns these settings
 * into DiffManager inclusion exceptions, and Add keeps the property list sorted by name. Equality
 * and hashing use the name alone, while CompareTo also weighs the level and whether any property
 * is selected.
 */
using DevExpress.XtraEditors.Filtering;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IntegritiDiff.DataSource
{
    public class ExcludeSourceClass : IComparable
    {
        public enum LevelType
        {
            [IRDescription("Check Properties")]
            eDescendant,
            [IRDescription("Exclude Class")]
            eExcludeWhole
        }
        private LevelType _level;
        private string _name;
        private List<ExcludeSoureceProperty> _properties = new List<ExcludeSoureceProperty>();

        public ExcludeSourceClass(String n, LevelType l)
        {
            _name = n;
            _level = l;
        }
        public String Name { get { return _name; } private set { _name = value; } }
        public LevelType Level
        {
            get { return _level; }
            set { _level = value; }
        }
        public List<ExcludeSoureceProperty> Properties { get => _properties; private set => _properties = value; }
        /// <summary>
        /// Re-sorts after every insert, using the property's name-based CompareTo.
        /// </summary>
        public void Add(ExcludeSoureceProperty p)
        {
            Properties.Add(p);
            Properties.Sort();
        }
        public List<DiffManager.PropertyInclusionExceptions> GetInclusionException()
        {
            List<DiffManager.PropertyInclusionExceptions> lExceptions = new List<DiffManager.PropertyInclusionExceptions>();
            if (Level == LevelType.eExcludeWhole)
            {
                // A whole-class exclusion becomes a single class-based exception with an empty
                // property name and Included false; the properties are not consulted.
                lExceptions.Add(new DiffManager.PropertyInclusionExceptions(Name, "", false,DiffManager.InclusionType.eClassBased));
            }
            else
            {
                // Properties whose GetInclusionException returns null, such as unselected ones,
                // add nothing, so the result can be empty.
                foreach (ExcludeSoureceProperty p in _properties)
                {
                    DiffManager.PropertyInclusionExceptions e =p.GetInclusionException();
                    if (e != null)
                    {
                        lExceptions.Add(e);

                    }
                }
            }
            return lExceptions;
        }
        public override string ToString()
        {

            if (Level == LevelType.eExcludeWhole)
            {
                return Name + ": Excluded";
            }
            // Only selected properties are listed, each followed by a space; with none selected
            // the result is just "Name: ".
            return Name + ": " + PropertiesToString();
        }
        private string PropertiesToString()
        {
            string s = "";
            foreach (ExcludeSoureceProperty p in _properties)
            {
                if (p.Level!= ExcludeSoureceProperty.LevelType.eNotSelected)
                {
                    s += p.ToString() + " ";
                }
            }
            return s;
        }
        public override bool Equals(object obj)
        {
            ExcludeSourceClass kl = obj as ExcludeSourceClass;
            return kl != null && Name.Equals(kl.Name);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
        /// <summary>
        /// Orders whole-class exclusions ahead of property-level ones. Within a level, names
        /// decide, except that among property-level classes those with a selected property come
        /// before those with none. Equal names give 0 whatever the levels, and an argument that is
        /// not a class gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ExcludeSourceClass kl)
            {
                int nResult = Name.CompareTo(kl.Name);
                if (nResult == 0)
                    return 0;
                if (Level == LevelType.eExcludeWhole && kl.Level == LevelType.eExcludeWhole)
                    return nResult;
                if (Level == LevelType.eDescendant && kl.Level == LevelType.eDescendant)
                {//check all properties are not selected
                    if (!NoPropertiesSelected() && kl.NoPropertiesSelected())
                    {
                        return -1;
                    }
                    else if (NoPropertiesSelected() && !kl.NoPropertiesSelected())
                    {
                        return 1;
                    }
                        return nResult;
                }
                else if (Level == LevelType.eDescendant && kl.Level == LevelType.eExcludeWhole)
                    return 1;
            }
            // Also reached when this class is a whole-class exclusion and the other is
            // property-level, which keeps whole-class entries first.
            return -1;
        }
        /// <summary>
        /// Also true for an empty property list.
        /// </summary>
        private bool NoPropertiesSelected()
        {
            foreach(ExcludeSoureceProperty p in _properties)
            {
                if (p.Level != ExcludeSoureceProperty.LevelType.eNotSelected)
                    return false;
            }
            return true;
        }
    }
}
