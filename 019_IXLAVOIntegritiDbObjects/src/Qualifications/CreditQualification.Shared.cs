/*
 * Decides from a user's stored custom field value whether the credit qualification holds and
 * whether a warning is due. Both methods read the value by field ID and parse its string form as a
 * double. A missing or unparsable value gives false. Permission needs a value above zero.
 */
using System;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using System.Data;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace IXLAVO.Integriti.DbObjects.Qualifications
{
    public partial class CreditQualification : QualificationConfiguration
    {
        #region Initialisations and Destructions
        public override bool IsPermitted(User user, CustomFieldDefinition field)
        {            
            object valO = user.CustomFieldAccessor.GetValue(field.ID);
            if (valO == null) return false;
            
            double val;
            if (!Double.TryParse(valO.ToString(), out val)) return false;
            
            return (val > 0);
        }

        public override bool IsWarningDue(User user, CustomFieldDefinition field)
        {
            object valO = user.CustomFieldAccessor.GetValue(field.ID);
            double val;
            if (valO == null || !Double.TryParse(valO.ToString(), out val)) return false;

            // With a threshold of 10, values 10 and 3 warn but 10.5 does not. Zero and negative
            // values also warn.
            if (val <= WarningThreshold) return true;

            return false;
        }
        #endregion
    }
}
