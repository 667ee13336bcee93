/*
 * Holds string constants that pair a display label with a field key for each custom field, plus a
 * brand name, a group name and an empty-value constant. Each field is declared as two constants,
 * one ending in Label and one in Field. Nothing in the class links a label to its key, so callers
 * must pick the matching pair themselves. Every key starts with the cf_ prefix.
 */
namespace Singletons
{
    /// <summary>
    /// Because these are const, their values are copied into each calling assembly at compile time,
    /// so changing one also means rebuilding every assembly that uses it.
    /// </summary>
    public static class CustomFieldNames
    {
        /// <summary>
        /// Many labels below contain this same text, but as separate literals. Editing this
        /// constant does not change those labels.
        /// </summary>
        public const string BrandName = "Schindler";
        public const string CustomFieldsGroup = "Custom Fields";
        public const string EmptyValue = "";

        public const string ConfigurationTypeLabel = "Schindler Configuration Type";
        public const string ConfigurationTypeField = "cf_SchindlerConfigurationtype";

        public const string TimeIntervalLabel = "Schindler Time Interval";
        public const string TimeIntervalField = "cf_SchindlerTimeInterval";

        /// <summary>
        /// This label is the key's name without the cf_ prefix, not a spaced, brand-prefixed phrase
        /// like its neighbours. Code that matches on label text must use it exactly as written.
        /// </summary>
        public const string FloorListTypeLabel = "FloorListType";
        public const string FloorListTypeField = "cf_FloorListType";

        public const string ControllingTimePatternLabel = "Controlling Time Pattern";
        public const string ControllingTimePatternField = "cf_ControllingTimePattern";

        /// <summary>
        /// The "(Internal Use)" suffix is part of the label string itself, so any lookup by label
        /// must include it.
        /// </summary>
        public const string FloorIdLabel = "Schindler Floor Id(Internal Use)";
        public const string FloorIdField = "cf_SchindlerFloorId";

        public const string ZoneNameLabel = "Schindler ZoneName(Internal Use)";
        public const string ZoneNameField = "cf_SchindlerZoneName";

        public const string FloorNameLabel = "Schindler FloorName(Internal Use)";
        public const string FloorNameField = "cf_SchindlerFloorName";

        public const string TerminalIdLabel = "Schindler Terminal Id(Internal Use)";
        public const string TerminalIdField = "cf_SchindlerTerminalId";

        public const string IsSchindlerUserLabel = "Is Schindler User(Internal Use)";
        public const string IsSchindlerUserField = "cf_IsSchindlerUser";

        public const string HideNamesLabel = "Schindler Hide Names";
        public const string HideNamesField = "cf_SchindlerHideNames";

        public const string IsTemplateUserLabel = "Is CustomTemplate User";
        public const string IsTemplateUserField = "cf_IsCustomTemplateUser";

        public const string EmailOrPhoneLabel = "Schindler Email/Phone Number";
        public const string EmailOrPhoneField = "cf_SchindlerEmailOrPhoneNumber";

        public const string IdentityTypeLabel = "Schindler IdentityType";
        public const string IdentityTypeField = "cf_SchindlerIdentityType";

        public const string FloorListNameLabel = "Schindler FloorList Name(Internal Use)";
        public const string FloorListNameField = "cf_SchindlerFloorListName";

        public const string TemplateNameLabel = "Template Name(Internal Use)";
        public const string TemplateNameField = "cf_TemplateName";

        public const string TerminalObjectLabel = "Schindler Terminal Object";
        public const string TerminalObjectField = "cf_SchindlerTerminalObject";

        public const string LiftCarObjectNameLabel = "LiftCar Object Name(Internal Use)";
        public const string LiftCarObjectNameField = "cf_LiftCarObjectName";

        public const string DoorTypeObjectNameLabel = "DoorType Object Name(Internal Use)";
        public const string DoorTypeObjectNameField = "cf_DoorTypeObjectName";
    }
}
