/*
 * Converts between a record holding eight boolean category fields and one combined flags value, in
 * both directions of use: one method builds the flags from the set fields, the other reports
 * whether any field disagrees with a given flags value. Neither keeps state.
 */
namespace App.Schematics {
    using IXLAVO.Integriti.Client.UI.Modules.ModuleDashboard;
    using IXLAVO.Integriti.DbObjects;

    public static class MessageCategoryMapper {
        public static MessageCategories ToMessageCategories(MessageCategory category) {
            // Starting from None means a record with no fields set returns None; with Category1
            // and Category3 set the result is Category1 | Category3.
            MessageCategories a = MessageCategories.None;
            if (category.Category1) {
                a |= MessageCategories.Category1;
            }
            if (category.Category2) {
                a |= MessageCategories.Category2;
            }
            if (category.Category3) {
                a |= MessageCategories.Category3;
            }
            if (category.Category4) {
                a |= MessageCategories.Category4;
            }
            if (category.Category5) {
                a |= MessageCategories.Category5;
            }
            if (category.Category6) {
                a |= MessageCategories.Category6;
            }
            if (category.Category7) {
                a |= MessageCategories.Category7;
            }
            if (category.Category8) {
                a |= MessageCategories.Category8;
            }
            return a;
        }
        public static bool HasAnyCategoryChanged(MessageCategory category, MessageCategories categories) {
            // Combining with |= instead of returning early runs all eight comparisons; the result
            // is true if at least one field differs from its flag.
            bool a = false;
            a |= HasCategoryChanged(category.Category1, categories, MessageCategories.Category1);
            a |= HasCategoryChanged(category.Category2, categories, MessageCategories.Category2);
            a |= HasCategoryChanged(category.Category3, categories, MessageCategories.Category3);
            a |= HasCategoryChanged(category.Category4, categories, MessageCategories.Category4);
            a |= HasCategoryChanged(category.Category5, categories, MessageCategories.Category5);
            a |= HasCategoryChanged(category.Category6, categories, MessageCategories.Category6);
            a |= HasCategoryChanged(category.Category7, categories, MessageCategories.Category7);
            a |= HasCategoryChanged(category.Category8, categories, MessageCategories.Category8);
            return a;
        }
        private static bool HasCategoryChanged(bool isSet, MessageCategories categories, MessageCategories flag) {
            // A field counts as changed when its bool disagrees with that flag's bit; bits beyond
            // these eight are never examined.
            if (isSet != categories.HasFlag(flag)) {
                return true;
            }
            return false;
        }
    }
}
