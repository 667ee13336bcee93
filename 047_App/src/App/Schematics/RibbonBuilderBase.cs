/*
 * Builds the content of a DevExpress RibbonControl from button specs. The specs come from three
 * sources in order: entity registry descriptors for the current client type, extra specs from a
 * derived class, and saved filters flagged for the ribbon that the user may reach. BuildRibbon
 * first creates every page and group the specs name, ordered by GetPageOrder and GetGroupOrder
 * against the derived class's PageGroupMap. It then adds one BarButtonItem per visible spec,
 * sorted by GroupOrder. Specs that compare equal share a single item, which is linked into each
 * group they name. Derived classes must supply PageGroupMap and may override the extra specs and
 * the ordering.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace App.Schematics
{
    /// <summary>
    /// Only PageGroupMap is required of a derived class; spec collection, ordering and item
    /// creation all have working defaults here.
    /// </summary>
    public abstract class RibbonBuilderBase
    {
        /// <summary>
        /// Maps each RibbonPage to its RibbonGroups in display order; pages and groups that are not listed are placed after the listed ones
        /// </summary>
        public abstract Dictionary<RibbonPages, List<RibbonGroups>> PageGroupMap { get; }

        /// <summary>
        /// Creates the RibbonControl content e.g.
        /// |- Ribbon's Page1
        /// |   \ Page1 Group1
        /// |      - Button1
        ///        - Button2
        /// |    ....
        ///  \ (empty space)
        ///  </summary>
        /// <param name="rc">Ribbon control blank</param>
        public void BuildRibbon(RibbonControl rc)
        {
            Dictionary<RibbonPages, RibbonPage> pageMap = new ();
            // Keyed by the (page, group) pair, so the same group value under two pages gets two
            // separate RibbonPageGroup objects; the button loop below finds its target here.
            Dictionary<(RibbonPages page, RibbonGroups group), RibbonPageGroup> groupMap = new ();

            // Ids start at 1 and are advanced by CreateButton through ref, so every newly created
            // item gets a distinct Id; reused items and hidden specs consume none.
            int barId = 1;

            var buttons = CollectButtonSpecs();

            // Pages are grouped from all specs, including ones whose command is not visible, so a
            // page or group can be created and then receive no buttons.
            foreach (var page in buttons.GroupBy(b => b.Page).OrderBy(g => GetPageOrder(g.Key)))
            {
                // create a page
                var rp = CreatePage(rc, page.Key);
                pageMap[page.Key] = rp;

                // Groups are created in GetGroupOrder order, and RibbonPage.Groups keeps creation
                // order, so this decides the group layout within a page.
                foreach (var group in page.Select(p => p.Group).Distinct().OrderBy(gk => GetGroupOrder(page.Key, gk)))
                {
                    groupMap[(page.Key, group)] = CreateGroup(rp, group);
                }
            }

            // Lookups use RibbonButtonSpec's value equality, so a later spec that matches an
            // earlier one reuses its BarButtonItem instead of creating another.
            Dictionary<RibbonButtonSpec, BarButtonItem> existing = new();

            // One sort across all groups; since each item is appended to its own group, GroupOrder
            // sets position inside each group, and the stable OrderBy keeps collection order for
            // ties (registry, then extras, then filter jumps).
            foreach (var bi in buttons.OrderBy(o => o.GroupOrder))
            {
                // if user doesn't have any permission to take actions then no tab list buttons
                if (!bi.Command.IsVisible)
                {
                    continue;
                }

                if(!existing.TryGetValue(bi,out var barButton))
                {
                    barButton = CreateButton(bi, ref barId);
                }
                
                existing[bi] = barButton;

                // This lookup always finds a group, because the first pass created one for every
                // page and group pair present in the specs.
                groupMap[(bi.Page,bi.Group)].ItemLinks.Add(barButton);
            }
        }

        /// <summary>
        /// Takes the current barId as the item's Id and leaves it incremented for the next call.
        /// </summary>
        private BarButtonItem CreateButton(RibbonButtonSpec bi, ref int barId)
        {
            var bb = new BarButtonItem()
            {
                Caption = bi.Caption,
                Description = "Show {0} List".TranslateFS(bi.Caption),
                SuperTip = new SuperToolTip(),
                Id = barId++,
                Name = "btn" + bi.Caption.Replace(" ", ""),
            };
            bb.SuperTip.Items.AddTitle(bi.Caption);
            // The tooltip always has the caption as its title; a second line is added only when
            // the spec has a non-blank description.
            if (!string.IsNullOrWhiteSpace(bi.Description))
            {
                bb.SuperTip.Items.Add(bi.Description);
            }

            bb.ImageOptions.SvgImage = bi.SvgImage;
            bb.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
            bb.ImageOptions.Image = bi.SmallImage;
            bb.ImageOptions.LargeImage = bi.LargeImage;
            // The spec's command object is stored in Tag; no click handler is attached in this
            // class.
            bb.Tag = bi.Command;
            bb.RibbonStyle = bi.ButtonStyle;
            // ShowInSearch defaults to true on the spec, and no method here sets it to false.
            bb.VisibleInSearchMenu = bi.ShowInSearch;
            return bb;
        }

        /// <summary>
        /// Pages are appended to the control in the order this is called, which BuildRibbon drives
        /// through GetPageOrder; the name is "page" plus the enum name, e.g. "pageAccess".
        /// </summary>
        protected RibbonPage CreatePage(RibbonControl owningControl,RibbonPages page)
        {
            var rp = new RibbonPage(page.Description());
            rp.Name = $"page{page}";
            rp.ImageOptions.SvgImageSize = new Size(16, 16);
            rp.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
            // GetPageIcon returns null for pages it does not map, leaving such a page without an
            // icon.
            rp.ImageOptions.SvgImage = GetPageIcon(page);

            owningControl.Pages.Add(rp);
            return rp;
        }

        protected RibbonPageGroup CreateGroup(RibbonPage rp, RibbonGroups gk)
        {
            var rg = new RibbonPageGroup(gk.Description());
            // Appending the page name keeps group names distinct when one group value appears on
            // several pages.
            rg.Name = $"grp{gk}{rp.Name}";
            rp.Groups.Add(rg);
            return rg;
        }

        protected IEnumerable<RibbonButtonSpec> EnumerateButtons(EntityInfo ei)
        {
            // Evaluated lazily: BuildButtonSpec runs only when CollectButtonSpecs enumerates this
            // sequence through AddRange.
            foreach (var definition in ei.RibbonButtons.Where(b => b.ClientType == ClientContext.ClientSession.ApplicationType))
            {
                yield return BuildButtonSpec(ei, definition);
            }
        }

        protected RibbonButtonSpec BuildButtonSpec(EntityInfo ei, RibbonItemDescriptor definition)
        {
            var button = new RibbonButtonSpec();
            // CustomCaption wins when non-empty; otherwise PluralName, and DisplayName only when
            // PluralName is null (an empty PluralName is kept).
            button.Caption = (!string.IsNullOrEmpty(definition.CustomCaption) ? definition.CustomCaption : ei.PluralName) ?? ei.DisplayName;

            // Non-permissionable types, or types with their own check, get a feature-based command
            // whose predicate passes only when both the custom check and the descriptor's extra
            // filter pass, a null one counting as passed; other types use type permissions plus
            // the extra filter.
            if (!typeof(IPermissionableObject).IsAssignableFrom(ei.EntityType) || ei.CustomPermissionCheck != null)
            {
                button.Command = new FeaturePermissionItem(ei.EntityType, new Predicate<FeaturePermissions>(p =>
                    (ei.CustomPermissionCheck == null || ei.CustomPermissionCheck.Invoke(p))
                    && (definition.ExtraVisibilityFilter == null || definition.ExtraVisibilityFilter.Invoke())));
            }
            else
            {
                button.Command = new TypePermissionItem(ei.EntityType, definition.ExtraVisibilityFilter);
            }

            // The description comes from the entity, not the descriptor, so all buttons of one
            // entity share it, which matters for spec equality.
            button.Description = ei.Description;
            button.Page = definition.RibbonPage;
            button.Group = definition.RibbonGroup;
            button.SvgImage = ei.IconSvg;
            button.SmallImage = ei.SmallIconImage;
            button.LargeImage = ei.LargeIconImage;
            button.GroupOrder = definition.RibbonGroupOrder;
            button.ButtonStyle = definition.ButtonStyle;
            return button;
        }

        /// <summary>
        /// The order of these three sources decides which spec comes first among specs with equal
        /// GroupOrder.
        /// </summary>
        protected List<RibbonButtonSpec> CollectButtonSpecs()
        {
            List<RibbonButtonSpec> buttons = new ();
            foreach (var entityType in EntityInfo.Registry.Entities)
            {
                buttons.AddRange(EnumerateButtons(entityType));
            }

            buttons.AddRange(GetExtraButtonSpecs());
            buttons.AddRange(GetUserJumpButtons());

            return buttons;
        }

        /// <summary>
        /// Called before more buttons are added for the entity list buttons.  This allows derived classes to add other button types
        /// e.g. for administration a create entity button might be in order
        /// </summary>
        /// <returns></returns>
        protected virtual List<RibbonButtonSpec> GetExtraButtonSpecs()
        {
            // By default a derived class adds no extra buttons.
            return new();
        }

        /// <summary>
        /// Returns all buttons that a user should see based on their permissions on the current client type
        /// </summary>
        /// <returns></returns>
        private List<RibbonButtonSpec> GetUserJumpButtons()
        {
            var jumps = new List<RibbonButtonSpec> ();

            // Every DBObjectFilter is loaded, then kept only if it is flagged for the ribbon and
            // targets the current client type.
            foreach (var jump in ClientContext.ClientSession.DataServices.ListAll<DBObjectFilter>().Where(f => f.ShowInRibbon && f.RibbonClientType == ClientContext.ClientSession.ApplicationType).ToList())
            {
                // jump target has permssions and you don't have it
                if (typeof(IPermissionableObject).IsAssignableFrom(jump.TargetType) && !ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(jump.TargetType).View)
                {
                    continue;
                }


                // Filters over review types also need either full review visibility or the
                // filters-only review permission.
                if (typeof(ReviewBase).IsAssignableFrom(jump.TargetType))
                {
                    if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted((p) => p.CanSeeAllReview || p.SeeReviewPermissions == ViewReviewPermission.FiltersOnly))
                    {
                        continue;
                    }
                }

                // Filters over these server and change-tracking types are shown only to users who
                // may administer servers.
                if (typeof(ServerPerformanceMonitoringSnapshot).IsAssignableFrom(jump.TargetType)
                    || typeof(ReviewDB).IsAssignableFrom(jump.TargetType)
                    || typeof(SystemChangeDetails).IsAssignableFrom(jump.TargetType))
                {
                    if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted((p) => p.CanAdministerServers))
                    {
                        continue;
                    }
                }

                // GroupOrder and ButtonStyle keep their defaults, so jump buttons sort as 0 and,
                // by the stable sort, come after registry and extra specs that also have 0.
                RibbonButtonSpec bi = new RibbonButtonSpec();
                // No entity info may exist for the target type; the images then stay null.
                var icon = EntityInfo.ForType(jump.TargetType);

                bi.Caption = jump.Name;
                // Visibility depends on View permission for DBObjectFilter itself; the action
                // captures this iteration's filter, so each button opens its own filter by ID.
                bi.Command = new PermissionCommand((p) => ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DBObjectFilter)).View,
                    () => ClientMetadataHolder.Instance.OpenFilterById(jump.ID));
                bi.SvgImage = icon?.IconSvg;
                bi.SmallImage = icon?.SmallIconImage;
                bi.LargeImage = icon?.LargeIconImage;
                bi.Description = jump.Notes;
                bi.Page = jump.RibbonPage;
                bi.Group = jump.RibbonGroup;

                jumps.Add(bi);
            }
            
            return jumps;
        }

        /// <summary>
        /// A listed page gets its position in the PageGroupMap key sequence; an unlisted page gets
        /// its enum value plus the map's count, e.g. with two keys, a page whose value is 5 gets 7
        /// and sorts after both.
        /// </summary>
        protected virtual int GetPageOrder(RibbonPages page)
        {
            if(!PageGroupMap.ContainsKey(page))
            {
                return (int) page + PageGroupMap.Count;
            }

            int order = 0;
            foreach (RibbonPages key in PageGroupMap.Keys)
            {
                if(key == page)
                {
                    return order;
                }
                order++;
            }
            return order + (int) page;
        }

        /// <summary>
        /// With no entry for the page, groups sort by enum value; listed groups use their list
        /// index, and unlisted ones their value plus the list length, e.g. list [A,B,C] and a group
        /// valued 1 gives 4.
        /// </summary>
        protected virtual int GetGroupOrder(RibbonPages page, RibbonGroups group)
        {
            if(!PageGroupMap.TryGetValue(page, out var allowedGroups))
            {
                return (int) group;
            }

            var ix = allowedGroups.IndexOf(group);
            if (ix >= 0)
            {
                return ix;
            }

            return (int)group + allowedGroups.Count;
        }

        /// <summary>
        /// Common code for creating a new button object and adding it to a list
        /// </summary>
        /// <param name="startingButtons"></param>
        /// <param name="caption"></param>
        /// <param name="page"></param>
        /// <param name="group"></param>
        /// <param name="groupOrder"></param>
        /// <param name="icon"></param>
        /// <param name="command"></param>
        /// <param name="overrideButtonStyle"></param>
        protected void AddButton(List<RibbonButtonSpec> startingButtons, string caption, RibbonPages page, RibbonGroups group, int groupOrder, SvgImage icon, EntityTarget command, RibbonItemStyles overrideButtonStyle = default)
        {
            // Sets only the SVG image; Description stays null and the bitmap images stay unset.
            var button = GetButton(caption, page, group, groupOrder, command, overrideButtonStyle);
            button.SvgImage = icon;
            startingButtons.Add(button);
        }

        /// <summary>
        /// Common code for creating a new button object and adding it to a list
        /// </summary>
        /// <param name="startingButtons"></param>
        /// <param name="caption"></param>
        /// <param name="page"></param>
        /// <param name="group"></param>
        /// <param name="groupOrder"></param>
        /// <param name="icon"></param>
        /// <param name="command"></param>
        /// <param name="overrideButtonStyle"></param>
        protected void AddButton(List<RibbonButtonSpec> startingButtons, string caption, RibbonPages page, RibbonGroups group, int groupOrder, Image icon, Image iconLarge, EntityTarget command, RibbonItemStyles overrideButtonStyle = default)
        {
            // Sets the small and large bitmaps instead of an SVG image.
            var button = GetButton(caption, page, group, groupOrder, command, overrideButtonStyle);
            button.SmallImage = icon;
            button.LargeImage = iconLarge;
            startingButtons.Add(button);
        }

        /// <summary>
        /// When no style is passed, ButtonStyle is default(RibbonItemStyles).
        /// </summary>
        private RibbonButtonSpec GetButton(string caption, RibbonPages page, RibbonGroups group, int groupOrder, EntityTarget command, RibbonItemStyles overrideButtonStyle)
        {
            return new RibbonButtonSpec()
            {
                Caption = caption,
                Page = page,
                Group = group,
                GroupOrder = groupOrder,
                Command = command,
                ButtonStyle = overrideButtonStyle
            };
        }

        /// <summary>
        /// Returns the svg of the icon to use for the RibbonPage
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public static SvgImage GetPageIcon(RibbonPages page)
        {
            // Any page without an entry here maps to null.
            return page switch
            {
                RibbonPages.Home => ImageResources.Ribbon_Page_Home,
                RibbonPages.Intruder => ImageResources.Ribbon_Page_Intruder,
                RibbonPages.Access => ImageResources.Ribbon_Page_Access,
                RibbonPages.Elevators => ImageResources.Ribbon_Page_Lifts,
                RibbonPages.Automation => ImageResources.Ribbon_Page_Automation,
                RibbonPages.Hardware => ImageResources.Ribbon_Page_Hardware,
                RibbonPages.System => ImageResources.Ribbon_Page_System,
                RibbonPages.Integrations => ImageResources.Ribbon_Page_Integrations,
                RibbonPages.ScreenActivations => ImageResources.Ribbon_Page_Schematic_Alerts,
                RibbonPages.Administration=> ImageResources.Ribbon_Page_Administration,
                RibbonPages.User => ImageResources.Ribbon_Page_User,
                RibbonPages.Windows => ImageResources.Ribbon_Page_Windows,
                RibbonPages.DbEdit => ImageResources.DBEdit_Everything,
                _ => null,
            };
        }

        /// <summary>
        /// A spec is compared by value, which lets BuildRibbon merge equal specs into one ribbon
        /// item.
        /// </summary>
        protected class RibbonButtonSpec
        {
            public RibbonPages Page { get; set; }
            public RibbonGroups Group { get; set; }
            public string Caption { get; set; }
            public string Description { get; set; }
            public SvgImage SvgImage { get; set; }
            public Image LargeImage { get; set; }
            public Image SmallImage { get; set; }
            public int GroupOrder { get; set; }
            public EntityTarget Command { get; set; }
            public RibbonItemStyles ButtonStyle { get; set; }
            public bool ShowInSearch { get; set; } = true;

            public override string ToString() => Caption;

            public override bool Equals(object obj)
            {
                if (obj is not RibbonButtonSpec btn)
                {
                    return false;
                }

                // Compares caption, description, style and the runtime type of Command, not the
                // Command instance, page, group or images, so matching specs on different pages
                // count as equal; Command must be set before a spec is compared.
                return (Caption, Description, ButtonStyle, Command.GetType()) == (btn.Caption, btn.Description, btn.ButtonStyle, btn.Command.GetType());
            }

            public override int GetHashCode()
            {
                // Hashes the same four values that Equals compares, keeping the two consistent for
                // dictionary lookups.
                return (Caption, Description, ButtonStyle, Command.GetType()).GetHashCode();
            }
        }
    }
}
