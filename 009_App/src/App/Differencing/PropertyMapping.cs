using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IntegritiDiff;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using static IntegritiDiff.DiffManager;

namespace App.Differencing
{
    public abstract class PropertyMapping
    {
        protected PropertyInfo propertyInfo;
        protected string displayName;
        protected ExportLoader.MatchMode matchKind;

        protected PropertyMapping(PropertyInfo prop, string whatName, ExportLoader.MatchMode calcMethod)
        {
            this.propertyInfo = prop;
            this.displayName = whatName;
            this.matchKind = calcMethod;
        }

        #region Functions to generate comparisons, call public factory with the orig and new object to generate an object.
        /// <summary>
        /// Returns the results of the children of this property mapping.
        /// </summary>
        /// <returns></returns>
        public abstract List<DiffResult> GetChildMappings();

        /// <summary>
        /// Is the type of the property public and visible.
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        public static bool HasVisibleType(PropertyInfo ci)
        {
            return (ci.PropertyType.IsPublic && ci.PropertyType.IsVisible);
        }

        /// <summary>
        /// Is the property visible as a user field:
        /// it has a display name, is not a primary key, is not read only
        /// and is visible to the report viewer.
        /// </summary>
        /// <param name="ci"></param>
        /// <returns></returns>
        public static bool IsUserEditable(PropertyInfo ci)
        {
            //If the field is part of the class and its publicly visibile property type
            //is a member
            //not a primarykey
            //has the name property
            if (HasVisibleType(ci))
            {
                IRDisplayNameAttribute displayNameAttribute = (IRDisplayNameAttribute)(ci.GetCustomAttributes(typeof(IRDisplayNameAttribute), true).FirstOrDefault());


                PrimaryKeyAttribute pk = (PrimaryKeyAttribute)(ci.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault());
                VisibilityAttribute vatt = (VisibilityAttribute)(ci.GetCustomAttributes(typeof(VisibilityAttribute), true).FirstOrDefault());

                System.ComponentModel.ReadOnlyAttribute readOnlyAtt = (System.ComponentModel.ReadOnlyAttribute)(ci.GetCustomAttributes(typeof(System.ComponentModel.ReadOnlyAttribute), true).FirstOrDefault());

                return (displayNameAttribute != null && pk == null && (readOnlyAtt == null || !readOnlyAtt.IsReadOnly) && (vatt == null || ((vatt.Level & (VisLevel.ImportExport)) == VisLevel.ImportExport)));
            }

            return false;
        }


        /// <summary>
        /// Returns a list with one property mapping for each property of the original object
        /// that passes the inclusion exceptions.
        /// </summary>
        /// <param name="orig"></param>
        /// <param name="mod"></param>
        /// <param name="calcMethod"></param>
        /// <param name="inclusionExceptions"></param>
        /// <returns></returns>
        // ReSharper disable once CommentTypo
        public static List<PropertyMapping> BuildMappings(DBObject orig, DBObject mod, ExportLoader.MatchMode calcMethod, ConcurrentDictionary<string, List<PropertyInclusionExceptions>> inclusionExceptions)
        {
            //Get the inclusion exceptions and exclusion exceptions
            List<PropertyInclusionExceptions> finclusionException = new List<PropertyInclusionExceptions>();
            List<PropertyMapping> roc = new List<PropertyMapping>();
            // Rules for the All group come first and rules keyed by the runtime class name (for
            // example DayZone) are appended, so both sets apply together and neither replaces the
            // other.
            if (inclusionExceptions.Keys.Contains(DiffManager.AllGrp))
            {//Is the All group present?
                finclusionException.AddRange(inclusionExceptions[DiffManager.AllGrp]);
            }

            if (inclusionExceptions.Keys.Contains(orig.GetType().Name))
            {//Is the current prop grp group present (i.e. DayZone or DayCalendar)
                finclusionException.AddRange(inclusionExceptions[orig.GetType().Name]);
            }

            //Get indivual lists for includes
            List<PropertyInclusionExceptions> PropsToBeIncluded = finclusionException.FindAll(cpie => cpie.Included && cpie.InclusionType != InclusionType.eClassBased);
            //and exclusions
            List<PropertyInclusionExceptions> PropsToBeExcluded = finclusionException.FindAll(cpie => !cpie.Included && cpie.InclusionType != InclusionType.eClassBased);

            //Loop through each prop of the orig object.
            foreach (PropertyInfo prop in orig.GetType().GetProperties())
            {
                if (HasVisibleType(prop))
                {//If the prop is part of the object being compared
                    // The class-based exclusion check runs against the full rule list, because
                    // PropsToBeExcluded is built without eClassBased entries.
                    if (finclusionException.FirstOrDefault(x => !x.Included && x.InclusionType == InclusionType.eClassBased && x.ClassName.Equals(orig.GetType().Name)) is null)//the class is not excluded
                    {
                        if (IsUserEditable(prop))
                        {
                            // Exclusion matches on property name alone, so an exclusion from the
                            // All group hides every property of that name on every record type.
                            if (PropsToBeExcluded.FirstOrDefault(ple => ple.PropertyName.Equals(prop.Name)) is null)
                            {//if not excluded
                                //adds the propInfo to the orig and mod properties at the object and prop level.
                                PropertyMapping cpy = CreateComparePriv(orig, mod, prop, calcMethod, inclusionExceptions);

                                if (cpy != null)
                                {//if we found valid comparison
                                    roc.Add(cpy);
                                }
                            }
                        }
                        else
                        {
                            // A property that fails IsUserEditable (read only, primary key, no
                            // display name, or hidden from the report viewer) is compared only
                            // when an include rule names it; excludes are not consulted on this
                            // path.
                            if (PropsToBeIncluded.FirstOrDefault(ple => ple.PropertyName.Equals(prop.Name)) != null)
                            {//if explicitly included
                                //adds the propInfo to the orig and mod properties at the object and prop level.
                                PropertyMapping cpy = CreateComparePriv(orig, mod, prop, calcMethod, inclusionExceptions);

                                if (cpy != null)
                                {//if we found valid comparison
                                    roc.Add(cpy);
                                }
                            }
                        }//if member is valid
                    }//if class is not excluded
                }//if prop is valid
            }

            return roc;
        }

