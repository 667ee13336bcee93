namespace IXLAVO.Integriti.DbObjects.CustomFieldDescriptors
{
    using System.Collections.Generic;
    using System.ComponentModel;

    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// The sort list puts Text and then IndexedText first. The remaining members follow in their
    /// usual order.
    /// </summary>
    [CustomEnumSort(new object[]
                              {
                                  CustomFieldEditorType.Text,
                                  CustomFieldEditorType.IndexedText
                              })]
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CustomFieldEditorType
    {
        [IRDescription("Text")] Text,
        [IRDescription("Notes")] Notes,
        [IRDescription("Integer")] Integer,

        [IRDescription("Decimal")] Decimal,
        [IRDescription("Currency")] Currency,
        [IRDescription("Date and Time")] DateTime,
        [IRDescription("Date")] Date,
        [IRDescription("Time")] Time,
        [IRDescription("Image")] Image,
        [IRDescription("Check Box")] Boolean,
        [IRDescription("Editable Drop Down Box")] ComboTextEdit,
        [IRDescription("Drop Down Box")] ComboTextList,

        [IRDescription("Email Address")] EmailAddress,
        [IRDescription("Telephone Number")] TelephoneNumber,
        [IRDescription("GUID")] UniqueIdentifier,
        [IRDescription("Text (Indexed)")] IndexedText,
        [IRDescription("Entity Link")] EntityLink,

        // Destination fields of the message senders: a text address, or an e-mail address.
        DestinationValueAddress = Text,
        DestinationValueEmail = EmailAddress,

        // The cloud credential settings' name for a telephone field.
        PhoneNumber = TelephoneNumber,

        // Editor names the Schindler custom field seeder (020 CustomFieldSeeder) creates fields with
        eText = Text,
        eCheckBox = Boolean,
        eIntegritiCustomFieldPickerSelect = ComboTextList,
        eIntegritiEntityPicker = EntityLink,
        // The visitor management settings' names for the fields a visitor's value can be copied to (047)
        String = Text,
        Email = EmailAddress,
        // The visitor service plug-in's names for its e-mail and mobile number fields (082)
        STRING_Email = EmailAddress, STRING_Mobile = TelephoneNumber, Short = Text, User = Text,
        // The key-cabinet plug-in's names for its user, card template and permission group fields (007)
        SINGLE_LINE = Text, TextField = Text, CHECKBOX = Boolean, DATE = Date, NUMBER = Integer,
        SELECT_ENFORCED = ComboTextList, PropertyGrid_Multiple_SelectValue = ComboTextList,
        // The lock plug-in's (077) structured fields: a free entry, and a choice from its defined list.
        StructList = ComboTextEdit, StructListMulti = ComboTextList,
        // The lock plug-in's (056) names for its switch, text, pick-list, number, date and label fields
        ToggleSwitch = Boolean, CheckBox = Boolean, TextSingle = Text, Picklist = ComboTextList, Dropdown = ComboTextList, Number = Integer, number = Integer, date = Date, ReadOnlyLabel = Text,
        [IRDescription("File")] File = EntityLink + 1,
        [IRDescription("URI")] URI = EntityLink + 2
    }

    /// <summary>
    /// Basic is 0, which is also the default for the type parameter of SetValue.
    /// </summary>
    public enum FieldType
    {
        Basic,
        Image,
        Double,
        Long,
        String,
        Guid,
        DateTimeOffset,
        DateTime,
        IndexedString,
        Boolean,
        EntityLink,

        // Names the scanned-user form uses for the same value types.
        NumericRange = Double,
        Number = Long,
        HardwareMap = Guid,
        TimeDateOffset = DateTimeOffset,
        TimeDate = DateTime,
        Text = String,
        // 077 sets a time period's single-option field (one chosen function) as a plain value.
        SingleOption = Basic
    }

    public interface ICustomFieldAccessor
    {
        object GetValue(string propName);

        /// <summary>
        /// When type is left out it defaults to FieldType.Basic.
        /// </summary>
        void SetValue(string propName, object value, FieldType type = FieldType.Basic);

        void ResetValue(string propName);
    }

    public interface ICustomFieldProvidor
    {
        /// <summary>
        /// The type here is CustomValueAccessor, which is a different name from the
        /// ICustomFieldAccessor interface declared above.
        /// </summary>
        CustomValueAccessor CustomFieldAccessor { get; }

        List<CustomFieldValue> CustomFieldValues { get; set; }
    }
}
