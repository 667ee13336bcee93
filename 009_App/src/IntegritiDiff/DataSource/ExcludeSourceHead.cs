/*
 * Collects per-class exclusion settings, kept sorted by ExcludeSourceClass ordering, and flattens
 * them into a dictionary of inclusion exceptions keyed by class name plus the DiffManager.AllGrp
 * group. UpdateAllProperty pushes one property's settings across every class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace IntegritiDiff.DataSource
{
    public class ExcludeSourceHead
    {
        private List<ExcludeSourceClass> _classExceptions = new List<ExcludeSourceClass>();

        public ExcludeSourceHead() { }
        public List<ExcludeSourceClass> ClassExceptions => _classExceptions;
        public void Add(ExcludeSourceClass c)
        {
            _classExceptions.Add(c);
            _classExceptions.Sort();
        }

        /// <summary>
        /// Whole-class exclusions go under AllGrp. For property-level classes, eAll exceptions move
        /// into AllGrp and the rest stay under the class name. Classes that yield no exceptions are
        /// skipped, and a later class with the same name replaces an earlier entry.
        /// </summary>
        public void GetExceptions(out ConcurrentDictionary<string,List<DiffManager.PropertyInclusionExceptions>> exceptions)
        {
            exceptions = new ConcurrentDictionary<string, List<DiffManager.PropertyInclusionExceptions>>();
            foreach(ExcludeSourceClass c in ClassExceptions)
            {
                List<DiffManager.PropertyInclusionExceptions> lExceptions = c.GetInclusionException();
                if (lExceptions.Count == 0)
                    continue;
                if (c.Level == ExcludeSourceClass.LevelType.eExcludeWhole)
                {
                    if(!exceptions.ContainsKey(DiffManager.AllGrp))
                      exceptions[DiffManager.AllGrp]= new List<DiffManager.PropertyInclusionExceptions>();
                    exceptions[DiffManager.AllGrp].AddRange(lExceptions);
                }
                else
                {//remove any all properties and create an all list containing them
                    List<DiffManager.PropertyInclusionExceptions> AllPs;
                    AllPs = lExceptions.FindAll(i => i.InclusionType == DiffManager.InclusionType.eAll);
                    if(AllPs.Count!=0)
                    {
                        if (!exceptions.ContainsKey(DiffManager.AllGrp))
                            exceptions[DiffManager.AllGrp] = new List<DiffManager.PropertyInclusionExceptions>();
                        foreach (DiffManager.PropertyInclusionExceptions exi in AllPs)
                        {
                            // AllGrp keeps one entry per property name, and the first in sorted
                            // class order wins; the copy gets an empty class name, so it carries
                            // no class.
                            if(exceptions[DiffManager.AllGrp].FirstOrDefault(a => a.PropertyName.Equals(exi.PropertyName)) == null)
                            {
                                DiffManager.PropertyInclusionExceptions ex = new DiffManager.PropertyInclusionExceptions("", exi.PropertyName, exi.Included, exi.InclusionType);
                                exceptions[DiffManager.AllGrp].Add(ex);
                            }
                        }
                        // The eAll items are removed here so they are not also listed under the
                        // class name.
                        lExceptions.RemoveAll(i=>AllPs.Contains(i));

                    }
                    if (lExceptions.Count != 0)
                    {
                        exceptions[c.Name] = lExceptions;
                    }
                }
            }
        }
        /// <summary>
        /// Matches properties by exact name in every class; each match raises OnChangeProperty
        /// twice, once for Include and once for Level.
        /// </summary>
        public void UpdateAllProperty(string sName, bool bInclude, ExcludeSoureceProperty.LevelType itype)
        {
            foreach(ExcludeSourceClass c in _classExceptions)
            {
                c.Properties.ForEach(i => { if (i.Name.Equals(sName)) { i.Include = bInclude; i.Level = itype; } });
            }
        }
    }
}
