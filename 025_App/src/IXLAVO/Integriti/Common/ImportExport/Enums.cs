/*
 * Enumerations that steer an import: how collections and clashing credentials are handled, where
 * existing entities are looked up, how CSV columns are transformed, and what happens when a record
 * fails or a type is imported. Each member carries a description attribute and each enum names a
 * type converter. Most members take implicit values in declaration order.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.Common.ImportExport
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CollectionUpdateMode
    {
        /// <summary>
        /// Replace is 0 and so the default.
        /// </summary>
        [IRDescription("Replace Existing Items")]
        Replace,
        [IRDescription("Keep Existing Items")]
        Keep
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CredentialClashBehaviour
    {
        /// <summary>
        /// RemoveOrInvalidateCredential is 0, so an unset field holds it, and OverWrite is the same
        /// value.
        /// </summary>
        [IRDescription("Remove/Invalidate Credential")]
        RemoveOrInvalidateCredential,
        [IRDescription("Skip Row")]
        SkipRow,
        /// <summary>
        /// TakeExistingCredential is 2, the value UseExisting aliases and the default of
        /// IApiSession.SaveUser.
        /// </summary>
        [IRDescription("Take Existing Credential")]
        TakeExistingCredential,

        // a clashing credential is taken over (020 RequestHandler2)
        OverWrite = RemoveOrInvalidateCredential,
        // 074's default import settings: a clashing credential is taken over by the imported user
        UseExisting = TakeExistingCredential
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ExistingEntityLookupMode
    {
        [IRDescription("Selected Site")]
        SelectedSite = 0,
        [IRDescription("All Sites")]
        AllSites = 1
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CSVImportTransformationType
    {
        /// <summary>
        /// Members take implicit values 0 to 10; inserting one above another shifts every later
        /// number, which changes the meaning of any value already stored as a number.
        /// </summary>
        [IRDescription("(None)")]
        None,
        [IRDescription("Constant Value")]
        ConstantValue,
        [IRDescription("Map String to String")]
        MapStringToString,
        [IRDescription("Map String To Entity")]
        MapStringToEntity,
        [IRDescription("Name Lookup")]
        NameLookup,
        [IRDescription("Number Lookup")]
        NumberLookup,
        [IRDescription("Picture File")]
        PictureFile,
        [IRDescription("Delete If")]
        DeleteIf,

        [IRDescription("Insight Exported PIN")]
        InsightExportedPin,
        [IRDescription("Insight Exported Credit Card")]
        InsightExportedCreditCard,

        [IRDescription("Concept Direct Entry")]
        ConceptDirectentry,

        [IRDescription("Generic Card")]
        GenericCard,
        [IRDescription("Unique Value Import")]
        UniqueValueImport


    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RecordImportFailureBehaviour
    {
        /// <summary>
        /// SkipRecord is 0 and so the default, though its description reads Ignore Row.
        /// </summary>
        [IRDescription("Ignore Row")]
        SkipRecord,
        [IRDescription("Abort Operation")]
        AbortImport
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TypeImportBehaviour
    {
        /// <summary>
        /// CreateNew is 0 and so the default; NewOrIgnore is 4.
        /// </summary>
        [IRDescription("Create New")]
        CreateNew,
        [IRDescription("Update Or Create")]
        UpdateOrNew,
        [IRDescription("Update Or Ignore")]
        UpdateOrIgnore,
        [IRDescription("Don't Import")]
        DontImport,
        [IRDescription("Create or Ignore")]
        NewOrIgnore
    }

}