        //Both orig and mod should be of the same Type/length(i.e. a list)
        private static PropertyMapping CreateComparePriv(DBObject orig, DBObject mod, PropertyInfo prop, ExportLoader.MatchMode calcMethod, ConcurrentDictionary<string, List<PropertyInclusionExceptions>> incExcp)
        {
            // Order matters: primitives and enums are tested first, then string, Entity, DBObject
            // and List`1 in turn; a type matching several branches takes the first one.
            if (prop.PropertyType.IsPrimitive || prop.PropertyType.IsEnum)
            {//Any type of bool, int etc
                // Primitive and enum values are compared as a reference relation, not a scalar
                // differ; only strings use ScalarPropertyDiffer.
                return new ReferenceRelation(orig, mod, prop, GetDisplayName(orig.GetType(), prop.Name));
            }
            else if (prop.PropertyType.IsClass || prop.PropertyType.IsAnsiClass)
            {
                if (prop.PropertyType.IsSubclassOf(typeof(string)) || prop.PropertyType == typeof(string))
                {
                    return new ScalarPropertyDiffer(orig, mod, prop, GetDisplayName(orig.GetType(), prop.Name));
                }
                else if (prop.PropertyType.IsSubclassOf(typeof(Entity)) || prop.PropertyType == typeof(Entity))
                {
                    return new EntityReferenceDiff(orig, mod, calcMethod, prop, GetDisplayName(orig.GetType(), prop.Name));
                }
                else if (prop.PropertyType.IsSubclassOf(typeof(DBObject)))
                {
                    // A nested DBObject is compared at once with the same rule set, so mappings
                    // for linked records are built recursively from here.
                    ReferenceDiff cu = new ReferenceDiff(orig, mod, calcMethod, prop, GetDisplayName(orig.GetType(), prop.Name));
                    cu.Compare(incExcp);
                    return cu;
                }
                else if (prop.PropertyType.Name.Equals("List`1"))
                {
                    dynamic origLst = Convert.ChangeType(prop.GetValue(orig), prop.PropertyType);
                    dynamic modLst = null;

                    ListPropertyNode listNode = null;
                    // When there is no modified record the list node is built with a null modified
                    // list, so every item of the original is compared against nothing.
                    if (mod != null)
                    {
                        modLst = Convert.ChangeType(prop.GetValue(mod), prop.PropertyType);
                        listNode = new ListPropertyNode(origLst, modLst, calcMethod, prop, GetDisplayName(orig.GetType(), prop.Name));
                    }
                    else
                    {
                        listNode = new ListPropertyNode(origLst, null, calcMethod, prop, GetDisplayName(orig.GetType(), prop.Name));
                    }

                    // Children are built one level deep only; entities inside the list items are
                    // handled separately.
                    listNode.BuildChildren(incExcp);//This is only proccessing one layer, the second will be entities, but we can process those sepererately
                    return listNode;
                }
                else
                {
                    return new ReferenceRelation(orig, mod, prop, GetDisplayName(orig.GetType(), prop.Name));
                }
            }
            else
            {
                // Value types that are neither primitive nor enum, such as structs, yield null and
                // the caller drops them.
                return null;
            }
        }

