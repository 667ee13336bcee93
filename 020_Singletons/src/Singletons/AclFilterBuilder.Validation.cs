/*
 * Checks whether the current operator may see or change objects, and throws a WebException with a
 * localized message when not. Most checks run in two stages. Navigation groups and types derived
 * from SiteProperties first pass a site-level check keyed by a site ID. Types implementing
 * IPermissionableObject then pass an entity-level check, and all other types return after the site
 * stage. Several methods look up per-site flags in aclSites by ID, and those that test
 * OperatorType grant everything when it is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace Singletons
{
    public partial class AclFilterBuilder
    {
        /// <summary>
        /// The key is used both as the site ID for HasSiteAccess and as the key for the deep entity
        /// check.
        /// </summary>
        public void ValidateObjectAccess(Type type, object source, int key)
        {
            // IsAssignableFrom also matches NavigationGroup itself, while IsSubclassOf excludes
            // SiteProperties itself, so a type that is exactly SiteProperties skips the site
            // check.
            if (typeof(NavigationGroup).IsAssignableFrom(type) || type.IsSubclassOf(typeof(SiteProperties)))
            {
                if (!HasSiteAccess(key))
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(27971)));
                }
            }
            // A site type that is not IPermissionableObject needs only site access to pass.
            if (!typeof(IPermissionableObject).IsAssignableFrom(type))
                return;
            if (!HasEntityPermissionDeep(key, type, source))
            {
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28060), ControllerIdAllocator.GetEntityDisplayName(type, true)));
            }
        }

        /// <summary>
        /// The site ID comes from source through Convert.ToInt32, so for site types source must be
        /// numeric; a null source converts to 0.
        /// </summary>
        public void ValidateObjectAccess(ISession session, Type type, object source)
        {
            if (typeof(NavigationGroup).IsAssignableFrom(type) || type.IsSubclassOf(typeof(SiteProperties)))
            {
                if (!HasSiteAccess(Convert.ToInt32(source)))
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(27971)));
                }
            }
            if (!typeof(IPermissionableObject).IsAssignableFrom(type))
                return;
            if (!HasAccess(session, type, source))
            {
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28060), ControllerIdAllocator.GetEntityDisplayName(type, true)));
            }
        }

        /// <summary>
        /// This variant is stricter than ValidateObjectAccess: site types need HasSiteManage
        /// instead of HasSiteAccess, and the entity check is HasEntityPermission rather than the
        /// deep variant.
        /// </summary>
        public void ValidateObjectAccessForSession(ISession session, Type type, object source, int key)
        {
            if (typeof(NavigationGroup).IsAssignableFrom(type) || type.IsSubclassOf(typeof(SiteProperties)))
            {
                if (!HasSiteManage(key))
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28163), ControllerIdAllocator.GetEntityDisplayName(type, true)));
                }
            }
            if (!typeof(IPermissionableObject).IsAssignableFrom(type))
                return;
            if (!HasEntityPermission(key, type, source))
            {
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28256), ControllerIdAllocator.GetEntityDisplayName(type, true)));
            }
        }

        private void ValidateControllerAccess(ISession session, Type type, object source, int controllerId)
        {
            // Looks up the controller's site ID by filtering ControllerBase on controllerId and
            // projecting one int column. If no controller matches, FirstOrDefault yields 0, and 0
            // is passed on as the site key.
            int siteId = session.CreateQuery(typeof(ControllerBase))
                .Where(Filter.Equal(ResourceStrings.FromMilliseconds(3385), controllerId))
                .Project(new string[] { ResourceStrings.FromMilliseconds(11955) })
                .OfType<int>()
                .FirstOrDefault();
            ValidateObjectAccessForSession(session, type, source, siteId);
        }

        /// <summary>
        /// The cast unboxes source, so it must be a boxed int for site types. Unlike the other
        /// validators, there is no IPermissionableObject gate: HasViewAccess runs for every type.
        /// </summary>
        private void ValidateGroupAccess(ISession session, Type type, object source)
        {
            if (typeof(NavigationGroup).IsAssignableFrom(type) || type.IsSubclassOf(typeof(SiteProperties)))
            {
                if (!HasSiteEdit((int)source))
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28363)));
                }
            }
            if (!HasViewAccess(session, type, source))
            {
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28452), ControllerIdAllocator.GetEntityDisplayName(type, false)));
            }
        }

        public void ValidateIdentifiers(ISession session, IEnumerable<TypedIdentifier> objInfo)
        {
            // The input is materialized once so that the access check and the error selection see
            // the same items without enumerating the source twice.
            var info = objInfo.ToList();
            if (HasAccessToAll(session, info)) return;
            
            // The message is chosen by shape. Example: [Door 5] gives the single-item message with
            // ID 5. [Door 5, Door 7] forms one type group and gets the second message with ID 5.
            // Mixed types, or an empty list, get the generic message.
            if (info.Count() == 1)
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28539), info.First().ID));
            else if (info.GroupBy(o => o.Type).Count() == 1)
            {
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28630), info.First().ID));
            }
            else
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28735)));
        }

        public void ValidateFeaturePredicate(Expression<Func<FeaturePermissions, bool>> expression)
        {
            if (OperatorType == null)
                return;
            // The predicate must be a plain member access such as p => p.Flag. A negation like p
            // => !p.Flag has a UnaryExpression body and is rejected.
            var m = expression.Body as MemberExpression;
            if(m == null)
                throw new ArgumentException(ResourceStrings.FromMilliseconds(28842), ResourceStrings.FromMilliseconds(28923));

            // The expression is compiled on every call and evaluated against the operator's
            // FeaturePermissions. The member's DisplayName, or else its name, fills the denial
            // message.
            if (!expression.Compile()(OperatorType.FeaturePermissions))
            {
                var displayName = AttributeHelper.GetFirstCustomAttribute<DisplayNameAttribute>(m.Member, false)?.DisplayName ?? m.Member.Name;
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28932), displayName));
            }
        }

        public bool HasAccessToGroup(NavigationGroup ng)
        {
            if (OperatorType == null)
                return true;
            ACLSite acl = default;
            // A group with no entry in aclSites is denied, not allowed.
            if (!aclSites.TryGetValue(ng.ID, out acl))
                return false;
            return acl.View;
        }

        /// <summary>
        /// The search starts at the parent, not at ng, and climbs until an ancestor has View.
        /// Example: if parent P1 has no entry and grandparent P2 has View, P2 is returned. If no
        /// ancestor qualifies, the result is null.
        /// </summary>
        public NavigationGroup GetNearestPermittedGroup(NavigationGroup ng)
        {
            if (OperatorType == null || ng.Parent == null)
                return ng.Parent;
            var temp = ng.Parent;
            ACLSite acl = default;
            while (temp != null)
            {
                if (aclSites.TryGetValue(temp.ID, out acl))
                {
                    if (acl.View)
                    {
                        break;
                    }
                }
                temp = temp.Parent;
            }
            return temp;
        }

        internal void ValidateKeywordAccess(ISession session, Type type, int id)
        {
            if (OperatorType == null)
                return;
            if (typeof(SiteKeyword).IsAssignableFrom(type))
            {
                // The indexer is used here, not TryGetValue, so id must already have an entry in
                // aclSites. The two type checks are independent: a type matching both needs both
                // flags.
                if (!aclSites[id].KeywordEdit)
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28999)));
                }
            }
            if (typeof(LabelKeyword).IsAssignableFrom(type))
            {
                if (!aclSites[id].LabelEdit)
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(29112)));
                }
            }
        }

        public void ValidateSiteKeywordAccess(ISession session, Type type, int id)
        {
            if (OperatorType == null)
                return;
            // This is the read-only counterpart. Only SiteKeyword types need KeywordView, and
            // other types pass.
            if (typeof(SiteKeyword).IsAssignableFrom(type))
            {
                if (!aclSites[id].KeywordView)
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(29244)));
                }
            }
        }

        public void ValidateNavigationGroupAccess(ISession session, Type type, int id)
        {
            if (OperatorType == null)
                return;
            // Only NavigationGroup types need NavigationGroupEdit, and every other type passes
            // unchecked.
            if (typeof(NavigationGroup).IsAssignableFrom(type))
            {
                if (!aclSites[id].NavigationGroupEdit)
                {
                    throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(29355)));
                }
            }
        }
    }
}
