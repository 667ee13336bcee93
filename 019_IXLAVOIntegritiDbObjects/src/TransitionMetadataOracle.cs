using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Answers which review type and categories a review transition belongs to, from the ReviewType and
    /// ReviewCategory attributes on the members of ReviewBase.Transitions.
    /// </summary>
    public static class TransitionMetadataOracle
    {
        private static readonly FieldInfo[] TransitionFields = typeof(ReviewBase.Transitions).GetFields(BindingFlags.Public | BindingFlags.Static);

        /// <summary>
        /// The review type of a transition; the default type when its member carries none.
        /// </summary>
        public static ReviewBase.ReviewTypes GetTypeFromTransition(ReviewBase.Transitions transition)
        {
            FieldInfo field = typeof(ReviewBase.Transitions).GetField(transition.ToString());
            ReviewTypeAttribute attribute = field == null ? null : field.GetCustomAttribute<ReviewTypeAttribute>();
            return attribute == null ? default(ReviewBase.ReviewTypes) : attribute.Type;
        }

        public static IEnumerable<ReviewBase.Transitions> GetTransitionsFromCategory(ReviewBase.Categories category)
        {
            return GetTransitionsFromCategories(new[] { category });
        }

        public static IEnumerable<ReviewBase.Transitions> GetTransitionsFromCategories(IEnumerable<ReviewBase.Categories> categories)
        {
            var wanted = new HashSet<ReviewBase.Categories>(categories);
            return TransitionFields
                .Where(f => f.GetCustomAttributes<ReviewCategoryAttribute>().Any(a => a.Category.Any(wanted.Contains)))
                .Select(f => (ReviewBase.Transitions)f.GetValue(null))
                .ToList();
        }

        public static IEnumerable<ReviewBase.Transitions> GetTransitionsFromType(ReviewBase.ReviewTypes type)
        {
            return GetTransitionsFromTypes(new[] { type });
        }

        public static IEnumerable<ReviewBase.Transitions> GetTransitionsFromTypes(IEnumerable<ReviewBase.ReviewTypes> types)
        {
            var wanted = new HashSet<ReviewBase.ReviewTypes>(types);
            return TransitionFields
                .Where(f => wanted.Contains(f.GetCustomAttribute<ReviewTypeAttribute>()?.Type ?? default(ReviewBase.ReviewTypes)))
                .Select(f => (ReviewBase.Transitions)f.GetValue(null))
                .ToList();
        }
    }
}