        /// <summary>
        ///     Extracts the User friendly text description for the 
        ///     property from its property attribute.
        ///     If the attribute is not found it just returns the property name.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="propName"></param>
        /// <returns></returns>
        protected static string GetDisplayName(Type objectType, string propName)
        {//Its OK to do this as this is only run per property which is very rarely.
            // Scans every property by exact, case-sensitive name; if none carries
            // IRDisplayNameAttribute the raw property name is returned, so the result is never
            // null.
            foreach (PropertyInfo propInfo in objectType.GetProperties())
            {
                //Get user Friendly name from atrribute.
                if (string.Equals(propInfo.Name, propName))
                {
                    IRDisplayNameAttribute attr = (IRDisplayNameAttribute)(propInfo.GetCustomAttributes(typeof(IRDisplayNameAttribute), true).FirstOrDefault());
                    if (attr != null)
                    {//i.e found, return it.
                        return attr.DisplayName;
                    }
                }
            }

            //if attr was not foudn, return the name as it was
            return propName;
        }

        /// <summary>
        /// Do the two entities refer to the same object,
        /// matched by the configured match mode.
        /// </summary>
        /// <param name="orig"></param>
        /// <param name="mod"></param>
        /// <returns></returns>
        protected bool MatchesEntity(Entity orig, Entity mod)
        {
            // Two null entities count as the same; exactly one null counts as different.
            if (orig == null)
            {
                if (mod != null)
                    return false;//diff
                return true;//same
            }

            if (mod == null)
            {
                return false;//diff
            }

            // Controller ids are checked only when both sides implement IControllerEntity; a
            // mismatch means different whatever the match mode.
            if (orig is IControllerEntity iconOrig)
            {
                if (mod is IControllerEntity iconMod)
                {
                    if (iconOrig.ControllerID != iconMod.ControllerID)
                        return false;//diff
                }
            }

            // Entities of different types never match, and a match mode not handled by the switch
            // also falls through to false.
            if (orig.getEntityType() == mod.getEntityType())//compare them
            {
                switch (matchKind)
                {
                    case ExportLoader.MatchMode.None:
                        return orig.ID == mod.ID;
                    case ExportLoader.MatchMode.ByAddress:
                        // Address comparison uses Equals on the original side, so the original's
                        // address must not be null here.
                        return orig.Address.Equals(mod.Address);
                    case ExportLoader.MatchMode.ByNameAndAddress:
                        //Name of the object
                        if (!string.IsNullOrWhiteSpace(orig.Name))
                        {
                            if (string.IsNullOrWhiteSpace(mod.Name))
                                return false;//diff

                            // Names compare case-insensitively, so "Door 1" matches "door 1".
                            return string.Compare(orig.Name, mod.Name, true) == 0;
                        }
                        else
                        {//Orig name is empty
                            if (!string.IsNullOrWhiteSpace(mod.Name))
                            {
                                return false;//diff
                            }

                            //Orig and mod name are empty
                            //Check addresses
                            return orig.Address.Equals(mod.Address);
                        }
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// TryGet a string to represent the what object, which should usually be a name field,
        /// otherwise the name or address of an Entity in its "what" property, then its id, or else what.ToString().
        /// </summary>
        /// <returns></returns>
        protected virtual string DescribeObject(DBObject what)
        {//Finding a property called "name" will work for most.
            // The first property named "name" in any letter case with a non-null value wins.
            foreach (PropertyInfo propInfo in what.GetType().GetProperties())
            {
                if (string.Equals(propInfo.Name, "name", StringComparison.OrdinalIgnoreCase))
                {
                    object nameValue = propInfo.GetValue(what);
                    if (nameValue != null)
                        return nameValue.ToString();
                }
            }

            //That didnt work, trying another way the most dependable I can think of is the What field as this will be consistent on lookups nodes(nodes not items)
            foreach (PropertyInfo propInfo in what.GetType().GetProperties())
            {
                if (string.Equals(propInfo.Name, "what", StringComparison.OrdinalIgnoreCase))
                {
                    // A "what" property that is null or not an Entity is skipped and the search
                    // moves on to the id.
                    if (propInfo.GetValue(what) is Entity innerWhat)
                    {
                        if(!string.IsNullOrWhiteSpace(innerWhat.Name))
                            return innerWhat.Name;

                        // Falls back to the address when the inner entity's name is blank.
                        return innerWhat.Address; 
                    }
                }
            }

            //Not a name or anything, so just get an Int value
            foreach (PropertyInfo propInfo in what.GetType().GetProperties())
            {
                // Id is the last property tried before the record's own ToString.
                if (string.Equals(propInfo.Name, "id", StringComparison.OrdinalIgnoreCase))
                {
                    return propInfo.GetValue(what).ToString();
                }
            }

            return what.ToString();
        }
    }
}
