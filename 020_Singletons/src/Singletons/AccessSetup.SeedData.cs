/*
 * Seeds permission and card-format settings onto objects the caller passes in, as instance methods
 * of the nested CacheSlots class. The two menu-group methods first write fixed values through
 * static holder objects. They then use reflection on the object returned by
 * ServiceHolder082.Get(menuGroup) and set each matching bool property on it to true. The filter
 * delegate for that step is cached in a static field on first use. The card-format methods each
 * write a fixed set of values onto one CardFormat through static property accessors, so a later
 * call overwrites whatever an earlier one set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class AccessSetup
    {
        private sealed partial class CacheSlots
        {
            /// <summary>
            /// Grants full access: sets twelve holder-backed flags on the group to true and the
            /// level holder InstanceHolder0254 to ReviewBase.Levels.Override, then marks
            /// InstanceHolder0326 true on the related object from Holder0993.Get(menuGroup).
            /// </summary>
            internal void SetAllMenuGroupPermissions(MenuGroup menuGroup)
            {
                Sentinel016.Set(menuGroup, true);
                InstanceHolder06410.Set(menuGroup, true);
                ServiceHolder054.Set(menuGroup, true);
                SharedHolder078.Set(menuGroup, true);
                SingletonHolder1128.Set(menuGroup, true);
                InstanceHolder014.Set(menuGroup, true);
                Holder1022.Set(menuGroup, true);
                SingletonHolder0058.Set(menuGroup, true);
                Holder1033.Set(menuGroup, true);
                InstanceHolder0378.Set(menuGroup, true);
                SingletonHolder1152.Set(menuGroup, true);
                SingletonHolder1415.Set(menuGroup, true);
                InstanceHolder0254.Set(menuGroup, ReviewBase.Levels.Override);
                InstanceHolder0326.Set(Holder0993.Get(menuGroup), true);
                // The binding flags ask for public instance properties declared on the runtime
                // type itself, so bool properties inherited from a base type are not touched by
                // the loop below.
                System.Reflection.PropertyInfo[] properties = PropertyArrayGetter.GetProperties(SingletonHolder733.GetObjectType(ServiceHolder082.Get(menuGroup)), System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                Func<System.Reflection.PropertyInfo, bool> filter;
                // The predicate is built once and stored in the static BooleanPropertyFilter,
                // bound to the shared CacheSlots.Instance, so later calls reuse that delegate
                // instead of creating a new one.
                if ((filter = CacheSlots.BooleanPropertyFilter) == null)
                {
                    filter = (CacheSlots.BooleanPropertyFilter = new Func<System.Reflection.PropertyInfo, bool>(CacheSlots.Instance.IsBooleanProperty));
                }
                // Where is lazy, so IsBooleanProperty runs for each property only as the loop
                // advances.
                IEnumerator<System.Reflection.PropertyInfo> enumerator = InstanceHolder562.GetEnumerator(Enumerable.Where<System.Reflection.PropertyInfo>(properties, filter));
                try
                {
                    while (SingletonHolder1179.Advance(enumerator))
                    {
                        System.Reflection.PropertyInfo property = Sentinel42.GetCurrent(enumerator);
                        // The target is fetched again per property and has to be the same object
                        // whose type was reflected above; a target of another type would not
                        // declare the property being set.
                        InstanceHolder90.SetValue(property, ServiceHolder082.Get(menuGroup), true, null);
                    }
                }
                finally
                {
                    // The finally block releases the enumerator even when a SetValue call throws,
                    // and the null check skips ReleaseEnumerator when GetEnumerator returned null.
                    if (enumerator != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(enumerator);
                    }
                }
            }

            /// <summary>
            /// Filter for SetAllMenuGroupPermissions: passes a property only when
            /// SingletonHolder356.AreEqual reports its type equal to the Type for bool.
            /// </summary>
            internal bool IsBooleanProperty(System.Reflection.PropertyInfo property)
            {
                return SingletonHolder356.AreEqual(SingletonHolder09412.GetPropertyType(property), InstanceHolder1017.FromHandle(typeof(bool).TypeHandle));
            }

            /// <summary>
            /// Grants a narrower set: only four of the twelve flags set by
            /// SetAllMenuGroupPermissions become true, and the level is ReviewBase.Levels.Unknown
            /// instead of Override. It never clears the other eight flags, so running it on a group
            /// that already has full access leaves those eight true.
            /// </summary>
            internal void SetReadOnlyMenuGroupPermissions(MenuGroup menuGroup)
            {
                Sentinel016.Set(menuGroup, true);
                SingletonHolder1152.Set(menuGroup, true);
                Holder1033.Set(menuGroup, true);
                InstanceHolder0378.Set(menuGroup, true);
                InstanceHolder0254.Set(menuGroup, ReviewBase.Levels.Unknown);
                InstanceHolder0326.Set(Holder0993.Get(menuGroup), true);
                // This reflection step is the same as in SetAllMenuGroupPermissions. Even this
                // narrower path therefore sets every declared public bool property on that object
                // to true.
                System.Reflection.PropertyInfo[] properties = PropertyArrayGetter.GetProperties(SingletonHolder733.GetObjectType(ServiceHolder082.Get(menuGroup)), System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                Func<System.Reflection.PropertyInfo, bool> filter;
                // Uses its own cache slot, BooleanPropertyFilterAlt, bound to
                // IsBooleanPropertyAlt. The two slots are independent, and each is filled on the
                // first call of its own method.
                if ((filter = CacheSlots.BooleanPropertyFilterAlt) == null)
                {
                    filter = (CacheSlots.BooleanPropertyFilterAlt = new Func<System.Reflection.PropertyInfo, bool>(CacheSlots.Instance.IsBooleanPropertyAlt));
                }
                IEnumerator<System.Reflection.PropertyInfo> enumerator = InstanceHolder562.GetEnumerator(Enumerable.Where<System.Reflection.PropertyInfo>(properties, filter));
                try
                {
                    while (SingletonHolder1179.Advance(enumerator))
                    {
                        System.Reflection.PropertyInfo property = Sentinel42.GetCurrent(enumerator);
                        InstanceHolder90.SetValue(property, ServiceHolder082.Get(menuGroup), true, null);
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(enumerator);
                    }
                }
            }

            /// <summary>
            /// Same test as IsBooleanProperty, kept as a separate method, so a change to one is not
            /// picked up by the other.
            /// </summary>
            internal bool IsBooleanPropertyAlt(System.Reflection.PropertyInfo property)
            {
                return SingletonHolder356.AreEqual(SingletonHolder09412.GetPropertyType(property), InstanceHolder1017.FromHandle(typeof(bool).TypeHandle));
            }

            /// <summary>
            /// Sets only the card type to PROX_26. Algorithm, bit count, issue level, site, option
            /// and field keep whatever the object already held, unlike each method below, which
            /// assigns all seven values.
            /// </summary>
            internal void ConfigureCardFormatType1(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.PROX_26);
            }

            /// <summary>
            /// Each method from here on sets the type to Smart and the algorithm to Wiegand, then a
            /// bit count and four layout values; here that is 26 bits with issue level 1, site 8,
            /// option 9 and field 16.
            /// </summary>
            internal void ConfigureWiegand26Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 26);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 8);
                CardOptionProperty.Set(cardFormat, 9);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// Compared with the 26-bit layout, issue level drops to 0, site and option are both
            /// 13, and field is 14.
            /// </summary>
            internal void ConfigureWiegand27Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 27);
                CardIssueLevelProperty.Set(cardFormat, 0);
                CardSiteProperty.Set(cardFormat, 13);
                CardOptionProperty.Set(cardFormat, 13);
                CardFieldProperty.Set(cardFormat, 14);
            }

            /// <summary>
            /// Uses the same issue level, site and option as ConfigureWiegand32FormatAlt (1, 12,
            /// 13), but with 30 bits and field 16 instead of 18.
            /// </summary>
            internal void ConfigureWiegand30Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 30);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 12);
                CardOptionProperty.Set(cardFormat, 13);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// This method and ConfigureWiegand32FormatB assign identical values (32 bits, issue 7,
            /// site 8, option 15, field 16), so editing one does not change the other.
            /// </summary>
            internal void ConfigureWiegand32Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 32);
                CardIssueLevelProperty.Set(cardFormat, 7);
                CardSiteProperty.Set(cardFormat, 8);
                CardOptionProperty.Set(cardFormat, 15);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// Shares the 32-bit count with ConfigureWiegand32Format but differs in every other
            /// value: issue level 1 instead of 7, site 12 instead of 8, option 13 instead of 15 and
            /// field 18 instead of 16.
            /// </summary>
            internal void ConfigureWiegand32FormatAlt(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 32);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 12);
                CardOptionProperty.Set(cardFormat, 13);
                CardFieldProperty.Set(cardFormat, 18);
            }

            internal void ConfigureWiegand32FormatB(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 32);
                CardIssueLevelProperty.Set(cardFormat, 7);
                CardSiteProperty.Set(cardFormat, 8);
                CardOptionProperty.Set(cardFormat, 15);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// Follows the 36-bit methods, which also use issue level 1 and field 16, with site and
            /// option two lower: 16 and 17 instead of 18 and 19.
            /// </summary>
            internal void ConfigureWiegand34Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 34);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 16);
                CardOptionProperty.Set(cardFormat, 17);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// Besides type, algorithm and bit count, only field 16 matches
            /// ConfigureWiegand34Format; issue level 22, site 11 and option 1 replace 1, 16 and 17.
            /// </summary>
            internal void ConfigureWiegand34FormatAlt(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 34);
                CardIssueLevelProperty.Set(cardFormat, 22);
                CardSiteProperty.Set(cardFormat, 11);
                CardOptionProperty.Set(cardFormat, 1);
                CardFieldProperty.Set(cardFormat, 16);
            }

            internal void ConfigureWiegand35Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 35);
                CardIssueLevelProperty.Set(cardFormat, 2);
                CardSiteProperty.Set(cardFormat, 12);
                CardOptionProperty.Set(cardFormat, 14);
                CardFieldProperty.Set(cardFormat, 20);
            }

            /// <summary>
            /// Differs from ConfigureWiegand35Format only in site 8 instead of 12 and option 10
            /// instead of 14; issue level 2 and field 20 are the same.
            /// </summary>
            internal void ConfigureWiegand35FormatAlt(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 35);
                CardIssueLevelProperty.Set(cardFormat, 2);
                CardSiteProperty.Set(cardFormat, 8);
                CardOptionProperty.Set(cardFormat, 10);
                CardFieldProperty.Set(cardFormat, 20);
            }

            internal void ConfigureWiegand36Format(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 36);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 18);
                CardOptionProperty.Set(cardFormat, 19);
                CardFieldProperty.Set(cardFormat, 16);
            }

            /// <summary>
            /// Assigns exactly the values of ConfigureWiegand36Format (issue 1, site 18, option 19,
            /// field 16), so the two are kept in step only by hand.
            /// </summary>
            internal void ConfigureWiegand36FormatAlt(CardFormat cardFormat)
            {
                CardTypeProperty.Set(cardFormat, CardTypes.Smart);
                CardAlgorithmProperty.Set(cardFormat, CardFormatAlgorithms.Wiegand);
                CardBitCountProperty.Set(cardFormat, 36);
                CardIssueLevelProperty.Set(cardFormat, 1);
                CardSiteProperty.Set(cardFormat, 18);
                CardOptionProperty.Set(cardFormat, 19);
                CardFieldProperty.Set(cardFormat, 16);
            }
        }
    }
}
