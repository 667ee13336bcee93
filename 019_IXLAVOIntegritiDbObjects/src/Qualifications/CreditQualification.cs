/*
 * Declares CreditQualification as the credit variant of QualificationConfiguration, tagged with
 * its qualification type identifier and the Union mapping attribute. It supplies a parameterless
 * constructor that only calls the base constructor.
 */
using PostSharp.Patterns.Threading;
using PostSharp.Patterns.Contracts;
using PostSharp.Extensibility;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace IXLAVO.Integriti.DbObjects.Qualifications
{
    [TypeId(QualificationConfiguration.QualificationTypes.CreditQualification)]
    [Union]
    public partial class CreditQualification : QualificationConfiguration
    {
        #region Initialisations and Destructions
        public CreditQualification()
            : base()
        {
        }
        #endregion

        #region Properties
        #endregion

        #region Methods
        #endregion
    }
}
