/*
 * Holds the stored settings of the credit qualification and the fixed facts that identify it.
 * WarningThreshold and QualificationTriggers are column-mapped properties backed by plain fields,
 * with the triggers kept as XML text. ConfigurationType always reports the credit type. ValidTypes
 * limits the associated field to currency or decimal editors, whose values IsPermitted and
 * IsWarningDue parse as doubles.
 */
using IXLAVO.ORM.Mapping;
namespace IXLAVO.Integriti.DbObjects.Qualifications
{
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
    
    
    /// <summary>
    /// CreditQualification.hidden.cs
    /// </summary>
    public partial class CreditQualification : IXLAVO.Integriti.DbObjects.Qualifications.QualificationConfiguration
    {
        #region Members
        private double warningThreshold;
        private string qualificationTriggers;
        #endregion
        
        #region Initialisations and Destructions
        #endregion
        
        #region Properties
        [IXLAVO.Util.Translation.IRDescriptionAttribute("The type of configuration used.")]
        public override IXLAVO.Integriti.DbObjects.Qualifications.QualificationConfiguration.QualificationTypes ConfigurationType {
            get {
                return QualificationConfiguration.QualificationTypes.CreditQualification;
            }
        }
        
        [IXLAVO.Util.Translation.IRDescriptionAttribute("The field type used by this Configuration.")]
        public override List<CustomFieldEditorType> ValidTypes {
            get {
                // A new list is built on each read, so changes a caller makes to the returned list
                // affect neither later reads nor other callers.
                return new List<CustomFieldEditorType>{CustomFieldEditorType.Currency, CustomFieldEditorType.Decimal};
            }
        }
        
        [IXLAVO.Util.Translation.IRDescriptionAttribute("An amount determining when a warning should be given.")]
        [IXLAVO.Util.Translation.IRDisplayNameAttribute("Warning Threshold")]
        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public double WarningThreshold {
            get {
                return this.warningThreshold;
            }
            set {
                this.warningThreshold = value;
            }
        }
        
        [IXLAVO.ORM.Mapping.ColumnAttribute(FieldType=System.Data.DbType.Xml)]
        [IXLAVO.Util.Translation.IRDescriptionAttribute("The triggers that will cause a change in the custom field associated with this qual" +
            "ification.")]
        [IXLAVO.Util.Translation.IRDisplayNameAttribute("Qualification Triggers")]
        public string QualificationTriggers {
            get {
                return this.qualificationTriggers;
            }
            set {
                this.qualificationTriggers = value;
            }
        }
        #endregion
    }
}
