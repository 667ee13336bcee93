/*
 * Part of AccessSetup that seeds site-scoped records through a shared session: card formats, a
 * lift type, users and an alert view. Each loader except EnsureAlertView hands CreateEntity the
 * same session and siteKeyword, together with a display string, a sequential number and a
 * configuration member. EnsureAlertView instead queries the session first and only builds and
 * saves a view when the query returns nothing. Both session and siteKeyword must already be set
 * before any of these methods runs.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class AccessSetup
    {

        #region Methods

        /// <summary>
        /// Passes CardFormat through CreateEntity 24 times with numbers 1 to 24 in order, each with
        /// its own resource string and a configuration member from CacheSlots.Instance.
        /// </summary>
        private void LoadCardFormats()
        {
            // The first two results go into siteKeyword1 and siteKeyword2, which are assigned
            // without a local declaration, so they outlive this call for other members of the
            // class to read.
            siteKeyword1 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(31989), 1, siteKeyword, CacheSlots.Instance.ConfigureCardFormatType1);
            siteKeyword2 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32030), 2, siteKeyword, CacheSlots.Instance.ConfigureWiegand26Format);
            // From here on, each result is held only in a local variable.
            CardFormat siteKeyword3 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32075), 3, siteKeyword, CacheSlots.Instance.ConfigureWiegand27Format);
            CardFormat siteKeyword4 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32122), 4, siteKeyword, CacheSlots.Instance.ConfigureWiegand30Format);
            CardFormat siteKeyword5 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32161), 5, siteKeyword, CacheSlots.Instance.ConfigureWiegand32Format);
            CardFormat siteKeyword6 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32214), 6, siteKeyword, CacheSlots.Instance.ConfigureWiegand32FormatAlt);
            CardFormat siteKeyword7 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32251), 7, siteKeyword, CacheSlots.Instance.ConfigureWiegand32FormatB);
            CardFormat siteKeyword8 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32292), 8, siteKeyword, CacheSlots.Instance.ConfigureWiegand34Format);
            CardFormat siteKeyword9 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32345), 9, siteKeyword, CacheSlots.Instance.ConfigureWiegand34FormatAlt);
            CardFormat siteKeyword10 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32386), 10, siteKeyword, CacheSlots.Instance.ConfigureWiegand35Format);
            CardFormat siteKeyword11 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32439), 11, siteKeyword, CacheSlots.Instance.ConfigureWiegand35FormatAlt);
            CardFormat siteKeyword12 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32476), 12, siteKeyword, CacheSlots.Instance.ConfigureWiegand36Format);
            CardFormat siteKeyword13 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32519), 13, siteKeyword, CacheSlots.Instance.ConfigureWiegand36FormatAlt);
            // Numbers 14 to 24 take members whose names begin with Apply rather than the Configure
            // members used for 1 to 13.
            CardFormat siteKeyword14 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32566), 14, siteKeyword, CacheSlots.Instance.ApplyDefaultFormat);
            CardFormat siteKeyword15 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32617), 15, siteKeyword, CacheSlots.Instance.ApplyShortFormat);
            CardFormat siteKeyword16 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32666), 16, siteKeyword, CacheSlots.Instance.ApplyAltFormat);
            CardFormat siteKeyword17 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32709), 17, siteKeyword, CacheSlots.Instance.ApplyExtendedFormat);
            CardFormat siteKeyword18 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32758), 18, siteKeyword, CacheSlots.Instance.ApplyPinFormat);
            CardFormat siteKeyword19 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32793), 19, siteKeyword, CacheSlots.Instance.ApplyWideFormat);
            CardFormat siteKeyword20 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32828), 20, siteKeyword, CacheSlots.Instance.ApplyBasicFormat);
            CardFormat siteKeyword21 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32867), 21, siteKeyword, CacheSlots.Instance.ApplyLegacyFormat);
            CardFormat siteKeyword22 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32892), 22, siteKeyword, CacheSlots.Instance.ApplyMinimalFormat);
            CardFormat siteKeyword23 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32921), 23, siteKeyword, CacheSlots.Instance.ApplyCompactFormat);
            CardFormat siteKeyword24 = CreateEntity<CardFormat>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(32962), 24, siteKeyword, CacheSlots.Instance.ApplyCustomFormat);
        }
		
		/// <summary>
		/// Creates a single LiftType, numbered 1, tied to the same site as the card formats.
		/// </summary>
		private void LoadLiftTypes()
        {
            // Unlike the other loaders, this passes default(MenuLevel), the enum's zero value,
            // rather than MenuLevel.On.
            var liftType = CreateEntity<LiftType>(session, default(MenuLevel), ResourceStrings.FromMilliseconds(32987), 1, siteKeyword, CacheSlots.Instance.ApplyLiftModes);
        }
		
		// This method will ensure that an alert view is created if one does not exist in the database.

        private void EnsureAlertView()
        {
            // Builds an AlertView query from the session, narrows it with an expression made from
            // two resource strings, and then runs it through QueryExtensions.Invoke, whose result
            // is either an existing view or null.
            var doc = QueryExtensions.Invoke(QueryFilters.Invoke(session.CreateQuery<AlertView>(), ExpressionBuilder.Create(ResourceStrings.FromMilliseconds(11052), ResourceStrings.FromMilliseconds(33008))));

            // The cast to object makes this a reference comparison, so any == operator that
            // AlertView overloads is skipped.
            if ((object)doc == null)
            {
                // A fresh view is built only when none matched, so calling this again after a save
                // should not create a duplicate.
                var content = AlertViewFactory.Create();
                // Binds the resource string that was also the filter's second argument, so the
                // lookup and the new view draw on one value.
                AlertViewBinder.Invoke(content, ResourceStrings.FromMilliseconds(33008));
                // Links the new view to siteKeyword, the site that every other loader here also
                // uses.
                SiteLinker.Invoke(content, siteKeyword);

                doc = content;
                // Saves the view through the same session that ran the query, so the new view and
                // the other seeded records share one session.
                SessionSaver.Invoke(session, doc);
            }
        }

        /// <summary>
        /// Creates two users numbered 1 and 2, which differ in their resource string and in the
        /// access member passed last.
        /// </summary>
        private void LoadUsers()
        {
            // User 1 gets GrantGroupAccess, and user 2 on the next line gets DenyGroupAccess.
            CreateEntity<User>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(31872), 1, siteKeyword, GrantGroupAccess);
            CreateEntity<User>(session, MenuLevel.On, ResourceStrings.FromMilliseconds(31840), 2, siteKeyword, DenyGroupAccess);
        }
		

        #endregion Methods
    }
}
